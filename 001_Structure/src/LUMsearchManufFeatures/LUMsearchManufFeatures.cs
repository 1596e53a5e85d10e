using System;

namespace Structure.LUMsearchManufFeatures
{
    /// <summary>
    /// The LUMsearch manufacturer features of one article; the article holds it, nothing reads it.
    /// </summary>
    [Serializable]
    public class LUMsearchManufFeatures
    {
        public LUMsearchManufFeatures(Article article)
        {
        }
    }
}
