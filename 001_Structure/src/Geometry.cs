using System;
using Landeno.Ralneren;
using Dial.Graphics;
using PhotometryExport;
using Structure;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// Geometry object, contains all data needed to draw the luminaire objects in the right size, shape and position.
    /// </summary>
    [Serializable()]
    public class Geometry : BasicFilesObject
    {
        /// <summary>
        /// These start as null; nothing in this class creates them.
        /// </summary>
        private GeometryModification m_ModX;
        private GeometryModification m_ModY;
        private GeometryModification m_ModZ;

        private Spectrum m_SpectrumRef;
        /// <summary>
        /// Stays null until a setter needs it or GeoData is assigned; until then, getters read the
        /// shared default below.
        /// </summary>
        private GeometryData m_GeoData = null;

        /// <summary>
        /// Returns the M3D file. 
        /// If no M3D file is included, null is returned
        /// </summary>
        #region Files

        public File M3D
        {
            get
            {
                // Returns the first file whose subtype is GeometryM3D; any later ones are ignored.
                foreach (File file in this.Files)
                {
                    if (file != null && file.NodeSubType == (int)FileTypes.GeometryM3D)
                        return file;
                }
                return null;
            }
            set
            {
                this.SetM3DFile(value);
            }
        }
        /// <summary>
        /// Replaces the first M3D file in place, so list order is kept. Null removes only that
        /// first one. With none present, a non-null file is appended. The passed file's NodeSubType
        /// is overwritten with GeometryM3D.
        /// </summary>
        private void SetM3DFile(File m3DFile)
        {
            bool set = false;
            for(int i =0; i < this.Files.Count; i++)
            {
                File f = this.Files[i];
                if( f != null && f.NodeSubType == (int)FileTypes.GeometryM3D)
                {
                    if (m3DFile != null)
                    {
                        m3DFile.NodeSubType = (int)FileTypes.GeometryM3D;
                        this.Files[i] = m3DFile;
                        set = true;
                    }
                    else
                    {
                        this.Files.RemoveAt(i);
                    }
                    break;
                }
            }
            if (!set && m3DFile != null)
            {
                m3DFile.NodeSubType = (int)FileTypes.GeometryM3D;
                this.Files.Add(m3DFile);
            }
        }
        #endregion Files

        #region Properties

        /// <summary>
        /// Gets/Sets the geometry data for this geometry object
        /// </summary>
        public GeometryData GeoData
        {
            // Returns null, not the shared default, when no data has been created.
            get
            {
                return this.m_GeoData;
            }
            set
            {
                this.m_GeoData = value;
            }
        }

        /// <summary>
        /// Shared by every Geometry without its own data. It is only read through
        /// GetLatestGeoDataObject and must never be written, or all such geometries would change.
        /// </summary>
        private static readonly GeometryData m_InitialGeoData = new GeometryData();

        private GeometryData GetLatestGeoDataObject()
        {
            if (m_GeoData != null)
                return m_GeoData;
            return m_InitialGeoData;
        }
        /// <summary>
        /// Gets/sets the geometry-data ID
        /// </summary>
        public int GeoDataID
        {
            get
            {
                return this.GetLatestGeoDataObject().ID;
            }
            set
            {
                // Creates a private GeometryData first, so the write never reaches the shared
                // default.
                this.TestAndCreateGeoData();
                m_GeoData.ID = value;
            }
        }
        /// <summary>
        /// Gets/sets the type of the geometry.
        /// </summary>
        public int GeometryTypeID
        {
            get
            {
                return GetLatestGeoDataObject().GeometryTypeID;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.GeometryTypeID = value;
            }
        }
        /// <summary>
        /// Gets/sets the 2D representation of the geometry
        /// </summary>
        public int Shape2D
        {
            get
            {
                return GetLatestGeoDataObject().Shape2D;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.Shape2D = value;
            }
        }
        /// <summary>
        /// Gets/Sets the 3D representation of the geometry
        /// </summary>
        public int Shape3D
        {
            get
            {
                return GetLatestGeoDataObject().Shape3D;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.Shape3D = value;
            }
        }
        /// <summary>
        /// Gets/Sets the size of the geometry in the X-direction
        /// </summary>
        public double SizeX
        {
            get
            {
                return GetLatestGeoDataObject().SizeX;
            }
            set
            {
                // Negative sizes are ignored without error; zero is accepted.
                if (value >= 0.0)
                {
                    TestAndCreateGeoData();
                    m_GeoData.SizeX = value;
                }
            }
        }
        /// <summary>
        /// Gets/Sets the size of the geometry in the Y-direction
        /// </summary>
        public double SizeY
        {
            get
            {
                return GetLatestGeoDataObject().SizeY;
            }
            set
            {
                if (value >= 0.0)
                {
                    TestAndCreateGeoData();
                    m_GeoData.SizeY = value;
                }
            }
        }
        /// <summary>
        /// Gets/Sets the size of the geometry in the Z-direction
        /// </summary>
        public double SizeZ
        {
            get
            {
                return GetLatestGeoDataObject().SizeZ;
            }
            set
            {
                if (value >= 0.0)
                {
                    TestAndCreateGeoData();
                    m_GeoData.SizeZ = value;
                }
            }
        }
        /// <summary>
        /// Contains the positions of the geometry object within the parent and how to calculate them. Is for example: 
        /// Linear, Leftward presetting, Rightward presetting, Downward Presetting, Upward presetting, Centered and External X-mod file
        /// </summary>
        public GeometryModification ModX
        {
            get
            {
                return m_ModX;
            }
            set
            {
                m_ModX = value;
            }
        }
        public GeometryModification ModY
        {
            get
            {
                return m_ModY;
            }
            set
            {
                m_ModY = value;
            }
        }
        public GeometryModification ModZ
        {
            get
            {
                return m_ModZ;
            }
            set
            {
                m_ModZ = value;
            }
        }

        /// <summary>
        /// Gets/Sets the color of the geometry... as integer
        /// </summary>
        public int Color 
        {
            get
            {
                return GetLatestGeoDataObject().Color;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.Color = value;
            }
        }
        /// <summary>
        /// reference to the spectrum object. Attention: This object
        /// is not necessarily loaded! It could be a wrapper in order 
        /// to use this spectrum object outside the database, or if the spectrum is not loaded in the luminaire context.
        /// </summary>
        public Spectrum SpectrumRef
        {
            get
            {
                return m_SpectrumRef;
            }
            set
            {
                m_SpectrumRef = value;
            }
        }

        /// <summary>
        /// Gets/sets the name of the geometry part (if defined)
        /// </summary>
        public string PartName
        {
            get
            {
                // Empty string when no dial-defined NameGeometry info exists.
                return this.GetDialDefinedInfoValue(InfoTypes.NameGeometry, string.Empty);
            }
            set
            {
                this.SetDialDefinedInfoValue(InfoTypes.NameGeometry, value);
            }
        }
        /// <summary>
        /// Gets/sets the  order in which the rotations are used, semantic for the enumeration is the following:
        /// XYZ - 1 
        /// YZX - 2
        /// ZXY - 3
        /// XZY - 4 (default)
        /// YXZ - 5
        /// ZYX - 6
        /// </summary>
        public int RotationOrder
        {
            get
            {

                // Stored as a double; 4.0 (XZY) when unset. The cast truncates, so a stored 2.7
                // reads as 2.
                return (int)this.GetDialDefinedInfoValue(InfoTypes.GeometryRotationOrder, 4.0); //4 XZY
            }
            set
            {
                this.SetDialDefinedInfoValue(InfoTypes.GeometryRotationOrder, (double)value);
            }
        }

        /// <summary>
        /// Gets/Sets the parent geometry - both geometries must be luminaire bodies, the parent can be null
        /// </summary>
        private Geometry m_Parent;
        public Geometry Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                // This checks the object's current NodeSubType, so set it to LuminaireBody before
                // assigning a non-null Parent. Null is always accepted. The parent's subtype is
                // checked only at assignment.
                if (value == null
                    ||
                    (NodeSubType == (int)GeometryTypes.LuminaireBody && value.NodeSubType == (int)GeometryTypes.LuminaireBody))
                {
                    m_Parent = value;
                }
                else
                    throw new System.InvalidOperationException("Both Geometry objects must have NodeSubType LuminaireCase!");
            }
        }
        /// <summary>
        /// Gets/Sets wether geometry is included in the photometric calulation
        /// </summary>
        public bool IncludedInMeasurement
        {
            get
            {
                return GetLatestGeoDataObject().IncludedInMeasurement;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.IncludedInMeasurement = value;
            }
        }
        /// <summary>
        /// determines wether to geometry is rotatable by the user 
        /// (which maybe not the case for certain types and geometries
        /// </summary>
        public bool Rotatable
        {
            get
            {
                return GetLatestGeoDataObject().Rotatable;
            }
            set
            {
                TestAndCreateGeoData();
                m_GeoData.Rotatable = value;
            }
        }
        #endregion Properties


        #region private Methods

        /// <summary>
        /// Every setter calls this before writing, so writes go to this object's own data, never to
        /// the shared default.
        /// </summary>
        private void TestAndCreateGeoData()
        {
            if (m_GeoData == null)
            {
                m_GeoData = new GeometryData();
            }
        }


        #endregion private Methods

        #region Constuction

        /// <summary>
        /// Creates a standard geometry object
        /// </summary>
        public Geometry()
        {
            this.NodeType = (int)NodeTypes.Geometry;
        }

        /// <summary>
        /// Creates a Geometry object with a defined ID.
        /// </summary>
        /// <param name="id">ID of the node</param>
        public Geometry(int id)
        {
            this.NodeType = (int)NodeTypes.Geometry;
            this.ID = id;
        }
        #endregion Construction


    }
}
