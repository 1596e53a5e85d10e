// Stand-in for the outside libraries whose namespaces the catalogue's parts only import and never
// use (Dial file formats, graphics, photometry, renderers, CAD import, geometry editor, panels,
// database tools, security helpers). A namespace exists once it holds a type, so each gets one
// empty marker type. Dial and Dial.Data exist through Dial.Security.Cryptography and
// Dial.Data.OleDatabases, Dial.Graphics through Dial.Graphics.Spectral.
namespace Dial.IO { internal class NamespaceMarker { } }
namespace Dial.Graphics.Spectral { internal class NamespaceMarker { } }
namespace Dial.Photometry { internal class NamespaceMarker { } }
namespace Dial.RTX { internal class NamespaceMarker { } }
namespace Dial.DXF { internal class NamespaceMarker { } }
namespace Dial.LuminaireDataTools { internal class NamespaceMarker { } }
namespace Dialux.LuminaireDataTools { internal class NamespaceMarker { } }
namespace Dialux.Project { internal class NamespaceMarker { } }
namespace DialexManager { internal class NamespaceMarker { } }
namespace DialObjects { internal class NamespaceMarker { } }
namespace DialGeometryEditData { internal class NamespaceMarker { } }
namespace GeometryEdit { internal class NamespaceMarker { } }
namespace DGEDL { internal class NamespaceMarker { } }
namespace GraphicPlus2D { internal class NamespaceMarker { } }
namespace GraphicPlus3D { internal class NamespaceMarker { } }
namespace GraphicPlus3Dpanels { internal class NamespaceMarker { } }
namespace HorizontalPanel { internal class NamespaceMarker { } }
namespace IES { internal class NamespaceMarker { } }
namespace Simple { internal class NamespaceMarker { } }
namespace SecurityUtilities { internal class NamespaceMarker { } }
namespace SynOpusSharedData { internal class NamespaceMarker { } }
namespace LumListDataNamespace { internal class NamespaceMarker { } }
namespace DBTrace { internal class NamespaceMarker { } }
namespace DBMerger { internal class NamespaceMarker { } }
namespace DBDifferenceManager { internal class NamespaceMarker { } }
namespace DBA_Exceptions { internal class NamespaceMarker { } }
namespace Landeno.Ralneren.VR { internal class NamespaceMarker { } }
