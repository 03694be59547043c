/*
 * Holds network proxy settings behind a COM-visible AutoDual interface. The constructor starts the
 * three text fields as empty strings rather than null; the port stays 0 and auto-detection stays
 * false until set.
 */
using System.Runtime.InteropServices;

namespace BriraVan.Basicos
{
    /// <summary>
    /// Configuração do proxy da rede, entregue pelo chamador em Enviar.Proxy.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class Proxy : iProxy
    {
        public string ProxyServidor { get; set; }
        public string ProxyUsuario { get; set; }
        public string ProxySenha { get; set; }
        public int ProxyPorta { get; set; }
        public bool DetectarConfiguracaoProxyAuto { get; set; }

        public Proxy()
        {
            ProxyServidor = string.Empty;
            ProxyUsuario = string.Empty;
            ProxySenha = string.Empty;
        }
    }
}
