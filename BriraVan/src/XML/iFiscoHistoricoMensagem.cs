using BriraVan.Basicos;

namespace BriraVan.XML
{
    /// <summary>
    /// Classe para retorno de <ConsultarHistoricoMensagem>
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoHistoricoMensagem
    {
        /// <summary>
        /// Receipt returned for a submitted file.
        /// </summary>
        string Recibo { get; set; }
    }
}
