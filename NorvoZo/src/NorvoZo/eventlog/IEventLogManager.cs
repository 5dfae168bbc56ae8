/*
 * Declares a contract for types that return event log entries as a list.
 */
using System.Collections.Generic;

namespace NorvoZo.eventlog
{
    interface IEventLogManager
    {
        List<EventLogs> getLogs();
    }

}
