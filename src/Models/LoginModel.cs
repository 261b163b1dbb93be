using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// The signed-in account; the table holds one row.
    /// </summary>
    public class LoginModel
    {
        [PrimaryKey]
        public int Id { get; set; } = 1;
        public string Name { get; set; }
        public string EmailId { get; set; }
        public bool Active { get; set; }
    }
}
