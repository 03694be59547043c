using BriraVan.Basicos;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace BriraVan.WebService
{
    /// <summary>
    /// Obtém o certificado digital (repositório do usuário ou arquivo .pfx/.p12) e assina os XMLs
    /// com ele.
    /// </summary>
    public class clsCertificado
    {
        public X509Certificate2 x509Cert { get; set; }

        /// <summary>
        /// Procura pelo número de série no repositório do usuário; sem serial, abre o arquivo do
        /// caminho com o PIN de clsObjetos.
        /// </summary>
        public X509Certificate2 GetCertificado(string serial, string caminho)
        {
            if (!string.IsNullOrEmpty(serial))
            {
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection encontrados = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, false);
                store.Close();

                if (encontrados.Count > 0)
                    x509Cert = encontrados[0];
            }
            else if (!string.IsNullOrEmpty(caminho) && File.Exists(caminho))
            {
                x509Cert = ObtemCertificadoLocal(caminho, clsObjetos.CertificadoPIN);
            }

            if (x509Cert == null)
                throw new CertificadoNotFoundException("Certificado digital não encontrado. Serial: " + serial + " Caminho: " + caminho);

            return x509Cert;
        }

        public X509Certificate2 ObtemCertificadoLocal(string caminho, string pin)
        {
            return new X509Certificate2(caminho, pin, X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Assinatura envelopada do elemento tag (a raiz da mensagem), gravada no próprio arquivo.
        /// </summary>
        public void AssinarXML(string arquivo, string tag)
        {
            if (x509Cert == null)
                throw new CertificadoNotFoundException("Certificado digital não informado.");

            // Assina a forma compacta, que é a que os envios leem (PreserveWhitespace = false), e a
            // grava compacta, para que quem a ler de qualquer forma confira a mesma assinatura.
            XmlDocument documento = new XmlDocument();
            documento.Load(arquivo);

            XmlElement elemento = (XmlElement)documento.GetElementsByTagName(tag).Item(0);
            if (elemento == null)
                throw new XmlException("Tag " + tag + " não encontrada no XML.");

            SignedXml assinado = new SignedXml(documento);
            assinado.SigningKey = x509Cert.GetRSAPrivateKey();

            Reference referencia = new Reference(string.Empty);
            referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            referencia.AddTransform(new XmlDsigC14NTransform());
            assinado.AddReference(referencia);

            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(x509Cert));
            assinado.KeyInfo = keyInfo;

            assinado.ComputeSignature();
            elemento.AppendChild(documento.ImportNode(assinado.GetXml(), true));

            documento.PreserveWhitespace = true;
            documento.Save(arquivo);
        }
    }
}
