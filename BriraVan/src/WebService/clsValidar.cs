/*
 * Signs an XML file with the certificate held in clsObjetos and then checks it against an XSD,
 * turning any problem into an exception whose message carries the collected details.
 * ValidarAssinarXML runs the two steps in order. The private Validar reads the whole file through
 * a schema-validating XmlReader. Validation errors reach reader_ValidationEventHandler, which
 * appends them to the shared strErro field; Validar then turns that text into CodigoRetorno and
 * RetornoString. Because strErro is an instance field filled during reading, one instance should
 * run one validation at a time.
 */
using BriraVan.Basicos;
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Schema;

namespace BriraVan.WebService
{
    internal class clsValidar
    {
        /// <summary>
        /// Result of the last Validar call: 0 means no errors, 1 means schema or read errors, 2
        /// means the XML file is missing and 3 means the XSD is missing.
        /// </summary>
        public int CodigoRetorno { get; private set; }
        public string RetornoString { get; private set; }
        /// <summary>
        /// Passed to clsCertificado.AssinarXML to choose what gets signed.
        /// </summary>
        public string TagAssinatura { get; set; }
        public string ArquivoSchema { get; set; }

        /// <summary>
        /// Holds the error text for the validation in progress; Validar resets it, and the event
        /// handler appends to it while the reader runs.
        /// </summary>
        private string strErro;

        /// <summary>
        /// Signs the file in place under TagAssinatura with the shared certificate, validates the
        /// signed file against ArquivoSchema when that schema is installed, and throws if
        /// CodigoRetorno is not 0.
        /// </summary>
        public void ValidarAssinarXML(string sDirXML)
        {
            bool assinado = false;

            clsCertificado c = new clsCertificado();
            try
            {              
                // The certificate is assigned before AssinarXML runs so that the signing uses the
                // certificate in clsObjetos.x509Cert.
                c.x509Cert = clsObjetos.x509Cert;
                c.AssinarXML(sDirXML, TagAssinatura);
                
                assinado = true;
            }
            catch (Exception e)
            {
                // Only e.Message is kept, so the inner exception type and stack trace are lost to
                // callers.
                throw new Exception("Ocorreu um erro ao assinar o XML. \nErro: " + e.Message);
            }

            if (assinado)
            {
                try
                {
                    // When the schema file is absent, Validar is skipped and CodigoRetorno keeps
                    // whatever the previous call left, which is 0 on a new instance.
                    if (File.Exists(ArquivoSchema))
                        Validar(sDirXML, ArquivoSchema);
                    if (CodigoRetorno != 0)
                    {
                        // This throw is caught by the catch just below, so the caller sees
                        // "Ocorreu um erro ao validar o XML." followed by the full RetornoString
                        // report.
                        throw new Exception(RetornoString);
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Ocorreu um erro ao validar o XML. \nErro: " + e.Message);
                }
            }
            else
            {
                throw new Exception("Não foi possivel assinar o XML.");
            }
        }

        private void Validar(string sArqXML, string sArqXSD)
        {
            bool bArquivoEncontrado = System.IO.File.Exists(sArqXML);
            bool bArquivoSchemaEncontrado = System.IO.File.Exists(sArqXSD);
            CodigoRetorno = 0;
            RetornoString = "";
            // Both existence checks always run because the non-short-circuit & is used; if both
            // files are missing, the else branch reports code 2, since the XML file is checked
            // first.
            if (bArquivoEncontrado & bArquivoSchemaEncontrado)
            {
                XmlReader r = null;
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ValidationType = ValidationType.Schema;
                    XmlSchemaSet sc = new XmlSchemaSet();
                    settings.Schemas = sc;

                    XmlUrlResolver myResolver = new XmlUrlResolver();
                    // Any external resources the schema pulls in are resolved with the process's
                    // default network credentials.
                    myResolver.Credentials = CredentialCache.DefaultCredentials;
                    settings.XmlResolver = myResolver;

                    sc.Add("", sArqXSD);
                    //setup validation event handling
                    settings.ValidationEventHandler += new ValidationEventHandler(this.reader_ValidationEventHandler);

                    //create the xml reader object 
                    r = XmlReader.Create(sArqXML, settings);

                    strErro = "";

                    try
                    {
                        // read the Xml 
                        while (r.Read())
                        {
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors that stop the reader, such as malformed XML, are assigned here
                        // rather than appended, so they replace any messages the handler had
                        // already added.
                        strErro = e.Message;
                    }
                    r.Close();
                }
                catch (Exception e)
                {
                    // r is null when setup fails before XmlReader.Create, for example when the
                    // schema cannot be loaded, so only an opened reader is closed.
                    if (r != null)
                        r.Close();
                    strErro = e.Message + "\r\n";
                }

                CodigoRetorno = 0;
                RetornoString = "";
                // Any non-empty error text gives code 1, with a report made of a header, both
                // paths, the errors and a footer.
                if (strErro != "")
                {
                    CodigoRetorno = 1;
                    RetornoString = "Início da validação...\r\n\r\n";
                    RetornoString = RetornoString + "Arquivo XML: " + sArqXML + "\r\n";
                    RetornoString = RetornoString + "Arquivo SCHEMA: " + sArqXSD + "\r\n\r\n";
                    RetornoString = RetornoString + strErro;
                    RetornoString = RetornoString + "\r\n...Final da validação";
                }

            }
            else
            {
                if (!bArquivoEncontrado)
                {
                    CodigoRetorno = 2;
                    RetornoString = "Arquivo XML não foi encontrato.";
                }
                else if (!bArquivoSchemaEncontrado)
                {
                    CodigoRetorno = 3;
                    RetornoString = "Arquivo XSD (schema) não foi encontrado em " + sArqXSD;
                }
            }
        }

        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Adds one line per error, for example "Linha: 4 Coluna: 12 Erro: <message>".
            strErro += "Linha: " + e.Exception.LineNumber + " Coluna: " + e.Exception.LinePosition + " Erro: " + e.Exception.Message + "\r\n";
        }
    }

    public class CertificadoNotFoundException : Exception
    {
        public CertificadoNotFoundException( string message ) : base(message)
        {
        }
    }
}
