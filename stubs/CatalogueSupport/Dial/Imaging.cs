// Stand-in for the image helpers (Dial.Graphics.Imaging) of the catalogue maker's outside library "Dial".
using System;
using System.Drawing;
using System.IO;

namespace Dial.Graphics
{
    public static class Imaging
    {
        /// <summary>
        /// The image that the bytes encode (PNG, JPEG, BMP, GIF, ...), or null if they encode none.
        /// </summary>
        public static Image ByteToImage(byte[] bytes)
        {
            try
            {
                // The stream stays open: GDI+ reads from it for as long as the image lives.
                return Image.FromStream(new MemoryStream(bytes));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
