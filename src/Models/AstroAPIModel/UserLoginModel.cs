namespace DailyHoroscopeMobile.Models.AstroAPIModel
{
    /// <summary>
    /// The account service's answer to a user look-up.
    /// </summary>
    public class UserLoginModel
    {
        public bool Error { get; set; }
        public UserLoginData Data { get; set; }
    }

    public class UserLoginData
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public bool Verified { get; set; }
    }
}
