/*
 * Dual COM interface describing a response. It holds a numeric code with its description, message
 * text, receipt number and XML file path.
 */
using System.Xml.Serialization;

namespace BriraVan.XML
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoResposta
    {
        int Codigo { get; set; }

        string CodigoDescricao { get; set; }

        string Mensagem { get; set; }

        string Recibo { get; set; }

        string CaminhoXML { get; set; }
    }
}
