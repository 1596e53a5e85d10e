// Stand-in for the datasheet library PdfStandardDocument (StandardPdf) that the catalogue calls: one A4 page per
// article (manufacturer, name, number, picture, dimensions, lamps and equipment, description, light distribution),
// written with the NuGet package PDFsharp and then opened in the system's PDF viewer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Structure;
using File = Structure.File;

namespace PdfStandardDocument
{
    public class StandardPdf : IPdfCreator
    {
        private const double Left = 40, Width = 515, Column = 260;

        private readonly string[] _ignoreLampRule;
        private readonly bool _ignoreLampRuleAll;
        private readonly string[] _ignoreGroupNames;
        private readonly string[] _excludeGroupNames;
        private readonly string[] _lampRuleGroups;
        private readonly string[] _lampRuleExcludeGroups;

        static StandardPdf()
        {
            GlobalFontSettings.FontResolver = new FontconfigResolver();
        }

        /// <summary>
        /// The rules are lists of names separated by ',' or ';' (all empty: every lamp and group is shown):
        /// a lamp whose name contains one of ignoreLampRule's words (all of them when ignoreLampRuleLogic is "AND") is
        /// not listed; this holds for the articles of the groups ignoreLampDataRuleGroups (all articles if empty) except
        /// those of the groups ignoreLampDataRuleExcludeGroups. Groups named in ignoreGroupName are left out of the
        /// article's group line; articles of the groups named in excludeGroupName get no page.
        /// </summary>
        public StandardPdf(string ignoreLampRule, string ignoreLampRuleLogic, string ignoreGroupName, string excludeGroupName,
            string ignoreLampDataRuleGroups, string ignoreLampDataRuleExcludeGroups)
        {
            _ignoreLampRule = Names(ignoreLampRule);
            _ignoreLampRuleAll = "AND".Equals(ignoreLampRuleLogic, StringComparison.OrdinalIgnoreCase);
            _ignoreGroupNames = Names(ignoreGroupName);
            _excludeGroupNames = Names(excludeGroupName);
            _lampRuleGroups = Names(ignoreLampDataRuleGroups);
            _lampRuleExcludeGroups = Names(ignoreLampDataRuleExcludeGroups);
        }

        public Translation Translation { get; set; } = new Translation();

        public string Font { get; set; } = "Arial";

        /// <summary>
        /// The manufacturer details come from the database's manufacturer info, each missing one from the fallback.
        /// The connection of dba must be open. A PDF that can't be written (open in another program) gives the
        /// message ErrorPdfIsOpen. Without a program for PDFs the file is only written.
        /// </summary>
        public void CreatePdf(List<Article> articles, int lcid, DBA dba, string targetPath, ManuInfoFallback manuInfoFallback)
        {
            ManufacturerInfo manufacturer = (dba.GetManufacturerInfoList(false) ?? new List<ManufacturerInfo>()).FirstOrDefault();
            var document = new PdfDocument();
            foreach (Article article in articles.Where(a => a != null && !GroupNames(a).Intersect(_excludeGroupNames).Any()))
            {
                using (XGraphics g = XGraphics.FromPdfPage(document.AddPage()))
                {
                    DrawHeader(g, lcid, manufacturer, manuInfoFallback);
                    DrawArticle(g, article, lcid);
                    g.DrawString(Translation.NoticeCreatedByDial + "   " + DateTime.Now.ToShortDateString(), TextFont(8, false), XBrushes.Gray, Left, 815);
                }
            }

            try
            {
                document.Save(targetPath);
            }
            catch (IOException)
            {
                MessageBox.Show(Translation.ErrorPdfIsOpen);
                return;
            }

            try
            {
                Process.Start(targetPath);
            }
            catch (Win32Exception)
            {
                // no program to show PDFs
            }
        }

