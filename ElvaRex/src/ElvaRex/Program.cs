/*
 * Hosts CredentialSyncService as a Windows service through Topshelf, wiring service start and stop
 * to its Start and Stop methods and naming the service from assembly attributes.
 */
using Topshelf;
using System.Reflection;
using System.Net;
using DeskTopTimerecorder.Control;

namespace ElvaRex
{
    class Program
    {
        static void Main(string[] args)
        {
            HostFactory.Run(x =>
            {
                // Set before the service starts so later HTTP connections in the process use these
                // protocols.
                ServicePointManager.SecurityProtocol = NetworkController.SecurityProtocolType;
                x.Service<CredentialSyncService>(s =>
                {
                    s.ConstructUsing(name => new CredentialSyncService());
                    s.WhenStarted(tc => tc.Start());
                    s.WhenStopped(tc => tc.Stop());
                });

                var assembly = Assembly.GetExecutingAssembly();
                // Service name and display name both come from the assembly name; the description
                // joins the product and description attributes with a space.
                var product = ((AssemblyProductAttribute)assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
                var desc = ((AssemblyDescriptionAttribute)assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                var description = string.Format("{0} {1}", product, desc);
                var serviceName = assembly.GetName().Name;

                x.RunAsLocalSystem();
                x.SetDescription(description);
                x.SetDisplayName(serviceName);
                x.SetServiceName(serviceName);
                // After a failure the service restarts after one minute for the first and second
                // failure, and the failure count resets after one day.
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
