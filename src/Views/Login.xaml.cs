/*
 * Code-behind for the Login tabbed page, whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : TabbedPage
    {
        public Login()
        {
            // Loads the page's content from its compiled XAML.
            InitializeComponent();
        }
    }
}