        /// <summary>
        /// The image, scaled to fit width x height pixels (keeping its proportions), as PNG.
        /// </summary>
        public static byte[] GetImageByteArrayForPdf(Image image, int width, int height)
        {
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            using (var scaled = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
            using (var stream = new MemoryStream())
            {
                scaled.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private void DrawHeader(XGraphics g, int lcid, ManufacturerInfo manufacturer, ManuInfoFallback fallback)
        {
            File logo = manufacturer == null ? null : manufacturer.GetLogo(0);
            DrawImage(g, logo != null && logo.BinaryContent != null ? GetImageByteArrayForPdf(Helper.Bytes2Image(logo.BinaryContent), 118, 98) : fallback.Logo,
                Left, 30, 88, 74);
            Func<Func<int, string>, string, string> detail = (get, other) => manufacturer == null ? other : Text(get, lcid, other);
            double y = 30;
            DrawLine(g, detail(l => manufacturer.GetName(l), fallback.Name), TextFont(14, true), 150, ref y);
            foreach (string line in new[] { detail(l => manufacturer.GetAdress(l), fallback.Adress), detail(l => manufacturer.GetURL(l), fallback.Url),
                detail(l => manufacturer.GetEmailAdress(l), fallback.Mail), detail(l => manufacturer.GetDBVersion(l), fallback.DbVersion) })
                DrawLine(g, line, TextFont(9, false), 150, ref y);
            g.DrawLine(XPens.Gray, Left, 112, Left + Width, 112);
        }

        private void DrawArticle(XGraphics g, Article article, int lcid)
        {
            double y = 122;
            DrawLine(g, string.Join(" / ", GroupNames(article).Except(_ignoreGroupNames)), TextFont(9, false), Left, ref y);
            DrawLine(g, Text(article.GetName, lcid, string.Empty), TextFont(16, true), Left, ref y);
            DrawLine(g, Text(article.GetNumber, lcid, string.Empty), TextFont(11, false), Left, ref y);
            y += 8;
            double top = y;
            if (article.Picture != null && article.Picture.BinaryContent != null)
                DrawImage(g, GetImageByteArrayForPdf(Helper.Bytes2Image(article.Picture.BinaryContent), 400, 400), Left, top, 200, 200);

            // right of the picture: the dimensions of the housings, then one line per lamp variant
            List<DataItem> dataItems = ULDEngine.GetDataItems(article);
            List<KeyValuePair<LEO, LampData>> variants = LampVariants(dataItems).Where(v => !IsIgnoredLamp(article, v.Value.Lamp)).ToList();
            double right = top;
            DrawLine(g, Translation.NoticeDesignSpecification, TextFont(12, true), Column, ref right);
            // sizes in m
            foreach (DataItem item in dataItems.Where(d => d.Geo != null))
                DrawLine(g, string.Format("{0}: {1:0} × {2:0} × {3:0} mm", Translation.Dimension, item.Geo.SizeX * 1000, item.Geo.SizeY * 1000, item.Geo.SizeZ * 1000), TextFont(10, false), Column, ref right);
            right += 8;
            DrawLine(g, Translation.NoticeEquipment, TextFont(12, true), Column, ref right);
            if (variants.Count > 0)
                DrawLine(g, variants.Count > 1 ? Translation.PdfEquipmentMultiHeadline : Translation.PdfEquipmentSingleHeadline, TextFont(10, true), Column, ref right);
            foreach (LampData lampData in variants.Select(v => v.Value))
                DrawLine(g, LampLine(lampData, lcid), TextFont(9, false), Column, ref right);

            y = Math.Max(top + 210, right + 8);
            DrawLine(g, Translation.NoticeDescription, TextFont(12, true), Left, ref y);
            var description = new XRect(Left, y, Width, 150);
            new XTextFormatter(g).DrawString(PlainText(Text(article.GetDescription, lcid, string.Empty)), TextFont(9, false), XBrushes.Black, description);

            y = description.Bottom + 10;
            File ldc = variants.Select(v => LdcFile(v.Key, v.Value)).FirstOrDefault(f => f != null && f.BinaryContent != null);
            if (ldc != null)
            {
                DrawLine(g, Translation.NoticeLdcPart, TextFont(12, true), Left, ref y);
                using (Image diagram = new Photometry(ldc.BinaryContent, ldc.FileName).GetPictureAsImage(360))
                    DrawImage(g, GetImageByteArrayForPdf(diagram, 360, 360), Left, y, 180, 180);
            }
        }

        /// <summary>
        /// E.g. "2 × T5 28 W, 2600 lm, 840, 62 W" (the equipment's load, else that of its lamps).
        /// </summary>
        private static string LampLine(LampData lampData, int lcid)
        {
            var parts = new List<string>();
            if (lampData.Lamp != null)
            {
                parts.Add((lampData.Equip != null ? lampData.Equip.NoLamps + " × " : string.Empty) + Text(lampData.Lamp.GetName, lcid, string.Empty));
                parts.Add(lampData.Lamp.LampData.Flux.ToString("0.#") + " lm");
                parts.Add(Text(lampData.Lamp.GetLampColor, lcid, string.Empty));
            }
            if (lampData.Equip != null)
                parts.Add((lampData.Equip.TotalLoad > 0 || lampData.Lamp == null ? lampData.Equip.TotalLoad : lampData.Equip.NoLamps * lampData.Lamp.LampData.Power).ToString("0.#") + " W");
            return string.Join(", ", parts.Where(p => p.Length > 0));
        }

        /// <summary>
        /// The lamp variants of the data items: the main and the optional lamp data of every light emitting object
        /// (also the rows of NewDbSupporter's search table).
        /// </summary>
        internal static IEnumerable<KeyValuePair<LEO, LampData>> LampVariants(IEnumerable<DataItem> dataItems)
        {
            return dataItems.SelectMany(d => d.LEOList).SelectMany(leo => new[] { leo.LampData }.Concat(leo.LampDataOptionals).Where(l => l != null)
                .Select(l => new KeyValuePair<LEO, LampData>(leo, l)));
        }

        /// <summary>
        /// The photometry of a lamp variant: the equipment's, else the lamp's, else the light emitting surface's.
        /// </summary>
        internal static File LdcFile(LEO leo, LampData lampData)
        {
            return lampData?.Equip?.PhotometryFile ?? lampData?.Lamp?.PhotometryFile ?? leo?.LightEmittingSurface?.LDC;
        }

        private bool IsIgnoredLamp(Article article, LampGeometry lamp)
        {
            if (lamp == null || _ignoreLampRule.Length == 0)
                return false;
            string[] groups = GroupNames(article).ToArray();
            if (_lampRuleGroups.Length > 0 && !_lampRuleGroups.Intersect(groups).Any() || _lampRuleExcludeGroups.Intersect(groups).Any())
                return false;
            string name = lamp.GetName(0);
            Func<string, bool> contains = word => name.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
            return _ignoreLampRuleAll ? _ignoreLampRule.All(contains) : _ignoreLampRule.Any(contains);
        }

        private static IEnumerable<string> GroupNames(Article article)
        {
            // the range before the family
            return article.Groups.OrderByDescending(group => group.NodeSubType).Select(group => group.GetName(0));
        }

        private static string[] Names(string list)
        {
            return (list ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).ToArray();
        }

        /// <summary>
        /// The text in the language, else in language 0, else the fallback.
        /// </summary>
        internal static string Text(Func<int, string> get, int lcid, string fallback)
        {
            string text = get(lcid);
            text = string.IsNullOrEmpty(text) ? get(0) : text;
            return string.IsNullOrEmpty(text) ? fallback : text;
        }

        /// <summary>
        /// Descriptions are HTML, RTF or plain text; the datasheet shows their text.
        /// </summary>
        private static string PlainText(string text)
        {
            if (text.StartsWith("{\\rtf1"))
            {
                using (var rtf = new RichTextBox { Rtf = text })
                    return rtf.Text;
            }
            return text.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase) ? ModelText.ModelEditControl.ModelEdit.HtmlText(text) : text;
        }

        private XFont TextFont(double size, bool bold)
        {
            return new XFont(Font, size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        private static void DrawLine(XGraphics g, string text, XFont font, double x, ref double y)
        {
            if (!string.IsNullOrEmpty(text))
                g.DrawString(text, font, XBrushes.Black, x, y, XStringFormats.TopLeft);
            y += font.GetHeight() + 2;
        }

        /// <summary>
        /// Draws the image bytes (PNG) in the box, centred and keeping their proportions.
        /// </summary>
        private static void DrawImage(XGraphics g, byte[] bytes, double x, double y, double width, double height)
        {
            if (bytes == null)
                return;
            using (XImage image = XImage.FromStream(new MemoryStream(bytes)))
            {
                double scale = Math.Min(width / image.PixelWidth, height / image.PixelHeight);
                double w = image.PixelWidth * scale, h = image.PixelHeight * scale;
                g.DrawImage(image, x + (width - w) / 2, y + (height - h) / 2, w, h);
            }
        }

        /// <summary>
        /// PDFsharp finds no fonts itself outside Windows: fontconfig (fc-match) names the TrueType file that stands
        /// for a family and style on this system (e.g. DejaVu Sans for Arial).
        /// </summary>
        private class FontconfigResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                var match = new ProcessStartInfo("fc-match", "-f %{file} \"" + familyName + ":fontformat=TrueType" + (bold ? ":bold" : string.Empty) + (italic ? ":italic" : string.Empty) + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                using (Process process = Process.Start(match))
                    return new FontResolverInfo(process.StandardOutput.ReadToEnd());
            }

            public byte[] GetFont(string faceName)
            {
                return System.IO.File.ReadAllBytes(faceName);
            }
        }
    }
}
