/*
 * Turns fiscal message objects into UTF-8 XML files under clsObjetos.FolderXml and passes the
 * result to the caller through sXMLString (the text) and sDirArqXML (the file path). Each public
 * method sends its object through the private GerarXML. GerarXML clears sXMLString, serializes,
 * stores the text and returns it reloaded as an XmlDocument. The caller treats an empty sXMLString
 * as failure, builds a file name from a date, IE or receipt, deletes any existing file and writes
 * the document. GerarArquivoZip skips serialization and puts a Base64 zip into the same two
 * properties. Every failure is rethrown as an Exception whose message includes e.ToString().
 */
using BriraVan.Basicos;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    class clsGerarXML
    {
        /// <summary>
        /// Set by the most recent call. After a Gerar method it holds the final XML text; after
        /// GerarArquivoZip it holds Base64.
        /// </summary>
        public string sXMLString { get; set; }
        public string sDirArqXML { get; set; }

        public void GerarXMLReducaoZ(FiscoReducaoZ reducaoZ)
        {
            try
            {
                ReducaoZ r = new ReducaoZ();
                r.FiscoReducaoZ = reducaoZ;

                XmlDocument xmlReducaoZ = GerarXML(r);

                // GerarXML leaves the serialized text in sXMLString, so an empty value here is
                // treated as a failed serialization.
                if (sXMLString == "")
                    throw new Exception("Não foi possivel gerar o xml da redução Z.");
                
                // The formatted reference date names both the subfolder and the file, giving
                // FolderXml/<date>/ReducaoZ-<date>.xml; a second run for the same date replaces
                // the earlier file.
                string nomeArquivo = reducaoZ.FiscoEcf.FiscoDadosReducaoZ.DataReferencia.ToDate("yyyy-MM-dd");
                string folderCompleto = Path.Combine(clsObjetos.FolderXml, nomeArquivo);
                if( !Directory.Exists(folderCompleto))
                {
                    Directory.CreateDirectory(folderCompleto);
                }

                string caminhoCompleto = Path.Combine(folderCompleto, "ReducaoZ-" + nomeArquivo + ".xml");
                if (File.Exists(caminhoCompleto))
                    File.Delete(caminhoCompleto);

                // The OuterXml of the reloaded document replaces the indented serializer output,
                // so the saved file holds the compact form, because LoadXml drops insignificant
                // whitespace by default.
                sXMLString = xmlReducaoZ.OuterXml;
                sDirArqXML = caminhoCompleto;

                using (StreamWriter sw = File.CreateText(caminhoCompleto))
                {
                    sw.Write(sXMLString);
                    sw.Close();
                }
                
            }
            catch (Exception e)
            {
                // Concatenating e calls e.ToString(), so the message includes the inner exception
                // type and its stack trace.
                throw new Exception("Ocorreu um erro ao gerar o arquivo xml da redução Z. \nErro: " + e);
            }
        }

        public void GerarXMLPendenciasContribuinte(string IE)
        {
            try
            {
                ConsultarPendenciasContribuinte p = new ConsultarPendenciasContribuinte();
                p.Mensagem.IE = IE;

                XmlDocument xmlPendenciasContribuinte = GerarXML(p);

                if (sXMLString == "")
                    throw new Exception("Não foi possivel gerar o xml da redução Z.");

                // IE and the current day are joined with no separator, as
                // ConsultarPendenciasContribuinte-<IE><dd-MM-yyyy>.xml, so repeated queries on the
                // same day overwrite one file.
                string caminhoCompleto = Path.Combine(clsObjetos.FolderXml, "ConsultarPendenciasContribuinte-" + IE + DateTime.Now.ToDate("dd-MM-yyyy") + ".xml");
                if (File.Exists(caminhoCompleto))
                    File.Delete(caminhoCompleto);

                sXMLString = xmlPendenciasContribuinte.OuterXml;
                sDirArqXML = caminhoCompleto;

                using (StreamWriter sw = File.CreateText(caminhoCompleto))
                {
                    sw.Write(sXMLString);
                    sw.Close();
                }

            }
            catch (Exception e)
            {
                throw new Exception("Ocorreu um erro ao gerar o arquivo xml da redução Z. \nErro: " + e);
            }
        }

        public void GerarXMLConsultaHistorico(FiscoConsultaHistorico consulta)
        {
            try
            {
                XmlDocument xmlConsultaHistorico = GerarXML(consulta);

                if (sXMLString == "")
                    throw new Exception("Não foi possivel gerar o xml do consulta histórico.");

                // The file is keyed by the receipt number, so a repeated query for the same
                // receipt replaces the earlier file.
                string caminhoCompleto = Path.Combine(clsObjetos.FolderXml, "ConsultaHistorico-" + consulta.Mensagem.Recibo + ".xml");
                if (File.Exists(caminhoCompleto))
                    File.Delete(caminhoCompleto);

                xmlConsultaHistorico.Save(caminhoCompleto);

                sXMLString = xmlConsultaHistorico.OuterXml;
                sDirArqXML = caminhoCompleto;
            }
            catch (Exception e)
            {
                throw new Exception("Ocorreu um erro ao gerar o arquivo xml do consulta histórico. \nErro: " + e);
            }
        }

        public void GerarXmlManutencao(Manutencao consulta, string nomeXml)
        {
            try
            {
                XmlDocument xmlManutencao = GerarXML(consulta);

                if (sXMLString == "")
                    throw new Exception(string.Format("Não foi possivel gerar o xml {0}.", nomeXml));

                // Produces <nomeXml>-<Recibo>.xml, for example nomeXml "Manutencao" with receipt
                // 123 gives Manutencao-123.xml.
                string caminhoCompleto = Path.Combine(clsObjetos.FolderXml, string.Format("{0}-{1}.xml", nomeXml, consulta.Mensagem.Recibo));
                if (File.Exists(caminhoCompleto))
                    File.Delete(caminhoCompleto);

                xmlManutencao.Save(caminhoCompleto);

                sXMLString = xmlManutencao.OuterXml;
                sDirArqXML = caminhoCompleto;
            }
            catch (Exception e)
            {
                throw new Exception("GerarXMLConsultarProcessamentoArquivo - Ocorreu um erro ao gerar o arquivo xml. \nErro: " + e);
            }
        }

        public void GerarXMLEstoque(FiscoEstoque estoque)
        {
            try
            {
                // The returned document is not used; the code below works on the text GerarXML
                // left in sXMLString.
                GerarXML(estoque);

                if (sXMLString == "")
                    throw new Exception("Não foi possivel gerar o xml de estoque.");

                // This is plain substring replacement over the whole text, so it renames
                // ProdutoEstq elements to Produto and also changes any other text that contains
                // that substring.
                sXMLString = sXMLString.Replace("ProdutoEstq", "Produto");

                XmlDocument xmlGerado = new XmlDocument();
                xmlGerado.LoadXml(sXMLString);

                // The XPath is evaluated from the document node, so it matches only when the
                // serialized root element itself is named Mensagem.
                XmlNode noMensagem = xmlGerado.SelectSingleNode("Mensagem");

                XmlDocument xmlEstoque = new XmlDocument();

                XmlDeclaration xmldecl = xmlEstoque.CreateXmlDeclaration("1.0", "UTF-8", "");
                // DocumentElement is still null here, so InsertBefore places the declaration as
                // the document's first node.
                xmlEstoque.InsertBefore(xmldecl, xmlEstoque.DocumentElement);

                XmlNode noEstoque = xmlEstoque.CreateElement("Estoque");

                XmlAttribute atbVersao = xmlEstoque.CreateAttribute("Versao");
                atbVersao.Value = Versoes.VersaoXMLEstoque;

                noEstoque.Attributes.Append(atbVersao);

                xmlEstoque.AppendChild(noEstoque);

                // A deep ImportNode is required because nodes cannot be appended across documents;
                // the result is <Estoque Versao="..."><Mensagem>...</Mensagem></Estoque>.
                XmlNode noImportado = xmlEstoque.ImportNode(noMensagem, true);

                xmlEstoque.DocumentElement.AppendChild(noImportado);

                string nomeArquivo = estoque.FiscoDadosEstoque.DataReferencia.ToDate("yyyy-MM-dd");
                string pathFolder = clsObjetos.FolderXml + "/" + nomeArquivo;
                if (!Directory.Exists(pathFolder))
                {
                    Directory.CreateDirectory(pathFolder);
                }
                string caminhoCompleto = Path.Combine(pathFolder, "Estoque-" + nomeArquivo + ".xml");
                if (File.Exists(caminhoCompleto))
                    File.Delete(caminhoCompleto);

                xmlEstoque.Save(caminhoCompleto);

                sXMLString = xmlEstoque.OuterXml;
                sDirArqXML = caminhoCompleto;
            }
            catch (Exception e)
            {
                throw new Exception("Ocorreu um erro ao gerar o arquivo XML de estoque. \nErro: " + e);
            }
        }

        private XmlDocument GerarXML(Object objeto)
        {
            // Cleared first so that a serialization failure cannot leave the previous call's text
            // for callers to mistake as current.
            sXMLString = string.Empty;
           
            XmlSerializer serializer = new XmlSerializer(objeto.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix mapped to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            ns.Add("", "");

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;

            using (StringWriter textWriter = new StringWriterUTF8())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xmlWriter, objeto, ns);
                }
                // The text is stored before it is parsed, so callers can read sXMLString as well
                // as use the returned document.
                sXMLString = textWriter.ToString();
            }
            XmlDocument documento = new XmlDocument();
            documento.LoadXml(sXMLString);
            return documento;
        }

        /// <summary>
        /// sXMLString receives the archive as Base64, not XML, and sDirArqXML the zip path, which is
        /// what clsWebService.Enviar transmits.
        /// The whole file is read into memory and grows by 4/3, e.g. 3,000,000 bytes give 4,000,000
        /// characters.
        /// </summary>
        public void GerarArquivoZip(string caminhoZip)
        {
            try
            {
                // Cleared before reading, so a read failure leaves sXMLString empty; sDirArqXML is
                // updated only after the encoding succeeds.
                sXMLString = string.Empty;
                byte[] byteArray = File.ReadAllBytes(caminhoZip);
                sXMLString = Convert.ToBase64String(byteArray);
                sDirArqXML = caminhoZip;
            }
            catch (Exception e)
            {
                throw new Exception("Ocorreu um erro ao gerar o arquivo ZIP do Requisito XXVI. \nErro: " + e);
            }
        }
    }
}
