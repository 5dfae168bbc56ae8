/*
 * COM-visible contract for reading integer configuration values from a named file by key.
 */
using System.Runtime.InteropServices;


namespace AuthLib
{
    [ComVisible(true)]
    public interface IAuthSetter
    {
        //設定値を取得する
        int GetAuthConfigValue(string fileName, string key);
        int GetAuthConfigValueOne(string fileName, string keyStr);
    }
}
