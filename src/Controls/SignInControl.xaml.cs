/*
 * Signs a user in by email from a sign-in view. A button tap checks connectivity, validates the
 * typed email and password, encrypts the password and runs a two-step check against AstroAPI. Step
 * one shows a loading popup and checks the credentials (for Gmail and Facebook, only that the
 * account exists). Step two fetches the profile, requires a verified email, fills
 * Global.LoginModel and saves it through the ISQLite dependency. Failure paths close the loading
 * popup before showing an alert or error label; on success the caller closes it and pops the modal
 * page.
 */
using DailyHoroscopeMobile.Api;
using DailyHoroscopeMobile.Classes;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Models.AstroAPIModel;
using DailyHoroscopeMobile.Views;
using DailyHoroscopeMobile.Views.PopupPages;
using DailyHoroscopeMobile.YouTubeAuth;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInControl : ContentView
    {

        public SignInControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Continues when the device reports internet access or has any WiFi profile, so a WiFi
        /// link counts even when NetworkAccess is not Internet. Validation failures return early
        /// with a label shown and no API call. On success, the loading popup pushed in SignInStep1
        /// is closed here, then the modal sign-in page is popped.
        /// </summary>
        async void ButtonEmail_Clicked(object sender, EventArgs e)
        {
            var current = Connectivity.NetworkAccess;
            var profiles = Connectivity.ConnectionProfiles;

            if (current == NetworkAccess.Internet || profiles.Contains(ConnectionProfile.WiFi))
            {
                var userLoginInfo = new UserLoginInfo();
                var emailid = txtEmail.Text;
                var password = txtPassword.Text;

                if (!IsValidEmail(emailid))
                    return;

                if (string.IsNullOrEmpty(password))
                {
                    lblPassword.Text = "Please enter a password.";
                    lblPassword.IsVisible = true;
                    return;
                }
                userLoginInfo.EmailId = emailid.Trim();
                // IsPasswordValid later receives this encrypted value, not the plain text.
                userLoginInfo.Password = Encryption.Encrypt(password.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");
                userLoginInfo.Platform = AuthPlatform.Email;

                if (await SignInStep1(userLoginInfo))
                {
                    Global.ClosePopup();
                    await Navigation.PopModalAsync();
                }
            }
            else
            {
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "There is no network connection."));
            }
        }

        async void ForgotPassword(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new ForgotPassword());
        }


        /// <summary>
        /// Returns true only when SignInStep2 succeeds, leaving the LoadScreen popup open for the
        /// caller to close. For Email, an error flag in the API result is read as an unknown user,
        /// and the data flag as the password result. Other platforms only check that the email
        /// exists and skip the password. Any exception, including one from SignInStep2, closes the
        /// popup and shows its message.
        /// </summary>
        async Task<bool> SignInStep1(UserLoginInfo userLoginInfo)
        {
            try
            {
                var isUserExist = false;
                var isPasswordValid = false;
                await PopupNavigation.Instance.PushAsync(new LoadScreen());
                isPasswordValid = false;
                if (userLoginInfo.Platform == AuthPlatform.Email)
                {
                    dynamic result = await AstroAPI.IsPasswordValid(userLoginInfo.EmailId, userLoginInfo.Password);
                    if (Convert.ToBoolean(result.error))
                    {
                        isUserExist = false;
                        isPasswordValid = false;
                    }
                    else
                    {
                        isUserExist = true;
                        isPasswordValid = Convert.ToBoolean(result.data);
                    }
                }
                else
                {
                    isUserExist = await AstroAPI.IsUserExist(userLoginInfo.EmailId.Trim());
                }

                if (isUserExist)
                {
                    if (isPasswordValid && userLoginInfo.Platform == AuthPlatform.Email)
                    {
                        if (await SignInStep2(userLoginInfo))
                            return true;
                    }
                    else if (userLoginInfo.Platform == AuthPlatform.Gmail || userLoginInfo.Platform == AuthPlatform.Facebook)
                    {
                        if (await SignInStep2(userLoginInfo))
                            return true;
                    }
                    else
                    {
                        // Reached only for an existing Email user whose password check failed;
                        // Gmail and Facebook users never reach this branch.
                        Global.ClosePopup();
                        lblPassword.Text = "The password is not valid";
                        lblPassword.IsVisible = true;
                    }
                }
                else
                {
                    Global.ClosePopup();
                    string type = null;
                    if (userLoginInfo.Platform == AuthPlatform.Gmail || userLoginInfo.Platform == AuthPlatform.Facebook)
                    {
                        type = "account";
                    }
                    else
                    {
                        type = "id";
                    }
                    // The enum name fills the text, so Email gives "This Email id is not
                    // associated…" and Facebook gives "This Facebook account is not associated…".
                    await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", $"This {userLoginInfo.Platform} {type} is not associated with a Stellara account. "
                       + $"Please try using a different {userLoginInfo.Platform} {type}."));

                }
            }
            catch (Exception ex)
            {
                Global.ClosePopup();
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", ex.Message));

            }
            return false;
        }

        /// <summary>
        /// Signs in only when the fetched profile has a non-null email and Verified is true. A
        /// missing Data object throws here, and SignInStep1 catches it. Global.LoginModel is
        /// replaced with a fresh active model before it is persisted.
        /// </summary>
        async Task<bool> SignInStep2(UserLoginInfo userLoginInfo)
        {
            UserLoginModel userProfile = await AstroAPI.GetUser(userLoginInfo.EmailId.Trim());
            string email = userProfile.Data.Email;
            bool emailVerified = userProfile.Data.Verified;

            if (email != null && emailVerified == true)
            {
                Global.LoginModel = new LoginModel();
                Global.LoginModel.Name = userProfile.Data.Name;
                Global.LoginModel.EmailId = userProfile.Data.Email;
                Global.LoginModel.Active = true;
                // Global.LoginModel is filled before these calls, which take no arguments; an
                // existing row is updated, otherwise a new one is inserted.
                if (DependencyService.Get<ISQLite>().GetUserLoginInfo() != null)
                {
                    DependencyService.Get<ISQLite>().UpdateUserLoginInfo();
                }
                else
                {
                    DependencyService.Get<ISQLite>().InsertUserLoginInfo();
                }
                return true;
            }
            else
            {
                // Unverified accounts close the loading popup here; SignInStep1 then returns false
                // without a second alert.
                Global.ClosePopup();
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Your account is not verified, please check the verification mail."));
            }
            return false;
        }


        /// <summary>
        /// Runs on each text change of an Entry and chooses the check by the Entry's ClassId; any
        /// other ClassId is ignored. Email is checked as typed, so a partial address shows the
        /// invalid message until Global.IsValidEmail accepts it.
        /// </summary>
        private void Validate(object sender, TextChangedEventArgs e)
        {

            switch (((Entry)sender).ClassId)
            {
                case "Email":
                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        lblEmail.IsVisible = false;
                        if (!Global.IsValidEmail(e.NewTextValue))
                        {
                            lblEmail.Text = "Email address is not valid";
                            lblEmail.IsVisible = true;
                            return;
                        }
                        else
                        {
                            lblEmail.IsVisible = false;
                        }
                    }
                    else
                    {
                        lblEmail.IsVisible = true;
                        lblEmail.Text = "Please enter your email address";
                    }
                    break;

                // The password is only checked for emptiness; no length or format rule applies.
                case "Password":
                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        lblPassword.IsVisible = false;
                    }
                    else
                    {
                        lblPassword.IsVisible = true;
                        lblPassword.Text = "Please enter a password.";
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Used on submit, where the field may never have raised a text change. It sets the email
        /// label on failure but does not hide it on success, leaving that to Validate.
        /// </summary>
        bool IsValidEmail(string emailId)
        {
            if (string.IsNullOrEmpty(emailId))
            {
                lblEmail.IsVisible = true;
                lblEmail.Text = "Please enter your email address";
                return false;
            }
            else if (!Global.IsValidEmail(emailId))
            {
                lblEmail.Text = "Email address is not valid";
                lblEmail.IsVisible = true;
                return false;
            }

            return true;
        }
        void ButtonGoogle_Clicked(object sender, EventArgs e)
        {
        }

        void ButtonFB_Clicked(object sender, EventArgs e)
        {
        }
    }
}
