using SQLite;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// The last day the app was started on, as dd/MM/yyyy.
    /// </summary>
    public static class AppUpdateModel
    {
        public class AppUpdate
        {
            [PrimaryKey]
            public int Id { get; set; } = 1;
            public string ShowDate { get; set; }
        }

        public static AppUpdate Get()
        {
            return Global.SQLiteConnection.Table<AppUpdate>().First();
        }

        public static void Update(AppUpdate model)
        {
            Global.SQLiteConnection.Update(model);
        }
    }
}
