/*
 * COM-visible contract for encrypting a string into a file and decrypting a file back to a string.
 */
using System.Security.Cryptography;
using System.Security.Policy;
using System.Runtime.InteropServices;

namespace AuthLib
{
    [ComVisible(true)]
    public interface IAuthLib
    {
        void EncryptStringToFile(string data, string filePath);
        string DecryptFileToString(string filePath);
    }



}
