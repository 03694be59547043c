/*
 * Holds process-wide state as public static fields that any code can read or overwrite. It covers
 * company and ECF numbers, the settings file name, machine and database identifiers, per-provider
 * balance and card strings, QR payment data, a DBConexao and folder paths.
 */
using Launcher;
using PDVNFCe.Basicos;
using System;
using System.Windows.Forms;

namespace PDVNFCe.Objetos
{
    public class ClsObjetos
    {
        public static int intCdEmp = 0;
        public static long lngNrEcf = 0;
        public static string strPDVConfig = "PDV.xml";
        public static string strVersaoPainelBlocoX = string.Empty;
        public static string strIpCaixa = string.Empty;
        public static string SenhaNetPoints = string.Empty;
        public static bool EmitirContigenciaSistema = false;
        /// <summary>
        /// These paths are built once, at type initialization, from the working directory at that
        /// moment, and a later directory change does not move them.
        /// </summary>
        public static string sCaminhoComprovantes = Environment.CurrentDirectory + @"\comprovantes";
        public static string sCaminhoFilipetas = Environment.CurrentDirectory + @"\filipetas";
        public static string sNomeComputador = string.Empty;
        public static string sIpBancoDeDados = string.Empty;
        public static string sBaseDeDados = string.Empty;
        public static string sCgcCpfMarka = string.Empty;
        public static string strsaldoMarka = string.Empty;
        public static string strsaldoresgateMarka = string.Empty;
        public static string strPontosTotalFidel = string.Empty;
        public static string sCartaoMarka = string.Empty;
        /// <summary>
        /// Despite its str prefix this is a bool and starts false.
        /// </summary>
        public static bool strRetorno = false;
        public static string strCartaoDotz = string.Empty;
        public static string strsaldoZoombox = string.Empty;
        /// <summary>
        /// Unlike the string.Empty fields, these and the fields below start null until something
        /// assigns them.
        /// </summary>
        public static string PosDescQrLinx;
        public static string PosIdQrLinx;
        public static string QrCodeQrLinx;
        public static DBConexao CN;
        public static string FolderXml;
        public static string FolderOutputMFe;
        public static string FolderInputMFe;
    }
}
