/*
 * Models the stock file as classes for XmlSerializer: FiscoEstoque holds the establishment, the
 * PAF-ECF and the stock data, and FiscoDadosEstoque keeps an ordered list of ProdutoEstq. Each
 * numeric or date field is stored in an [XmlIgnore] property for code and written through a paired
 * string property that formats it, so callers set doubles and the XML gets fixed-decimal text.
 * Constructors fill every child object and string, so a new message can be filled in field by
 * field and still serializes with its elements present.
 */
using BriraVan.Basicos;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    /// <summary>
    /// Mensagem do arquivo de estoque. clsGerarXML.GerarXMLEstoque seleciona a raiz Mensagem e a
    /// coloca dentro de Estoque; os itens saem como ProdutoEstq e são renomeados para Produto.
    /// </summary>
    [XmlRootAttribute("Mensagem")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDispatch)]
    public class FiscoEstoque : iFiscoEstoque
    {
        [XmlElement("Estabelecimento")]
        public FiscoEstabelecimento FiscoEstabelecimento { get; set; }
        [XmlElement("PafEcf")]
        public FiscoPafEcf FiscoPafEcf { get; set; }
        [XmlElement("DadosEstoque")]
        public FiscoDadosEstoque FiscoDadosEstoque { get; set; }

        /// <summary>
        /// Creating all three children here lets callers write e.FiscoDadosEstoque.DataReferencia
        /// straight away without null checks, as the test fixtures do.
        /// </summary>
        public FiscoEstoque()
        {
            FiscoEstabelecimento = new FiscoEstabelecimento();
            FiscoPafEcf = new FiscoPafEcf();
            FiscoDadosEstoque = new FiscoDadosEstoque();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoDadosEstoque : iFiscoDadosEstoque
    {
        /// <summary>
        /// Kept as the caller's text; only DataReferenciaString reaches the XML, and the export
        /// test expects a day/month/year value set here to come out as year-month-day.
        /// </summary>
        [XmlIgnore]
        public string DataReferencia { get; set; }
        [XmlElement("DataReferencia")]
        public string DataReferenciaString { get { return DataReferencia.ToDate("yyyy-MM-dd"); } set { DataReferencia = value.ToDate().ToString(); } }
        /// <summary>
        /// Serialized in list order inside a Produtos element, with each item first written under
        /// the type name ProdutoEstq.
        /// </summary>
        [XmlArray("Produtos")]
        public List<ProdutoEstq> Produtos { get; set; }

        public FiscoDadosEstoque()
        {
            DataReferencia = string.Empty;
            Produtos = new List<ProdutoEstq>();
        }

        /// <summary>
        /// Appends with no duplicate or null check, so the order of calls is the order of the
        /// product elements in the file.
        /// </summary>
        public void addProdutoEstq(ProdutoEstq produtoEstq)
        {
            Produtos.Add(produtoEstq);
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class ProdutoEstq : iProdutoEstq
    {
        public string Descricao { get; set; }
        public string CodigoProprio { get; set; }
        public string CodigoGTIN { get; set; }
        public string CodigoCEST { get; set; }
        public string CodigoNCMSH { get; set; }
        [XmlIgnore]
        public double Quantidade { get; set; }
        [XmlElement("Quantidade")]
        public string QuantidadeString { get { return Quantidade.Formatar("0.000"); } set { Quantidade = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double QuantidadeTotalAquisicao { get; set; }
        [XmlElement("QuantidadeTotalAquisicao")]
        public string QuantidadeTotalAquisicaoString { get { return QuantidadeTotalAquisicao.Formatar("0.000"); } set { QuantidadeTotalAquisicao = Convert.ToDouble(value); } }
        public string Unidade { get; set; }
        [XmlIgnore]
        public double ValorUnitario { get; set; }
        [XmlElement("ValorUnitario")]
        public string ValorUnitarioString { get { return ValorUnitario.Formatar("0.00"); } set { ValorUnitario = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorTotalAquisicao { get; set; }
        [XmlElement("ValorTotalAquisicao")]
        public string ValorTotalAquisicaoString { get { return ValorTotalAquisicao.Formatar("0.00"); } set { ValorTotalAquisicao = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorTotalICMSDebitoFornecedor { get; set; }
        [XmlElement("ValorTotalICMSDebitoFornecedor")]
        public string ValorTotalICMSDebitoFornecedorString { get { return ValorTotalICMSDebitoFornecedor.Formatar("0.00"); } set { ValorTotalICMSDebitoFornecedor = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorBaseCalculoICMSST { get; set; }
        [XmlElement("ValorBaseCalculoICMSST")]
        public string ValorBaseCalculoICMSSTString { get { return ValorBaseCalculoICMSST.Formatar("0.00"); } set { ValorBaseCalculoICMSST = Convert.ToDouble(value); } }
        [XmlIgnore]
        public double ValorTotalICMSST { get; set; }
        [XmlElement("ValorTotalICMSST")]
        public string ValorTotalICMSSTString { get { return ValorTotalICMSST.Formatar("0.00"); } set { ValorTotalICMSST = Convert.ToDouble(value); } }
        public enumSituacaoTributaria SituacaoTributaria { get; set; }
        /// <summary>
        /// Left at zero when not set, as for the second fixture product, and then written as the
        /// two-decimal form of zero rather than omitted.
        /// </summary>
        [XmlIgnore]
        public double Aliquota { get; set; }
        [XmlElement("Aliquota")]
        public string AliquotaString { get { return Aliquota.Formatar("0.00"); } set { Aliquota = Convert.ToDouble(value); } }
        public bool IsArredondado { get; set; }
        public enumIppt Ippt { get; set; }
        public enumSituacaoEstoque SituacaoEstoque { get; set; }

        /// <summary>
        /// Only the strings are initialized; the doubles, the bool and the enums keep their
        /// defaults. XmlSerializer skips null strings, so the empty strings make those elements
        /// appear even when blank.
        /// </summary>
        public ProdutoEstq()
        {
            Descricao = string.Empty;
            CodigoProprio = string.Empty;
            CodigoGTIN = string.Empty;
            CodigoCEST = string.Empty;
            CodigoNCMSH = string.Empty;
            Unidade = string.Empty;
        }
    }
}
