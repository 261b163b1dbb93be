// Stand-in for the services the app calls (the account service behind Api.AstroAPI, a sign-in
// service, and PagePop's city lookup), on 127.0.0.1 only. Accounts live in memory; a new account is
// unverified and its verification link is printed in place of the e-mail; opening the link verifies
// it. Forgot-password prints a reset link. The city lookup answers from a small list of its own.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Server
{
    public class ServiceStandIn
    {
        record Account(string Name, string EmailId, string Password)
        {
            public bool Verified { get; set; }
        }

        static readonly (string Country, string City)[] Cities =
        {
            ("India", "Delhi"), ("India", "New Delhi"), ("India", "Mumbai"), ("India", "Pune"), ("India", "Patna"),
            ("India", "Dehradun"), ("Nepal", "Kathmandu"), ("Nepal", "Pokhara"), ("United Kingdom", "London"),
            ("United Kingdom", "Leeds"), ("United States", "New York"), ("United States", "Newark"),
        };

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        readonly HttpListener listener = new HttpListener();
        readonly ConcurrentDictionary<string, Account> accounts = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly ConcurrentDictionary<string, string> verifications = new ConcurrentDictionary<string, string>();

        public string Url { get; }

        public ServiceStandIn(int port)
        {
            Url = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop() => listener.Stop();

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body = new StreamReader(request.InputStream).ReadToEnd();
            Account asked = body.Length > 0 ? JsonSerializer.Deserialize<Account>(body, Json) : null;
            accounts.TryGetValue(asked?.EmailId ?? "", out Account account);
            object answer;
            switch (request.Url.AbsolutePath)
            {
                case "/api/getcities":
                    string country = request.QueryString["country"] ?? "", typed = request.QueryString["cit"] ?? "";
                    answer = new { cities = Cities.Where(c => c.Country.Equals(country, StringComparison.OrdinalIgnoreCase) && c.City.StartsWith(typed, StringComparison.OrdinalIgnoreCase)).Select(c => c.City) };
                    break;
                case "/api/user/exists":
                    answer = new { error = false, data = account != null };
                    break;
                case "/api/user/password":
                    answer = new { error = account == null, data = account != null && account.Password == asked.Password };
                    break;
                case "/api/user/get":
                    answer = new { error = account == null, data = account == null ? null : new { name = account.Name, email = account.EmailId, verified = account.Verified } };
                    break;
                case "/api/user/create":
                    bool created = accounts.TryAdd(asked.EmailId, asked with { Verified = false });
                    if (created)
                    {
                        string token = Guid.NewGuid().ToString("N");
                        verifications[token] = asked.EmailId;
                        Console.WriteLine($"[server] verification link for {asked.EmailId}: {Url}/api/user/verify?token={token}");
                    }
                    answer = new { error = !created, data = created };
                    break;
                case "/api/user/verify":
                    bool verified = verifications.TryRemove(request.QueryString["token"] ?? "", out string email);
                    if (verified)
                        accounts[email].Verified = true;
                    answer = new { error = !verified, data = verified };
                    break;
                case "/api/user/forgotpassword":
                    if (account != null)
                        Console.WriteLine($"[server] password reset link for {account.EmailId}: {Url}/api/user/reset?token={Guid.NewGuid():N}");
                    answer = new { error = account == null, data = account != null };
                    break;
                default:
                    context.Response.StatusCode = 404;
                    answer = new { error = true, data = "no such service" };
                    break;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, Json));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    static class Program
    {
        /// <summary>`dotnet run --project stubs/Server [-- PORT]`: serves until it is stopped.</summary>
        static void Main(string[] args)
        {
            var server = new ServiceStandIn(args.Length > 0 ? int.Parse(args[0]) : 5080);
            Console.WriteLine($"[server] listening on {server.Url}");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
