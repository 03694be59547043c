/*
 * Defines the XML requests and replies for file maintenance, pending-item lookups and file
 * history; each request wraps its data in a Mensagem child under its own named root. All three
 * reply classes are rooted at Resposta, so the same response element maps to whichever class the
 * caller deserializes with, and the right class depends on which operation was called. Strings
 * start empty, or at "1.0" for Versao, and child objects are created in constructors, except
 * RespostaManutencao.Arquivo, which stays null unless the reply contains it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    /// <summary>
    /// Mensagem de manutenção (consultar processamento, reprocessar, cancelar) de um arquivo pelo
    /// recibo; a raiz Manutencao é a tag assinada.
    /// </summary>
    [XmlRootAttribute("Manutencao")]
    public class Manutencao
    {
        public ManutencaoMensagem Mensagem { get; set; }

        /// <summary>
        /// The message is created up front so a caller sets Mensagem.Recibo and Mensagem.Motivo
        /// directly.
        /// </summary>
        public Manutencao()
        {
            Mensagem = new ManutencaoMensagem();
        }
    }

    public class ManutencaoMensagem
    {
        public string Recibo { get; set; }
        public string Motivo { get; set; }

        public ManutencaoMensagem()
        {
            Recibo = string.Empty;
            Motivo = string.Empty;
        }
    }

    /// <summary>
    /// Retorno das operações de manutenção: a situação da operação e, quando aceita, a do arquivo.
    /// </summary>
    [XmlRootAttribute("Resposta")]
    public class RespostaManutencao
    {
        /// <summary>
        /// The reply's own operation status, separate from the file's processing status nested
        /// under Arquivo.
        /// </summary>
        public int SituacaoOperacaoCodigo { get; set; }
        public string SituacaoOperacaoDescricao { get; set; }
        /// <summary>
        /// Not created in the constructor, so after deserializing a reply without an Arquivo
        /// element it is null and must be checked.
        /// </summary>
        public RespostaManutencaoArquivo Arquivo { get; set; }

        public RespostaManutencao()
        {
            SituacaoOperacaoDescricao = string.Empty;
        }
    }

    public class RespostaManutencaoArquivo
    {
        public string Recibo { get; set; }
        public int SituacaoProcessamentoCodigo { get; set; }
        public string SituacaoProcessamentoDescricao { get; set; }

        public RespostaManutencaoArquivo()
        {
            Recibo = string.Empty;
            SituacaoProcessamentoDescricao = string.Empty;
        }
    }

    /// <summary>
    /// Consulta das pendências do contribuinte pela inscrição estadual.
    /// </summary>
    [XmlRootAttribute("ConsultarPendenciasContribuinte")]
    public class ConsultarPendenciasContribuinte
    {
        public ConsultarPendenciasContribuinteMensagem Mensagem { get; set; }

        public ConsultarPendenciasContribuinte()
        {
            Mensagem = new ConsultarPendenciasContribuinteMensagem();
        }
    }

    public class ConsultarPendenciasContribuinteMensagem
    {
        /// <summary>
        /// The only field of the query; the tests query with the same inscription they put in the
        /// fixtures' Estabelecimento.Ie.
        /// </summary>
        public string IE { get; set; }

        public ConsultarPendenciasContribuinteMensagem()
        {
            IE = string.Empty;
        }
    }

    [XmlRootAttribute("Resposta")]
    public class RespostaConsultarPendenciasContribuinte
    {
        public int SituacaoOperacaoCodigo { get; set; }
        public string SituacaoOperacaoDescricao { get; set; }
        /// <summary>
        /// Kept as text exactly as the reply carries it; the test compares it with a year-month-day
        /// string.
        /// </summary>
        public string DataInicioObrigacao { get; set; }

        public RespostaConsultarPendenciasContribuinte()
        {
            SituacaoOperacaoDescricao = string.Empty;
            DataInicioObrigacao = string.Empty;
        }
    }

    /// <summary>
    /// Consulta do histórico de um arquivo pelo recibo; a raiz ConsultarHistoricoArquivo é a tag
    /// assinada.
    /// </summary>
    [XmlRootAttribute("ConsultarHistoricoArquivo")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoConsultaHistorico : iFiscoConsultaHistorico
    {
        /// <summary>
        /// Written as an attribute of the root, not as a child element, and set to "1.0" by the
        /// constructor.
        /// </summary>
        [XmlAttribute]
        public string Versao { get; set; }
        public FiscoHistoricoMensagem Mensagem { get; set; }

        public FiscoConsultaHistorico()
        {
            Versao = "1.0";
            Mensagem = new FiscoHistoricoMensagem();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoHistoricoMensagem : iFiscoHistoricoMensagem
    {
        public string Recibo { get; set; }

        public FiscoHistoricoMensagem()
        {
            Recibo = string.Empty;
        }
    }

    [XmlRootAttribute("Resposta")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoRespostaConsultarHistoricoArquivo : iFiscoRespostaConsultarHistoricoArquivo
    {
        public int SituacaoOperacaoCodigo { get; set; }
        public string SituacaoOperacaoDescricao { get; set; }
        /// <summary>
        /// Each event is a separate Evento element inside Eventos, kept in the order the reply
        /// lists them; the history test expects five codes in sequence.
        /// </summary>
        [XmlArray("Eventos")]
        [XmlArrayItem("Evento")]
        public List<FiscoRespostaConsultarHistoricoEvento> Eventos { get; set; }

        public FiscoRespostaConsultarHistoricoArquivo()
        {
            SituacaoOperacaoDescricao = string.Empty;
            Eventos = new List<FiscoRespostaConsultarHistoricoEvento>();
        }
    }

    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoRespostaConsultarHistoricoEvento : iFiscoRespostaConsultarHistoricoEvento
    {
        public string DataHora { get; set; }
        /// <summary>
        /// An int missing from the reply deserializes as zero, which cannot be told apart from an
        /// event code of zero.
        /// </summary>
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public FiscoRespostaConsultarHistoricoEvento()
        {
            DataHora = string.Empty;
            Descricao = string.Empty;
        }
    }
}
