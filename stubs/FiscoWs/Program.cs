// STAND-IN do web service do Bloco X da SEF/SC (não é parte do produto): um servidor SOAP em 127.0.0.1 que
// faz o trabalho a partir do que recebe. Descompacta e lê o arquivo, confere a assinatura XML, dá recibos,
// guarda a situação e o histórico de cada arquivo (0 aguardando, 1 processado com sucesso, 2 erro,
// 3 cancelado) e responde consulta, reprocessamento, cancelamento, histórico e pendências, além das
// operações do serviço Recepcao antigo (http://tempuri.org/).
//
//     mono FiscoWs.exe http://127.0.0.1:58080/
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace FiscoWs
{
    class Evento
    {
        public DateTime DataHora;
        public int Codigo;
        public string Descricao;
    }

    class Arquivo
    {
        public string Recibo, Hash, Tipo, Ie, Credenciamento, DataReferencia, Erro;
        public int Situacao;
        public string Descricao;
        public List<Evento> Eventos = new List<Evento>();

        public void Muda(int situacao, string descricao)
        {
            Situacao = situacao;
            Descricao = descricao;
            Eventos.Add(new Evento { DataHora = DateTime.Now, Codigo = situacao, Descricao = descricao });
        }

        public string Estado()
        {
            switch (Situacao)
            {
                case 0: return "está aguardando processamento.";
                case 1: return "está processado com sucesso.";
                case 2: return "está com erro no processamento. Você pode reprocessá-lo pelo web service ou pela aplicação.";
                default: return "está cancelado.";
            }
        }
    }

    static class Program
    {
        static readonly List<Arquivo> arquivos = new List<Arquivo>();
        static readonly string inicioObrigacao = Environment.GetEnvironmentVariable("BLOCOX_WS_INICIO_OBRIGACAO") ?? "2019-09-01";

        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:58080/");
            listener.Start();
            Console.WriteLine("Stand-in do web service Bloco X em " + listener.Prefixes.First());
            while (true)
            {
                var contexto = listener.GetContext();
                string resposta;
                try
                {
                    string corpo = new StreamReader(contexto.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var envelope = new XmlDocument();
                    envelope.LoadXml(corpo);
                    var operacao = (XmlElement)envelope.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                    string resultado;
                    lock (arquivos)
                        resultado = Executa(operacao);
                    resposta = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + new XElement(XName.Get(operacao.LocalName + "Response", operacao.NamespaceURI),
                            new XElement(XName.Get(operacao.LocalName + "Result", operacao.NamespaceURI), resultado)).ToString(SaveOptions.DisableFormatting)
                        + "</s:Body></s:Envelope>";
                    contexto.Response.StatusCode = 200;
                }
                catch (Exception ex)
                {
                    resposta = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode><faultstring>"
                        + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></s:Fault></s:Body></s:Envelope>";
                    contexto.Response.StatusCode = 500;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        static string Parametro(XmlElement operacao, string nome)
        {
            var no = operacao.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == nome);
            return no == null ? null : no.InnerText;
        }

        static string Executa(XmlElement operacao)
        {
            switch (operacao.LocalName)
            {
                case "TransmitirArquivo": return Recepciona(Convert.FromBase64String(Parametro(operacao, "pXmlCompactado")));
                case "Enviar": return Recepciona(Convert.FromBase64String(Parametro(operacao, "pXmlZipado")));
                case "ConsultarProcessamentoArquivo": return Manutencao(Parametro(operacao, "pXml"), "Consultar");
                case "ReprocessarArquivo": return Manutencao(Parametro(operacao, "pXml"), "Reprocessar");
                case "CancelarArquivo": return Manutencao(Parametro(operacao, "pXml"), "Cancelar");
                case "Consultar": return SituacaoArquivo(Processa(Parametro(operacao, "pRecibo")), Parametro(operacao, "pRecibo"));
                case "ConsultarHistoricoArquivo": return Historico(Parametro(operacao, "pXml"));
                case "ConsultarPendenciasContribuinte": return Pendencias(Parametro(operacao, "pXml"));
                case "Validar": return Validar(Parametro(operacao, "pXml"), Parametro(operacao, "pValidarAssinaturaDigital") != "false");
                case "ConsultarSituacaoPafEcf": return SituacaoPafEcf(Parametro(operacao, "pXml"));
                default: throw new InvalidOperationException("Operação desconhecida: " + operacao.LocalName);
            }
        }

        static XElement Resposta(int codigo, string descricao, params object[] conteudo)
        {
            return new XElement("Resposta", new XAttribute("Versao", "1.0"),
                new XElement("SituacaoOperacaoCodigo", codigo), new XElement("SituacaoOperacaoDescricao", descricao), conteudo);
        }

        static string Texto(XElement resposta)
        {
            return resposta.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Confere a assinatura envelopada do documento com o certificado do KeyInfo; null quando confere.
        /// </summary>
        static string ErroAssinatura(XmlDocument documento)
        {
            var assinaturas = documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (assinaturas.Count == 0)
                return "Erro 1002: Arquivo sem assinatura digital.";
            var assinado = new SignedXml(documento);
            assinado.LoadXml((XmlElement)assinaturas[0]);
            return assinado.CheckSignature() ? null : "Erro 1003: Assinatura digital inválida.";
        }

        static XmlDocument Carrega(string xml)
        {
            var documento = new XmlDocument { XmlResolver = null };
            documento.LoadXml(xml);
            return documento;
        }

        static string Valor(XmlDocument documento, string caminho)
        {
            var no = documento.SelectSingleNode(caminho);
            return no == null ? "" : no.InnerText.Trim();
        }

        static string Recepciona(byte[] zip)
        {
            var arquivo = new Arquivo { Recibo = Guid.NewGuid().ToString() };
            string conteudo;
            using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
            {
                var entrada = archive.Entries.FirstOrDefault();
                if (entrada == null)
                    return Texto(Resposta(1, "Operação rejeitada", new XElement("Mensagem", "Erro 1001: Arquivo compactado vazio.")));
                conteudo = string.Join("\n", archive.Entries.Select(e => e.FullName + ":" + new StreamReader(e.Open()).ReadToEnd()));
                if (archive.Entries.Count > 1 || !entrada.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    arquivo.Tipo = "RequisitoXXVI";
                else try
                {
                    var documento = Carrega(new StreamReader(entrada.Open(), Encoding.UTF8).ReadToEnd());
                    arquivo.Tipo = documento.DocumentElement.Name;
                    arquivo.Ie = Valor(documento, "/*/Mensagem/Estabelecimento/Ie");
                    arquivo.Credenciamento = Valor(documento, "/*/Mensagem/PafEcf/NumeroCredenciamento");
                    arquivo.DataReferencia = Valor(documento, "//DataReferencia");
                    if (arquivo.Tipo != "ReducaoZ" && arquivo.Tipo != "Estoque")
                        arquivo.Erro = "Erro 1004: Tipo de arquivo desconhecido: " + arquivo.Tipo + ".";
                    else
                        arquivo.Erro = ErroAssinatura(documento) ?? (arquivo.Ie == "" ? "Erro 1005: Inscrição estadual não informada." : null);
                }
                catch (XmlException ex)
                {
                    arquivo.Erro = "Erro 1006: XML mal formado: " + ex.Message;
                }
            }

            using (var sha = SHA256.Create())
                arquivo.Hash = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(conteudo)));
            var anterior = arquivos.FirstOrDefault(a => a.Hash == arquivo.Hash);
            if (anterior != null)
            {
                string erro = "Erro 1009: Um arquivo idêntico a este já foi recepcionado anteriormente.";
                return Texto(Resposta(1, "Operação rejeitada", new XElement("Recibo", anterior.Recibo),
                    new XElement("SituacaoProcessamentoCodigo", 2), new XElement("SituacaoProcessamentoDescricao", erro),
                    new XElement("Mensagem", erro + " O arquivo de recibo " + anterior.Recibo + " " + anterior.Estado())));
            }

            arquivo.Muda(0, "Aguardando processamento");
            arquivos.Add(arquivo);
            return Texto(Resposta(0, "Arquivo recepcionado com sucesso", new XElement("Recibo", arquivo.Recibo),
                new XElement("SituacaoProcessamentoCodigo", arquivo.Situacao), new XElement("SituacaoProcessamentoDescricao", arquivo.Descricao),
                new XElement("Mensagem", "Arquivo recepcionado. Recibo " + arquivo.Recibo + ".")));
        }

        static Arquivo Busca(string recibo)
        {
            return arquivos.FirstOrDefault(a => a.Recibo == recibo);
        }

        /// <summary>
        /// A consulta do processamento processa o arquivo que aguarda: sucesso, ou erro com o motivo.
        /// </summary>
        static Arquivo Processa(string recibo)
        {
            var arquivo = Busca(recibo);
            if (arquivo != null && arquivo.Situacao == 0)
            {
                if (arquivo.Erro == null)
                    arquivo.Muda(1, "Processado com sucesso");
                else
                    arquivo.Muda(2, arquivo.Erro);
            }
            return arquivo;
        }

        static string SituacaoArquivo(Arquivo arquivo, string recibo)
        {
            if (arquivo == null)
                return Texto(Resposta(1, "Recibo " + recibo + " não encontrado."));
            return Texto(Resposta(0, "Operação realizada com sucesso", new XElement("Arquivo",
                new XElement("Recibo", arquivo.Recibo), new XElement("Tipo", arquivo.Tipo),
                new XElement("SituacaoProcessamentoCodigo", arquivo.Situacao), new XElement("SituacaoProcessamentoDescricao", arquivo.Descricao))));
        }

        /// <summary>
        /// Mensagem assinada (Manutencao, ConsultarHistoricoArquivo ou ConsultarPendenciasContribuinte);
        /// null com o motivo em erro quando a assinatura não confere.
        /// </summary>
        static XmlDocument Mensagem(string xml, out string erro)
        {
            var documento = Carrega(xml);
            erro = ErroAssinatura(documento);
            return erro == null ? documento : null;
        }

        static string Manutencao(string xml, string acao)
        {
            string erro;
            var documento = Mensagem(xml, out erro);
            if (documento == null)
                return Texto(Resposta(1, erro));
            string recibo = Valor(documento, "/Manutencao/Mensagem/Recibo");
            string motivo = Valor(documento, "/Manutencao/Mensagem/Motivo");
            var arquivo = acao == "Consultar" ? Processa(recibo) : Busca(recibo);
            if (arquivo == null || acao == "Consultar")
                return SituacaoArquivo(arquivo, recibo);

            if (acao == "Cancelar")
            {
                if (arquivo.Situacao != 1)
                    return Texto(Resposta(1, "Somente arquivos processadas com sucesso podem ser cancelados!"));
                arquivo.Muda(3, "Cancelado. Motivo: " + motivo);
            }
            else
            {
                arquivo.Muda(0, "Aguardando reprocessamento. Motivo: " + motivo);
            }
            return SituacaoArquivo(arquivo, recibo);
        }

        static string Historico(string xml)
        {
            string erro;
            var documento = Mensagem(xml, out erro);
            if (documento == null)
                return Texto(Resposta(1, erro));
            string recibo = Valor(documento, "/ConsultarHistoricoArquivo/Mensagem/Recibo");
            var arquivo = Busca(recibo);
            if (arquivo == null)
                return Texto(Resposta(1, "Recibo " + recibo + " não encontrado."));
            return Texto(Resposta(0, "Operação realizada com sucesso", new XElement("Eventos",
                arquivo.Eventos.Select(e => new XElement("Evento", new XElement("DataHora", e.DataHora.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("Codigo", e.Codigo), new XElement("Descricao", e.Descricao))))));
        }

        static string Pendencias(string xml)
        {
            string erro;
            var documento = Mensagem(xml, out erro);
            if (documento == null)
                return Texto(Resposta(1, erro));
            string ie = Valor(documento, "/ConsultarPendenciasContribuinte/Mensagem/IE");
            return Texto(Resposta(0, "Operação realizada com sucesso", new XElement("IE", ie), new XElement("DataInicioObrigacao", inicioObrigacao),
                new XElement("Pendencias", arquivos.Where(a => a.Ie == ie && a.Situacao != 1).Select(a => new XElement("Pendencia",
                    new XElement("Recibo", a.Recibo), new XElement("Tipo", a.Tipo), new XElement("DataReferencia", a.DataReferencia),
                    new XElement("SituacaoProcessamentoCodigo", a.Situacao), new XElement("SituacaoProcessamentoDescricao", a.Descricao))))));
        }

        static string Validar(string xml, bool validarAssinatura)
        {
            XmlDocument documento;
            try
            {
                documento = Carrega(xml);
            }
            catch (XmlException ex)
            {
                return Texto(Resposta(1, "XML mal formado: " + ex.Message));
            }
            string tipo = documento.DocumentElement.Name;
            string erro = tipo != "ReducaoZ" && tipo != "Estoque" ? "Erro 1004: Tipo de arquivo desconhecido: " + tipo + "."
                : validarAssinatura ? ErroAssinatura(documento) : null;
            return erro == null ? Texto(Resposta(0, "Arquivo " + tipo + " válido")) : Texto(Resposta(1, erro));
        }

        static string SituacaoPafEcf(string xml)
        {
            string credenciamento = Valor(Carrega(xml), "//NumeroCredenciamento");
            var doPaf = arquivos.Where(a => a.Credenciamento == credenciamento).ToList();
            return Texto(Resposta(0, "Operação realizada com sucesso", new XElement("NumeroCredenciamento", credenciamento),
                new XElement("ArquivosRecepcionados", doPaf.Count), new XElement("ArquivosProcessadosComSucesso", doPaf.Count(a => a.Situacao == 1))));
        }
    }
}
