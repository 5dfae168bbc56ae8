using System.IO;
using AuthLib;
using DeskTopTimerecorder.Entity;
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
                authLib.EncryptStringToFile("secret パスワード", file);
                Assert.NotEqual("secret パスワード", File.ReadAllText(file));
                Assert.Equal("secret パスワード", authLib.DecryptFileToString(file));

                new AesEncrypter().EncryptStringToFile("legacy", file);
                Assert.Equal("legacy", authLib.DecryptFileToString(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AuthConfigIsWrittenForTheCurrentUserAndReadAsBitMask()
        {
            var file = CommonUtility.GetConfigFile();
            File.Delete(file);
            IAuthSetter reader = new AuthSetter();
            try
            {
                Assert.Equal(-1, reader.GetAuthConfigValueOne(file, "pw,otp,pw+otp"));

                var authSetter = new AuthSetter();
                authSetter.AuthConfigList[AuthSetter.AuthKey.PW] = 1;
                authSetter.AuthConfigList[AuthSetter.AuthKey.PW_OTP] = 1;
                CommonUtility.RegisterAuthConfig(authSetter, Path.GetDirectoryName(file));

                Assert.Equal(0x01 | 0x04, reader.GetAuthConfigValueOne(file, "pw,otp,pw+otp"));
                Assert.Equal(0x02, reader.GetAuthConfigValueOne(file, "otp,pw"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void I18nGivesCatalogTextOrTheDefault()
        {
            Assert.Equal("Password", I18n.GetMessage("503"));
            Assert.Equal("fallback", I18n.GetMessage("no-such-key", "fallback"));
            Assert.Equal("Password", new AuthSetter().AuthNameList[AuthSetter.AuthKey.PW]);
        }
    }
}
