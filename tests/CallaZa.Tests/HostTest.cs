using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.FrontHost;
using Resto.Front.Api.Host;

namespace Resto.Front.Api.CallaZa.Tests
{
    /// <summary>
    /// The in-memory host as the start builds it, beside the PMS replacement, with the plug-in's
    /// static state set as its constructor sets it (the constructor itself needs WPF).
    /// </summary>
    public abstract class HostTest : PmsTest
    {
        protected readonly HostOperations Host = Program.NewHost();
        protected readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "callaza-" + Guid.NewGuid());

        protected HostTest()
        {
            Directory.CreateDirectory(DataDirectory);
            PluginContext.Operations = Host;
            PluginContext.Notifications = new HostNotifications();
            PluginContext.Integration = new HostIntegration(DataDirectory);
            CallaZa.Storage = new ListStorage<CallaZa.EldafenData>("data.json");
            CallaZa.currency = PluginContext.Operations.GetHostRestaurant().Currency.IsoName;
        }

        protected Order RoomChargedOrder(string roomNumber) => Program.RoomChargedOrder(Host, roomNumber);

        /// <summary>Calls one of the plug-in's host handlers on an instance that skipped the WPF constructor.</summary>
        protected static void Raise(string handler, object argument)
        {
            try
            {
                typeof(CallaZa).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(FormatterServices.GetUninitializedObject(typeof(CallaZa)), new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(DataDirectory, true);
        }
    }
}
