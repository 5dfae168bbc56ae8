// Stand-in for the Topshelf service host (not served here), with only the members that the
// services' Program classes call. With no verb it runs the service in the console: Start, then
// Stop on Ctrl+C or at the end of input. Each input line "REASON SESSION_ID" (for example
// "SessionLock 1") is handed to the service's session-change handler, as the service control
// manager would. The install/uninstall verbs have no service manager to talk to here and are only
// reported.
using System;
using System.Threading;

namespace Topshelf
{
    public static class HostFactory
    {
        public static int Run(Action<HostConfigurator> configure)
        {
            var host = new HostConfigurator();
            configure(host);
            return host.Run(Environment.GetCommandLineArgs());
        }
    }

    public class HostConfigurator
    {
        private IServiceRunner _service;
        private string _serviceName;

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            _service = service;
        }

        /// <summary>
        /// These setters ignore their arguments here, unlike Topshelf, which keeps them for
        /// installing the service.
        /// </summary>
        public void RunAsLocalSystem() { }
        public void SetDescription(string description) { }
        public void SetDisplayName(string displayName) { }
        public void SetServiceName(string serviceName) { _serviceName = serviceName; }
        /// <summary>
        /// This does nothing here, and session changes read from input are passed on whether or not
        /// it was called. Topshelf delivers session changes only after it is called.
        /// </summary>
        public void EnableSessionChanged() { }
        /// <summary>
        /// The recovery settings are dropped here, whereas Topshelf applies them when it installs
        /// the service.
        /// </summary>
        public void EnableServiceRecovery(Action<ServiceRecoveryConfigurator> configure) { configure(new ServiceRecoveryConfigurator()); }

        internal int Run(string[] commandLine)
        {
            var verb = commandLine.Length > 1 ? commandLine[1].ToLowerInvariant() : "";
            // These verbs only print a message here, unlike Topshelf, which registers or removes
            // the Windows service.
            if (verb == "install" || verb == "uninstall")
            {
                Console.WriteLine("{0}: no service control manager here; the service {1} was not {2}ed.", verb, _serviceName, verb);
                return 0;
            }

            _service.Start();
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2 && Enum.TryParse(parts[0], out SessionChangeReasonCode reason) && int.TryParse(parts[1], out int sessionId))
                    {
                        _service.SessionChanged(new SessionChangedArguments(reason, sessionId));
                    }
                }
                stopped.Set();
            }) { IsBackground = true }.Start();
            stopped.WaitOne();
            _service.Stop();
            return 0;
        }
    }

    internal interface IServiceRunner
    {
        void Start();
        void Stop();
        void SessionChanged(SessionChangedArguments arguments);
    }

    public class ServiceConfigurator<T> : IServiceRunner where T : class
    {
        private Func<string, T> _factory;
        private Action<T> _start;
        private Action<T> _stop;
        private Action<T, SessionChangedArguments> _sessionChanged;
        private T _service;

        public void ConstructUsing(Func<string, T> factory) { _factory = factory; }
        public void WhenStarted(Action<T> start) { _start = start; }
        public void WhenStopped(Action<T> stop) { _stop = stop; }
        public void WhenSessionChanged(Action<T, SessionChangedArguments> sessionChanged) { _sessionChanged = sessionChanged; }

        void IServiceRunner.Start()
        {
            _service = _factory(typeof(T).Name);
            _start(_service);
        }

        void IServiceRunner.Stop() { _stop(_service); }

        void IServiceRunner.SessionChanged(SessionChangedArguments arguments) { _sessionChanged?.Invoke(_service, arguments); }
    }

    public class ServiceRecoveryConfigurator
    {
        public void RestartService(int delayInMinutes) { }
        public void SetResetPeriod(int days) { }
    }

    public enum SessionChangeReasonCode
    {
        ConsoleConnect = 1,
        ConsoleDisconnect = 2,
        RemoteConnect = 3,
        RemoteDisconnect = 4,
        SessionLogon = 5,
        SessionLogoff = 6,
        SessionLock = 7,
        SessionUnlock = 8,
        SessionRemoteControl = 9,
    }

    public class SessionChangedArguments
    {
        public SessionChangedArguments(SessionChangeReasonCode reasonCode, int sessionId)
        {
            ReasonCode = reasonCode;
            SessionId = sessionId;
        }

        public SessionChangeReasonCode ReasonCode { get; }
        public int SessionId { get; }
    }
}
