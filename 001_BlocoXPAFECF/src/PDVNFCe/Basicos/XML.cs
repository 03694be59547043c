using System;

namespace PDVNFCe.Basicos
{
    /// <summary>
    /// Each section property returns its own name as the section name, so renaming a property
    /// changes the section looked up in the configuration file.
    /// </summary>
    public static class PDVXML
    {
        public static string ServerDB { get { return ObtemNomeSecao(); } }
        public static string Impressora { get { return ObtemNomeSecao(); } }
        public static string ParametrosCaixa { get { return ObtemNomeSecao(); } }
        public static string DadosDTef { get { return ObtemNomeSecao(); } }
        public static string OutrosParametros { get { return ObtemNomeSecao(); } }
        /// <summary>
        /// Frame 1 is the calling property getter, so stripping "get_" from "get_ServerDB" yields
        /// "ServerDB".
        /// </summary>
        private static string ObtemNomeSecao() { return new System.Diagnostics.StackFrame(1).GetMethod().Name.Replace("get_", string.Empty); }

        public static SecaoServerDB SecaoServerDB = new SecaoServerDB();
        public static SecaoImpressora SecaoImpressora = new SecaoImpressora();
        public static SecaoParametrosCaixa SecaoCaixa = new SecaoParametrosCaixa();
        public static SecaoOutrosParametros SecaoOutrosParametros = new SecaoOutrosParametros();
        public static SecaoDadosDTef SecaoDTef = new SecaoDadosDTef();
    }

    /// <summary>
    /// Base for key-name holders. Each property getter returns its own name; for example,
    /// SecaoServerDB.Host returns "Host".
    /// </summary>
    public abstract class Secao
    {
        /// <summary>
        /// This uses the same frame lookup as the section names, so the tag is whatever the calling
        /// getter is called.
        /// </summary>
        protected string ObtemNomeTag() { return new System.Diagnostics.StackFrame(1).GetMethod().Name.Replace("get_", string.Empty); }
    }

    public class SecaoServerDB : Secao
    {
        public string Host { get { return ObtemNomeTag(); } }
        public string DataBase { get { return ObtemNomeTag(); } }
        public string UserName { get { return ObtemNomeTag(); } }
        public string Password { get { return ObtemNomeTag(); } }
        public string Port { get { return ObtemNomeTag(); } }
    }


    public class SecaoImpressora : Secao
    {
        public string Fabricante { get { return ObtemNomeTag(); } }
        public string PortaImpressora { get { return ObtemNomeTag(); } }
        public string VelocidadePorta { get { return ObtemNomeTag(); } }
        public string Termica { get { return ObtemNomeTag(); } }
        public string ECFNaoDisp { get { return ObtemNomeTag(); } }
    }

    public class SecaoParametrosCaixa : Secao
    {
        public string Empresa { get { return ObtemNomeTag(); } }
        public string Filial { get { return ObtemNomeTag(); } }
        public string Caixa { get { return ObtemNomeTag(); } }
        public string ContigenciaManual { get { return ObtemNomeTag(); } }
        public string PortaPinPadScope { get { return ObtemNomeTag(); } }
        public string MensagemPinPadScope { get { return ObtemNomeTag(); } }
    }


    public class SecaoDadosDTef : Secao
    {
        public string CaminhoConfig { get { return ObtemNomeTag(); } }
    }

    /// <summary>
    /// These keys are fixed strings, not property names, so renaming these properties leaves the
    /// stored keys unchanged.
    /// </summary>
    public class SecaoOutrosParametros : Secao
    {
        public string ProximaNumeracaoNota { get { return "Parametro1"; } }
        public string SerieNota { get { return "Parametro2"; } }
        public string BloqueadoDuplicidade { get { return "Parametro3"; } }
    }
}
