/*
 * Dual COM interface for the establishment, exposing only its Ie as a string.
 */
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoEstabelecimento
    {

        string Ie { get; set; }

    }
}
