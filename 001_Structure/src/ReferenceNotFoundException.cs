using System;

namespace Structure
{
    ///<summary>
    /// Tell when the associated dataset can not be found
    /// </summary>
    public class ReferenceNotFoundException : Exception
    {
        /// <summary>
        /// The message is passed unchanged to Exception, with no inner exception attached.
        /// </summary>
        public ReferenceNotFoundException(String message)
            : base(message)
        { }
    }
}
