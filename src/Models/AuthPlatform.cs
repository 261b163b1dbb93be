namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// Numbering starts at 1, so Facebook is 2 and Email 3.
    /// </summary>
    public enum AuthPlatform
    {
        Gmail = 1,
        Facebook,
        Email
    }
}
