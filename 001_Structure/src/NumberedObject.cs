using System;

namespace Structure
{
    /// <summary>
    /// Serializable helper class pairing a sort number with some content.
    /// </summary>
    [Serializable]
    public class NumberedObject
    {
        /// <summary>
        /// Only pairs a number with arbitrary content; no ordering or uniqueness is enforced here.
        /// </summary>
        public int SortNo;
        public object Content;
    }
}
