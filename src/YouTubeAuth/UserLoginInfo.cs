using DailyHoroscopeMobile.Models;

namespace DailyHoroscopeMobile.YouTubeAuth
{
    /// <summary>
    /// What the sign-in and sign-up forms send to the account service; Password is encrypted.
    /// </summary>
    public class UserLoginInfo
    {
        public string Name { get; set; }
        public string EmailId { get; set; }
        public string Password { get; set; }
        public AuthPlatform Platform { get; set; }
    }
}
