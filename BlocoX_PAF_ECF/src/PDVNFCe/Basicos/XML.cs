/*
 * Supplies the section and tag names for a settings store as strings. Most properties return their
 * own name through CallerMemberName, so the string always equals the property name and renaming a
 * property changes the name it yields. SecaoOutrosParametros is the exception, since its tags are
 * fixed literals. PDVXML gives the section names and holds one shared static instance of each
 * section class, whose properties give that section's tag names.
 */
using System;

namespace PDVNFCe.Basicos
{
    public static class PDVXML
    {
        /// <summary>
        /// Renaming one of these properties changes the section name read or written, so a rename
        /// must match the stored data.
        /// </summary>
        public static string ServerDB { get { return ObtemNomeSecao(); } }
        public static string Impressora { get { return ObtemNomeSecao(); } }
        public static string ParametrosCaixa { get { return ObtemNomeSecao(); } }
        public static string DadosDTef { get { return ObtemNomeSecao(); } }
        public static string OutrosParametros { get { return ObtemNomeSecao(); } }
        /// <summary>
        /// The compiler passes the calling property's name, so ServerDB yields "ServerDB" even when
        /// the getter is inlined.
        /// </summary>
        private static string ObtemNomeSecao([System.Runtime.CompilerServices.CallerMemberName] string nome = "") { return nome; }

        /// <summary>
        /// Field names here do not match the section names, as SecaoCaixa pairs with
        /// ParametrosCaixa and SecaoDTef with DadosDTef, so take the section string from the
        /// property, not from the field.
        /// </summary>
        public static SecaoServerDB SecaoServerDB = new SecaoServerDB();
        public static SecaoImpressora SecaoImpressora = new SecaoImpressora();
        public static SecaoParametrosCaixa SecaoCaixa = new SecaoParametrosCaixa();
        public static SecaoOutrosParametros SecaoOutrosParametros = new SecaoOutrosParametros();
        public static SecaoDadosDTef SecaoDTef = new SecaoDadosDTef();
    }

    public abstract class Secao
    {
        /// <summary>
        /// This takes the caller's name the same way as the section names, so the tag is whatever
        /// the calling property is called.
        /// </summary>
        protected string ObtemNomeTag([System.Runtime.CompilerServices.CallerMemberName] string nome = "") { return nome; }
    }

    public class SecaoServerDB : Secao
    {
        /// <summary>
        /// SecaoServerDB.Host yields "Host", and each other tag here is likewise its own property
        /// name.
        /// </summary>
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
        /// <summary>
        /// The spelling ContigenciaManual is itself the tag string, so correcting it changes the
        /// tag.
        /// </summary>
        public string ContigenciaManual { get { return ObtemNomeTag(); } }
        public string PortaPinPadScope { get { return ObtemNomeTag(); } }
        public string MensagemPinPadScope { get { return ObtemNomeTag(); } }
    }


    public class SecaoDadosDTef : Secao
    {
        public string CaminhoConfig { get { return ObtemNomeTag(); } }
    }

    public class SecaoOutrosParametros : Secao
    {
        /// <summary>
        /// These tags do not follow the property names, so renaming the properties keeps the tags
        /// Parametro1 to Parametro3.
        /// </summary>
        public string ProximaNumeracaoNota { get { return "Parametro1"; } }
        public string SerieNota { get { return "Parametro2"; } }
        public string BloqueadoDuplicidade { get { return "Parametro3"; } }
    }
}
