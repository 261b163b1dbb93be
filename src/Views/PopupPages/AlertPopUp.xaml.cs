/*
 * Shows a popup that displays the given heading and subheading, and closes it by popping the top
 * Rg.Plugins popup when OK is tapped.
 */
using System;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUp
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }

        public AlertPopUp(string heading, string subHeading)
        {
           
            Heading = heading;
            SubHeading = subHeading;

            InitializeComponent();
            // Bind has to run after InitializeComponent, because the labels it fills only exist
            // once the XAML is loaded.
            Bind();    
        }

        void Bind()
        {
            HeadingLbl.Text = Heading;
            SubHeadingLbl.Text = SubHeading;
        }

        void btnOk_Clicked(System.Object sender, System.EventArgs e)
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
