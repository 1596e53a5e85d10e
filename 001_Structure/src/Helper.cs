using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Structure
{
    public static class Helper
    {
        /// <summary>
        /// The DMS version that last opened the database (set by DatabaseStructureUpdater). The
        /// fixers compare it with IsSecondVersionBigger; null counts as version 0.
        /// </summary>
        public static string LastOpenendWithDmsVersion { get; set; }

        /// <summary>
        /// Decodes a picture. The stream stays open, because GDI+ reads from it while the image
        /// lives. No content gives no image.
        /// </summary>
        public static Image Bytes2Image(byte[] content)
        {
            return content == null ? null : Image.FromStream(new MemoryStream(content));
        }

        public static byte[] File2Bytes(string path)
        {
            return System.IO.File.ReadAllBytes(path);
        }

        public static void Bytes2File(byte[] content, string path)
        {
            System.IO.File.WriteAllBytes(path, content);
        }

        /// <summary>
        /// Replaces every character that Windows forbids in a file name (and the path separators)
        /// by an underscore, so the name is valid on every system.
        /// </summary>
        public static string CreateProperFileName(string name)
        {
            return Regex.Replace(name, "[\\\\/:*?\"<>|\\x00-\\x1f]", "_");
        }

        /// <summary>
        /// True when v2 is a higher version than v1. Parts compare as numbers, missing or
        /// unreadable parts count as 0 ("3.8" equals "3.8.0.0", null equals "0").
        /// </summary>
        public static bool IsSecondVersionBigger(string v1, string v2)
        {
            int[] a = VersionParts(v1), b = VersionParts(v2);
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0, y = i < b.Length ? b[i] : 0;
                if (x != y)
                    return y > x;
            }
            return false;
        }

        private static int[] VersionParts(string version)
        {
            return (version ?? string.Empty).Split('.').Select(p => { int n; int.TryParse(p.Trim(), out n); return n; }).ToArray();
        }

        /// <summary>
        /// Makes a picture file fit into maxSize bytes: a larger picture is stored as JPEG, first
        /// with falling quality down to minQuality, then (when scale is set) at 80 % of the size
        /// per step. The file then gets the .jpg extension. A picture already small enough stays
        /// as it is.
        /// </summary>
        public static void ResizeImageToSave(long maxSize, long minQuality, bool scale, File file)
        {
            if (file.BinaryContent.LongLength <= maxSize)
                return;
            ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (Image original = Bytes2Image(file.BinaryContent))
            {
                byte[] content;
                int width = original.Width, height = original.Height;
                do
                {
                    using (Bitmap picture = new Bitmap(original, width, height))
                        for (long quality = 100; ; quality -= 10)
                        {
                            content = SaveJpeg(picture, jpeg, Math.Max(quality, minQuality));
                            if (content.LongLength <= maxSize || quality <= minQuality)
                                break;
                        }
                    width = Math.Max(1, width * 4 / 5);
                    height = Math.Max(1, height * 4 / 5);
                } while (scale && content.LongLength > maxSize && (width > 1 || height > 1));
                file.BinaryContent = content;
                file.FileName = Path.ChangeExtension(file.FileName, ".jpg");
            }
        }

        private static byte[] SaveJpeg(Image picture, ImageCodecInfo jpeg, long quality)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                picture.Save(stream, jpeg, parameters);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Widens the drop-down list of a combo box to its longest entry.
        /// </summary>
        public static void SetDropdownWidth(ComboBox combo)
        {
            int width = combo.Width;
            foreach (object item in combo.Items)
                width = Math.Max(width, TextRenderer.MeasureText(combo.GetItemText(item), combo.Font).Width + SystemInformation.VerticalScrollBarWidth);
            combo.DropDownWidth = width;
        }

        public static string ShortenString(string text, int maxLength)
        {
            return text == null || text.Length <= maxLength ? text : text.Substring(0, maxLength);
        }

        /// <summary>
        /// Text and file drops are copied into a text box; anything else is refused.
        /// </summary>
        public static DragDropEffects HandleDragEnter(object sender, DragEventArgs e)
        {
            return e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Returns the new text of the box: the dropped text, or the path of the first dropped
        /// file; with neither, the box keeps its text.
        /// </summary>
        public static string HandleDragDrop(TextBox box, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
                return (string)e.Data.GetData(DataFormats.Text);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                return ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            return box.Text;
        }
    }
}
