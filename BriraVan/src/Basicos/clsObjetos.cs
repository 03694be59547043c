/*
 * Process-wide static settings shared by every caller: timeout, XML folder, X509 certificate with
 * its PIN, and proxy.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace BriraVan.Basicos
{
    [ComVisible(false)]
    public static class clsObjetos
    {
        public static int Timeout { get; set; }
        public static string FolderXml = null;
        public static X509Certificate2 x509Cert = null;
        public static string CertificadoPIN = null;
        public static Proxy ConfigProxy = null;
    }
}
