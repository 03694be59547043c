/*
 * Defines the product and service lines listed under a Z-reduction partial totalizer, shaped for
 * XmlSerializer. Each amount lives in an [XmlIgnore] double and is written through a string twin
 * that formats it, three decimals for Quantidade and two for the values, so callers assign numbers
 * and the XML carries fixed text. FiscoServico has the product's shape without the GTIN, CEST and
 * NCM codes.
 */
using BriraVan.Basicos;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    /// <summary>
    /// Produto de um totalizador parcial da Redução Z; os valores seguem o formato do
    /// TotalizadorParcial.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoProduto : iFiscoProduto
    {
        public string Descricao { get; set; }
        public string CodigoGTIN { get; set; }
        public string CodigoCEST { get; set; }
        public string CodigoNCMSH { get; set; }
        public string CodigoProprio { get; set; }
        [XmlIgnore]
        public double Quantidade { get; set; }
        [XmlElement("Quantidade")]
        public string QuantidadeString { get { return Quantidade.Formatar("0.000"); } set { Quantidade = Convert.ToDouble(value); } }
        public string Unidade { get; set; }
        [XmlIgnore]
        public double ValorDesconto { get; set; }
        [XmlElement("ValorDesconto")]
        public string ValorDescontoString { get { return ValorDesconto.Formatar("0.00"); } set { ValorDesconto = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorAcrescimo { get; set; }
        [XmlElement("ValorAcrescimo")]
        public string ValorAcrescimoString { get { return ValorAcrescimo.Formatar("0.00"); } set { ValorAcrescimo = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorCancelamento { get; set; }
        [XmlElement("ValorCancelamento")]
        public string ValorCancelamentoString { get { return ValorCancelamento.Formatar("0.00"); } set { ValorCancelamento = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorTotalLiquido { get; set; }
        /// <summary>
        /// Worked example: the fixture service with ValorTotalLiquido 15.5 is expected in the
        /// exported file as "15,50".
        /// </summary>
        [XmlElement("ValorTotalLiquido")]
        public string ValorTotalLiquidoString { get { return ValorTotalLiquido.Formatar("0.00"); } set { ValorTotalLiquido = Convert.ToDouble(value); } }

        /// <summary>
        /// Strings start empty rather than null so XmlSerializer still writes their elements; the
        /// doubles default to zero and serialize as zero text.
        /// </summary>
        public FiscoProduto()
        {
            Descricao = string.Empty;
            CodigoGTIN = string.Empty;
            CodigoCEST = string.Empty;
            CodigoNCMSH = string.Empty;
            CodigoProprio = string.Empty;
            Unidade = string.Empty;
        }
    }

    /// <summary>
    /// Serviço de um totalizador parcial da Redução Z.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoServico : iFiscoServico
    {
        public string Descricao { get; set; }
        public string CodigoProprio { get; set; }
        [XmlIgnore]
        public double Quantidade { get; set; }
        /// <summary>
        /// Same formatting as in FiscoProduto: three decimals for the quantity, two for each value.
        /// </summary>
        [XmlElement("Quantidade")]
        public string QuantidadeString { get { return Quantidade.Formatar("0.000"); } set { Quantidade = Convert.ToDouble(value); } }
        public string Unidade { get; set; }
        [XmlIgnore]
        public double ValorDesconto { get; set; }
        [XmlElement("ValorDesconto")]
        public string ValorDescontoString { get { return ValorDesconto.Formatar("0.00"); } set { ValorDesconto = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorAcrescimo { get; set; }
        [XmlElement("ValorAcrescimo")]
        public string ValorAcrescimoString { get { return ValorAcrescimo.Formatar("0.00"); } set { ValorAcrescimo = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorCancelamento { get; set; }
        [XmlElement("ValorCancelamento")]
        public string ValorCancelamentoString { get { return ValorCancelamento.Formatar("0.00"); } set { ValorCancelamento = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorTotalLiquido { get; set; }
        [XmlElement("ValorTotalLiquido")]
        public string ValorTotalLiquidoString { get { return ValorTotalLiquido.Formatar("0.00"); } set { ValorTotalLiquido = Convert.ToDouble(value); } }

        /// <summary>
        /// Only the three strings this class has are initialized.
        /// </summary>
        public FiscoServico()
        {
            Descricao = string.Empty;
            CodigoProprio = string.Empty;
            Unidade = string.Empty;
        }
    }
}
