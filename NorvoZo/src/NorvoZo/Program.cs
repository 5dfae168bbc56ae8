/*
 * Hosts NotificationServer as a Windows service under Topshelf, running as LocalSystem with its
 * name and description taken from this assembly, restarting on failure, and passing session
 * changes on to the server.
 */
using Topshelf;
using System.Reflection;
using System.Net;
using DeskTopTimerecorder.Control;

namespace NorvoZo
{
    class Program
    {
        static void Main(string[] args)
        {
            HostFactory.Run(x =>
            {
                ServicePointManager.SecurityProtocol = NetworkController.SecurityProtocolType;
                x.Service<NotificationServer>(s =>
                {
                    s.ConstructUsing(name => new NotificationServer());
                    s.WhenStarted(tc => tc.Start());
                    s.WhenStopped(tc => tc.Stop());
                    // The reason code is passed as its enum name text, for example "SessionLogon",
                    // together with the numeric ID of the session that changed.
                    s.WhenSessionChanged((tc, changed) => tc.SessionChange(changed.ReasonCode.ToString(), changed.SessionId));
                });

                var assembly = Assembly.GetExecutingAssembly();
                var product = ((AssemblyProductAttribute)assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
                var desc = ((AssemblyDescriptionAttribute)assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                var serviceName = assembly.GetName().Name;

                x.RunAsLocalSystem();
                x.SetDescription(string.Format("{0} {1}", product, desc));
                x.SetDisplayName(serviceName);
                x.SetServiceName(serviceName);
                // Without this call the host does not subscribe to session changes, so the
                // WhenSessionChanged handler above would never run.
                x.EnableSessionChanged();
                x.EnableServiceRecovery(rc =>
                {
                    rc.RestartService(1);
                    rc.RestartService(1);
                    rc.SetResetPeriod(1);
                });
            });
        }
    }
}
