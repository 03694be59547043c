namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declaring this attribute locally lets extension methods compile when the target framework
    /// does not supply it.
    /// </summary>
    [Runtime.InteropServices.ComVisible(false)]
    internal sealed class ExtensionAttribute : Attribute { }
}
