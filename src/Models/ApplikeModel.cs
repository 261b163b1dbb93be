using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// The launch count that decides when the rate popup shows, and the user's "never show again".
    /// </summary>
    public static class ApplikeModel
    {
        public class Applike
        {
            [PrimaryKey]
            public int Id { get; set; } = 1;
            public int LikeCount { get; set; }
            public bool IsNeverShow { get; set; }
        }

        public static Applike Get()
        {
            return Global.SQLiteConnection.Table<Applike>().First();
        }

        public static void Update(Applike model)
        {
            Global.SQLiteConnection.Update(model);
        }
    }
}
