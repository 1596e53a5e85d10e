using System;

namespace Structure
{
    /// <summary>
    /// a clas containing message code passed to the event, detail message with additional information and the thrown exception (if thrown)
    /// </summary>
    public class DBAEventArgs : EventArgs
    {
        /// <summary>
        /// a message code id
        /// </summary>
        public int MessageCode
        {
            get;
            // Only code in the same assembly can set this, so handlers outside it read the values
            // but cannot alter them before other handlers see them.
            internal set;
        }

        /// <summary>
        /// the id of the detailed message
        /// </summary>
        public int DetailCode
        {
            get;
            internal set;
        }
        /// <summary>
        /// a message
        /// </summary>
        public string Message
        {
            get;
            internal set;
        }

        /// <summary>
        /// name of the method where the exception originated
        /// </summary>
        public string MethodeName
        {
            get;
            internal set;
        }

        /// <summary>
        /// an thrown exception
        /// </summary>
        public System.Exception ThrownException
        {
            // Stays null when no exception was thrown, so handlers must check before using it.
            get;
            internal set;
        }

        /// <summary>
        /// a anonymous object passed to the handler
        /// </summary>
        public object Tag
        {
            // Typed as object, so handlers must cast it and may find it null.
            get;
            internal set;
        }
    }
}
