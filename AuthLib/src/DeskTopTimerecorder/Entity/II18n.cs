/*
 * COM-visible contract for looking up localized strings by key and the product name.
 */
using System.Runtime.InteropServices;

namespace DeskTopTimerecorder.Entity
{
    [ComVisible(true)]
    public interface II18n
    {
        string GetLocaleString(string key);
        string GetProductNameString();
    }
}
