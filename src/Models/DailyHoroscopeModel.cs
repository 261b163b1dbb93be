using System;
using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// The user's record: name, birth and the moon sign found from it.
    /// </summary>
    public class DailyHoroscopeModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string City { get; set; }
        public string Sign { get; set; }
    }
}
