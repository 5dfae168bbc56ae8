/*
 * Checks three parts of the authentication library against real files on disk: encryption of a
 * stored secret, the bit value read from an auth config file, and message lookup in the downloaded
 * i18n catalog. The two tests that use a shared path move any existing file at that path to a
 * .testbak name first. Their finally blocks delete what the test wrote and move the .testbak file
 * back, so a run leaves an existing file where it was.
 */
using System.Collections.Generic;
using System.IO;
using AuthLib;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;
using Xunit;

namespace Tests
{
    public class AuthLibTests
    {
        [Fact]
        public void ProtectedFileReadsBackAndLegacyAesFileStillReads()
        {
            var file = Path.GetTempFileName();
            try
            {
                IAuthLib authLib = new AdaptedEncrypter();
                // The written file must differ from the plain text, and DecryptFileToString must
                // give back the same string, multi-byte characters included; the static
                // GetEncryptString/GetDecryptString pair is checked on the same round trip without
                // a file.
                authLib.EncryptStringToFile("secret パスワード", file);
                Assert.NotEqual("secret パスワード", File.ReadAllText(file));
                Assert.Equal("secret パスワード", authLib.DecryptFileToString(file));
                Assert.Equal("secret パスワード", AdaptedEncrypter.GetDecryptString(AdaptedEncrypter.GetEncryptString("secret パスワード")));

                // A file written by AesEncrypter is read back through AdaptedEncrypter, so its
                // DecryptFileToString has to read this format as well as its own.
                new AesEncrypter().EncryptStringToFile("legacy", file);
                Assert.Equal("legacy", authLib.DecryptFileToString(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AuthConfigBitsFollowTheKeysOrderAndAMissingFileIsMinusOne()
        {
            var file = CommonUtility.GetConfigFile();
            if (File.Exists(file)) File.Move(file, file + ".testbak");
            try
            {
                IAuthSetter reader = new AuthSetter();
                // With the config file moved away, reading it gives -1 rather than an exception.
                Assert.Equal(-1, reader.GetAuthConfigValueOne(file, "pw,otp"));

                var authSetter = new AuthSetter();
                authSetter.AuthConfigList[AuthSetter.AuthKey.PW] = 1;
                CommonUtility.RegisterAuthConfig(authSetter, Path.GetDirectoryName(file));
                // Only PW is set to 1. With the keys string "otp,pw", PW is the second key and so
                // gives bit 0x02, not 0x01: a bit's position follows the order of keys in the
                // string.
                Assert.Equal(0x02, reader.GetAuthConfigValueOne(file, "otp,pw"));
            }
            finally
            {
                File.Delete(file);
                if (File.Exists(file + ".testbak")) File.Move(file + ".testbak", file);
            }
        }

        [Fact]
        public void I18nGivesTheCatalogsTextForAKeyOrTheDefault()
        {
            var file = Path.Combine(CommonUtility.GetCommonDataFolder(I18n.BaseDirName), I18n.fileName);
            if (File.Exists(file)) File.Move(file, file + ".testbak");
            try
            {
                I18n.MakeI18nMessageFile(new List<I18nDTO> { new I18nDTO { PropertieKey = "ClientApp.AuthLib.503", Content = "catalog text" } });
                // The catalog entry ClientApp.AuthLib.503 is found by the short key "503", and
                // AuthSetter's display name for PW comes from that same entry.
                Assert.Equal("catalog text", I18n.GetMessage("503"));
                Assert.Equal("catalog text", new AuthSetter().AuthNameList[AuthSetter.AuthKey.PW]);
                // A key that is not in the catalog gives the default that was passed in.
                Assert.Equal("fallback", I18n.GetMessage("no-such-key", "fallback"));
            }
            finally
            {
                File.Delete(file);
                if (File.Exists(file + ".testbak")) File.Move(file + ".testbak", file);
            }
        }
    }
}
