/*
 * Dual COM interface grouping a stock document. It holds establishment, PafEcf and stock data
 * objects, each typed as a concrete class.
 */
using BriraVan.Basicos;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoEstoque
    {
        FiscoEstabelecimento FiscoEstabelecimento { get; set; }

        FiscoPafEcf FiscoPafEcf { get; set; }

        FiscoDadosEstoque FiscoDadosEstoque { get; set; }

    }
}
