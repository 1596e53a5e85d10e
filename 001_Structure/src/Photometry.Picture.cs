using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using Landeno.PhotometryTools.Core;
using Landeno.PhotometryTools.IES;
using Landeno.PhotometryTools.LDT;
using StructureEnums;

namespace Structure
{
    public partial class Photometry
    {
        /// <summary>
        /// Stand-in renderer (the LDC diagram came from an outside library): a plain polar diagram of
        /// the C0-C180 (red) and C90-C270 (blue) planes of the LDT or IES data, gamma 0 pointing down,
        /// scaled to the largest intensity. The image stays a bitmap whatever the format.
        /// </summary>
        public Image GetPictureAsImage(int pictureSize, ImageFileFormat format)
        {
            IBasicLightDistributionWriteable distribution = Encoding.ASCII.GetString(_fileContent).Contains("TILT=")
                ? (IBasicLightDistributionWriteable)IESFile.Read(_fileContent) : LDTFile.Read(_fileContent);
            List<List<float>> curves = distribution.GetCPlaneCurves();
            float centre = pictureSize / 2f, scale = (centre - 2) / Math.Max(distribution.IValues.Max(), 1e-6f);
            Bitmap picture = new Bitmap(pictureSize, pictureSize);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                for (int ring = 1; ring <= 4; ring++)
                {
                    float r = (centre - 2) * ring / 4;
                    g.DrawEllipse(Pens.LightGray, centre - r, centre - r, 2 * r, 2 * r);
                }
                g.DrawLine(Pens.LightGray, centre, 0, centre, pictureSize);
                g.DrawLine(Pens.LightGray, 0, centre, pictureSize, centre);
                DrawPlanes(g, distribution, curves, 0, 180, Pens.Red, centre, scale);
                DrawPlanes(g, distribution, curves, 90, 270, Pens.Blue, centre, scale);
            }
            return picture;
        }

        /// <summary>
        /// Draws plane c on the right and plane opposite on the left; a missing plane falls back to the
        /// first one (symmetric data).
        /// </summary>
        private static void DrawPlanes(Graphics g, IBasicLightDistributionWriteable distribution, List<List<float>> curves,
            float c, float opposite, Pen pen, float centre, float scale)
        {
            int right = Math.Max(0, Array.IndexOf(distribution.CPlanes, c));
            int left = Array.IndexOf(distribution.CPlanes, opposite);
            left = left < 0 ? right : left;
            float[] gammas = distribution.GAngles;
            List<PointF> points = new List<PointF>();
            for (int i = gammas.Length - 1; i >= 0; i--)
                points.Add(PolarPoint(-curves[left][i], gammas[i], centre, scale));
            for (int i = 0; i < gammas.Length; i++)
                points.Add(PolarPoint(curves[right][i], gammas[i], centre, scale));
            g.DrawLines(pen, points.ToArray());
        }

        private static PointF PolarPoint(float intensity, float gamma, float centre, float scale)
        {
            double rad = gamma * Math.PI / 180;
            return new PointF(centre + (float)(intensity * scale * Math.Sin(rad)), centre + (float)(Math.Abs(intensity) * scale * Math.Cos(rad)));
        }
    }
}
