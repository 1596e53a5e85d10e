using ULD = Landeno.Ralneren.UnifiedLuminaireData;

namespace Structure
{
    public static partial class ULDEngine
    {
        /// <summary>
        /// Builds the ULD product of an article. A stored ULD file of the article is taken as it is;
        /// otherwise every data item becomes a luminaire, and every LEO of it a light-emitting object
        /// with its photometry file and its filters. The product carries the article ID.
        /// </summary>
        private static ULD.IProductDisp6 CreateComplexULD(Article article)
        {
            ULD.IProductDisp6 product;
            if (article.ULDFile != null)
                product = CreateUldFromFileContent(article.ULDFile);
            else
            {
                ULD.Product newProduct = new ULD.Product();
                newProduct.ArticleNumber = article.Number != null ? article.Number.Content : null;
                product = newProduct;
                int leoID = 0;
                foreach (DataItem item in GetDataItems(article))
                {
                    ULD.LuminaireObj luminaire = new ULD.LuminaireObj();
                    foreach (LEO leo in item.LEOList)
                    {
                        File ldc = GetLeoPhotometry(leo);
                        ULD.LightEmittingObj uldLeo = new ULD.LightEmittingObj { ID = ++leoID, Photometry = ldc != null ? ldc.BinaryContent : null };
                        luminaire.Leos.Add(uldLeo);
                        ULD.ILightEmittingObjDisp8 leoDisp = uldLeo;
                        if (leo.Filter != null && leo.Filter.SpectrumRef != null)
                            AddFilter(ref product, ref leoDisp, leo.Filter);
                        foreach (Filter filter in leo.FilterOptionals)
                        {
                            if (filter.SpectrumRef != null)
                                AddFilter(ref product, ref leoDisp, filter);
                        }
                    }
                    newProduct.Luminaires.Add(luminaire);
                }
            }
            ((ULD.IProduct5)product).ArticleID = article.ID;
            return product;
        }

        /// <summary>
        /// The LEO's own photometry, else that of its module, equipment or lamp; null when none has one.
        /// </summary>
        private static File GetLeoPhotometry(LEO leo)
        {
            if (leo.LightEmittingSurface.LDC != null || leo.LampData == null)
                return leo.LightEmittingSurface.LDC;
            File ldc = GetModuleLDC(leo.LampData.Module) ?? leo.LampData.Equip.PhotometryFile;
            return ldc ?? (leo.LampData.Lamp != null ? leo.LampData.Lamp.PhotometryFile : null);
        }
    }
}
