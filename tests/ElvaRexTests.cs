using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AuthLib;
using DeskTopTimerecorder.Utility;
using ElvaRex;
using Xunit;

namespace Tests
{
    [Collection("stand-ins")]
    public class ElvaRexTests
    {
        private readonly StandIns _standIns;

        public ElvaRexTests(StandIns standIns)
        {
            _standIns = standIns;
        }

        [Fact]
        public void ServiceTickSyncsEveryUsersConfigAndOtpFiles()
        {
            var taro = _standIns.WriteUsr("S-1-5-21-0-0-0-7001", "demo", "taro", 1001, "taro-pass", "sync-1001");
            var hanako = _standIns.WriteUsr("S-1-5-21-0-0-0-7002", "demo", "hanako", 1002, "hanako-pass", "sync-1002");
            var stale = _standIns.WriteUsr("S-1-5-21-0-0-0-7003", "demo", "taro", 1001, "taro-pass", "old-token");

            var service = new CredentialSyncService();
            // timerCallback is private, so a single tick is invoked by reflection with a null
            // state.
            typeof(CredentialSyncService).GetMethod("timerCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });

            IAuthSetter authSetter = new AuthSetter();
            IAuthLib authLib = new AdaptedEncrypter();
            // Config bits are pw 0x01, otp 0x02 and pw+otp 0x04. The first user gets pw and pw+otp
            // with no otp file; the second gets otp only, plus a local copy of the server's OTP
            // key.
            Assert.Equal(0x01 | 0x04, authSetter.GetAuthConfigValueOne(Path.Combine(taro, "config", "config"), "pw,otp,pw+otp"));
            Assert.False(File.Exists(Path.Combine(taro, "otp", "otp")));
            Assert.Equal(0x02, authSetter.GetAuthConfigValueOne(Path.Combine(hanako, "config", "config"), "pw,otp,pw+otp"));
            Assert.Equal(_standIns.ServerUser("hanako", "OtpKey"), authLib.DecryptFileToString(Path.Combine(hanako, "otp", "otp")));
            // a user whose sync token the server refuses is left as it was
            Assert.False(Directory.Exists(Path.Combine(stale, "config")));
        }

        [Fact]
        public void AuthLogUploadMergesFailuresAndKeepsRefusedRecords()
        {
            _standIns.WriteUsr("S-1-5-21-0-0-0-7101", "demo", "taro", 1001, "taro-pass", "sync-1001");
            _standIns.WriteUsr("S-1-5-21-0-0-0-7102", "demo", "ghost", 4242, "x", "x");
            var logFile = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, "authLog.txt");
            var listFile = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, "authLogList.txt");
            _standIns.Backup(logFile);
            _standIns.Backup(listFile);
            var refused = "2026/12/01 09:00:05,S-1-5-21-0-0-0-7102,u5,1,pw,,0,0.5";
            File.WriteAllLines(logFile, new[]
            {
                "2026/12/01 09:00:00,S-1-5-21-0-0-0-7101,u1,0,otp,otp,0,0.1",
                "2026/12/01 09:00:01,S-1-5-21-0-0-0-7101,u2,0,otp,otp,0,0.2",
                "2026/12/01 09:00:02,S-1-5-21-0-0-0-7101,u3,0,otp,otp,0,0.3",
                "2026/12/01 09:00:03,S-1-5-21-0-0-0-7101,u4,1,pw+otp,,0,0.9",
                refused,
            });
            Settings.InitSettings();
            // The count of requests the server has received so far is taken first, so only
            // requests sent by this sync are checked.
            var before = _standIns.Received().Length;

            Assert.True(new AuthLogSync().StartSync());

            var sent = _standIns.Received().Skip(before).ToArray();
            Assert.Equal(2, sent.Length);
            // The first user's three failed otp attempts are merged into a single record with
            // auth_count=3, and the later successful attempt is sent on its own with auth_count=1.
            Assert.Contains("cid=c401\tcred_subtype=0\tauth_count=3\tauth_result=0", sent[0]);
            Assert.Contains("uid=1001\tcid=c301c401\tcred_subtype=0\tauth_count=1\tauth_result=1", sent[1]);
            // After the upload the log file is left empty, and only the refused record is kept in
            // authLogList.txt.
            Assert.Equal(0, new FileInfo(logFile).Length);
            Assert.Equal(new[] { refused }, File.ReadAllLines(listFile));
        }
    }
}
