/*
 * Loads EULUMDAT luminaire data from bytes or a file path into a new writable object, and writes
 * such data back out as ASCII lines to a given stream or a newly created file.
 */
using System.IO;
using System.Linq;
using System.Monads;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;

namespace Landeno.PhotometryTools.LDT
{
    public static class LDTFile
    {
        public static IEulumdat2Writable Read(byte[] data)
        {
            IEulumdat2Writable ldt_writeable = new Eulumdat2ImplWriteable();
            LuminaireFileReader.LoadLuminaireStream(data, ldt_writeable);
            return ldt_writeable;
        }

        public static IEulumdat2Writable Read(string filename)
        {
            IEulumdat2Writable ldt_writeable = new Eulumdat2ImplWriteable();
            LuminaireFileReader.LoadLuminaireFile(filename, ldt_writeable);
            return ldt_writeable;
        }

        public static void Write(IEulumdat2Writable data, Stream stream)
        {
            stream.CheckNull("stream");
            data.CheckNull("data");
            stream.Check(s => s.CanWrite, s => new IOException("Can not write to stream."));

            // The second item of each formatted line is the text written. ASCII encoding turns
            // non-ASCII characters into '?', and no separator is added between lines.
            foreach (byte[] p in data.GetFormatedLines().Select(line => System.Text.Encoding.ASCII.GetBytes(line.Item2)))
            {
                stream.Write(p, 0, p.Length);
            }
        }

        public static void Write(IEulumdat2Writable data, string filename, IEulumdat version)
        {
            if (string.IsNullOrEmpty(filename)) throw new System.ArgumentException("filename");
            data.CheckNull("data");

            // FileMode.Create truncates an existing file, and the using block closes it even if
            // writing throws.
            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                Write(data, stream);
            }
        }
    }
}
