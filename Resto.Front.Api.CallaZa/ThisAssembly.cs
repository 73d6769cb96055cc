/// <summary>
/// Exposes the assembly's build metadata as constants and two read-only UTC timestamps, so code in
/// the same assembly can read its name, versions, configuration, release flags, source commit and
/// signing key directly; the class is excluded from code-coverage measurement.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.9.50.28654")]
internal static class ThisAssembly {
    
    /// <summary>
    /// The informational version below carries the first ten hex characters of this id after its
    /// plus sign.
    /// </summary>
    internal const string GitCommitId = "1e4e9c51c2973fd284ab031f758d783afc2ab7e4";
    
    /// <summary>
    /// Product Name
    /// </summary>
    internal const string AssemblyTitle = "Refit.Newtonsoft.Json";
    
    /// <summary>
    /// Product Version Number
    /// </summary>
    internal const string AssemblyInformationalVersion = "9.0.2+1e4e9c51c2";
    
    internal const string AssemblyFileVersion = "9.0.2.7758";
    
    /// <summary>
    /// Keeps only the major and minor parts of 9.0.2 and zeroes the rest, while the file version
    /// adds a fourth component.
    /// </summary>
    internal const string AssemblyVersion = "9.0.0.0";
    
    internal const string AssemblyConfiguration = "Release";
    
    internal const bool IsPublicRelease = true;
    
    internal const bool IsPrerelease = false;
    
    internal const string AssemblyName = "Refit.Newtonsoft.Json";
    
    /// <summary>
    /// A DateTime cannot be const, so this is static readonly, built from a raw tick count with
    /// Kind set to Utc.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(639000639830000000L, System.DateTimeKind.Utc);
    
    internal const string RootNamespace = "Refit";
    
    internal const string PublicKey = "00240000048000009400000006020000002400005253413100040000010001009dc017250415a0d51fddb74de84257c388028f04893673ca5c8f9e7145aea2b11443cb49dd79386d2255179a79ec516466b621f77e43386e711b775f77bb0e4b217f8c208c054e5f515ae33ee76bac1b56cdc20e1c151cf026a9b7f8362f1963825e546e16b360dfc63fe670403c9d6152c24491dd5dfb9ff68fe102ef3e1aed";
    
    internal const string PublicKeyToken = "2f9b1262776509f5";
    
    /// <summary>
    /// Uses the same tick count as GitCommitDate, so author and commit time are equal here.
    /// </summary>
    internal static readonly System.DateTime GitCommitAuthorDate = new System.DateTime(639000639830000000L, System.DateTimeKind.Utc);
}
