/*
 * Dual COM interface for a history query result. It holds a version string and the
 * FiscoHistoricoMensagem the result carries.
 */
using BriraVan.Basicos;

namespace BriraVan.XML
{
    /// <summary>
    /// Classe para retorno de <ConsultarHistoricoMensagem>
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoConsultaHistorico
    {

        #region Properties

        string Versao { get; set; }

        FiscoHistoricoMensagem Mensagem { get; set; }

        #endregion Properties


    }
}
