/*
 * Dual COM interface for a partial totalizer. It holds a name, a double value and the products and
 * services attached to it.
 */
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iTotalizadorParcial
    {
        string Nome { get; set; }
        
        double Valor { get; set; }
        
        ProdutosServicos ProdutosServicos { get; set; }
    }
}
