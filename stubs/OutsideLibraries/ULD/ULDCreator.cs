// Stand-in for the outside library Landeno.Ralneren.LuminaireDataTools: the COM bridge (ULDCreator) to
// the design program. A folder named by DesignProgramHost stands for the running design program; "send to
// project", "send to user database" and "save to database" write the ULD (the product's serialized bytes)
// into its subfolders Project, UserDatabase and Database/<manufacturer>.
using System;
using System.IO;
using Landeno.Ralneren.UnifiedLuminaireData;

namespace Landeno.Ralneren.LuminaireDataTools
{
    /// <summary>
    /// The design program's folder: the environment variable DESIGN_PROGRAM_FOLDER, by default
    /// &lt;temp&gt;/DesignProgram. The program counts as running while the folder exists.
    /// </summary>
    public static class DesignProgramHost
    {
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("DESIGN_PROGRAM_FOLDER");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "DesignProgram") : folder;
            }
        }

        public static bool IsRunning { get { return Directory.Exists(Folder); } }
    }

    public interface ULDCreator
    {
        object Product { get; set; }
        void SendToProject();
        void SendToUserDatabase();
        void SaveToDatabase(string manufacturer, int catalogueID, int flags);
        void SaveULD(string fileName);
    }

    public class ULDCreatorClass : ULDCreator
    {
        public object Product { get; set; }

        public void SendToProject() { SendToDesignProgram("Project"); }

        public void SendToUserDatabase() { SendToDesignProgram("UserDatabase"); }

        public void SaveToDatabase(string manufacturer, int catalogueID, int flags) { SendToDesignProgram(Path.Combine("Database", manufacturer)); }

        public void SaveULD(string fileName)
        {
            System.IO.File.WriteAllBytes(fileName, (byte[])((IProductDisp6)Product).SaveSafeArray());
        }

        public object CreateFromSafearray(ref object data)
        {
            Product product = new Product();
            product.LoadFromSafearray(ref data);
            return product;
        }

        /// <summary>
        /// Writes &lt;folder&gt;/&lt;subFolder&gt;/&lt;article number or ID&gt;.uld.
        /// </summary>
        private void SendToDesignProgram(string subFolder)
        {
            if (!DesignProgramHost.IsRunning)
                throw new InvalidOperationException("The design program is not running.");
            Product product = (Product)Product;
            string name = string.IsNullOrEmpty(product.ArticleNumber) ? product.ArticleID.ToString() : product.ArticleNumber;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            string folder = Path.Combine(DesignProgramHost.Folder, subFolder);
            Directory.CreateDirectory(folder);
            SaveULD(Path.Combine(folder, name + ".uld"));
        }
    }
}

// Only imported (001 DBA.CountsAndDeletes.cs:27); nothing of it is used.
namespace Landeno.Ralneren.LuminaireDataTools.DatabaseConstants { internal class NamespaceMarker { } }
