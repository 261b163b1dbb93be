using Xamarin.Forms;

namespace DailyHoroscopeMobile.Classes
{
    /// <summary>
    /// An entry with a rounded border; the phone's renderer draws it.
    /// </summary>
    public class EntryCustom : Entry
    {
        public int CornerRadius { get; set; }
        public bool IsCurvedCornersEnabled { get; set; }
        public Color BorderColor { get; set; }
    }
}
