/*
 * A popup page from the Rg.Plugins.Popup library, with its content defined in compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoadScreen : PopupPage
	{
		public LoadScreen()
		{
			// Builds the controls declared in the paired XAML; without this call the popup has no
			// content.
			InitializeComponent();
		}
	}
}
