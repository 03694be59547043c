/*
 * Dual COM interface for one stock item. It holds identification codes, stock and acquisition
 * quantities, unit and total values, supplier ICMS debit, ICMS ST base and amount, rate, a
 * rounding flag, ownership and stock situation.
 */
using BriraVan.Basicos;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iProdutoEstq
    {
        string Descricao { get; set; }

        string CodigoProprio { get; set; }

        string CodigoGTIN { get; set; }

        string CodigoCEST { get; set; }
        string CodigoNCMSH { get; set; }

        double Quantidade { get; set; }

        double QuantidadeTotalAquisicao { get; set; }

        string Unidade { get; set; }

        double ValorUnitario { get; set; }
        double ValorTotalAquisicao { get; set; }

        double ValorTotalICMSDebitoFornecedor { get; set; }

        double ValorBaseCalculoICMSST { get; set; }

        double ValorTotalICMSST { get; set; }

        /// <summary>
        /// Through XmlSerializer this value uses the XmlEnum names declared on
        /// enumSituacaoTributaria, so NaoIncidencia appears as "Nao incidencia".
        /// </summary>
        enumSituacaoTributaria SituacaoTributaria { get; set; }

        double Aliquota { get; set; }

        bool IsArredondado { get; set; }

        enumIppt Ippt { get; set; }

        enumSituacaoEstoque SituacaoEstoque { get; set; }
    }
}
