using System.Runtime.InteropServices;

namespace BriraVan.XML
{
    /// <summary>
    /// Resposta de um envio ou consulta; os textos começam vazios.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class FiscoResposta : iFiscoResposta
    {
        public int Codigo { get; set; }
        public string CodigoDescricao { get; set; }
        public string Mensagem { get; set; }
        public string Recibo { get; set; }
        public string CaminhoXML { get; set; }
        /// <summary>
        /// Caminho do zip gerado pelo Requisito XXVI.
        /// </summary>
        public string LocalArquivoZip { get; set; }

        public FiscoResposta()
        {
            CodigoDescricao = string.Empty;
            Mensagem = string.Empty;
            Recibo = string.Empty;
            CaminhoXML = string.Empty;
            LocalArquivoZip = string.Empty;
        }
    }
}
