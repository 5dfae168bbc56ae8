using System;
using System.Linq;
using System.Diagnostics.Eventing.Reader;

namespace NorvoZo.eventlog
{
    class BeforeStartEventLogManager : EventLogManager
    {
        /// <summary>
        /// This default query adds EventID 4826 and leaves out 4634 and 4647, which the base query
        /// includes.
        /// </summary>
        public BeforeStartEventLogManager(string path, PathType pathType) : base(path, pathType, getDefaultQuery())
        {
        }

        public BeforeStartEventLogManager(string path, PathType pathType, string query) : base(path, pathType, query)
        {
        }

        /// <summary>
        /// 開始前イベントログを 2:対話型ログオン、 3:ネットワーク共有等へのアクセス時、 8:ネットワーク上でクリアテキストのパスワードを認証要求ログオン、 10:リモートログオン、11:キャッシュの認証情報でログイン を条件として、EventID:4624（SYSTEM及びNT AUTHORITY等を除外）、4826、4800、4801で取得
        /// </summary>
        /// <returns>query_string</returns>
        public static String getDefaultQuery()
        {
            // 2:interactive (logon at keyboard and screen of system), 3:Network (i.e. connection to shared folder on this computer from elsewhere on network), 8:Comes when a users logons to the domain via IIS, 10:Remote interactive (Terminal Services, Remote Desktop or Remote Assistance), 11:CachedInteractive (logon with cached domain credentials)
            // EventID 4624:successful logon, 4826:boot configuration data loaded, 4800:workstation is locked, 4801:workstation is unlocked, 
            return "*[EventData[(Data[@Name='LogonType']='2' or Data[@Name='LogonType']='3' or Data[@Name='LogonType']='8' or Data[@Name='LogonType']='10' or Data[@Name='LogonType']='11') and" +
                "(Data[@Name='TargetUserName']!='SYSTEM' and Data[@Name='TargetUserName']!='ANONYMOUS LOGON' and Data[@Name='TargetUserName']!='LOCAL SERVICE' and Data[@Name='TargetUserName']!='NETWORK SERVICE') and " +
                "(Data[@Name='TargetDomainName']!='NT AUTHORITY' and Data[@Name='TargetDomainName']!='Window Manager' and Data[@Name='TargetDomainName']!='Font Driver Host' )]" +
                " and System[(EventID='4624')] or System[(EventID='4826')] or System[(EventID='4800')] or System[(EventID='4801')]]";
        }
    }
}
