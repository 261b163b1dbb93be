/*
 * Shows the finance reading for the house the Moon's sign makes from the user's sign.
 */
using DailyHoroscopeMobile.ViewModel;
using Xamarin.Forms;

namespace DailyHoroscopeMobile.ViewModels
{
    public class FinanceviewModel : BaseViewModel
    {
        public string Financestring { get; } = RashifalviewModel.ReadingForHouse(DependencyService.Get<ISQLite>().Finance());
    }
}
