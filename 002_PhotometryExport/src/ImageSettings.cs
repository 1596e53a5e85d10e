/*
 * Gathers fixed pixel sizes for the program's image kinds, given as width then height, as static
 * read-only System.Drawing.Size fields. One entry, AccordionSkuImage, has height 0, and its
 * summary marks that height as open.
 */
namespace PhotometryExport
{
    /// <summary>
    /// Size is a value type and every field is readonly, so these entries cannot be reassigned or
    /// changed in place at run time.
    /// </summary>
    public static class ImageSettings
    {
        /// <summary>
        /// 115x155
        /// </summary>
        public static readonly System.Drawing.Size AccessoryImageSize = new System.Drawing.Size(115, 155);

        /// <summary>
        /// 900x?
        /// </summary>
        public static readonly System.Drawing.Size AccordionSkuImage = new System.Drawing.Size(900, 0);

        /// <summary>
        /// 203x319
        /// </summary>
        public static readonly System.Drawing.Size LumAppExLarge = new System.Drawing.Size(203, 319);

        /// <summary>
        /// 47x74
        /// </summary>
        public static readonly System.Drawing.Size LumAppExSmall = new System.Drawing.Size(47, 74);

        /// <summary>
        /// 160x108
        /// </summary>
        public static readonly System.Drawing.Size OptDrawImage = new System.Drawing.Size(160, 108);

        /// <summary>
        /// 520x520
        /// </summary>
        public static readonly System.Drawing.Size PolarPhot = new System.Drawing.Size(520, 520);

        /// <summary>
        /// 220x220
        /// </summary>
        public static readonly System.Drawing.Size RegularImage = new System.Drawing.Size(220, 220);

        /// <summary>
        /// 145x145
        /// </summary>
        public static readonly System.Drawing.Size SearchImage = new System.Drawing.Size(145, 145);

        /// <summary>
        /// 243x189
        /// </summary>
        public static readonly System.Drawing.Size TechnDrawImage = new System.Drawing.Size(243, 189);
    }
}
