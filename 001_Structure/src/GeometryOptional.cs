/*
 * Holds a replaceable list of optional Geometry objects as a serializable BasicFilesObject node,
 * with the constructor setting NodeType to 3. The ULD engine reads these lists from a
 * GeometryCombi when it gathers optional filters and optional lamps for a light emitting object.
 */
using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// A container for optional geometries.
    /// </summary>
    [Serializable]
    public class GeometryOptional : BasicFilesObject
    {
        #region Member Variables
        private List<Geometry> m_OptionalGeometries = new List<Geometry>();
        #endregion

        #region Properties
        /// <summary>
        /// get/set the optional geometries.
        /// </summary>
        public List<Geometry> Geometries
        {
            get
            {
                return m_OptionalGeometries;
            }
            set
            {
                m_OptionalGeometries = value;
            }
        }
        #endregion

        #region Constructors
        public GeometryOptional()
        {
            NodeType = 3; //GeoOptional
        }
        #endregion
    }
}
