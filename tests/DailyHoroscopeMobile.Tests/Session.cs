using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DailyHoroscopeMobile.Tests
{
    /// <summary>
    /// One run of the app on the phone stand-in, as `dotnet run --project stubs/Host` starts it, with
    /// its own data folder and what the stand-ins print kept in Output.
    /// </summary>
    sealed class Session : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        public string Folder { get; }
        public Phone Phone { get; private set; }
        public string Output => output.ToString();
        public string Screen => Phone.Screen();

        public Session(string folder = null)
        {
            Folder = folder ?? Directory.CreateTempSubdirectory("horoscope").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            Console.SetOut(TextWriter.Synchronized(output));
        }

        /// <summary>Starts the app; a page name opens that page on top, as the host's argument does.</summary>
        public Session Start(params string[] page)
        {
            Phone = new Phone(page);
            return this;
        }

        /// <summary>Starts the app on the same data folder, as many times as given.</summary>
        public Session StartTimes(int times)
        {
            for (int i = 0; i < times; i++)
                Start();
            return this;
        }

        /// <summary>Carries out the commands and returns the screen after the last.</summary>
        public string Do(params string[] commands)
        {
            foreach (string command in commands)
                Assert.Null(Phone.Do(command));
            return Screen;
        }

        public void Dispose() => Console.SetOut(console);

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
