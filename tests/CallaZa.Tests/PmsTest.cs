using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EldafenPms;
using Resto.Front.Api.CallaZa.Clients;
using Resto.Front.Api.CallaZa.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Resto.Front.Api.CallaZa.Tests
{
    /// <summary>
    /// Starts the PMS replacement with its shipped data on a free loopback port and points the
    /// plug-in's settings and client at it, as the plug-in's constructor does.
    /// </summary>
    public abstract class PmsTest : IDisposable
    {
        protected readonly PmsServer Pms;

        protected PmsTest()
        {
            PluginContext.Log = new ConsoleLog();
            int port = FreePort();
            Pms = new PmsServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"), port);
            Settings.Default["server"] = "http://127.0.0.1";
            Settings.Default["port"] = port.ToString();
            Settings.Default["apiKey"] = "local-pms-key";
            Settings.Default["hotelId"] = "eldafen-hotel-1";
            Settings.Default["retryDelaySeconds"] = 0;
            CallaZa._client = new PMSClient(Settings.Default.server, Settings.Default.port, Settings.Default.apiKey);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public virtual void Dispose() => Pms.Dispose();
    }
}
