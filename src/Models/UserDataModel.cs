using System;
using DailyHoroscopeMobile.ViewModel;

namespace DailyHoroscopeMobile.Models
{
    public static class UserDataModel
    {
        /// <summary>
        /// What the user has given so far on the details form; choosing a city is announced.
        /// </summary>
        public class UserData : BaseViewModel
        {
            string city;

            public string Name { get; set; }
            public DateTime DateOfBirth { get; set; } = DateTime.Today;

            public string City
            {
                get => city;
                set
                {
                    city = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
