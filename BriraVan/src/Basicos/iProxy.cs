/*
 * Proxy settings for COM clients: server, user, password, port, and a flag for automatic proxy
 * detection.
 */
namespace BriraVan.Basicos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iProxy
    {
        string ProxyServidor { get; set; }
        string ProxyUsuario { get; set; }
        string ProxySenha { get; set; }
        int ProxyPorta { get; set; }
        bool DetectarConfiguracaoProxyAuto { get; set; }
    }
}
