using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// Contains assembly metadata copied from the project file.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.3.37.35081")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The assembly version specified in the project file.
    /// </summary>
    internal const string AssemblyVersion = "1.13.0.0";

    /// <summary>
    /// The file version specified in the project file.
    /// </summary>
    internal const string AssemblyFileVersion = "1.13.0.3";

    /// <summary>
    /// The assembly informational version specified in the project file.
    /// </summary>
    internal const string AssemblyInformationalVersion = "1.13.0+e7dd9817eb";

    /// <summary>
    /// The assembly title specified in the project file.
    /// </summary>
    internal const string AssemblyTitle = "Tellatro.ImportyKsiegowe";

    /// <summary>
    /// The assembly configuration specified in the project file.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// The git commit id.
    /// </summary>
    internal const string GitCommitId = "e7dd9817ebace43fc6d841538ff1d24de0bdcf76";

    /// <summary>
    /// The default namespace of the project.
    /// </summary>
    internal const string RootNamespace = "Tellatro.ImportyKsiegowe";

    /// <summary>
    /// The assembly name specified in the project file.
    /// </summary>
    internal const string AssemblyName = "Tellatro.ImportyKsiegowe";

    /// <summary>
    /// The PublicKey specified in the project file.
    /// </summary>
    internal const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010093004609a551fe0cb7d86b884411a9ebf828e15584ae49abe842627311b34d88625e3f64c9403e368bfe36b7f0baad4c497af94d688d3f87c6c305b15ff62da35247f437dd8af802b2f54f4cd80fba23376a14d54f4391c3cd186ceab088437515fbc155de48f834f857138a7ee93c4907d2e2a82d16f6b71213ab7780f590c7";

    /// <summary>
    /// The PublicKeyToken specified in the project file.
    /// </summary>
    internal const string PublicKeyToken = "a19fc6236fd34393";

    /// <summary>
    /// The GitCommitDate specified in the project file.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638433591520000000L, System.DateTimeKind.Utc);

    /// <summary>
    /// Whether this build is a public release.
    /// </summary>
    internal const bool IsPublicRelease = false;

    /// <summary>
    /// Whether this build is a prerelease.
    /// </summary>
    internal const bool IsPrerelease = false;
}
