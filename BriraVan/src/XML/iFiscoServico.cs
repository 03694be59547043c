/*
 * Dual COM interface for a service line. It has the same description, quantity, unit and amount
 * members as iFiscoProduto, but only an own code: no GTIN, CEST or NCMSH.
 */
using BriraVan.Basicos;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoServico
    {
        string Descricao { get; set; }

        string CodigoProprio { get; set; }

        double Quantidade { get; set; }

        string Unidade { get; set; }

        double ValorDesconto { get; set; }
                
        double ValorAcrescimo { get; set; }

        double ValorCancelamento { get; set; }

        double ValorTotalLiquido { get; set; }

    }


}
