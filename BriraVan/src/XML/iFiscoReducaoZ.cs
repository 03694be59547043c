/*
 * Dual COM interface grouping a Z reduction document. It holds establishment, PafEcf and ECF
 * objects, typed as concrete classes.
 */
using BriraVan.Basicos;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoReducaoZ
    {
        FiscoEstabelecimento FiscoEstabelecimento { get; set; }

        FiscoPafEcf FiscoPafEcf { get; set; }

        FiscoEcf FiscoEcf { get; set; }
    }
}
