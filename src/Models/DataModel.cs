using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// One reading: Type is Horoscope, Finance or Travel; House is 1 to 12.
    /// </summary>
    public class DataModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        public int House { get; set; }
        public string Prediction { get; set; }
    }
}
