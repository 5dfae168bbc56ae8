/*
 * Exercises the NorvoZo clock, its fallback between time sources, service start-up and
 * session-event sending against the HTTP and SNTP server that the shared StandIns fixture runs on
 * a loopback port. Tests check what reached that server by reading Received(). Tests that start
 * the clock's or the service's background work go through WithoutTestContext. The constructor
 * moves ServiceSetting.xml aside through Backup, so settings stored by these tests are removed and
 * the earlier file comes back when the fixture is disposed.
 */
extern alias NorvoZoExe;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AuthLib;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;
using NorvoZo;
using NorvoZo.eventlog;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every class in this collection gets the same StandIns instance, so one server and one port
    /// serve all its tests.
    /// </summary>
    [Collection("stand-ins")]
    public class NorvoZoTests
    {
        private readonly StandIns _standIns;

        public NorvoZoTests(StandIns standIns)
        {
            _standIns = standIns;
            // xunit builds a new class instance per test, but Backup ignores a path it already
            // holds, so only the first test moves the file aside.
            _standIns.Backup(Path.Combine(CommonUtility.GetCommonDataFolder("db"), "ServiceSetting.xml"));
        }

        /// <summary>The clock's background workers never end: started under xunit's context, the run would wait for them.</summary>
        private static void WithoutTestContext(Action test)
        {
            // Task.Run leaves xunit's synchronization context behind, and GetResult rethrows a
            // failed assertion as itself rather than wrapped in an AggregateException.
            System.Threading.Tasks.Task.Run(test).GetAwaiter().GetResult();
        }

        [Fact]
        public void ClockKeepsAdvancingTimeFromNtpAndStoresTheServerSettings() => WithoutTestContext(() =>
        {
            Settings.InitSettings();
            var adjuster = new TimeAdjuster();
            Assert.Equal("OK", adjuster.InitTimerecorderSettings(false, null)["result"]);
            adjuster.StartCurrentTimeStampWorker();
            // NTP is expected because the fixture's data file points NtpHostName at its own SNTP
            // listener.
            Assert.Equal(TimeManager.TimeStatus.NTP, adjuster.TimeManager.UseTimeStatus);
            var first = adjuster.CurrentTime;
            Assert.True(Math.Abs((first - DateTime.UtcNow).TotalSeconds) < 5);
            // After 2.6 s the clock should have moved by about 2.6 s; the range of 1 to 4 s leaves
            // room for how often the worker updates it.
            Thread.Sleep(2600);
            Assert.InRange((adjuster.CurrentTime - first).TotalSeconds, 1, 4);

            // the server is unreachable: the settings come from the local store
            var offline = Settings.getConfig();
            // Nothing listens on loopback port 1, so the request to the server fails.
            offline.Host = "127.0.0.1:1";
            Thread.Sleep(500);
            var stored = NorvoZo.Entity.Timerecorder.GetLocalServiceData(offline, false, true);
            Assert.Equal(DataSetResult.RESULT.LOCAL, stored.Result);
            // The NTP host read back matches the one InitTimerecorderSettings received from the
            // server above, which shows it was stored locally.
            Assert.Equal("127.0.0.1:" + _standIns.Port, stored.LocalServiceDTO.NtpHostName);
        });

        [Fact]
        public void TimeSourceFallsBackFromNtpToServerToLocalClock()
        {
            // With the NTP host unreachable, GetTime has to ask the server for the time.
            var noNtp = new LocalServiceDTO { NtpHostName = "127.0.0.1:1" };
            var server = new TimeManager(noNtp, Settings.getConfig());
            Assert.True(Math.Abs((server.GetTime(false) - DateTime.UtcNow).TotalSeconds) < 5);
            Assert.Equal(TimeManager.TimeStatus.SERVER, server.UseTimeStatus);

            var offline = Settings.getConfig();
            // With both NTP and the server unreachable, only the machine clock is left.
            offline.Host = "127.0.0.1:1";
            var local = new TimeManager(noNtp, offline);
            local.GetTime(false);
            Assert.Equal(TimeManager.TimeStatus.LOCAL, local.UseTimeStatus);
        }

        [Fact]
        public void ServiceStartsBeforeTheSetUpOnTheLocalClock() => WithoutTestContext(() =>
        {
            var configApp = Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_app");
            // Moving config_app away makes the service start as though set-up had never run; the
            // test passes if no exception is thrown.
            File.Move(configApp, configApp + ".moved");
            try
            {
                var service = new NotificationServer();
                service.Start();
                service.SessionChange("SessionLogon", 1);
                service.Stop();
            }
            finally
            {
                // Putting config_app back even on failure keeps it in place for the later tests in
                // the collection.
                File.Move(configApp + ".moved", configApp);
            }
        });

        [Fact]
        public void SessionEventsAndEventLogCatchUpReachTheServer() => WithoutTestContext(() =>
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            // Counting the lines first limits the checks below to what this test sends.
            var before = _standIns.Received().Length;
            var service = new NotificationServer();
            service.Start();
            try
            {
                service.SessionChange("SessionLogon", 1);
                service.SessionChange("SessionLock", 1);
                service.SessionChange("RemoteConnect", 1);

                // a send that fails is kept and sent again later
                SetupStandIn.Program.Run(1);
                service.SessionChange("SessionUnlock", 1);
                SetupStandIn.Program.Run(_standIns.Port);
                Assert.Equal(before + 5, _standIns.Received().Length);
                // SendCache sends what was kept from the failed unlock.
                service.SendCache();
            }
            finally
            {
                service.Stop();
            }

            // Field 4 of each tab-separated line holds the event, kept only from this test's lines
            // for uid 1001.
            var events = _standIns.Received().Skip(before).Where(l => l.Contains("uid=1001")).Select(l => l.Split('\t')[4]).ToArray();
            // the event log since boot at the start: logon, lock, unlock; then the live events
            Assert.Equal(new[] { "event=c905", "event=c907", "event=c908", "event=c905", "event=c907", "event=c908" }, events);
            Assert.Contains("con=1", _standIns.Received().Last());

            // an event read again gets the same uniq, so the server can tell a resend
            string[] Uniqs() => new BeforeStartEventLogManager("Security", NorvoZoExe::System.Diagnostics.Eventing.Reader.PathType.LogName).getLogs().Select(EventLogUtil.createUniq).ToArray();
            Assert.Equal(Uniqs(), Uniqs());
            // and it reaches the server as it was made, '+' included
            var sent = _standIns.Received().Select(l => l.Split('\t')[5]).Where(f => f.StartsWith("uniq=elog;")).ToArray();
            // The three sent items are the logon, lock and unlock read from the event log.
            Assert.Equal(3, sent.Length);
            // Every uniq the server received must be one of those just computed, compared
            // character for character.
            Assert.Subset(Uniqs().Select(u => "uniq=" + u).ToHashSet(), sent.ToHashSet());
        });
    }
}
