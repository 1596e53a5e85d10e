/*
 * Caches arbitrary objects in memory under string keys and caps the number of entries rather than
 * their size; the int overloads use the number's ToString form. Three structures move together: a
 * dictionary of items, m_Keys in insertion order, and m_DeletionOrder from least to most recently
 * added or read; GetItem also counts reads per item. When Add or the Limit setter needs room,
 * RemoveLeastUsedItem picks a victim according to CacheStrategy, and Remove clears it from all
 * three structures.
 */
using System;
using System.Collections.Generic;

using Dial.Security.Cryptography;


namespace Structure
{
    public class ObjectCache
    {
        [Serializable]
        private class CacheObjectItem
        {
            

            private DateTime _mAdded = DateTime.UtcNow;
            private DateTime _mLastAccess = DateTime.UtcNow;
            private object _mContent = null;
            private long _mAccessCount = 0;


            public string Key;

            public object Content
            {
                get { return _mContent; }
                set { _mContent = value; }
            }

            public DateTime Added
            {
                get { return _mAdded; }
                set { _mAdded = value; }
            }

            public DateTime LastAccess
            {
                get { return _mLastAccess; }
                set { _mLastAccess = value; }
            }

            public long AccessCount
            {
                get { return _mAccessCount; }
                set { _mAccessCount = value; }
            }
        }

        private Dictionary<string, CacheObjectItem> m_Contents = new Dictionary<string, CacheObjectItem>();
        /// <summary>
        /// Insertion order, oldest first; FIFO and Random eviction pick from this list.
        /// </summary>
        private List<string> m_Keys = new List<string>();
        /// <summary>
        /// Recency order, oldest first; LRU eviction takes the front.
        /// </summary>
        private List<string> m_DeletionOrder = new List<string>();
        /// <summary>
        /// Maximum entry count; the default -1, like any value of zero or less, means unlimited.
        /// </summary>
        private long m_Limit = -1;

        private DBA.CacheStrategy m_CacheStrategy = DBA.CacheStrategy.LRU;

        public DBA.CacheStrategy CacheStrategy
        {
            get { return m_CacheStrategy; }
            set { m_CacheStrategy = value; }
        }

        public long Limit
        {
            get
            {
                return m_Limit;
            }
            set
            {
                m_Limit = value;
                // Lowering the cap evicts one entry per pass until the count fits; for example,
                // five entries and a new limit of 2 cause three evictions.
                if (m_Limit > 0 && m_Limit < m_Contents.Count)
                {
                    while (m_Contents.Count > Limit)
                    {
                        RemoveLeastUsedItem();
                    }
                }
            }
        }

        public void Clear()
        {
            m_Contents.Clear();
            m_DeletionOrder.Clear();
            m_Keys.Clear();
        }

        public bool Add(string key, object content)
        {
            // An existing key is left untouched, including its content and position, and Add
            // reports false.
            if (m_Contents.ContainsKey(key))
            {
                return false;
            }
            CacheObjectItem item = new CacheObjectItem();
            item.Content = content;
            item.Key = key;

            // This rejects the item only when the cache is already above the cap; at exactly the
            // cap, the next check evicts instead.
            if (Limit > 0 && m_Contents.Count > Limit)
            {
                return false;
            }

            // At the cap, a single eviction makes room. With a limit of 3 and 3 entries, 3 + 1 >
            // 3, so one entry is removed and the new one brings the count back to 3.
            if (Limit > 0 && m_Contents.Count + 1 > Limit)
            {
                RemoveLeastUsedItem();
            }

            m_Contents.Add(key, item);

            // The key is appended to both order lists, which makes it the newest for FIFO and LRU
            // alike.
            if (m_DeletionOrder.Contains(key))
            {
                m_DeletionOrder.Remove(key);
            }
            m_DeletionOrder.Add(key);

            m_Keys.Add(key);

            return true;
        }

        public bool Add(int ikey, object content)
        {
            string key = ikey.ToString();
            return Add(key, content);
        }

        private void RemoveLeastUsedItem()
        {
            if (m_CacheStrategy == DBA.CacheStrategy.LRU)
            {
                string itemKey = null;
                if (m_DeletionOrder.Count > 0)
                {
                    itemKey = m_DeletionOrder[0];
                }
                if (!string.IsNullOrEmpty(itemKey))
                {
                    Remove(itemKey);
                }
            }

            if (m_CacheStrategy == DBA.CacheStrategy.LFU)
            {
                string itemKey = null;
                long usedCount = long.MaxValue;
                // Scans every entry for the lowest AccessCount; the strict comparison keeps the
                // first key met among ties, in dictionary enumeration order.
                foreach (string k in m_Contents.Keys)
                {
                    if (m_Contents[k].AccessCount < usedCount)
                    {
                        itemKey = k;
                        usedCount = m_Contents[k].AccessCount;
                    }
                }
                if (!string.IsNullOrEmpty(itemKey))
                {
                    Remove(itemKey);
                }
            }

            if (m_CacheStrategy == DBA.CacheStrategy.FIFO)
            {
                if (m_Keys.Count > 0)
                {
                    m_DeletionOrder.Remove(m_Keys[0]);
                    Remove(m_Keys[0]);
                }
            }

            if (m_CacheStrategy == DBA.CacheStrategy.Random)
            {
                // A new generator seeded with the current millisecond (0 to 999) picks an index
                // from 0 up to m_Keys.Count minus one.
                Random rand = new Random(DateTime.Now.Millisecond);
                Remove(m_Keys[rand.Next(m_Keys.Count)]);
            }
        }

        /// <summary>
        /// Removes the key from all three structures; an unknown key changes nothing.
        /// </summary>
        public void Remove(string key)
        {
            if (m_Contents.ContainsKey(key))
            {
                m_Contents.Remove(key);
            }
            if (m_DeletionOrder.Contains(key))
            {
                m_DeletionOrder.Remove(key);
            }
            if(m_Keys.Contains(key))
            {
                m_Keys.Remove(key);
            }
        }

        public void Remove(int ikey)
        {
            string key = ikey.ToString();
            Remove(key);
        }

        public object GetItem(string key)
        {
            // A read moves the key to the back of the recency list and raises its AccessCount,
            // which protects it from LRU and LFU eviction. A key that is not stored throws
            // KeyNotFoundException at the indexer below, so ContainsKey should be checked first.
            if (m_Contents.ContainsKey(key))
            {
                m_Contents[key].LastAccess = DateTime.UtcNow;
                m_DeletionOrder.Remove(key);
                m_DeletionOrder.Add(key);
            }
            m_Contents[key].AccessCount++;
            return m_Contents[key].Content;
        }

        public object GetItem(int ikey)
        {
            string key = ikey.ToString();
            return GetItem(key);
        }

        public bool ContainsKey(string key)
        {
            return m_Contents.ContainsKey(key);
        }

        public bool ContainsKey(int ikey)
        {
            string key = ikey.ToString();
            return m_Contents.ContainsKey(key);
        }

        public int ItemCount
        {
            get
            {
                return m_Contents.Count;
            }
        }
    }
}
