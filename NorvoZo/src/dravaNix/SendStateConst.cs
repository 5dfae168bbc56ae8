using System.Linq;

namespace dravaNix
{
    public enum SendStateConst
    {
        /// <summary>
        /// Values are spaced, not sequential, so gaps exist between states.
        /// </summary>
        NOTSEND = 0,
        /// <summary>
        /// has been send to the client
        /// </summary>
        SEND = 2,
        /// <summary>
        /// reserved to prevent scheduleing the task twice
        /// - SEND = 2
        /// - ERROR = 4
        /// </summary>
        ACTIVE_RESERVED = 4,
        /// <summary>
        /// Heartbeat from client or sencondary to server that the connection is still alive
        /// </summary>
        HEARTBEAT = 16,
        /// <summary>
        /// HEARTBEAT_SEND is HEARTBEAT plus one, the two heartbeat states differing only in the
        /// lowest bit.
        /// </summary>
        HEARTBEAT_SEND = 17,
    }
}
