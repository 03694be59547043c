/*
 * Dual COM interface for a file history query result. It holds an operation status code and
 * description plus the list of FiscoRespostaConsultarHistoricoEvento entries.
 */
using BriraVan.Basicos;
using System.Collections.Generic;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoRespostaConsultarHistoricoArquivo
    {
        int SituacaoOperacaoCodigo { get; set; }

        string SituacaoOperacaoDescricao { get; set; }

        List<FiscoRespostaConsultarHistoricoEvento> Eventos { get; set; }
    }
}
