using System;

namespace Structure
{
    /// <summary>
    /// ULD view of an equipment with its lamp or module. Sorted by the equipment's SortNo, which
    /// a lamp sort method (LampSortByPower) sets.
    /// </summary>
    public class LampData : IComparable<LampData>
    {
        public Equipment Equip { get; set; }
        public LampGeometry Lamp { get; set; }
        public Module Module { get; set; }
        public int OptionalID { get; set; }

        public int CompareTo(LampData other)
        {
            return Equip.SortNo.CompareTo(other.Equip.SortNo);
        }
    }
}
