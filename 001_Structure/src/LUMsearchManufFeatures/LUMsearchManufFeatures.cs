using System;

namespace Structure.LUMsearchManufFeatures
{
    /// <summary>
    /// The LUMsearch manufacturer features of one article.
    /// </summary>
    [Serializable]
    public class LUMsearchManufFeatures
    {
        private readonly Article _article;

        public LUMsearchManufFeatures(Article article)
        {
            _article = article;
        }
    }
}
