// Stand-in for the image helpers (Dial.Graphics.Imaging) of the catalogue maker's outside library "Dial".
using System;
using System.Drawing;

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
                return Structure.Helper.Bytes2Image(bytes);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
