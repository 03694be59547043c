/*
 * Dual COM interface for the sending component. It is configured with an XML folder, certificate
 * serial or path with PIN, timeout and proxy. Its operations send Z reduction or stock data, query
 * by receipt, or send XXVI requirement files, each for a state code and environment, returning a
 * FiscoResposta.
 */
using BriraVan.Basicos;
using BriraVan.XML;

namespace BriraVan
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iEnviar
    {
        string PastaDestinoXml { get; set; }
        string SerialCertificado { get; set; }
        string CertificadoPIN { get; set; }
        int Timeout { get; set; }
        Proxy Proxy { get; set; }
        string CaminhoCertificado { get;  set; }

        FiscoResposta EnviarConsultarReducaoZ(FiscoReducaoZ ReducaoZ, string nrRecibo, int cUF, enumTpAmb eTpAmb);
        FiscoResposta EnviarConsultarEstoque(FiscoEstoque Estoque, string nrRecibo, int cUF, enumTpAmb eTpAmb);
        FiscoResposta Consultar(string Recibo, int cUF, enumTpAmb eTpAmb);
        FiscoResposta EnviarRequisitoXXVI(string caminhoPastaRequisitos, int cUF, enumTpAmb eTpAmb, bool enviarArquivo);
    }
}
