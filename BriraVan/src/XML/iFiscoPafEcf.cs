/*
 * Dual COM interface exposing only the PafEcf's NumeroCredenciamento string.
 */
namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoPafEcf
    {
        string NumeroCredenciamento { get; set; }
    }
}
