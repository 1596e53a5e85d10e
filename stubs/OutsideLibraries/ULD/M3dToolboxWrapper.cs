// Stand-in for the outside M3dToolboxWrapper (wrapper over the 3D model toolbox): the sizes and rotations
// of a luminaire model and of its light-emitting objects (LEOs). The real model formats are not at hand,
// so the stand-in reads a plain text description, one entry per line:
//   SIZE x y z | ROTATION x y z | LEO sx sy sz [rx ry rz]   (an M4D groups them under DATAITEM lines)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace M3dToolboxWrapper
{
    public class Vector3
    {
        public double X, Y, Z;

        internal Vector3(double[] values, int start)
        {
            if (values.Length >= start + 3)
            {
                X = values[start]; Y = values[start + 1]; Z = values[start + 2];
            }
        }
    }

    public class LeoDescr
    {
        public Vector3 Size, Rotation;
    }

    /// <summary>
    /// One model (M3D), or one data item of an M4D.
    /// </summary>
    public class M3dDescr
    {
        public Vector3 Size = new Vector3(new double[0], 0), Rotation = new Vector3(new double[0], 0);
        public List<LeoDescr> Leos = new List<LeoDescr>();

        public void LoadM3d(byte[] content)
        {
            foreach (string line in Encoding.ASCII.GetString(content).Split('\n'))
                Read(line);
        }

        internal void Read(string line)
        {
            string[] tokens = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 0)
                return;
            double[] values = tokens.Skip(1).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
            switch (tokens[0].ToUpperInvariant())
            {
                case "SIZE": Size = new Vector3(values, 0); break;
                case "ROTATION": Rotation = new Vector3(values, 0); break;
                case "LEO": Leos.Add(new LeoDescr { Size = new Vector3(values, 0), Rotation = new Vector3(values, 3) }); break;
            }
        }
    }

    public class M4dDescr
    {
        public List<M3dDescr> DataItems;

        public void LoadFile(byte[] content)
        {
            DataItems = new List<M3dDescr>();
            foreach (string line in Encoding.ASCII.GetString(content).Split('\n'))
            {
                if (line.Trim().Equals("DATAITEM", StringComparison.OrdinalIgnoreCase))
                    DataItems.Add(new M3dDescr());
                else if (DataItems.Count > 0)
                    DataItems[DataItems.Count - 1].Read(line);
            }
        }
    }
}
