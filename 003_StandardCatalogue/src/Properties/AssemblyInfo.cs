using System.Reflection;

[assembly: AssemblyTitle("Quendal luminaire catalogue")]
[assembly: AssemblyProduct("Quendal luminaire catalogue")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
