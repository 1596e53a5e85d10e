// Stand-in for the outside ULD object model library Landeno.Ralneren.UnifiedLuminaireData (a COM type
// library): a product with its luminaires, their light-emitting objects (each with one photometry) and
// the filter controller. SaveSafeArray serializes the product; LoadFromSafearray reads it back, or loads
// a photometry file (IES LM-63 or EULUMDAT) as a product with one luminaire and one LEO.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Landeno.Ralneren.UnifiedLuminaireData
{
    public enum tagSpectrumType { Transmission }

    [Serializable]
    public struct _SPECTRUM
    {
        public double[] Values;
        public tagSpectrumType Type;
    }

    public interface IProductDisp6
    {
        object FilterController { get; set; }
        object SaveSafeArray();
    }

    public interface IProduct5
    {
        int ArticleID { get; set; }
    }

    public interface ILightEmittingObjDisp8
    {
        int ID { get; set; }
    }

    public interface FilterObj
    {
        int ID { get; set; }
        string SpectrumName { get; set; }
        void set_ArticleName(int languageID, string name);
        void set_ArticleNo(int languageID, string number);
        void put_Spectrum(_SPECTRUM spectrum);
    }

    public interface IFilterRelationObjDisp
    {
        int ID { get; set; }
        int LeoID { get; set; }
        void AddFilterObjID(int filterObjID);
    }

    public interface IFilterControllerDisp
    {
        int NrFilterObj { get; }
        int NrFilterRelationObj { get; }
        object get_FilterObj(int index);
        object get_FilterRelationObj(int index);
        void AddFilterObj(FilterObj filterObj);
        void AddFilterRelationObj(IFilterRelationObjDisp relationObj);
    }

    [Serializable]
    public class FilterObjClass : FilterObj
    {
        public int ID { get; set; }
        public string SpectrumName { get; set; }
        public Dictionary<int, string> ArticleNames = new Dictionary<int, string>();
        public Dictionary<int, string> ArticleNos = new Dictionary<int, string>();
        public _SPECTRUM Spectrum;

        public void set_ArticleName(int languageID, string name) { ArticleNames[languageID] = name; }
        public void set_ArticleNo(int languageID, string number) { ArticleNos[languageID] = number; }
        public void put_Spectrum(_SPECTRUM spectrum) { Spectrum = spectrum; }
    }

    [Serializable]
    public class FilterRelationObjClass : IFilterRelationObjDisp
    {
        public int ID { get; set; }
        public int LeoID { get; set; }
        public List<int> FilterObjIDs = new List<int>();

        public void AddFilterObjID(int filterObjID) { FilterObjIDs.Add(filterObjID); }
    }

    [Serializable]
    public class FilterControllerClass : IFilterControllerDisp
    {
        private List<FilterObj> _filterObjs = new List<FilterObj>();
        private List<IFilterRelationObjDisp> _relationObjs = new List<IFilterRelationObjDisp>();

        public int NrFilterObj { get { return _filterObjs.Count; } }
        public int NrFilterRelationObj { get { return _relationObjs.Count; } }
        public object get_FilterObj(int index) { return _filterObjs[index]; }
        public object get_FilterRelationObj(int index) { return _relationObjs[index]; }
        public void AddFilterObj(FilterObj filterObj) { _filterObjs.Add(filterObj); }
        public void AddFilterRelationObj(IFilterRelationObjDisp relationObj) { _relationObjs.Add(relationObj); }
    }

    /// <summary>
    /// A light-emitting object with its photometry file as given (IES or EULUMDAT).
    /// </summary>
    [Serializable]
    public class LightEmittingObj : ILightEmittingObjDisp8
    {
        public int ID { get; set; }
        public byte[] Photometry;

        /// <summary>
        /// Format 0 is EULUMDAT; no other format is written.
        /// </summary>
        public object SaveAsSafearray(int format)
        {
            if (format != 0)
                throw new NotSupportedException("Only EULUMDAT (format 0) is written.");
            return Eulumdat.FromPhotometry(Photometry);
        }
    }

    [Serializable]
    public class LuminaireObj
    {
        public List<LightEmittingObj> Leos = new List<LightEmittingObj>();

        public LightEmittingObj this[int index] { get { return Leos[index]; } }
    }

    [Serializable]
    public class Product : IProductDisp6, IProduct5
    {
        public int ArticleID { get; set; }
        public string ArticleNumber;
        public List<LuminaireObj> Luminaires = new List<LuminaireObj>();
        public object FilterController { get; set; }

        public LuminaireObj this[int index] { get { return Luminaires[index]; } }

        public object SaveSafeArray()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a serialized product (a binary-formatter stream starts with byte 0), otherwise a
        /// photometry file, which becomes one luminaire with one LEO.
        /// </summary>
        public void LoadFromSafearray(ref object data)
        {
            byte[] bytes = (byte[])data;
            if (bytes.Length > 0 && bytes[0] == 0)
            {
                Product product = (Product)new BinaryFormatter().Deserialize(new MemoryStream(bytes));
                ArticleID = product.ArticleID;
                ArticleNumber = product.ArticleNumber;
                Luminaires = product.Luminaires;
                FilterController = product.FilterController;
                return;
            }
            LuminaireObj luminaire = new LuminaireObj();
            luminaire.Leos.Add(new LightEmittingObj { ID = 1, Photometry = Eulumdat.FromPhotometry(bytes) });
            Luminaires = new List<LuminaireObj> { luminaire };
        }
    }
}
