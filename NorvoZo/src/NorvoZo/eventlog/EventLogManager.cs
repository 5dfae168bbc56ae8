/*
 * Reads Windows event log records that match an XPath query and turns each one into an EventLogs
 * object holding logon, logoff and lock details. EventLogManager stores the log path, path type
 * and query, and getLogs opens an EventLogReader over them to read every matching record. Each
 * record goes to the EventLogs constructor, which picks property selectors by event ID and copies
 * the values into typed properties. dump then renders those values as one comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;

namespace NorvoZo.eventlog
{
    class EventLogManager : IEventLogManager
    {
        private string path;
        private PathType pathType;
        private string query;

        /// <summary>
        /// Uses this class's default logon query.
        /// </summary>
        public EventLogManager(string path, PathType pathType)
        {
            this.path = path;
            this.pathType = pathType;
            this.query = getDefaultQuery();
        }

        public EventLogManager(string path, PathType pathType, string query)
        {
            this.path = path;
            this.pathType = pathType;
            this.query = query;
        }

        /// <summary>
        /// In XPath, and binds tighter than or. So the EventData filter (logon types 2, 3, 8, 10,
        /// 11 and the excluded accounts) applies only to events 4624 and 4634, while 4647, 4800 and
        /// 4801 match without it.
        /// </summary>
        public static String getDefaultQuery()
        {
            // 2:interactive (logon at keyboard and screen of system), 3:Network (i.e. connection to shared folder on this computer from elsewhere on network), 8:Comes when a users logons to the domain via IIS, 10:Remote interactive (Terminal Services, Remote Desktop or Remote Assistance), 11:CachedInteractive (logon with cached domain credentials)
            // EventID 4624:successful logon, 4800:workstation is locked, 4801:workstation is unlocked, 
            return "*[EventData[(Data[@Name='LogonType']='2' or Data[@Name='LogonType']='3' or Data[@Name='LogonType']='8' or Data[@Name='LogonType']='10' or Data[@Name='LogonType']='11') and" +
                "(Data[@Name='TargetUserName']!='SYSTEM' and Data[@Name='TargetUserName']!='ANONYMOUS LOGON' and Data[@Name='TargetUserName']!='LOCAL SERVICE' and Data[@Name='TargetUserName']!='NETWORK SERVICE') and " +
                "Data[@Name='TargetDomainName']!='NT AUTHORITY' ]" +
                " and System[(EventID='4624' or EventID='4634')] or System[(EventID='4647')] or System[(EventID='4800')] or System[(EventID='4801')]]";
        }

        public List<EventLogs> getLogs()
        {
            List<EventLogs> result = new List<EventLogs>();
            try
            {

                // The reader is built on each call, so every call reads the matching records from
                // the start of the log.
                using (var reader = new EventLogReader(new EventLogQuery(this.path, pathType, this.query)))
                {
                    EventRecord record;
                    while ((record = reader.ReadEvent()) != null)
                    {
                        EventLogs log = new EventLogs(record);
                        result.Add(log);
                    }
                    System.Console.WriteLine("count:" + result.Count);
                }
            }
            catch (EventLogNotFoundException)
            {
                // On a missing log or a query or parse error, records already read are discarded
                // and an empty list is returned. Exceptions from the EventLogs constructor are not
                // caught here.
                Console.WriteLine("Error while reading the event logs");
                return new List<EventLogs>();
            }
            catch (EventLogException)
            {
                Console.WriteLine("Error while parsing the event logs");
                return new List<EventLogs>();
            }
            return result;
        }
    }

    /// <summary>
    /// Holds the values taken from one event record. Which fields are filled depends on the event
    /// ID.
    /// </summary>
    public class EventLogs
    {
        private EventLogRecord record;
        private int eventID;
        private DateTime? date;
        private System.Security.Principal.SecurityIdentifier userSID;
        private string username;
        private string domain;
        private ulong logonId;
        private UInt32 sessionId;
        private UInt32 logonType; //logon type
        private string authPackage;                 //authentication package
        private string workstation;                 //WorkStation
        private string processName;                 //ProcessName
        private string sourceIP;                    //SourceIP


        /// <summary>
        /// Fields come in a fixed order, each followed by a comma, including the last, and null
        /// fields give empty text. Example: a 4647 record yields values up to LogonId, then 0,0 for
        /// SessionId and LogonType, then four empty fields.
        /// </summary>
        public string dump()
        {
            string result = "";
            result += String.Format("{0},", eventID);
            result += String.Format("{0},", date);
            result += String.Format("{0},", userSID);
            result += String.Format("{0},", username);
            result += String.Format("{0},", domain);
            result += String.Format("{0},", logonId);
            result += String.Format("{0},", sessionId);
            result += String.Format("{0},", logonType);
            result += String.Format("{0},", authPackage);
            result += String.Format("{0},", workstation);
            result += String.Format("{0},", processName);
            result += String.Format("{0},", sourceIP);
            return result;
        }

        public EventLogRecord Record
        {
            get { return record; }
            set { record = value; }
        }

        //イベントID
        public int EventID
        {
            get { return eventID; }
            set { eventID = value; }
        }

        public DateTime? Date
        {
            get { return date; }
            set { date = value; }
        }

        public System.Security.Principal.SecurityIdentifier UserSID
        {
            get { return userSID; }
            set { userSID = value; }
        }

        public String Username
        {
            get { return username; }
            set { username = value; }
        }

        public String Domain
        {
            get { return domain; }
            set { domain = value; }
        }
        public ulong LogonId
        {
            get { return logonId; }
            set { logonId = value; }
        }

        public uint SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }
        
        public uint LogonType
        {
            get { return logonType; }
            set { logonType = value; }
        }

        public String AuthPackage
        {
            get { return authPackage; }
            set { authPackage = value; }
        }

        public String Workstation
        {
            get { return workstation; }
            set { workstation = value; }
        }

        public String ProcessName
        {
            get { return processName; }
            set { processName = value; }
        }

        public String SourceIP
        {
            get { return sourceIP; }
            set { sourceIP = value; }
        }


        /// <summary>
        /// The record must be an EventLogRecord. Each selected value is cast or unboxed directly,
        /// so a missing or differently typed value throws.
        /// </summary>
        public EventLogs(EventRecord inRecord)
        {
            Record = (EventLogRecord)inRecord;

            EventID = Record.Id;
            IList<object> buffer;

            // All four selectors are built for every record and disposed when the constructor
            // ends, though at most one is used. Records with any other event ID keep only EventID
            // and Date.
            Date = Record.TimeCreated;


            //reの準備 searchプロパティの作成
            using (EventLogPropertySelector search = new EventLogPropertySelector(new[]{
                    "Event/EventData/Data[@Name='TargetUserSid']",
                    "Event/EventData/Data[@Name='TargetUserName']",
                    "Event/EventData/Data[@Name='TargetDomainName']",
                    "Event/EventData/Data[@Name='TargetLogonId']",
                    "Event/EventData/Data[@Name='SessionId']"}))
            using (EventLogPropertySelector property_id = new EventLogPropertySelector(new[]{
                    "Event/EventData/Data[@Name='TargetUserSid']",
                    "Event/EventData/Data[@Name='TargetUserName']",
                    "Event/EventData/Data[@Name='TargetDomainName']",
                    "Event/EventData/Data[@Name='TargetLogonId']",
                    "Event/EventData/Data[@Name='LogonType']"}))
            using (EventLogPropertySelector property_id_4647 = new EventLogPropertySelector(new[]{
                    "Event/EventData/Data[@Name='TargetUserSid']",
                    "Event/EventData/Data[@Name='TargetUserName']",
                    "Event/EventData/Data[@Name='TargetDomainName']",
                    "Event/EventData/Data[@Name='TargetLogonId']"}))
            using (EventLogPropertySelector property_id_all = new EventLogPropertySelector(new[]{
                    "Event/EventData/Data[@Name='TargetUserSid']",
                    "Event/EventData/Data[@Name='TargetUserName']",
                    "Event/EventData/Data[@Name='TargetDomainName']",
                    "Event/EventData/Data[@Name='TargetLogonId']",
                    "Event/EventData/Data[@Name='LogonType']",
                    "Event/EventData/Data[@Name='AuthenticationPackageName']",
                    "Event/EventData/Data[@Name='ElevatedToken']",
                    "Event/EventData/Data[@Name='WorkstationName']",
                    "Event/EventData/Data[@Name='ProcessName']",
                    "Event/EventData/Data[@Name='IpAddress']",
                    "Event/EventData/Data[@Name='IpPort']"}))
            {
                //session取得
                if (EventID == 4800 || EventID == 4801)
                {
                    // Filter to just the data event value
                    buffer = Record.GetPropertyValues(search);

                    // For 4800 and 4801, the session ID is read and LogonType stays 0.
                    UserSID = (System.Security.Principal.SecurityIdentifier)buffer[0];
                    Username = (String)buffer[1];
                    Domain = (String)buffer[2];
                    LogonId = (ulong)buffer[3];
                    SessionId = (UInt32)buffer[4];
                }
                else if (EventID == 4624)
                {
                    //LogonType, SID etc
                    // Filter to just the data event value
                    buffer = Record.GetPropertyValues(property_id_all);

                    UserSID = (System.Security.Principal.SecurityIdentifier)buffer[0];
                    Username = (String)buffer[1];
                    Domain = (String)buffer[2];
                    LogonId = (ulong)buffer[3];
                    LogonType = (UInt32)buffer[4];
                    AuthPackage = (String)buffer[5];
                    Workstation = (String)buffer[7];           //ElevetedTokenを飛ばしているのでプロパティのインデックスが1つ余計にかかる
                    ProcessName = (String)buffer[8];
                    // IpPort at index 10 is read but not stored.
                    SourceIP = (String)buffer[9];
                }
                else if (EventID == 4634)
                {
                    //LogonType	
                    // Filter to just the data event value
                    buffer = Record.GetPropertyValues(property_id);

                    // For 4634, the logon type is read but the session ID is not.
                    UserSID = (System.Security.Principal.SecurityIdentifier)buffer[0];
                    Username = (String)buffer[1];
                    Domain = (String)buffer[2];
                    LogonId = (ulong)buffer[3];
                    LogonType = (UInt32)buffer[4];
                }
                else if (EventID == 4647)
                {
                    // Filter to just the data event value
                    buffer = Record.GetPropertyValues(property_id_4647);

                    // For 4647, only the user and logon ID are read.
                    UserSID = (System.Security.Principal.SecurityIdentifier)buffer[0];
                    Username = (String)buffer[1];
                    Domain = (String)buffer[2];
                    LogonId = (ulong)buffer[3];
                }
            }
        }
    }
}
