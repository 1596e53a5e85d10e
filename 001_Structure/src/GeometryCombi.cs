/*
 * Holds the geometries, nested combis and optionals of one GeometryCombi node, with one
 * modification for each axis X, Y and Z, plus the files it inherits from BasicFilesObject.
 */
using System;
using System.Collections.Generic;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// A combination of geometries, inner combis and optionals, with its modifications.
    /// </summary>
    [Serializable]
    public class GeometryCombi : BasicFilesObject
    {
        /// <summary>
        /// The lists start empty, so they need no null check unless a caller assigns null.
        /// BasicObject.GetSubNodes reaches the geometries and inner combis through these
        /// properties' backing fields.
        /// </summary>
        public List<Geometry> Geometries { get; set; } = new List<Geometry>();
        public List<GeometryCombi> GeometryCombis { get; set; } = new List<GeometryCombi>();
        public List<GeometryOptional> GeometryOptionals { get; set; } = new List<GeometryOptional>();
        public List<GeometryCombiOptional> GeometryCombiOptionals { get; set; } = new List<GeometryCombiOptional>();
        public GeometryModification ModX { get; set; }
        public GeometryModification ModY { get; set; }
        public GeometryModification ModZ { get; set; }

        public GeometryCombi()
        {
            NodeType = (int)NodeTypes.GeometryCombi;
        }
    }
}
