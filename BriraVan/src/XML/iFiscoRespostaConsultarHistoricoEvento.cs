/*
 * Dual COM interface for one history event. It holds the date-time as text, a numeric code and a
 * description.
 */
using BriraVan.Basicos;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoRespostaConsultarHistoricoEvento
    {
        string DataHora { get; set; }

        int Codigo { get; set; }

        string Descricao { get; set; }

    }
}
