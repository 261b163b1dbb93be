/*
 * Wraps the account service's user calls. Each public method sends its arguments as JSON through
 * Post to a path under the service URL. It then reads the parsed reply in one of two ways: it
 * casts the "data" field to a boolean, or it maps the whole reply to a model. Post throws on a
 * failed status, so callers never receive a reply for a failed request.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DailyHoroscopeMobile.Constants;
using DailyHoroscopeMobile.Models.AstroAPIModel;
using DailyHoroscopeMobile.YouTubeAuth;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DailyHoroscopeMobile.Api
{
    /// <summary>
    /// The account service. Each call posts JSON and gets back an object with "error" and "data".
    /// </summary>
    public static class AstroAPI
    {
        /// <summary>
        /// One static client is shared by every call in the class, rather than one per request.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        static async Task<JObject> Post(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await client.PostAsync(AppConstants.ServiceUrl + path, content);
            // A non-success status throws HttpRequestException before any parsing happens.
            response.EnsureSuccessStatusCode();
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>error is true when no account has that address; data tells whether the password matches.</summary>
        public static async Task<dynamic> IsPasswordValid(string emailId, string password)
        {
            return await Post("/api/user/password", new { emailId, password });
        }

        public static async Task<bool> IsUserExist(string emailId)
        {
            // The cast throws if "data" is missing or is not a boolean; it does not return false
            // in that case.
            return (bool)(await Post("/api/user/exists", new { emailId }))["data"];
        }

        public static async Task<UserLoginModel> GetUser(string emailId)
        {
            // ToObject maps the reply's "error" and "data" fields onto Error and Data. Newtonsoft
            // matches the names without regard to case.
            return (await Post("/api/user/get", new { emailId })).ToObject<UserLoginModel>();
        }

        public static async Task<bool> CreateUser(UserLoginInfo userLoginInfo)
        {
            return (bool)(await Post("/api/user/create", userLoginInfo))["data"];
        }

        public static async Task<bool> ForgotPassword(string emailId)
        {
            return (bool)(await Post("/api/user/forgotpassword", new { emailId }))["data"];
        }
    }
}
