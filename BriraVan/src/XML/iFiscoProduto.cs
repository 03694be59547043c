/*
 * Dual COM interface for a product line. It holds a description; GTIN, CEST, NCMSH and own codes;
 * quantity with its unit; and discount, surcharge, cancellation and net total amounts as doubles.
 */
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoProduto
    {
        string Descricao { get; set; }

        string CodigoGTIN { get; set; }

        string CodigoCEST { get; set; }

        string CodigoNCMSH { get; set; }

        string CodigoProprio { get; set; }

        double Quantidade { get; set; }

        string Unidade { get; set; }

        double ValorDesconto { get; set; }
                
        double ValorAcrescimo { get; set; }

        double ValorCancelamento { get; set; }

        double ValorTotalLiquido { get; set; }

    }


}
