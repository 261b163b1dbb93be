using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// CountryId holds the name of the city's country, as the city list shows it.
    /// </summary>
    public class City
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string CountryId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
