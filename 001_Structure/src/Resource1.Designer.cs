//------------------------------------------------------------------------------
// Strongly typed access to Resource1.resx, in the form the resx code generator writes it.
// TemplateDatabase is not stored in the resx: it is made from the schema (Schema/Catalogue.sql) when asked for.
//------------------------------------------------------------------------------

namespace Structure {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resource1() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Structure.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close");
            }
        }
        
        internal static string Language {
            get {
                return ResourceManager.GetString("Language");
            }
        }
        
        internal static string NotAssigned {
            get {
                return ResourceManager.GetString("NotAssigned");
            }
        }
        
        internal static string NotAssignedFilterSpectrum {
            get {
                return ResourceManager.GetString("NotAssignedFilterSpectrum");
            }
        }
        
        internal static string NotAssignedSpectrum {
            get {
                return ResourceManager.GetString("NotAssignedSpectrum");
            }
        }
        
        internal static string PDFs {
            get {
                return ResourceManager.GetString("PDFs");
            }
        }
        
        internal static string Picture {
            get {
                return ResourceManager.GetString("Picture");
            }
        }
        
        internal static string ShowWordWraps {
            get {
                return ResourceManager.GetString("ShowWordWraps");
            }
        }
        
        internal static string Texts {
            get {
                return ResourceManager.GetString("Texts");
            }
        }
        
        internal static string UnableToImportPictureCaption {
            get {
                return ResourceManager.GetString("UnableToImportPictureCaption");
            }
        }
        
        internal static string UnableToImportPictureText {
            get {
                return ResourceManager.GetString("UnableToImportPictureText");
            }
        }
        
        /// <summary>
        /// A new catalogue database: the file made from the schema, with the lookup rows of StructureEnums.
        /// </summary>
        internal static byte[] TemplateDatabase {
            get {
                string path = global::System.IO.Path.GetTempFileName();
                try {
                    using (var schema = new global::System.IO.StreamReader(typeof(Resource1).Assembly.GetManifestResourceStream("Structure.Schema.Catalogue.sql"))) {
                        global::DBI.DBInterface.CreateDatabase(path, schema.ReadToEnd());
                    }
                    var database = new DBA(path);
                    database.OpenDBConnection();
                    database.ImportEnums();
                    database.CloseDBConnection();
                    return global::System.IO.File.ReadAllBytes(path);
                }
                finally {
                    global::System.IO.File.Delete(path);
                }
            }
        }
    }
}
