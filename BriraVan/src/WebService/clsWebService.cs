/*
 * Talks to a SOAP web service over HTTPS: each public operation builds an envelope around an XML
 * file or XML string, posts it with the client certificate from clsObjetos to the single address
 * resolved at construction, and pulls the payload out of the SOAP reply by tag name. Most payloads
 * go through LerXML, which picks a parser by operation type, saves the payload to disk when a path
 * is given, and fills a FiscoResposta; the async pending-items query and the history query
 * deserialize straight into their own response types instead. The constructor must succeed first,
 * since it fixes the address and environment that later calls use.
 */
using BriraVan.Basicos;
using BriraVan.XML;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace BriraVan.WebService
{
    internal class clsWebService
    {
        /// <summary>
        /// Read only by Validar, where homologation switches off both validation flags.
        /// </summary>
        enumTpAmb eTpAmb;
        /// <summary>
        /// Fixed once by the constructor; every request posts to it and also uses it as the prefix
        /// of the SOAP action in the content type.
        /// </summary>
        string sURL = string.Empty;
        private CookieContainer cookies = new CookieContainer();

        public clsWebService(int _cUF, enumTpAmb _eTpAmb)
        {

            // clsWSDL throws for a state code with no entry, so an unknown state ends construction
            // here.
            clsWSDL WSDL = new clsWSDL(_cUF);

            this.eTpAmb = _eTpAmb;

            // Any value other than Homologacao selects the production address.
            if (_eTpAmb == enumTpAmb.Homologacao)
                sURL = WSDL.UrlWebService.urlHomologacao;
            else
                sURL = WSDL.UrlWebService.urlProducao;

            // A blank address for the chosen environment is refused here, before any request is
            // attempted.
            if (sURL.Trim() == "")
                throw new Exception("Não foi encontrada a URL do WebService no ambiente de " + _eTpAmb.ToString() + " para a uf " + _cUF.ToString() + ".");
        }

        /// <summary>
        /// Sends the file at sDirArqXML for validation; the reply is parsed like a transmission
        /// reply and saved beside the input, e.g. C:\rz\a.xml gives C:\rz\a-validar.xml.
        /// </summary>
        public FiscoResposta Validar(string sDirArqXML)
        {
            string sXMLRet = string.Empty;

            bool bValidarPafEcf = true;
            bool bValidarEcf = true;

            // Homologation sends false for both flags, production sends true for both.
            if (this.eTpAmb == enumTpAmb.Homologacao)
            {
                bValidarPafEcf = false;
                bValidarEcf = false;
            }

            XmlDocument xmlValidar = CreateSoapEnvelopeValidar(sDirArqXML, bValidarPafEcf, bValidarEcf);

            // When the certificate from clsObjetos is null, the request goes out without a client
            // certificate.
            sXMLRet = RequestWebService(xmlValidar, "Validar", clsObjetos.x509Cert);

            XmlDocument xmlRet = new XmlDocument();
            // With no resolver, no external resources such as DTDs are fetched while the reply is
            // parsed.
            xmlRet.XmlResolver = null;
            xmlRet.LoadXml(sXMLRet);
            // InnerXml keeps the payload's elements as markup; if the reply has no ValidarResponse
            // element, Item(0) is null and this line throws.
            sXMLRet = xmlRet.GetElementsByTagName("ValidarResponse").Item(0).InnerXml;

            // Validar is not one of the cases in LerXML, so the default parser LerXMLReducao reads
            // the code, description, message and receipt.
            FiscoResposta oRet = LerXML(sXMLRet, enumTpOperacao.Validar, sDirArqXML.Replace(".xml", "-validar.xml"));

            return oRet;
        }

        /// <summary>
        /// Zips the file, sends it as base64, and saves the reply as "&lt;name&gt;-transmitir.xml".
        /// If a file by that name exists, another name is picked first, and CaminhoXML is the one
        /// actually written.
        /// </summary>
        public FiscoResposta Enviar(string sDirArqXML)
        {
            string sXMLRet = string.Empty;

            XmlDocument xmlEnviar = CreateSoapEnvelopeTransmitirArquivo(sDirArqXML);

            sXMLRet = RequestWebService(xmlEnviar, "TransmitirArquivo", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.LoadXml(sXMLRet);
            // The payload arrives as escaped text inside the response element, so InnerText yields
            // it as an XML string ready to be parsed again.
            sXMLRet = xmlRet.GetElementsByTagName("TransmitirArquivoResponse").Item(0).InnerText;

            // With a.xml the reply name becomes a-transmitir.xml, or another name from
            // RetornaNomeArquivoSemSobrescrever when that file already exists.
            sDirArqXML = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqXML.Replace(".xml", "-transmitir.xml"));

            // EnvioReducaoZ also falls to the default branch of LerXML.
            FiscoResposta oRet = LerXML(sXMLRet, enumTpOperacao.EnvioReducaoZ, sDirArqXML);
            oRet.CaminhoXML = sDirArqXML;

            return oRet;
        }
        /// <summary>
        /// Unlike Validar and Enviar, takes the request as an XML string, not a path; sDirArqXML
        /// only supplies the name for the saved reply, with -result.xml in place of .xml.
        /// </summary>
        public FiscoResposta Consultar(string xmlManutencao, string sDirArqXML)
        {
            string sXMLRet = string.Empty;

            XmlDocument xmlEnviar = CreateSoapEnvelopeConsultar(xmlManutencao);

            sXMLRet = RequestWebService(xmlEnviar, "ConsultarProcessamentoArquivo", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            // Whitespace between elements is dropped when the reply is loaded.
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);

            // Takes the Result element's text; LerXML routes ConsultaArquivo to LerXMLConsulta,
            // which deserializes it as RespostaManutencao.
            sXMLRet = xmlRet.GetElementsByTagName("ConsultarProcessamentoArquivoResult").Item(0).InnerText;

            sDirArqXML = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqXML.Replace(".xml", "-result.xml"));

            FiscoResposta oRet = LerXML(sXMLRet, enumTpOperacao.ConsultaArquivo, sDirArqXML);
            oRet.CaminhoXML = sDirArqXML;

            return oRet;
        }

        /// <summary>
        /// Synchronous variant: the reply is saved under a -result.xml name and the whole reply
        /// text is returned in Mensagem.
        /// </summary>
        public FiscoResposta ConsultarPendencias(string xmlPendencia, string sDirArqXML)
        {
            sDirArqXML = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqXML.Replace(".xml", "-result.xml"));
            string xml = this.ConsultarPendenciasXML(xmlPendencia);
            FiscoResposta oRet = LerXML(xml, enumTpOperacao.ConsultarPendenciasContribuinte, sDirArqXML);
            oRet.CaminhoXML = sDirArqXML;

            return oRet;
        }

        /// <summary>
        /// Asynchronous overload: nothing is saved and the reply is deserialized straight into
        /// RespostaConsultarPendenciasContribuinte, so no FiscoResposta is built.
        /// </summary>
        public async Task<RespostaConsultarPendenciasContribuinte> ConsultarPendencias(string xmlPendencia)
        {
            string xmlAssincrono = await this.ConsultarPendenciasXMLAsync(xmlPendencia);
            return clsFuncoes.ParseXmlToObject<RespostaConsultarPendenciasContribuinte>(xmlAssincrono);
        }

        /// <summary>
        /// Same steps as ConsultarPendenciasXML, but the network calls are awaited through
        /// RequestWebServiceContribuinteAsync.
        /// </summary>
        private async Task<string> ConsultarPendenciasXMLAsync(string xmlPendencia)
        {
            string sXMLRet = string.Empty;

            XmlDocument soapConsultar = CreateSoapEnvelopeConsultarPendencias(xmlPendencia);

            sXMLRet = await RequestWebServiceContribuinteAsync(soapConsultar, "ConsultarPendenciasContribuinte", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);
            // Returns the Result payload as plain text; each caller does its own deserializing.
            return xmlRet.GetElementsByTagName("ConsultarPendenciasContribuinteResult").Item(0).InnerText;
        }

        private string ConsultarPendenciasXML(string xmlPendencia)
        {
            string sXMLRet = string.Empty;

            XmlDocument soapConsultar = CreateSoapEnvelopeConsultarPendencias(xmlPendencia);

            sXMLRet = RequestWebService(soapConsultar, "ConsultarPendenciasContribuinte", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);
            return xmlRet.GetElementsByTagName("ConsultarPendenciasContribuinteResult").Item(0).InnerText;
        }

        /// <summary>
        /// No save path is passed, so LerXMLConsulta writes no file and any CaminhoXML it sets is
        /// an empty string.
        /// </summary>
        public FiscoResposta ReprocessarArquivo(string xmlManutencao)
        {
            string sXMLRet = string.Empty;

            XmlDocument xmlEnviar = CreateSoapEnvelopeReprocessarArquivo(xmlManutencao);

            sXMLRet = RequestWebService(xmlEnviar, "ReprocessarArquivo", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);

            sXMLRet = xmlRet.GetElementsByTagName("ReprocessarArquivoResult").Item(0).InnerText;

            // The reply is read with the same RespostaManutencao parser that Consultar uses.
            FiscoResposta oRet = LerXML(sXMLRet, enumTpOperacao.ConsultaArquivo);

            return oRet;
        }

        /// <summary>
        /// Follows ReprocessarArquivo step for step, with the CancelarArquivo operation name.
        /// </summary>
        public FiscoResposta CancelarArquivo(string xmlManutencao)
        {
            string sXMLRet = string.Empty;

            XmlDocument xmlEnviar = CreateSoapEnvelopeCancelarArquivo(xmlManutencao);

            sXMLRet = RequestWebService(xmlEnviar, "CancelarArquivo", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);

            sXMLRet = xmlRet.GetElementsByTagName("CancelarArquivoResult").Item(0).InnerText;

            FiscoResposta oRet = LerXML(sXMLRet, enumTpOperacao.ConsultaArquivo);

            return oRet;
        }

        public FiscoRespostaConsultarHistoricoArquivo ConsultarHistoricoRecibo(string xmlRecibo)
        {
            string sXMLRet = string.Empty;

            XmlDocument xmlEnviar = CreateSoapEnvelopeConsultarHistoricoArquivo(xmlRecibo);

            sXMLRet = RequestWebService(xmlEnviar, "ConsultarHistoricoArquivo", clsObjetos.x509Cert);
            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXMLRet);
            // InnerText of the Response element is the text of all its descendants, here the
            // Result payload; it is deserialized directly and never saved.
            sXMLRet = xmlRet.GetElementsByTagName("ConsultarHistoricoArquivoResponse").Item(0).InnerText;
            FiscoRespostaConsultarHistoricoArquivo oRet = clsFuncoes.ParseXmlToObject<FiscoRespostaConsultarHistoricoArquivo>(sXMLRet);

            return oRet;
        }

        /// <summary>
        /// ConsultaArquivo and ConsultarPendenciasContribuinte have their own parsers; every other
        /// type, such as Validar or EnvioReducaoZ, goes to LerXMLReducao. Each branch replaces the
        /// object created above.
        /// </summary>
        private FiscoResposta LerXML(string sXML, enumTpOperacao tipoOperacao, string sDirArqRet = "")
        {
            FiscoResposta oRet = new FiscoResposta();

            switch (tipoOperacao)
            {
                case enumTpOperacao.ConsultaArquivo:
                    oRet = LerXMLConsulta(sXML, sDirArqRet);
                    break;
                case enumTpOperacao.ConsultarPendenciasContribuinte:
                    oRet = LerXMLConsultaPendencias(sXML, sDirArqRet);
                    break;
                default:
                    oRet = LerXMLReducao(sXML, sDirArqRet);
                    break;
            }
            return oRet;
        }
        private FiscoResposta LerXMLConsulta(string sXML, string sDirArqRet = "")
        {
            FiscoResposta oRet = new FiscoResposta();

            // The payload is deserialized for its fields and parsed again as a document only so it
            // can be written to disk.
            var oReturn = clsFuncoes.ParseXmlToObject<XML.RespostaManutencao>(sXML);

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.PreserveWhitespace = false;
            xml.LoadXml(sXML);

            if (!string.IsNullOrEmpty(sDirArqRet))
            {
                // An existing file is not overwritten; the helper supplies another name, which is
                // also the one CaminhoXML receives below.
                if (File.Exists(sDirArqRet))
                {
                    sDirArqRet = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqRet);
                }

                xml.Save(sDirArqRet);
            }

            oRet.Mensagem = string.Empty;

            // A positive operation code is reported as a send error: code 3 with description X
            // gives Codigo 3 and CodigoDescricao "X(Erro ao enviar)", with Recibo and CaminhoXML
            // left unset. Zero or a negative code takes the processing status and receipt from the
            // Arquivo element instead.
            if (oReturn.SituacaoOperacaoCodigo > 0)
            {
                oRet.Codigo = oReturn.SituacaoOperacaoCodigo;
                oRet.CodigoDescricao = oReturn.SituacaoOperacaoDescricao + "(Erro ao enviar)";
            }
            else
            {
                oRet.Codigo = oReturn.Arquivo.SituacaoProcessamentoCodigo;
                oRet.CodigoDescricao = oReturn.Arquivo.SituacaoProcessamentoDescricao;
                oRet.Recibo = oReturn.Arquivo.Recibo;
                oRet.CaminhoXML = sDirArqRet;
            }

            return oRet;
        }

        private FiscoResposta LerXMLConsultaPendencias(string sXML, string sDirArqRet = "")
        {
            FiscoResposta oRet = new FiscoResposta();

            var oReturn = clsFuncoes.ParseXmlToObject<RespostaConsultarPendenciasContribuinte>(sXML);

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            // Unlike the other parsers, whitespace is kept, so the saved file keeps the reply's
            // layout.
            xml.PreserveWhitespace = true;
            xml.LoadXml(sXML);

            if (!string.IsNullOrEmpty(sDirArqRet))
            {
                if (File.Exists(sDirArqRet))
                {
                    sDirArqRet = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqRet);
                }

                xml.Save(sDirArqRet);
            }

            oRet.Mensagem = string.Empty;

            oRet.Codigo = oReturn.SituacaoOperacaoCodigo;
            // As in LerXMLConsulta, the "(Erro ao enviar)" suffix marks a rejected request only.
            oRet.CodigoDescricao = oReturn.SituacaoOperacaoDescricao + (oReturn.SituacaoOperacaoCodigo > 0 ? "(Erro ao enviar)" : "");
            // Overwrites the empty message set above, so callers get the full reply XML.
            oRet.Mensagem = sXML;

            return oRet;
        }

        /// <summary>
        /// Reads the first element of each known name anywhere in the reply, whatever its nesting,
        /// after saving the reply when a path is given.
        /// </summary>
        private FiscoResposta LerXMLReducao(string sXML, string sDirArqRet = "")
        {
            FiscoResposta oRet = new FiscoResposta();

            XmlDocument xmlRet = new XmlDocument();
            xmlRet.XmlResolver = null;
            xmlRet.PreserveWhitespace = false;
            xmlRet.LoadXml(sXML);

            if (sDirArqRet != "")
            {
                if (System.IO.File.Exists(sDirArqRet))
                {
                    sDirArqRet = clsFuncoes.RetornaNomeArquivoSemSobrescrever(sDirArqRet);
                }
                xmlRet.Save(sDirArqRet);
            }

            XmlNodeList codigoProcessamento = xmlRet.GetElementsByTagName("SituacaoProcessamentoCodigo");
            XmlNodeList descricaoProcessamento = xmlRet.GetElementsByTagName("SituacaoProcessamentoDescricao");
            XmlNodeList mensagemProcessamento = xmlRet.GetElementsByTagName("Mensagem");
            XmlNodeList recibo = xmlRet.GetElementsByTagName("Recibo");

            // Missing elements leave the FiscoResposta defaults. The code text must be an integer:
            // "1" gives 1, while non-numeric text makes Convert.ToInt32 throw.
            if (codigoProcessamento.Count > 0)
                oRet.Codigo = Convert.ToInt32(codigoProcessamento.Item(0).InnerText);

            if (descricaoProcessamento.Count > 0)
                oRet.CodigoDescricao = descricaoProcessamento.Item(0).InnerText;

            if (mensagemProcessamento.Count > 0)
                oRet.Mensagem = mensagemProcessamento.Item(0).InnerText;

            if (recibo.Count > 0)
                oRet.Recibo = recibo.Item(0).InnerText;

            return oRet;
        }

        /// <summary>
        /// Realiza uma requisição ao webserivce
        /// </summary>
        private string RequestWebService(XmlDocument soapEnvelopeXml, string sAction, X509Certificate2 certificado)
        {
            // Requisição HTTP com o WS.
            ServicePointManager.Expect100Continue = true;
            // |= adds TLS 1.2 to the protocols already enabled without removing any; the setting
            // is process-wide and applies to every later connection.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            var request = (HttpWebRequest)WebRequest.Create(sURL);
            // Certificado do cliente para a autenticação TLS exigida pelo serviço.
            if (certificado != null)
                request.ClientCertificates.Add(certificado);

            // Criar o pacote SOAP com corpo da mensagem, em UTF-8 como diz o cabeçalho.
            byte[] byteArray = Encoding.UTF8.GetBytes(soapEnvelopeXml.OuterXml);

            // Definir cabeçalho HTTP.
            request.Timeout = clsObjetos.Timeout;
            request.ContentType = "text/xml; charset=\"utf-8\"; action=" + sURL + "/" + sAction;
            request.Method = "POST";
            // ContentLength must equal the encoded byte count, not the string length. The two
            // differ for any character that takes more than one byte.
            request.ContentLength = byteArray.Length;

            // The whole body must be written and the stream closed before GetResponse, which
            // completes the request and waits for the reply.
            Stream dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();

            // Aguardar resposta do servidor web.
            var response = (HttpWebResponse)request.GetResponse();

            // GetResponse throws WebException for error status codes, so a SOAP fault returned
            // with an HTTP error status never reaches this point.
            var dataStreamResponse = response.GetResponseStream();
            // The body is decoded as UTF-8 whatever charset the response declares.
            var reader = new StreamReader(dataStreamResponse, Encoding.UTF8);
            string sResult = reader.ReadToEnd();

            return sResult;
        }

        /// <summary>
        /// Mirrors RequestWebService; only getting the request stream, the response and the body
        /// text are awaited, while the Write itself runs synchronously.
        /// </summary>
        private async Task<string> RequestWebServiceContribuinteAsync(XmlDocument soapEnvelopeXml, string sAction, X509Certificate2 certificado)
        {
            // Requisição HTTP com o WS.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            var request = (HttpWebRequest)WebRequest.Create(sURL);
            if (certificado != null)
                request.ClientCertificates.Add(certificado);

            // Criar o pacote SOAP com corpo da mensagem, em UTF-8 como diz o cabeçalho.
            byte[] buffer = Encoding.UTF8.GetBytes(soapEnvelopeXml.OuterXml);

            // Definir cabeçalho HTTP.
            request.Timeout = clsObjetos.Timeout;
            request.ContentType = "text/xml; charset=\"utf-8\"; action=" + sURL + "/" + sAction;
            request.Method = "POST";
            request.ContentLength = buffer.Length;

            Stream PostData = await request.GetRequestStreamAsync();
            PostData.Write(buffer, 0, buffer.Length);
            PostData.Close();

            // Aguardar resposta do servidor web.
            var response = (HttpWebResponse)await request.GetResponseAsync();

            Stream streamResponse = response.GetResponseStream();
            var streamReader = new StreamReader(streamResponse, Encoding.UTF8);
            string sResult = await streamReader.ReadToEndAsync();

            return sResult;
        }

        /// <summary>
        /// Issues a bare GET to sURL with a 30-second timeout; any failure is rethrown with the
        /// address and the original message, asking the user to check the connection.
        /// </summary>
        private void TestaComunicacao()
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(sURL);
                request.Timeout = 30000;
                request.GetResponse();
            }
            catch (Exception e)
            {
                throw new Exception("Não foi possivel conectar com o WebService. " + "\n" + "URL: " + sURL + "\n" + "Erro: " + e.Message + "\n" + "Verifique a sua conexão com a internet.");
            }

        }

        /// <summary>
        /// Monta o envelop da Validar
        /// </summary>
        private XmlDocument CreateSoapEnvelopeValidar(string sDirXML, bool bValidarPafEcf, bool bValidarEcf)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            StringBuilder strBdr = new StringBuilder();
            StringBuilder strXml = new StringBuilder();

            XmlDocument xml = new XmlDocument();
            // Loads from a file path; the document is then written back out indented and without
            // the XML declaration before being escaped into pXml.
            xml.Load(sDirXML);


            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(strXml, settings);
            xml.Save(writer);
            writer.Close();

            // "&" must be replaced first. Otherwise the "&" in the "&lt;" and "&gt;" produced next
            // would be escaped again.
            strXml.Replace("&", "&amp;");
            strXml.Replace("<", "&lt;");
            strXml.Replace(">", "&gt;");

            // The formatted string is appended as it is, so "{" or "}" in the file content stay
            // plain text.
            strBdr.Append(string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                                                <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
	                                                <soap:Body>
		                                                <Validar xmlns=""http://tempuri.org/"">
			                                                <pXml>{0}</pXml>
			                                                <pValidarPafEcf>{1}</pValidarPafEcf>
			                                                <pValidarEcf>{2}</pValidarEcf>
		                                                </Validar>
	                                                </soap:Body>
                                                </soap:Envelope>"
                                                , strXml
                                                , bValidarPafEcf.ToString().ToLower()
                                                , bValidarEcf.ToString().ToLower()));

            // Parsing turns the escaped markup back into text, so pXml holds the file as a string:
            // an element written as <R> travels as &lt;R&gt; and the service reads the text <R>.
            soapEnvelopeDocument.LoadXml(strBdr.ToString());

            return soapEnvelopeDocument;
        }

        /// <summary>
        /// Builds the Enviar envelope; with ehZipado true and a path without .zip, the file is
        /// zipped next to itself and the zip bytes are sent as base64.
        /// </summary>
        private XmlDocument CreateSoapEnvelopeEnviar(string sDirXML, bool ehZipado)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            StringBuilder strBdr = new StringBuilder();
            StringBuilder strXml = new StringBuilder();

            string xmlNomeTag = "pXml";

            if (ehZipado)
            {
                // a.xml gives a.zip in the same folder.
                string pathZipado = Path.ChangeExtension(sDirXML, ".zip");

                if (!sDirXML.ToLower().Contains(".zip"))
                {
                    try
                    {
                        if (File.Exists(pathZipado))
                        {
                            File.Delete(pathZipado);
                        }

                        // CreateNew throws when the file exists, which is why any earlier zip is
                        // deleted first.
                        using (FileStream zipArq = new FileStream(pathZipado, FileMode.CreateNew))
                        {
                            using (ZipArchive archive = new ZipArchive(zipArq, ZipArchiveMode.Update))
                            {
                                XmlDocument xml = new XmlDocument();
                                xml.Load(sDirXML);

                                // The entry keeps the XML file's name, and its content is the
                                // markup produced by XmlDocument, written as UTF-8 by
                                // StreamWriter, not the file's raw bytes.
                                var zFile = archive.CreateEntry(new FileInfo(sDirXML).Name);
                                using (StreamWriter writer = new StreamWriter(zFile.Open()))
                                {
                                    writer.Write(xml.InnerXml);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Falha ao compactar o XML. Erro: " + ex.Message);
                    }

                    // The zip is read back only after the archive and file stream are disposed,
                    // since the archive's central directory is written on dispose.
                    using (FileStream zFile = new FileStream(pathZipado, FileMode.Open))
                    {
                        byte[] pXmlCompactado = new byte[zFile.Length];
                        zFile.Read(pXmlCompactado, 0, (int)zFile.Length);
                        strXml = new StringBuilder(Convert.ToBase64String(pXmlCompactado));
                    }
                }
            }
            soapEnvelopeDocument.LoadXml(soapEnvelopeEnviar(strXml.ToString(), xmlNomeTag, ehZipado));

            return soapEnvelopeDocument;
        }

        private string soapEnvelopeEnviar(string xmlReducaoZ, string nomeTag = "pXml", bool ehZipado = false)
        {
            if (ehZipado)
            {
                // Zipped content goes in a tag named pXmlZipado instead of the given name.
                nomeTag = "pXmlZipado";
            }
            else
            {
                nomeTag.Replace("<", "&lt;");
                nomeTag.Replace(">", "&gt;");
            }

            // {0} is both the opening and the closing tag name, so the two always match.
            return string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                                  <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
	                                   <soap:Body>
		                                    <Enviar xmlns=""http://tempuri.org/"">
			                                    <{0}>{1}</{0}>
		                                    </Enviar>
	                                   </soap:Body>
                                  </soap:Envelope>"
                                 , nomeTag, xmlReducaoZ);
        }

        /// <summary>
        /// Monta o envelop da transmitir arquivo
        /// </summary>
        public XmlDocument CreateSoapEnvelopeTransmitirArquivo(string sDirXML)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            StringBuilder strXml = new StringBuilder();

            string pathZipado = Path.ChangeExtension(sDirXML, ".zip");

            // A path already containing ".zip" is sent as it is, without zipping again.
            if (!sDirXML.ToLower().Contains(".zip"))
            {
                try
                {
                    if (File.Exists(pathZipado))
                    {
                        File.Delete(pathZipado);
                    }

                    // Same zipping steps as CreateSoapEnvelopeEnviar: delete any old zip, create
                    // the file anew, and add one entry named after the XML file.
                    using (FileStream zipArq = new FileStream(pathZipado, FileMode.CreateNew))
                    {
                        using (ZipArchive archive = new ZipArchive(zipArq, ZipArchiveMode.Update))
                        {
                            XmlDocument xml = new XmlDocument();
                            xml.Load(sDirXML);

                            var zFile = archive.CreateEntry(new FileInfo(sDirXML).Name);
                            using (StreamWriter writer = new StreamWriter(zFile.Open()))
                            {
                                writer.Write(xml.InnerXml);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha ao compactar o XML. Erro: " + ex.Message);
                }

                // Read back after the archive is disposed; the base64 string becomes the
                // pXmlCompactado content.
                using (FileStream zFile = new FileStream(pathZipado, FileMode.Open))
                {
                    byte[] zipReducaoZ = new byte[zFile.Length];
                    zFile.Read(zipReducaoZ, 0, (int)zFile.Length);
                    strXml = new StringBuilder(Convert.ToBase64String(zipReducaoZ));
                }
            }
            else
                strXml = new StringBuilder(Convert.ToBase64String(File.ReadAllBytes(sDirXML)));
            // Both branches yield base64 text of a file's bytes, e.g. 3 bytes become 4 characters,
            // so the payload grows by about a third.
            soapEnvelopeDocument.LoadXml(soapEnvelopeTransmitirArquivo(strXml.ToString()));

            return soapEnvelopeDocument;
        }

        private string soapEnvelopeTransmitirArquivo(string zipReducaoZ)
        {
            // Base64 uses only letters, digits, +, / and =, so the payload needs no XML escaping;
            // the namespace is the wsDfeSiv one, unlike tempuri.org in Validar and Enviar.
            return string.Format(@"<?xml version=""1.0"" encoding=""utf - 8""?>
                                    <soap:Envelope xmlns:xsi= ""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" 
			                                       xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
	                                    <soap:Body>
		                                    <TransmitirArquivo xmlns=""http://webservices.sef.sc.gov.br/wsDfeSiv/"">
			                                    <pXmlCompactado>{0}</pXmlCompactado>
		                                    </TransmitirArquivo>
	                                    </soap:Body>
                                    </soap:Envelope>"
                                 , zipReducaoZ);
        }

        /// <summary>
        /// Monta o envelop da consulta
        /// </summary>
        private XmlDocument CreateSoapEnvelopeConsultar(string xmlManutencao)
        {
            // Each of these wrappers only passes its operation name; the envelope itself comes
            // from CreateSoapEnvelope_pXml.
            return CreateSoapEnvelope_pXml("ConsultarProcessamentoArquivo", xmlManutencao);
        }

        private XmlDocument CreateSoapEnvelopeConsultarPendencias(string xmlPendencia)
        {
            return CreateSoapEnvelope_pXml("ConsultarPendenciasContribuinte", xmlPendencia);
        }

        private XmlDocument CreateSoapEnvelopeConsultarHistoricoArquivo(string xmlRecibo)
        {
            return CreateSoapEnvelope_pXml("ConsultarHistoricoArquivo", xmlRecibo);
        }

        private XmlDocument CreateSoapEnvelopeReprocessarArquivo(string xmlRecibo)
        {
            return CreateSoapEnvelope_pXml("ReprocessarArquivo", xmlRecibo);
        }

        private XmlDocument CreateSoapEnvelopeCancelarArquivo(string xmlRecibo)
        {
            return CreateSoapEnvelope_pXml("CancelarArquivo", xmlRecibo);
        }

        /// <summary>
        /// Wraps an XML string as the text of pXml inside an element named after the operation, in
        /// the wsDfeSiv namespace.
        /// </summary>
        private XmlDocument CreateSoapEnvelope_pXml(string nomeServico, string xml)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            StringBuilder strXml = new StringBuilder();

            // & is replaced first so the & in the &lt; and &gt; added next is not escaped twice;
            // e.g. <a>x&amp;y</a> becomes &lt;a&gt;x&amp;amp;y&lt;/a&gt;.
            xml = xml.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");

            strXml.AppendFormat(
                            @"<?xml version=""1.0"" encoding=""utf-8""?>
                                  <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" 
                                                 xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" 
			                                     xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                     <soap:Body>
                                        <{0} xmlns=""http://webservices.sef.sc.gov.br/wsDfeSiv/"">
                                          <pXml>{1}</pXml>
                                        </{0}>
                                     </soap:Body>
                                  </soap:Envelope>", nomeServico, xml);

            // Parsing restores the original string as the text of pXml; braces inside it are not
            // read as format items, since it is passed as an argument and not as the format.
            soapEnvelopeDocument.LoadXml(strXml.ToString());

            return soapEnvelopeDocument;
        }

    }
}
