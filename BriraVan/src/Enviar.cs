/*
 * Builds fiscal XML messages (ReducaoZ, Estoque, maintenance queries and commands, a zipped
 * requisite folder) and sends them through clsWebService, or exports signed files to a folder
 * instead of sending. Each operation starts with SetConfig, which copies the folder, proxy, PIN,
 * timeout and certificate into members reached through the clsObjetos type, so that state is
 * shared by all Enviar instances and the last call's settings win. Each method then has
 * clsGerarXML write a file, reads its path from sDirArqXML, and sets a schema and tag on
 * clsValidar before calling ValidarAssinarXML. The file, or its text, then goes to a clsWebService
 * built for the state code and environment. Most methods turn any exception into a FiscoResposta
 * with code 999 rather than throwing.
 */
using BriraVan.Basicos;
using BriraVan.XML;
using BriraVan.WebService;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml;

namespace BriraVan
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface for COM, so COM clients reach these
    /// members through iEnviar.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Enviar : iEnviar
    {
        #region Construtor / Propriedades
        /// <summary>
        /// PastaDestinoRecibo and CaminhoCertificado stay null and Timeout stays 0. PastaDestinoXml
        /// starts empty, which SetConfig rejects, so it must be set before any operation.
        /// </summary>
        public Enviar()
        {
            PastaDestinoXml = string.Empty;
            SerialCertificado = string.Empty;
            CertificadoPIN = string.Empty;
            Proxy = new Proxy();
        } 

        /// <summary>
        /// Caminho Pasta de Destino para criar o XML; Busca Relativa
        /// </summary>
        public string PastaDestinoXml { get; set; }
        /// <summary>
        /// Caminho Pasta de Destino para criar os Recibos; Busca Relativa
        /// </summary>
        public string PastaDestinoRecibo { get; set; }
        /// <summary>
        /// Numero de Serial do Certificado; Veja no Certificado em Detalhes>>Número de Série
        /// </summary>
        public string SerialCertificado { get; set; }
        /// <summary>
        /// PIN do Certificado; Caso Certificado seja A1 e tenha PIN
        /// </summary>
        public string CertificadoPIN { get; set; }
        /// <summary>
        /// Timeout da requisição
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// Proxy da Rede
        /// </summary>
        public Proxy Proxy { get; set; }
        /// <summary>
        /// Caminho com o certificado (arquivo da extensão .pfx ou .p12)
        /// </summary>
        public string CaminhoCertificado { get; set; }
        #endregion

        #region ReducaoZ
        /// <summary>
        /// Pipeline for a new ReducaoZ: generate the XML file, pass it through ValidarAssinarXML
        /// against ReducaoZ.xsd, then send it by file path through clsWebService.Enviar.
        /// </summary>
        private FiscoResposta EnviarReducaoZ(FiscoReducaoZ ReducaoZ, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta Resposta = new FiscoResposta();

            try
            {
                // Runs before generation so the shared clsObjetos settings match this instance for
                // every later step.
                SetConfig();

                clsGerarXML XML = new clsGerarXML();
                XML.GerarXMLReducaoZ(ReducaoZ);

                clsValidar ValidarXML = new clsValidar();
                // The schema is looked up in the process working directory, not the executable's
                // folder, so ReducaoZ.xsd must be present there.
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "ReducaoZ.xsd");
                ValidarXML.TagAssinatura = "ReducaoZ";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                clsWebService WebService = new clsWebService(cUF, eTpAmb);
                Resposta = WebService.Enviar(XML.sDirArqXML);

                return Resposta;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing PastaDestinoXml, comes back as code 999 with
                // the exception text and an empty Recibo, so callers must check Codigo rather than
                // catch. The other FiscoResposta methods below use the same pattern.
                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }

        /// <summary>
        /// Chooses between sending and polling. A null or empty nrRecibo sends the ReducaoZ; any
        /// other value ignores ReducaoZ and queries the processing of that receipt, so one call
        /// serves both steps.
        /// </summary>
        public FiscoResposta EnviarConsultarReducaoZ(FiscoReducaoZ ReducaoZ, string nrRecibo, int cUF, enumTpAmb eTpAmb)
        {
            if (String.IsNullOrEmpty(nrRecibo))
            {
                return EnviarReducaoZ(ReducaoZ, cUF, eTpAmb);
            }
            else
            {
                return Consultar(nrRecibo, cUF, eTpAmb);
            }
        }
        #endregion
        #region Estoque
        /// <summary>
        /// Same choice for stock. A null or empty receipt sends Estoque; otherwise Estoque is
        /// ignored and Consultar polls the receipt.
        /// </summary>
        public FiscoResposta EnviarConsultarEstoque(FiscoEstoque Estoque, string nrRecibo, int cUF, enumTpAmb eTpAmb)
        {
            if (String.IsNullOrEmpty(nrRecibo))
            {
                return EnviarEstoque(Estoque, cUF, eTpAmb);
            }
            else
            {
                return Consultar(nrRecibo, cUF, eTpAmb);
            }
        }
        #endregion
        #region XXVI
        /// <summary>
        /// Zips the contents of caminhoPastaRequisitos into ARQ_REQUISITO_XXVI under the working
        /// directory. Only when enviarArquivo is true is the zip passed to GerarArquivoZip and
        /// sent. The zip path comes back in LocalArquivoZip either way; without sending, the other
        /// response fields keep their defaults.
        /// </summary>
        public FiscoResposta EnviarRequisitoXXVI(string caminhoPastaRequisitos, int cUF, enumTpAmb eTpAmb, bool enviarArquivo)
        {
            FiscoResposta Resposta = new FiscoResposta();

            try
            {
                SetConfig();

                string caminhoDaPasta = caminhoPastaRequisitos;
                // The name is the current local time in the current culture's default format with
                // '/', ':' and spaces removed. It changes only once per second and its digit order
                // depends on culture. A second call in the same second gives the same name, and
                // CreateFromDirectory throws when the target exists, which the catch reports as
                // 999.
                string nomeDoArquivoZIP = DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "") + ".zip";

                // The ARQ_REQUISITO_XXVI folder under the working directory is created on the first
                // call, since CreateFromDirectory needs it.
                Directory.CreateDirectory(Environment.CurrentDirectory + "/ARQ_REQUISITO_XXVI");
                string arquivoZip = Path.Combine(Environment.CurrentDirectory + "/ARQ_REQUISITO_XXVI", nomeDoArquivoZIP);
                // The source folder must exist. Its contents, not the folder itself, become the
                // root entries of the zip.
                ZipFile.CreateFromDirectory(caminhoDaPasta, arquivoZip);

                if (enviarArquivo)
                {
                    clsGerarXML XML = new clsGerarXML();
                    XML.GerarArquivoZip(arquivoZip);

                    clsWebService WebService = new clsWebService(cUF, eTpAmb);
                    Resposta = WebService.Enviar(XML.sDirArqXML);
                }

                // Set after sending so the path survives WebService.Enviar replacing the response
                // object.
                Resposta.LocalArquivoZip = arquivoZip;

                return Resposta;
            }
            catch (Exception ex)
            {
                // On failure LocalArquivoZip stays unset, even if the zip was already written.
                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }
        #endregion

        /// <summary>
        /// Builds and validates a ReducaoZ like EnviarReducaoZ but files it locally instead of
        /// sending. The signed file is copied into
        /// CaminhoExportar\ReducaoZExportados\CodigoFilial\CodigoCaixa and the generated original
        /// is deleted. Any exception returns false and the message is lost.
        /// </summary>
        public bool GerarExportarArquivoReducaoZ(FiscoReducaoZ ReducaoZ, string CaminhoExportar, long CodigoFilial, long CodigoCaixa, string DataMovimento)
        {
            try
            {
                SetConfig();

                clsGerarXML XML = new clsGerarXML();
                XML.GerarXMLReducaoZ(ReducaoZ);

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "ReducaoZ.xsd");
                ValidarXML.TagAssinatura = "ReducaoZ";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                // DataMovimento gives the date part of the name via ToDate with pattern
                // yyyy-MM-dd, so there is one file per date per register. Exporting the same date
                // again overwrites it, because File.Copy is called with overwrite true.
                var xmlName = "ReducaoZ-" + DataMovimento.ToDate("yyyy-MM-dd") + ".xml";

                // Directory.CreateDirectory creates every missing level and leaves existing ones
                // alone, so both branches end with the full path present. Example: CaminhoExportar
                // C:\Exp, filial 3, caixa 12 gives C:\Exp\ReducaoZExportados\3\12.
                if (Directory.Exists(CaminhoExportar + "\\ReducaoZExportados"))
                {
                    if (!Directory.Exists(CaminhoExportar + "\\ReducaoZExportados\\" + CodigoFilial.ToString() + "\\" + CodigoCaixa.ToString()))
                    {
                        Directory.CreateDirectory(CaminhoExportar + "\\ReducaoZExportados\\" + CodigoFilial.ToString() + "\\" + CodigoCaixa.ToString());
                    }
                }
                else
                {
                    Directory.CreateDirectory(CaminhoExportar + "\\ReducaoZExportados\\" + CodigoFilial.ToString() + "\\" + CodigoCaixa.ToString());
                }
                System.IO.File.Copy(XML.sDirArqXML, CaminhoExportar + "\\ReducaoZExportados\\" + CodigoFilial.ToString() + "\\" + CodigoCaixa.ToString() + "\\" + xmlName, true);
                // The source is deleted only after the copy succeeds. If the copy throws, the
                // generated file stays where clsGerarXML wrote it and false is returned.
                System.IO.File.Delete(XML.sDirArqXML);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stock counterpart of GerarExportarArquivoReducaoZ, validated against Estoque.xsd and
        /// filed as EstoqueExportados\CodigoFilial\Estoque-date.xml. It is one level shallower
        /// because there is no register code.
        /// </summary>
        public bool GerarExportarArquivoEstoque(FiscoEstoque Estoque, string CaminhoExportar, long CodigoFilial, string DataMovimento)
        {
            try
            {
                SetConfig();

                clsGerarXML XML = new clsGerarXML();
                XML.GerarXMLEstoque(Estoque);

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "Estoque.xsd");
                ValidarXML.TagAssinatura = "Estoque";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                var xmlName = "Estoque-" + DataMovimento.ToDate("yyyy-MM-dd") + ".xml";

                if (Directory.Exists(CaminhoExportar + "\\EstoqueExportados"))
                {
                    if (!Directory.Exists(CaminhoExportar + "\\EstoqueExportados\\" + CodigoFilial.ToString()))
                    {
                        Directory.CreateDirectory(CaminhoExportar + "\\EstoqueExportados\\" + CodigoFilial.ToString());
                    }
                }
                else
                {
                    Directory.CreateDirectory(CaminhoExportar + "\\EstoqueExportados\\" + CodigoFilial.ToString());
                }

                System.IO.File.Copy(XML.sDirArqXML, CaminhoExportar + "\\EstoqueExportados\\" + CodigoFilial.ToString() + "\\" + xmlName, true);
                System.IO.File.Delete(XML.sDirArqXML);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Estoque
        /// <summary>
        /// Generates a stock message, passes it through ValidarAssinarXML against Estoque.xsd and
        /// sends it by file path.
        /// </summary>
        public FiscoResposta EnviarEstoque(FiscoEstoque Estoque, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta Resposta = new FiscoResposta();

            try
            {
                SetConfig();

                clsGerarXML XML = new clsGerarXML();
                XML.GerarXMLEstoque(Estoque);

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "Estoque.xsd");
                ValidarXML.TagAssinatura = "Estoque";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                clsWebService WebService = new clsWebService(cUF, eTpAmb);
                Resposta = WebService.Enviar(XML.sDirArqXML);
                // Set after Enviar because the response object is replaced by the web service
                // result. This lets the caller keep or remove the file; on failure it stays unset.
                Resposta.CaminhoXML = XML.sDirArqXML;
                return Resposta;
            }
            catch (Exception ex)
            {
                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }
        #endregion

        #region Manutencao
        /// <summary>
        /// Queries the processing state of a receipt by wrapping Recibo in a Manutencao message of
        /// type ConsultarProcessamentoArquivo, validated against blocoxmanutencao.xsd. Both the
        /// message text and the file path are sent, and the temporary file is deleted on success
        /// and on failure.
        /// </summary>
        public FiscoResposta Consultar(string Recibo, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta Resposta = new FiscoResposta();
            // Declared outside try so the catch can find the file to delete. It stays null when
            // the failure happens before generation, for example in SetConfig.
            clsGerarXML XML = null;

            try
            {
                SetConfig();

                Manutencao Manutencao = new Manutencao();
                Manutencao.Mensagem.Recibo = Recibo;
                XML = new clsGerarXML();
                XML.GerarXmlManutencao(Manutencao, "ConsultarProcessamentoArquivo");

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "blocoxmanutencao.xsd");
                ValidarXML.TagAssinatura = "Manutencao";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                // Loading with PreserveWhitespace false drops whitespace-only text nodes, so
                // InnerXml is the compact message text that is sent. The same loading step is used
                // by the methods below.
                XmlDocument XMLMsg = new XmlDocument();
                XMLMsg.PreserveWhitespace = false;
                XMLMsg.Load(XML.sDirArqXML);

                clsWebService WebService = new clsWebService(cUF, eTpAmb);
                Resposta = WebService.Consultar(XMLMsg.InnerXml, XML.sDirArqXML);
                File.Delete(XML.sDirArqXML);
                return Resposta;
            }
            catch (Exception ex)
            {
                // The temporary signed message is removed on failure too.
                if (XML != null && File.Exists(XML.sDirArqXML))
                    File.Delete(XML.sDirArqXML);

                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }

        /// <summary>
        /// Asks for the pending items of a taxpayer registration. The request is generated,
        /// validated against blocoxconsultarpendenciascontribuinte.xsd, and both its text and file
        /// path are passed to ConsultarPendencias.
        /// </summary>
        public FiscoResposta ConsultarPendenciasContribuinte(string iEContribuinte, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta resposta = new FiscoResposta();

            try
            {
                SetConfig();
                var gerarXml = new clsGerarXML();
                gerarXml.GerarXMLPendenciasContribuinte(iEContribuinte);

                //Validar
                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "blocoxconsultarpendenciascontribuinte.xsd");
                ValidarXML.TagAssinatura = "ConsultarPendenciasContribuinte";
                ValidarXML.ValidarAssinarXML(gerarXml.sDirArqXML);
                
                XmlDocument xmlConsulta = new XmlDocument();
                xmlConsulta.PreserveWhitespace = false;
                xmlConsulta.Load(gerarXml.sDirArqXML);

                var webservice = new clsWebService(cUF, eTpAmb);
                resposta = webservice.ConsultarPendencias(xmlConsulta.InnerXml, gerarXml.sDirArqXML);
                return resposta;
            }
            catch (Exception ex)
            {
                resposta.Codigo = 999;
                resposta.Mensagem = ex.Message;
                resposta.Recibo = string.Empty;

                return resposta;
            }
        }

        /// <summary>
        /// Awaitable variant that returns the typed response of the async ConsultarPendencias
        /// overload. It has no try/catch, so any exception, including SetConfig's missing-folder
        /// error, surfaces when the task is awaited. Generation and signing run synchronously
        /// before the first await.
        /// </summary>
        public async Task<RespostaConsultarPendenciasContribuinte> ConsultarPendenciasContribuinteObjeto(string iEContribuinte, int cUF, enumTpAmb eTpAmb)
        {
            SetConfig();
            var gerarXml = new clsGerarXML();
            gerarXml.GerarXMLPendenciasContribuinte(iEContribuinte);

            //Validar
            clsValidar ValidarXML = new clsValidar();
            ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "blocoxconsultarpendenciascontribuinte.xsd");
            ValidarXML.TagAssinatura = "ConsultarPendenciasContribuinte";
            ValidarXML.ValidarAssinarXML(gerarXml.sDirArqXML);

            XmlDocument xmlConsulta = new XmlDocument();
            xmlConsulta.PreserveWhitespace = false;
            xmlConsulta.Load(gerarXml.sDirArqXML);

            clsWebService WebService = new clsWebService(cUF, eTpAmb);
            RespostaConsultarPendenciasContribuinte retorno = await WebService.ConsultarPendencias(xmlConsulta.InnerXml);
            return retorno;
        }

        /// <summary>
        /// Asks the service to reprocess a receipt. The Manutencao message carries Recibo and
        /// Motivo under type ReprocessarArquivo, and only its text is sent.
        /// </summary>
        public FiscoResposta Reprocessar(string Recibo, string Motivo, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta Resposta = new FiscoResposta();

            try
            {
                SetConfig();

                Manutencao Manutencao = new Manutencao();
                Manutencao.Mensagem.Recibo = Recibo;
                Manutencao.Mensagem.Motivo = Motivo;
                clsGerarXML XML = new clsGerarXML();
                XML.GerarXmlManutencao(Manutencao, "ReprocessarArquivo");

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "blocoxmanutencao.xsd");
                ValidarXML.TagAssinatura = "Manutencao";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                XmlDocument XMLMsg = new XmlDocument();
                XMLMsg.PreserveWhitespace = false;
                XMLMsg.Load(XML.sDirArqXML);

                clsWebService WebService = new clsWebService(cUF, eTpAmb);
                Resposta = WebService.ReprocessarArquivo(XMLMsg.InnerXml);

                return Resposta;
            }
            catch (Exception ex)
            {
                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }

        /// <summary>
        /// Same message shape as Reprocessar but with type CancelarArquivo. The generated file path
        /// comes back in CaminhoXML on success.
        /// </summary>
        public FiscoResposta CancelarArquivo(string Recibo, string Motivo, int cUF, enumTpAmb eTpAmb)
        {
            FiscoResposta Resposta = new FiscoResposta();

            try
            {
                SetConfig();

                Manutencao Manutencao = new Manutencao();
                Manutencao.Mensagem.Recibo = Recibo;
                Manutencao.Mensagem.Motivo = Motivo;
                clsGerarXML XML = new clsGerarXML();
                XML.GerarXmlManutencao(Manutencao, "CancelarArquivo");

                clsValidar ValidarXML = new clsValidar();
                ValidarXML.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "blocoxmanutencao.xsd");
                ValidarXML.TagAssinatura = "Manutencao";
                ValidarXML.ValidarAssinarXML(XML.sDirArqXML);

                XmlDocument XMLMsg = new XmlDocument();
                XMLMsg.PreserveWhitespace = false;
                XMLMsg.Load(XML.sDirArqXML);

                clsWebService WebService = new clsWebService(cUF, eTpAmb);
                Resposta = WebService.CancelarArquivo(XMLMsg.InnerXml);
                Resposta.CaminhoXML = XML.sDirArqXML;
                return Resposta;
            }
            catch (Exception ex)
            {
                Resposta.Codigo = 999;
                Resposta.Mensagem = ex.Message;
                Resposta.Recibo = string.Empty;

                return Resposta;
            }
        }

        /// <summary>
        /// History query for a receipt hash, validated against ConsultaHistorico.xsd with tag
        /// ConsultarHistoricoArquivo. Its response type has no Codigo, so failures come back as
        /// SituacaoOperacaoCodigo 999 with the message in SituacaoOperacaoDescricao.
        /// </summary>
        public FiscoRespostaConsultarHistoricoArquivo ConsultarHistoricoArquivo(string hashRecibo, int cUF, enumTpAmb eTpAmb)
        {
            FiscoRespostaConsultarHistoricoArquivo resposta = new FiscoRespostaConsultarHistoricoArquivo();

            try
            {
                SetConfig();

                FiscoConsultaHistorico xmlGerar = new FiscoConsultaHistorico();
                xmlGerar.Mensagem.Recibo = hashRecibo;
                clsGerarXML gerarXml = new clsGerarXML();
                gerarXml.GerarXMLConsultaHistorico(xmlGerar);

                clsValidar validarXml = new clsValidar();
                validarXml.ArquivoSchema = Path.Combine(Environment.CurrentDirectory, "ConsultaHistorico.xsd");
                validarXml.TagAssinatura = "ConsultarHistoricoArquivo";
                validarXml.ValidarAssinarXML(gerarXml.sDirArqXML);

                clsWebService ws = new clsWebService(cUF, eTpAmb);
                XmlDocument xmlMsg = new XmlDocument();
                xmlMsg.PreserveWhitespace = false;
                xmlMsg.Load(gerarXml.sDirArqXML);

                resposta = ws.ConsultarHistoricoRecibo(xmlMsg.InnerXml);
                return resposta;
            }
            catch (Exception ex)
            {
                resposta.SituacaoOperacaoCodigo = 999;
                resposta.SituacaoOperacaoDescricao = ex.Message;
                return resposta;
            }
        }
        #endregion

        /// <summary>
        /// Prepares the shared settings for one operation. It throws when PastaDestinoXml does not
        /// exist, which includes the empty default. A Timeout of 0 is replaced by 60000 on this
        /// instance as well, so later calls see 60000; negative values pass through unchanged.
        /// </summary>
        private void SetConfig()
        {
            if (!Directory.Exists(PastaDestinoXml))
            {
                throw new Exception("Pasta de destino dos XMLs não encontrada. \nCaminho: " + PastaDestinoXml);
            }

            if (Timeout == 0)
            {
                Timeout = 60000;
            }

            // These members are reached through the clsObjetos type, so concurrent Enviar
            // instances with different settings overwrite each other's values.
            clsObjetos.FolderXml = PastaDestinoXml;
            clsObjetos.ConfigProxy = Proxy;
            clsObjetos.CertificadoPIN = CertificadoPIN;
            clsObjetos.Timeout = Timeout;


            try
            {
                // With a serial number, the certificate is looked up by serial with an empty path.
                // Otherwise the empty serial is passed together with CaminhoCertificado, the .pfx
                // or .p12 file.
                if (!String.IsNullOrEmpty(SerialCertificado))
                {                
                    clsCertificado Certificado = new clsCertificado();
                    clsObjetos.x509Cert = Certificado.GetCertificado(SerialCertificado,"");
                }
                else
                {
                    clsCertificado Certificado = new clsCertificado();
                    clsObjetos.x509Cert = Certificado.GetCertificado(SerialCertificado, CaminhoCertificado);
                }
            }
            catch (CertificadoNotFoundException)
            {
                // No certificate found: the one of an earlier call must not sign this one.
                clsObjetos.x509Cert = null;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
}
