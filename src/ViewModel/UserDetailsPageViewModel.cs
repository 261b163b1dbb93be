/*
 * Drives the details page by swapping View between the details form and a city search page that
 * shares the same UserData. Choosing a city raises PropertyChanged, which brings the form back.
 * Submit first checks that a name and city are present. It then works out the sign from the date
 * of birth and stores or updates the single user record. Finally it sets the shared sign, lucky
 * number and element, shows an ad and pushes the horoscope page.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AstrobixDat;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Views;
using Xamarin.Forms;
using static DailyHoroscopeMobile.Models.Global;
using static DailyHoroscopeMobile.Models.UserDataModel;

namespace DailyHoroscopeMobile.ViewModel
{
    /// <summary>
    /// Finds the user's moon sign: the details form, the city search in its place while a city is
    /// chosen, then the horoscope of the sign found from the date of birth.
    /// </summary>
    public class UserDetailsPageViewModel : BaseViewModel
    {
        public string NavHead { get; } = "Daily Vedic Horoscope";
        public string SubHead { get; private set; }
        /// <summary>
        /// The page binds to this content, which is replaced on each switch, not stacked.
        /// </summary>
        public View View { get; private set; }
        public UserData UserData { get; }
        public string Message { get; private set; }
        public ICommand SelectCityCommand { get; }
        public ICommand SubmitCommand { get; }

        /// <summary>Starts with the city that the city popup chose, if any.</summary>
        public UserDetailsPageViewModel() : this(new UserData { City = DailyHoroscope.City })
        {
        }

        public UserDetailsPageViewModel(UserData userData)
        {
            UserData = userData;
            SelectCityCommand = new Command(() => Show("Select Your City", new SelectCityPage(userData)));
            SubmitCommand = new Command(async () => await Submit());
            // Only City raises PropertyChanged on UserData, so choosing a city is what returns the
            // page to the form.
            userData.PropertyChanged += (sender, e) => Show("Your Details", new UserDetailsView());
            Show("Your Details", new UserDetailsView());
        }

        void Show(string subHead, View view)
        {
            SubHead = subHead;
            View = view;
            OnPropertyChanged(nameof(SubHead));
            OnPropertyChanged(nameof(View));
        }

        async Task Submit()
        {
            // The name must contain a non-space character, while City only has to be non-empty.
            if (string.IsNullOrWhiteSpace(UserData.Name) || string.IsNullOrEmpty(UserData.City))
            {
                Message = "Please enter your name and choose your city.";
                OnPropertyChanged(nameof(Message));
                return;
            }

            // The sign is read from DailyHoroscope.UserSign, so this call has to come first.
            GetDatafunctions.Instance.GetUserData(UserData.DateOfBirth);
            string sign = DailyHoroscope.UserSign;

            ISQLite database = DependencyService.Get<ISQLite>();
            // Only the first stored user is kept. An Id of 0 marks a new record, because
            // AutoIncrement ids start at 1.
            DailyHoroscopeModel user = database.GetUser().FirstOrDefault() ?? new DailyHoroscopeModel();
            user.Name = UserData.Name.Trim();
            user.DateOfBirth = UserData.DateOfBirth;
            user.City = UserData.City;
            user.Sign = sign;
            if (user.Id == 0)
                database.InsertUser(user);
            else
                database.UpdateUser(user);

            // The steps of SelectRashi.PostData for the sign found.
            DailyHoroscope.LuckyNumber = AstroManager.GetRashiNum(sign);
            // The sign is stored upper case. GetSignElem on the next line parses it without regard
            // to case.
            DailyHoroscope.UserSign = sign.ToUpper();
            DailyHoroscope.Tatwa = AstroManager.GetSignElem(DailyHoroscope.UserSign);
            // LoadAd returns an already-completed task, so navigation does not wait for the ad.
            await Global.LoadAd();
            // Navigation comes from the form currently shown in View.
            await View.Navigation.PushAsync(new ShowHoroscope());
        }
    }
}
