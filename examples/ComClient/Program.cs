// Example: reads what AuthMgr and ElvaRex stored for the current user, as AuthLib's COM client (the
// credential provider) does, through the COM interfaces IAuthSetter, IAuthLib and II18n only.
//   mono ComClient.exe
using AuthLib;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Utility;
using System;
using System.IO;
using System.Security.Principal;

public static class Program
{
    public static void Main()
    {
        IAuthSetter authSetter = new AuthSetter();
        IAuthLib authLib = new AdaptedEncrypter();
        II18n i18n = new I18n();

        var sid = CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).ToString();
        var userFolder = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, sid);
        Console.WriteLine("user {0}", sid);

        int factors = authSetter.GetAuthConfigValueOne(Path.Combine(userFolder, "config", "config"), "pw,otp,pw+otp");
        Console.WriteLine("sign-in factors (1 pw, 2 otp, 4 pw+otp; -1 none stored): {0}", factors);
        Console.WriteLine("OTP secret stored: {0}", authLib.DecryptFileToString(Path.Combine(userFolder, "otp", "otp")).Length > 0);
        Console.WriteLine("Windows password stored: {0}", authLib.DecryptFileToString(Path.Combine(userFolder, "winusr", "pw")).Length > 0);
        Console.WriteLine("product: {0}", i18n.GetProductNameString());
        Console.WriteLine("CP.i18n0001: {0}", i18n.GetLocaleString("i18n0001"));
    }
}
