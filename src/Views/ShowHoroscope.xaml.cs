/*
 * Code-behind for a tabbed page whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowHoroscope : TabbedPage
    {
        public ShowHoroscope()
        {
            // Builds the content declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
