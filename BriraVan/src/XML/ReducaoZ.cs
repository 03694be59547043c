/*
 * XmlSerializer model of a ReducaoZ message. ReducaoZ carries the Versao attribute and a Mensagem
 * with Estabelecimento, PafEcf and Ecf data, and the Ecf's DadosReducaoZ holds counters, totals
 * and partial totalizers with their products and services. Numbers and dates are kept in typed
 * properties marked XmlIgnore, while paired string properties produce and parse the fixed text
 * written to XML. Constructors create every nested object and list, so callers can fill fields
 * without null checks.
 */
using BriraVan.Basicos;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class ReducaoZ
    {
        /// <summary>
        /// Written as an attribute of the root element; the constructor sets it to
        /// Versoes.VersaoXMLReducaoZ.
        /// </summary>
        [XmlAttribute]
        public string Versao { get; set; }

        [XmlElement("Mensagem")]
        public FiscoReducaoZ FiscoReducaoZ { get; set; }

        public ReducaoZ()
        {
            Versao = Versoes.VersaoXMLReducaoZ;
            FiscoReducaoZ = new FiscoReducaoZ();
        }
    }

    /// <summary>
    /// XmlRoot names the element Mensagem when this type is serialized on its own. Inside ReducaoZ,
    /// the XmlElement on the property gives the same name.
    /// </summary>
    [XmlRootAttribute("Mensagem")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDispatch)]
    public class FiscoReducaoZ : iFiscoReducaoZ
    {
        [XmlElement("Estabelecimento")]
        public FiscoEstabelecimento FiscoEstabelecimento { get; set; }
        [XmlElement("PafEcf")]
        public FiscoPafEcf FiscoPafEcf { get; set; }
        [XmlElement("Ecf")]
        public FiscoEcf FiscoEcf { get; set; }

        public FiscoReducaoZ()
        {
            FiscoEstabelecimento = new FiscoEstabelecimento();
            FiscoPafEcf = new FiscoPafEcf();
            FiscoEcf = new FiscoEcf();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoEstabelecimento : iFiscoEstabelecimento
    {
        public string Ie { get; set; }
        
        public FiscoEstabelecimento()
        {
            this.Ie = string.Empty;
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoPafEcf : iFiscoPafEcf
    {
        public string NumeroCredenciamento { get; set; }

        public FiscoPafEcf()
        {
            NumeroCredenciamento = string.Empty;
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoEcf : iFiscoEcf
    {
        public string NumeroFabricacao { get; set; }
        [XmlElement("DadosReducaoZ")]
        public FiscoDadosReducaoZ FiscoDadosReducaoZ { get; set; }

        public FiscoEcf()
        {
            NumeroFabricacao = string.Empty;
            FiscoDadosReducaoZ = new FiscoDadosReducaoZ();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoDadosReducaoZ : iFiscoDadosReducaoZ
    {
        [XmlIgnore]
        public string DataReferencia { get; set; }
        [XmlElement("DataReferencia")]
        public string DataReferenciaString { get { return DataReferencia.ToDate("yyyy-MM-dd"); } set { DataReferencia = value.ToDate().ToString(); } }
        [XmlIgnore]
        public string DataHoraEmissao { get; set; }
        [XmlElement("DataHoraEmissao")]
        public string DataHoraEmissaoString { get { return DataHoraEmissao.ToDate("yyyy-MM-ddTHH:mm:ss"); } set { DataHoraEmissao = value.ToDate().ToString(); } }
        [XmlIgnore]
        public int CRZ { get; set; }
        [XmlElement("CRZ")]
        public string CRZString { get { return CRZ.ToString().FormatarTexto(4, '0').Right(4).ToString(); } set { CRZ = Convert.ToInt32(value); } }
        [XmlIgnore]
        public int COO { get; set; }
        [XmlElement("COO")]
        public string COOString { get { return COO.ToString().FormatarTexto(9, '0').Right(9).ToString(); } set { COO = Convert.ToInt32(value); } }
        [XmlIgnore]
        public int CRO { get; set; }
        [XmlElement("CRO")]
        public string CROString { get { return CRO.ToString().FormatarTexto(3, '0').Right(3).ToString(); } set { CRO = Convert.ToInt32(value); } }
        [XmlIgnore]
        public double VendaBrutaDiaria { get; set; }
        [XmlElement("VendaBrutaDiaria")]
        public string VendaBrutaDiariaString { get { return VendaBrutaDiaria.Formatar("N2").Replace(",", "").Replace(".", "").FormatarTexto(14,'0'); } set { VendaBrutaDiaria = Convert.ToDouble(value) / 100; } }
        [XmlIgnore]
        public double GT { get; set; }
        [XmlElement("GT")]
        public string GTString { get { return GT.Formatar("N2").Replace(",", "").Replace(".", "").FormatarTexto(18, '0'); } set { GT = Convert.ToDouble(value) / 100; } }
        
        /// <summary>
        /// XmlArray writes a TotalizadoresParciais wrapper with one TotalizadorParcial element per
        /// item, unlike the unwrapped Produto and Servico lists.
        /// </summary>
        [XmlArray("TotalizadoresParciais")]
        [XmlArrayItem("TotalizadorParcial")]
        public List<TotalizadorParcial> TotalizadoresParciais { get; set; }

        public FiscoDadosReducaoZ()
        {
            DataReferencia = string.Empty;
            DataHoraEmissao = string.Empty;
            CRZ = 0;
            COO = 0;
            CRO = 0;
            VendaBrutaDiaria = 0.00;
            GT = 0.00;
            TotalizadoresParciais = new List<TotalizadorParcial>();
        }

        /// <summary>
        /// Nome is compared with ordinal string equality. When a totalizer with that name is
        /// already listed, nothing is added and the list keeps the earlier entry.
        /// </summary>
        public void addTotalizadorParcial(TotalizadorParcial totParc)
        {
            var Totalizador = TotalizadoresParciais.Find(totalizador => totalizador.Nome == totParc.Nome);
            if (Totalizador == null)
            {
                TotalizadoresParciais.Add(totParc);
            }
            else
            {
                totParc = Totalizador;
            }
        }

        /// <summary>
        /// Find-or-create by Nome: returns the listed totalizer, or adds and returns a new one with
        /// that name. Repeated calls with the same name therefore fill a single entry.
        /// </summary>
        public TotalizadorParcial addTotalizadorParcialNome(string nome)
        {
            TotalizadorParcial Totalizador = TotalizadoresParciais.Find(totalizador => totalizador.Nome == nome);
            if (Totalizador == null)
            {
                Totalizador = new TotalizadorParcial { Nome = nome };
                TotalizadoresParciais.Add(Totalizador);
            }
            return Totalizador;
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class TotalizadorParcial : iTotalizadorParcial
    {
        public string Nome { get; set; }
        [XmlIgnore]
        public double Valor { get; set; }
        [XmlElement("Valor")]
        public string ValorString { get { return Valor.Formatar("0.00"); } set { Valor = Convert.ToDouble(value); } }
        public ProdutosServicos ProdutosServicos { get; set; }

        public TotalizadorParcial()
        {
            Nome = string.Empty;
            Valor = 0.00;
            ProdutosServicos = new ProdutosServicos();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class ProdutosServicos : iProdutosServicos
    {
        /// <summary>
        /// XmlElement on a list writes each item as a repeated Produto element directly inside
        /// ProdutosServicos, with no wrapper. Servico items follow the same rule.
        /// </summary>
        [XmlElement("Produto")]
        
        public List<FiscoProduto> FiscoProduto { get; set; }
        [XmlElement("Servico")]
        public List<FiscoServico> FiscoServico { get; set; }

        public ProdutosServicos()
        {
            FiscoProduto = new List<FiscoProduto>();
            FiscoServico = new List<FiscoServico>();
        }

        public void addProduto(FiscoProduto prod)
        {
            FiscoProduto.Add(prod);
        }

        public void addServico(FiscoServico serv)
        {
            FiscoServico.Add(serv);
        }
    }
}
