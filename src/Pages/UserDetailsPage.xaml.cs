/*
 * Loads the page's XAML and binds it to a details view model, either a default one or one built
 * from supplied user data.
 */
using DailyHoroscopeMobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DailyHoroscopeMobile.Models.UserDataModel;

namespace DailyHoroscopeMobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserDetailsPage : ContentPage
    {
        public UserDetailsPage()
        {
            InitializeComponent();

            BindingContext = new UserDetailsPageViewModel();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML loads first, then replaces its
        /// default view model with one built from userData.
        /// </summary>
        public UserDetailsPage(UserData userData) : this()
        {
            BindingContext = new UserDetailsPageViewModel(userData);
        }
    }
}
