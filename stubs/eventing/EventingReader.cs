// Stand-in for System.Diagnostics.Eventing.Reader (the Windows event log), which Mono lacks;
// compiled into NorvoZo only off Windows. It declares the types NorvoZo's eventlog classes use and
// reads events from a stand-in file: a log name NAME is $WIN32_STANDIN_DATA/NAME.xml (default
// folder /etc/win32-standin), a file path is read as it is. The file holds <Events> with Windows'
// event XML (<Event><System>...</System><EventData><Data Name="...">...</Data></EventData></Event>,
// no namespace); the query is the XPath filter that Windows takes, applied to each event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;
using System.Xml.XPath;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType
    {
        LogName = 1,
        FilePath = 2,
    }

    public class EventLogException : Exception
    {
        public EventLogException(string message) : base(message) { }
    }

    public class EventLogNotFoundException : EventLogException
    {
        public EventLogNotFoundException(string message) : base(message) { }
    }

    public class EventLogQuery
    {
        public EventLogQuery(string path, PathType pathType, string query)
        {
            Path = path;
            PathType = pathType;
            Query = query;
        }

        internal string Path { get; }
        internal PathType PathType { get; }
        internal string Query { get; }
    }

    public class EventLogPropertySelector : IDisposable
    {
        public EventLogPropertySelector(IEnumerable<string> propertyQueries)
        {
            PropertyQueries = propertyQueries.ToList();
        }

        internal List<string> PropertyQueries { get; }

        public void Dispose() { }
    }

    public abstract class EventRecord : IDisposable
    {
        public abstract int Id { get; }
        public abstract long? RecordId { get; }
        public abstract DateTime? TimeCreated { get; }
        public void Dispose() { }
    }

    public class EventLogRecord : EventRecord
    {
        private readonly XElement _event;

        internal EventLogRecord(XElement eventElement)
        {
            _event = eventElement;
        }

        public override int Id => (int)_event.Element("System").Element("EventID");
        public override long? RecordId => (long?)_event.Element("System").Element("EventRecordID");
        public override DateTime? TimeCreated => (DateTime?)_event.Element("System").Element("TimeCreated")?.Attribute("SystemTime");

        /// <summary>Each selector path ("Event/EventData/Data[@Name='X']") read with the type Windows gives it.</summary>
        public IList<object> GetPropertyValues(EventLogPropertySelector propertySelector)
        {
            var document = new XDocument(_event);
            return propertySelector.PropertyQueries.Select(query => Typed(document.XPathSelectElement(query))).ToList();
        }

        /// <summary>
        /// Here a value's type comes from its Data element's Name: names ending in Sid become a
        /// SecurityIdentifier, names ending in LogonId are read as hex into a ulong, SessionId and
        /// LogonType become a uint, and anything else stays a string. Windows takes the types from
        /// the event's template instead.
        /// </summary>
        private static object Typed(XElement data)
        {
            if (data == null)
            {
                return null;
            }
            var name = (string)data.Attribute("Name") ?? "";
            if (name.EndsWith("Sid"))
            {
                return new SecurityIdentifier(data.Value);
            }
            if (name.EndsWith("LogonId"))
            {
                return Convert.ToUInt64(data.Value, 16);
            }
            if (name == "SessionId" || name == "LogonType")
            {
                return uint.Parse(data.Value);
            }
            return data.Value;
        }
    }

    public class EventLogReader : IDisposable
    {
        private readonly Queue<XElement> _events;

        public EventLogReader(EventLogQuery eventQuery)
        {
            var path = eventQuery.PathType == PathType.FilePath ? eventQuery.Path
                : System.IO.Path.Combine(Environment.GetEnvironmentVariable("WIN32_STANDIN_DATA") ?? "/etc/win32-standin", eventQuery.Path + ".xml");
            if (!File.Exists(path))
            {
                throw new EventLogNotFoundException("The specified channel could not be found: " + eventQuery.Path);
            }
            try
            {
                // Every matching event is loaded into memory when the reader is built, whereas
                // Windows reads events from the log as ReadEvent asks for them.
                _events = new Queue<XElement>(XDocument.Load(path).Root.Elements("Event")
                    .Where(e => new XDocument(new XElement(e)).XPathSelectElements(eventQuery.Query).Any()));
            }
            catch (Exception ex) when (ex is System.Xml.XmlException || ex is XPathException)
            {
                throw new EventLogException(ex.Message);
            }
        }

        public EventRecord ReadEvent()
        {
            return _events.Count > 0 ? new EventLogRecord(_events.Dequeue()) : null;
        }

        public void Dispose() { }
    }
}
