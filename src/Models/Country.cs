/*
 * A country row; each city names its country by Name, not Id.
 */
using SQLite;

namespace DailyHoroscopeMobile.Models
{
    public class Country
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
