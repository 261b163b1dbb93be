/*
 * Lets view models notify bound views when a property changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace DailyHoroscopeMobile.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no argument, the calling member's name is passed, so a property setter names
        /// itself.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
