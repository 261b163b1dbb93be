/*
 * Code-behind for a Rg.Plugins.Popup popup page; its content and layout come entirely from the
 * paired XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadScreenPopUp : PopupPage
    {
        public LoadScreenPopUp()
        {
            InitializeComponent();
        }
    }
}
