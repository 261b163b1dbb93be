/*
 * Builds a view that loads its XAML layout and binds to a view model created from the supplied
 * UserData.
 */
using static DailyHoroscopeMobile.Models.UserDataModel;
using DailyHoroscopeMobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCityPage : ContentView
    {
        #region BINDABLE PROPERTY
        
        /// <summary>
        /// Assigning this later does not change BindingContext, which keeps the instance set in the
        /// constructor.
        /// </summary>
        public SelectCityPageViewModel ViewModel { get; set; }

        #endregion BINDABLE PROPERTY

        #region CONSTRUCTOR
        
        //Constructor
        public SelectCityPage(UserData userData)
        {
            InitializeComponent ();

            // The chained assignment makes ViewModel and BindingContext the same instance.
            BindingContext = ViewModel = new SelectCityPageViewModel(userData);
        }

        #endregion CONSTRUCTOR
    }
}
