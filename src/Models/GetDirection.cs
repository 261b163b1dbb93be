namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// Where a city lies: degrees north and east, negative for south and west.
    /// </summary>
    public class GetDirection
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
