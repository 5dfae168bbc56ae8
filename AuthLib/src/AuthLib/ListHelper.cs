/*
 * Extension methods that find AuthSetter entries in a list by Key. GetAuthSetter returns the first
 * match or null, and Exists reports whether any entry has the same Key as the one given.
 */
using System.Collections.Generic;

namespace AuthLib
{
    // 機能
    public static class ListHelper
    {
        public static AuthSetter GetAuthSetter(this List<AuthSetter> list, string authKey)
        {
            return list.Find(X => X.Key == authKey);
        }

        public static bool Exists(this List<AuthSetter> list, AuthSetter authSetter)
        {
            return list.Exists(x => x.Key == authSetter.Key);
        }

    }   // End-of-Class
}
