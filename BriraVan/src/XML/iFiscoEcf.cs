/*
 * Dual COM interface for the ECF entry. It holds its manufacturing number and the Z reduction data
 * linked to it.
 */
using BriraVan.Basicos;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoEcf
    {
        string NumeroFabricacao { get; set; }

        FiscoDadosReducaoZ FiscoDadosReducaoZ { get; set; }

    }
}
