using System;

namespace Structure
{
    /// <summary>
    /// A row of the table Spectrum; Type 1 is a spectrum, 2 a filter.
    /// </summary>
    [Serializable]
    public class Spectrum
    {
        public int ID { get; set; }
        public string Label { get; set; }
        public string Content { get; set; }
        public int Type { get; set; }

        public Spectrum(int id, string label, string content, int type = 0)
        {
            ID = id;
            Label = label;
            Content = content;
            Type = type;
        }
    }
}
