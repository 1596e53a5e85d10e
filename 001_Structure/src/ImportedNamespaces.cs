// Namespaces that files of this library import but whose types they don't use; each exists through
// one empty marker type. PhotometryExport is the namespace of part 002, which builds on this
// library and so can't be referenced from it.
namespace Structure.Converters { internal class NamespaceMarker { } }
namespace Structure.Data { internal class NamespaceMarker { } }
namespace Structure.Database { internal class NamespaceMarker { } }
namespace Structure.DialuxDataStruture { internal class NamespaceMarker { } }
namespace Structure.Enums { internal class NamespaceMarker { } }
namespace Structure.GlobalConstants { internal class NamespaceMarker { } }
namespace Structure.Tools { internal class NamespaceMarker { } }
namespace Structure.Windows { internal class NamespaceMarker { } }
namespace PhotometryExport { internal class NamespaceMarker { } }
