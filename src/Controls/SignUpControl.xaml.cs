/*
 * Handles the email sign-up form. When the continue button is clicked, it checks for a connection,
 * validates the name, email and password entries, and encrypts the trimmed password. SignUpStep1
 * shows a loading popup, rejects an email that is already registered, creates the account through
 * AstroAPI, then calls SignUpStep2. SignUpStep2 fetches the new user record and, if it has an
 * email and is verified, stores it in Global.LoginModel and saves it through the ISQLite
 * dependency service; otherwise it shows a verification notice. Validate toggles the error labels
 * as the user types, keyed on each Entry's ClassId.
 */
using DailyHoroscopeMobile.Api;
using DailyHoroscopeMobile.Classes;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Models.AstroAPIModel;
using DailyHoroscopeMobile.YouTubeAuth;
using DailyHoroscopeMobile.Views;
using DailyHoroscopeMobile.Views.PopupPages;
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
    public partial class SignUpControl : ContentView
    {
        public SignUpControl()
        {
            InitializeComponent();
        }

        private void ButtonGoogle_Clicked(object sender, EventArgs e)
        {
           
        }

        private void ButtonFB_Clicked(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Proceeds when there is internet access or a WiFi connection profile; otherwise only an
        /// alert popup is shown. The field checks stop at the first failing field, so only that
        /// field's error label is shown on a given click.
        /// </summary>
        private async void ButtonContinue_Clicked(object sender, EventArgs e)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet || Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
            {
                var userLoginInfo = new UserLoginInfo();

                string username = txtName.Text;

                string emailId = txtEmail.Text;

                string password = txtPassword.Text;
                
                // The email branch leaves label handling to IsValidEmail, which sets both the text
                // and the visibility of lblEmail itself.
                if (string.IsNullOrEmpty(username))
                {
                    lblName.IsVisible = true;
                    return;
                }
                else if (!IsValidEmail(emailId))
                {
                    return;
                }
                else if (string.IsNullOrEmpty(password))
                {
                    lblPassword.IsVisible = true;
                    return;
                }
                else
                {
                    userLoginInfo.Name = username.Trim();

                    userLoginInfo.EmailId = emailId.Trim();

                    // The password is trimmed before encryption, so any leading or trailing spaces
                    // the user typed are not part of the stored password.
                    userLoginInfo.Password = Encryption.Encrypt(password.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");

                    userLoginInfo.Platform = AuthPlatform.Email;

                    // This is true only when both sign-up steps succeed. On that path SignUpStep2
                    // has not closed the loading popup, which is why it is closed here before the
                    // modal page is popped.
                    if (await SignUpStep1(userLoginInfo))
                    {
                        Global.ClosePopup(); 

                        await Navigation.PopModalAsync();
                    }
                }             
            }
            else
            {
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "There is no network connection."), true);
            }
        }

        /// <summary>
        /// Returns true only when the email is not yet registered, CreateUser succeeds and
        /// SignUpStep2 finds a verified record. Every path that returns false closes the loading
        /// popup before pushing an alert, so the caller does not close it. Exceptions thrown by the
        /// API calls, including those from inside SignUpStep2, are caught here and shown in an
        /// "Error" popup with the exception message.
        /// </summary>
        private async Task<bool> SignUpStep1(UserLoginInfo userLoginInfo)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);

                bool isUserExist = await AstroAPI.IsUserExist(userLoginInfo.EmailId.Trim());

                if (isUserExist)
                {
                    Global.ClosePopup();

                    await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Someone's already using that email."), true);
                }
                else
                {
                    bool createUser = await AstroAPI.CreateUser(userLoginInfo);

                    if (createUser)
                    {
                        if (await SignUpStep2(userLoginInfo))
                        {                            
                            return true;
                        }
                    }
                    else
                    {
                        Global.ClosePopup();

                        await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Sorry! We couldn't create your account."), true);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.ClosePopup();

                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", ex.Message), true);
            }
            return false;
        }

        /// <summary>
        /// Login state is set only when the fetched record has a non-null email and Verified is
        /// true. Otherwise the loading popup is closed, the email-verification notice is shown, and
        /// false is returned, so the caller keeps the sign-up page open.
        /// </summary>
        private async Task<bool> SignUpStep2(UserLoginInfo userLoginInfo)
        {

           UserLoginModel userInfo = await AstroAPI.GetUser(userLoginInfo.EmailId.Trim());

            string emailId = userInfo.Data.Email;

            bool verified = userInfo.Data.Verified;

            if (emailId != null && verified)
            {
                Global.LoginModel = new LoginModel();

                Global.LoginModel.Name = userInfo.Data.Name;

                Global.LoginModel.EmailId = userInfo.Data.Email;

                Global.LoginModel.Active = true;

                // Updates the saved login info when a stored record already exists, and inserts it
                // otherwise.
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
                Global.ClosePopup();

                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Thank you for signing up with Obralin.com. We have sent you an email to validate your Email ID. The Email has the verification link which will activate your memberships." + Environment.NewLine + Environment.NewLine + "The email should reach you within 5 minutes. Just check your inbox and if it is not there also check your SPAM/JUNK mail folder as sometimes the mail gets deposited there instead of the inbox." + Environment.NewLine + Environment.NewLine + "Once you activate your account you can enjoy the benefits of membership."), true);
            }
            return false;
        }

        /// <summary>
        /// Besides returning the result, this sets lblEmail as a side effect. A null or empty value
        /// gets the "enter your email" message, and a non-empty value rejected by
        /// Global.IsValidEmail gets the "not valid" message. It never hides the label, so any label
        /// left visible by Validate stays visible on success.
        /// </summary>
        private bool IsValidEmail(string emailId)
        {
            if (string.IsNullOrEmpty(emailId))
            {
                lblEmail.IsVisible = true;
                lblEmail.Text = "Please enter your email address";
                return false;
            }
            else
            {
                if (!Global.IsValidEmail(emailId))
                {
                    lblEmail.Text = "Email address is not valid";
                    lblEmail.IsVisible = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A shared TextChanged handler that dispatches on the sending Entry's ClassId. The XAML
        /// ClassId values must be exactly "Name", "Email" or "Password"; any other id changes
        /// nothing, and a sender that is not an Entry makes the cast throw.
        /// </summary>
        private void Validate(object sender, TextChangedEventArgs e)
        {
            switch (((Entry)sender).ClassId)
            {
                case "Name":

                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        lblName.IsVisible = false;
                    }
                    else
                    {
                        lblName.IsVisible = true;
                    }
                    break;

                case "Email":

                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        // The label is hidden first and shown again only if the new text fails
                        // Global.IsValidEmail, so it updates on every keystroke.
                        lblEmail.IsVisible = false;

                        if (!Global.IsValidEmail(e.NewTextValue))
                        {
                            lblEmail.Text = "Email address is not valid";

                            lblEmail.IsVisible = true;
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

                case "Password":

                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        lblPassword.IsVisible = false;
                    }
                    else
                    {
                        lblPassword.IsVisible = true;
                    }
                    break;
            }
        }
    }
}
