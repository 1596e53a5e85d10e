/*
 * Keeps byte arrays in memory keyed by checksum under a total byte cap. Add, GetItem and Remove
 * keep three things in step: a dictionary of entries, a running byte total, and a key list ordered
 * from least to most recently added or read. When Add or the Limit setter needs room,
 * RemoveLeastUsedItem drops the front key until the total fits.
 */
using System;
using System.Collections.Generic;

using Dial.Security.Cryptography;

namespace Structure
{
    [Serializable]
    public class ContentCache
    {
        [Serializable]
        private class FileContentItem
        {
            private DateTime m_Added = DateTime.UtcNow;
            private DateTime m_LastAccess = DateTime.UtcNow;

            private byte[] m_Content = null;
            public long ContentSize
            {
                get
                {
                    // Content must be set and non-null before this is read, because the length is
                    // taken straight from the array.
                    return m_Content.LongLength;
                }
            }
            public byte[] Content
            {
                get
                {
                    return m_Content;
                }
                set
                {
                    m_Content = value;
                }
            }

            public DateTime Added
            {
                get
                {
                    return m_Added;
                }
                set
                {
                    m_Added = value;
                }
            }

            public DateTime LastAccess
            {
                get
                {
                    return m_LastAccess;
                }
                set
                {
                    m_LastAccess = value;
                }
            }
        }

        private Dictionary<string, FileContentItem> m_Contents = new Dictionary<string, FileContentItem>();
        /// <summary>
        /// The front holds the least recently added or read key and the back the most recent; every
        /// append is preceded by a removal, so no key appears twice.
        /// </summary>
        private List<string> m_DeletionOrder = new List<string>();
        /// <summary>
        /// Sum of ContentSize over the entries in m_Contents; Add raises it and Remove lowers it.
        /// </summary>
        private long m_CurrentSize = 0;
        /// <summary>
        /// Byte cap; the default -1, like any value of zero or less, means unlimited.
        /// </summary>
        private long m_Limit = -1;

        public long Limit
        {
            get
            {
                return m_Limit;
            }
            set
            {
                m_Limit = value;
                // Lowering the cap below the current total evicts oldest-used entries at once.
                // Example: a total of 150 from A 60, B 50 and C 40, in that order, with a new
                // limit of 100 removes A only, leaving 90.
                if (m_Limit > 0 && m_Limit < m_CurrentSize)
                {
                    while (m_CurrentSize > Limit)
                    {
                        RemoveLeastUsedItem();
                    }
                }
            }
        }

        public long CurrentSize
        {
            get
            {
                return m_CurrentSize;
            }
        }

        public void Clear()
        {
            m_Contents.Clear();
            m_DeletionOrder.Clear();
            m_CurrentSize = 0;
        }

        public bool Add(string checkSum, byte[] content)
        {
            FileContentItem item = new FileContentItem();
            item.Content = content;

            // An item larger than the whole cap can never fit, so Add returns false before
            // anything is evicted.
            if (Limit > 0 && item.ContentSize > Limit)
            {
                return false;
            }

            if (Limit > 0 && m_CurrentSize + item.ContentSize > Limit)
            {
                while (m_CurrentSize + item.ContentSize > Limit)
                {
                    RemoveLeastUsedItem();
                }
            }

            // An existing checksum keeps its first content and size; only its place in the
            // deletion order is refreshed below.
            if (!m_Contents.ContainsKey(checkSum))
            {
                m_Contents.Add(checkSum, item);
                m_CurrentSize += item.ContentSize;
            }

            if (m_DeletionOrder.Contains(checkSum))
            {
                m_DeletionOrder.Remove(checkSum);
            }
            m_DeletionOrder.Add(checkSum);

            return true;
        }

        private void RemoveLeastUsedItem()
        {
            string itemChecksum = null;

            if(m_DeletionOrder.Count > 0)
            {
                // The front key is popped here; Remove then subtracts its size and drops it from
                // the dictionary.
                itemChecksum = m_DeletionOrder[0];
                m_DeletionOrder.RemoveAt(0);
            }

            if (!string.IsNullOrEmpty(itemChecksum))
            {
                Remove(itemChecksum);
            }
        }

        public void Remove(string key)
        {
            if (m_Contents.ContainsKey(key))
            {
                m_CurrentSize -= m_Contents[key].ContentSize;
                m_Contents.Remove(key);
            }
            if (m_DeletionOrder.Contains(key))
            {
                m_DeletionOrder.Remove(key);
            }
        }

        public byte[] GetItem(string checkSum)
        {
            // A read moves the key to the back, so it is evicted last. A checksum that is not
            // stored makes the final indexer throw KeyNotFoundException, so ContainsKey should be
            // checked first.
            if (m_Contents.ContainsKey(checkSum))
            {
                m_Contents[checkSum].LastAccess = DateTime.UtcNow;
            }
            if (m_DeletionOrder.Contains(checkSum))
            {
                m_DeletionOrder.Remove(checkSum);
            }
            m_DeletionOrder.Add(checkSum);
            return m_Contents[checkSum].Content;
        }

        public bool ContainsKey(string key)
        {
            return m_Contents.ContainsKey(key);
        }
    }
}
