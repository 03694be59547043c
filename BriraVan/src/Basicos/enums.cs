/*
 * Enumerations for code kinds, ownership, operation types, tax situation, stock situation and
 * environment. None sets explicit values, so each member's number is its position counting from
 * zero.
 */
using System.Xml.Serialization;


namespace BriraVan.Basicos
{
    public enum enumCodigoTipo
    {
        GTIN,
        EAN,
        Proprio
    }

    public enum enumIppt
    {
        Proprio,
        Terceiros,
        Indefinido
    }

    public enum enumTpOperacao
    {
        EnvioReducaoZ,
        EnvioEstoque,
        Validar,
        ConsultaArquivo,
        ConsultarPendenciasContribuinte
    }

    /// <summary>
    /// When XmlSerializer handles this enum, each value is written and read by its XmlEnum Name,
    /// for example TributadoPeloICMS as "Tributado pelo ICMS". Changing a Name changes the XML
    /// text; renaming a member does not.
    /// </summary>
    public enum enumSituacaoTributaria
    {
        [XmlEnum(Name = "Isento")]
        Isento,
        [XmlEnum(Name = "Nao tributado")]
        NaoTributado,
        [XmlEnum(Name = "Substituicao tributaria")]
        SubstituicaoTributaria,
        [XmlEnum(Name = "Tributado pelo ICMS")]
        TributadoPeloICMS,
        [XmlEnum(Name = "Tributado pelo ISSQN")]
        TributadoPeloISSQN,
        [XmlEnum(Name = "Incidencia propria")]
        IncidenciaPropria,
        [XmlEnum(Name = "Presumido")]
        Presumido,
        [XmlEnum(Name = "Nao incidencia")]
        NaoIncidencia
    }

    public enum enumSituacaoEstoque
    {
        Positivo,
        Negativo,
        Normal,
        Negativa
    }

    /// <summary>
    /// Homologacao is 0 and Producao is 1, so reordering would change any integer already passed
    /// across COM.
    /// </summary>
    public enum enumTpAmb
    {
        Homologacao,
        Producao
    }
}
