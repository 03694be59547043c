/*
 * Dual COM interface for stock data. It holds a reference date kept as text and the list of
 * ProdutoEstq items, with addProdutoEstq to append one.
 */
using BriraVan.Basicos;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoDadosEstoque
    {

        string DataReferencia { get; set; }

        List<ProdutoEstq> Produtos { get; set; }
        #region Methods

        void addProdutoEstq(ProdutoEstq produtoEstq);

        #endregion Methods
    }
}
