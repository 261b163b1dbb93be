using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserDetailsView : ContentView
    {
        /// <summary>
        /// The details form; it binds to the UserDetailsPageViewModel of the page that shows it.
        /// </summary>
        public UserDetailsView()
        {
            InitializeComponent();
        }
    }
}
