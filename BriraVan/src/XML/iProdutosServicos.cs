/*
 * Dual COM interface holding separate product and service lists, with addProduto and addServico to
 * append one item to each.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iProdutosServicos
    {
        List<FiscoProduto> FiscoProduto { get; set; }
        List<FiscoServico> FiscoServico { get; set; }

        void addProduto(FiscoProduto prod);

        void addServico(FiscoServico serv);

    }
}
