using System;
using Server;

namespace DailyHoroscopeMobile.Tests
{
    /// <summary>The service stand-in in this process on a free loopback port, with the app pointed at it.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServiceStandIn Server { get; } = new ServiceStandIn(Session.FreePort());

        public ServerFixture() => Environment.SetEnvironmentVariable("HOROSCOPE_SERVICE_URL", Server.Url);

        public void Dispose() => Server.Stop();
    }
}
