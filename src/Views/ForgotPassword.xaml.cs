/*
 * Shows a popup form that takes an email address and requests a password recovery link for it. The
 * recover handler checks connectivity and the address, closes the form, shows a loading screen,
 * asks the API whether the user exists and, if so, requests the link. It then closes a popup
 * through Global.ClosePopup and shows an alert with the outcome. The submit-time check and the
 * live text-change check share one error label, and each sets both its text and its visibility.
 */
using System;
using System.Linq;
using DailyHoroscopeMobile.Api;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Views.PopupPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPassword : PopupPage
    {
        public ForgotPassword()
        {
            InitializeComponent();
        }

        async void ButtonClose_Clicked(object sender, EventArgs e) => await PopupNavigation.Instance.PopAsync(true);

        async void ButtonRecoverPassoword_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The request goes ahead if there is internet access or a WiFi profile; with
                // neither, the handler returns without any message.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet && !Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                {
                    return;
                }

                string emailId = txtEmail.Text;
                // On failure, IsValidEmail has already put the reason in lblEmail, and the form
                // stays open so the user can correct the address.
                if (!IsValidEmail(emailId))
                    return;

                // The form is popped before the loading screen is pushed, so it is no longer open
                // while the API calls run. Each outcome below calls Global.ClosePopup before
                // pushing its alert.
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);
                // Both API calls get the trimmed address, while validation checked the raw text.
                bool isUserExists = await AstroAPI.IsUserExist(emailId.Trim());
                if (isUserExists)
                {
                    bool isSuccess = await AstroAPI.ForgotPassword(emailId.Trim());
                    if (isSuccess)
                    {
                        Global.ClosePopup();
                        await PopupNavigation.Instance.PushAsync(new AlertPopUp("Success", "We processed your password recovery request!" + Environment.NewLine + Environment.NewLine +
                            "A password recovery link has been sent to your email id. Please check your email in a few minutes" + Environment.NewLine + Environment.NewLine +
                            "If you don't find the email in your inbox, please look in the Updates, Promotions & the Spam folders too."), true);
                    }
                    else
                    {
                        Global.ClosePopup();
                        await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Sorry! We couldn't send you a password retrieval link"), true);
                    }
                }
                else
                {
                    Global.ClosePopup();
                    await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Sorry! We couldn't send you a password retrieval link" + Environment.NewLine +
                        "We ran into an error trying to send you the link. The error we encountered is below" + Environment.NewLine + Environment.NewLine +
                        "* This email id does not exist. Please sign up."), true);
                }
            }
            catch(Exception exc)
            {
                // Any exception from the popup calls or the API ends up here, and its message is
                // shown as an error alert.
                Global.ClosePopup();
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", exc.Message), true);
            }
        }

        bool IsValidEmail(string emailId)
        {
            // Null or empty input shows the prompt to enter an address rather than the format
            // error.
            if (string.IsNullOrEmpty(emailId))
            {
                lblEmail.IsVisible = true;
                lblEmail.Text = "Please enter your email address";
                return false;
            }

            if (!Global.IsValidEmail(emailId))
            {
                lblEmail.Text = "Email address is not valid";
                lblEmail.IsVisible = true;
                return false;
            }
            return true;
        }

        void Validate(object sender, TextChangedEventArgs e)
        {
            // Only the entry whose ClassId is "Email ID" is checked here.
            if ((sender as Entry).ClassId == "Email ID")
            {
                // For non-empty text, the label is hidden and then shown again only if the format
                // check fails. For example, typing "a@" shows "Email address is not valid", and
                // clearing the field shows the prompt to enter an address.
                if (!string.IsNullOrEmpty(e.NewTextValue))
                {
                    lblEmail.IsVisible = false;
                    if (!Global.IsValidEmail(e.NewTextValue))
                    {
                        lblEmail.Text = "Email address is not valid";
                        lblEmail.IsVisible = true;
                    }
                    else
                        lblEmail.IsVisible = false;
                }
                else
                {
                    lblEmail.IsVisible = true;
                    lblEmail.Text = "Please enter your email address";
                }
            }
        }
    }
}
