using System;
using System.Globalization;
using System.Linq;

namespace Structure.CSpectrumUtilities
{
    /// <summary>
    /// A spectrum as the Content column of table Spectrum holds it: pairs of wavelength (nm) and
    /// value, each pair on its own line, the two numbers split by a semicolon, tab or blanks,
    /// with a decimal point ("380;0.25"). The pairs are kept sorted by wavelength.
    /// </summary>
    public class CSpectrum
    {
        private readonly double[] _wavelengths, _values;

        public int DataPairCount
        {
            get { return _wavelengths.Length; }
        }

        public CSpectrum(string content, string label)
        {
            double[][] pairs = (content ?? string.Empty).Split('\r', '\n')
                .Select(line => line.Split(new[] { ';', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(numbers => numbers.Length > 0)
                .Select(numbers => numbers.Select(number => double.Parse(number, CultureInfo.InvariantCulture)).ToArray())
                .OrderBy(pair => pair[0]).ToArray();
            _wavelengths = pairs.Select(pair => pair[0]).ToArray();
            _values = pairs.Select(pair => pair[1]).ToArray();
        }

        private CSpectrum(double[] wavelengths, double[] values)
        {
            _wavelengths = wavelengths;
            _values = values;
        }

        /// <summary>
        /// The spectrum on the grid of the ULD, 81 wavelengths from 380 to 780 nm in 5 nm steps:
        /// values between two pairs are interpolated linearly, below the first and above the last
        /// pair the end value holds. A spectrum without pairs gives 0 everywhere.
        /// </summary>
        public CSpectrum Interpolate()
        {
            double[] grid = Enumerable.Range(0, 81).Select(i => 380.0 + 5 * i).ToArray();
            return new CSpectrum(grid, grid.Select(ValueAt).ToArray());
        }

        private double ValueAt(double wavelength)
        {
            if (DataPairCount == 0)
                return 0;
            int next = Array.FindIndex(_wavelengths, w => w >= wavelength);
            if (next == 0)
                return _values[0];
            if (next < 0)
                return _values[DataPairCount - 1];
            double share = (wavelength - _wavelengths[next - 1]) / (_wavelengths[next] - _wavelengths[next - 1]);
            return _values[next - 1] + share * (_values[next] - _values[next - 1]);
        }

        /// <summary>
        /// The values in wavelength order, as the ULD's spectrum takes them.
        /// </summary>
        public CULDSpectrum ConvertToULDValues()
        {
            return new CULDSpectrum { m_arrdIntensities = (double[])_values.Clone() };
        }
    }

    public class CULDSpectrum
    {
        public double[] m_arrdIntensities;
    }
}
