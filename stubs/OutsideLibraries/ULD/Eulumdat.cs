// Part of the stand-in for the outside library Landeno.Ralneren.UnifiedLuminaireData: its photometry
// conversion. It reads an IES LM-63 file (type C photometry) and writes it as EULUMDAT text; an EULUMDAT
// file passes unchanged. Other formats (CIBSE TM14, LTLI) are not read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Landeno.Ralneren.UnifiedLuminaireData
{
    internal static class Eulumdat
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public static byte[] FromPhotometry(byte[] bytes)
        {
            string[] lines = Latin1.GetString(bytes).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            int tiltLine = Array.FindIndex(lines, l => l.Trim().StartsWith("TILT=", StringComparison.OrdinalIgnoreCase));
            int isym;
            if (tiltLine < 0)
            {
                if (lines.Length > 26 && int.TryParse(lines[2].Trim(), out isym) && isym >= 0 && isym <= 4)
                    return bytes;
                throw new NotSupportedException("Only IES (LM-63) and EULUMDAT photometry can be read.");
            }

            Dictionary<string, string> keywords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < tiltLine; i++)
            {
                Match m = Regex.Match(lines[i], @"^\s*\[(\w+)\]\s*(.*)$");
                if (m.Success && !keywords.ContainsKey(m.Groups[1].Value))
                    keywords[m.Groups[1].Value] = m.Groups[2].Value.Trim();
            }
            string Keyword(string key) { string value; return keywords.TryGetValue(key, out value) ? value : string.Empty; }

            double[] n = lines.Skip(tiltLine + 1).SelectMany(l => l.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // TILT=INCLUDE: lamp-to-luminaire geometry, the number of tilt angles, the angles and the factors.
            int p = lines[tiltLine].Trim().Substring(5).Trim().Equals("INCLUDE", StringComparison.OrdinalIgnoreCase) ? 2 + 2 * (int)n[1] : 0;
            int lamps = (int)n[p], nV = (int)n[p + 3], nH = (int)n[p + 4];
            if ((int)n[p + 5] != 1)
                throw new NotSupportedException("Only type C photometry can be converted.");
            double lumensPerLamp = n[p + 1], factor = n[p + 2] * n[p + 10], toMm = (int)n[p + 6] == 1 ? 304.8 : 1000.0;
            double width = n[p + 7] * toMm, length = Math.Abs(n[p + 8] * toMm), height = n[p + 9] * toMm, watts = n[p + 12];
            p += 13;
            double[] v = n.Skip(p).Take(nV).ToArray();
            double[] h = n.Skip(p + nV).Take(nH).ToArray();
            double[][] cd = Enumerable.Range(0, nH).Select(j => n.Skip(p + nV + nH + j * nV).Take(nV).Select(x => x * factor).ToArray()).ToArray();

            // Flux below gamma 'max': each plane stands for its share of the covered azimuth, each
            // gamma angle for the zone between the midpoints to its neighbours.
            double span = nH > 1 ? h[nH - 1] - h[0] : 1;
            Func<double, double> flux = max =>
            {
                double sum = 0;
                for (int j = 0; j < nH; j++)
                {
                    double w = nH > 1 ? (h[Math.Min(j + 1, nH - 1)] - h[Math.Max(j - 1, 0)]) / 2 : 1;
                    for (int i = 0; i < nV; i++)
                    {
                        double a = i == 0 ? v[0] : (v[i - 1] + v[i]) / 2, b = i == nV - 1 ? v[nV - 1] : (v[i] + v[i + 1]) / 2;
                        sum += w * cd[j][i] * (Math.Cos(Math.Min(a, max) * Math.PI / 180) - Math.Cos(Math.Min(b, max) * Math.PI / 180));
                    }
                }
                return sum * 2 * Math.PI / span;
            };
            double total = flux(180), down = flux(90);
            bool absolute = lumensPerLamp < 0;
            double lampFlux = absolute ? total : lamps * lumensPerLamp;

            // Symmetry from the horizontal angles; the EULUMDAT block for Isym 3 runs C270..C90, which is
            // the IES range 90..270 backwards.
            double dc = nH > 1 ? h[1] - h[0] : 0;
            isym = nH == 1 ? 1 : h[0] == 90 ? 3 : h[nH - 1] == 90 ? 4 : h[nH - 1] == 180 ? 2 : 0;
            int mc = isym == 1 ? 1 : (int)Math.Round(360 / dc);
            IEnumerable<int> planes = isym == 3 ? Enumerable.Range(0, nH).Reverse() : Enumerable.Range(0, isym == 0 ? mc : nH);

            Func<double, string> f = x => x.ToString("0.###", CultureInfo.InvariantCulture);
            List<string> o = new List<string>
            {
                Keyword("MANUFAC"), isym == 1 ? "1" : "3", isym.ToString(), mc.ToString(), f(dc), nV.ToString(), f(nV > 1 ? v[1] - v[0] : 0),
                Keyword("TEST"), Keyword("LUMINAIRE"), Keyword("LUMCAT"), string.Empty, Keyword("DATE"),
                f(length), f(Math.Max(width, 0)), f(height), f(length), f(Math.Max(width, 0)), f(height), f(height), f(height), f(height),
                f(total > 0 ? down / total * 100 : 0), f(total / lampFlux * 100), "1", "0",
                "1", (absolute ? -lamps : lamps).ToString(), Keyword("LAMP"), f(lampFlux), string.Empty, string.Empty, f(watts)
            };
            o.AddRange(Enumerable.Repeat("0", 10));
            o.AddRange(Enumerable.Range(0, mc).Select(k => f(k * dc)));
            o.AddRange(v.Select(f));
            o.AddRange(planes.SelectMany(j => cd[j]).Select(x => f(x * 1000 / lampFlux)));
            return Latin1.GetBytes(string.Join("\r\n", o) + "\r\n");
        }
    }
}
