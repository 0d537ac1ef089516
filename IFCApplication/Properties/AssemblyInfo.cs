using System.Reflection;

// The compiler fills in the build and revision numbers from the build's date and time, which
// VersionParser shows as the software version.
[assembly: AssemblyVersion("1.0.*")]
