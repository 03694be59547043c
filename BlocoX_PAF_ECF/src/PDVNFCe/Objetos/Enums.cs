/*
 * Enumerations used across the PDV and Bloco X code, some with Description labels for display and
 * some with fixed numeric codes.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    #region Enumeradores

    public enum enumTpAmb
    {
        Homologacao,
        Producao
    }

    public enum enumTpProd
    {
        TpProdServico = 10,
        TpProdManipulado = 11
    }

    /// <summary>
    /// The Description texts give the readable label for each status. PendenteTransmissão is -1, so
    /// the default value 0 is AguardandoReProcessamento, not pending.
    /// </summary>
    public enum StatusBlocoX
    {
        [Description("Pendente Transmissão")]
        PendenteTransmissão = -1,
        [Description("Aguardando Reprocessamento")]
        AguardandoReProcessamento = 0,
        [Description("Processado com sucesso")]
        ProcessadoComSucesso = 1,
        [Description("Erro de Processamento")]
        ErroProcessamento = 2,
        [Description("Cancelado")]
        Cancelado = 3
    }

    public enum TipoArquivo
    {
        [Description("Arquivo Redução Z")]
        ArqReducaoZ = 0,
        [Description("Estoque Mensal")]
        ArqEstoque = 1
    }

    public enum enumPlataformaSO
    {
        Linux,
        Windows,
        MacOS
    }

    /// <summary>
    /// Members carry explicit numeric codes that are not in ascending order, so compare them by
    /// value rather than by position.
    /// </summary>
    public enum ErrosFisco
    {
        ArquivoIdenticoRecebido = 1009,
        ArquivoProcessadoAnteriormenteComSucesso = 3001,
        ArquivoEstoqueProcessadoAnteriormenteComSucesso = 4005,
        ErroCRZMenorQueEsperado = 3007,
        ErroCRZMaiorQueEsperado = 3008,
        ErroGTErrado = 3009,
        ErroGTInconsistente = 3010,
        ErroValorVendaBrutaDiaria = 3012,
        ErroGTInconsistenteRecibosAnteriores = 3014
    }

    public enum enumVirgulaPonto
    {
        Nenhum,
        Ambos,
        Virgula,
        Ponto,
        ConvertePontoVirgula
    }

    public enum enumTipoLetra
    {
        Ambos,
        Minuscula,
        Maiuscula
    }

    public enum TipoBD
    {
        /// <summary>
        /// Nenhum is 0 and therefore the default. AbreConexao sends pgSQL to the config file path
        /// and every other value, Nenhum included, to the INI path.
        /// </summary>
        Nenhum = 0, pgSQL = 1, SQLServer = 2
    }

    /// <summary>
    /// Tipo de execução do SQL em DBConexao.getReg: texto SQL, com log.
    /// </summary>
    public enum eTpExecuteSql
    {
        SQLText = 1
    }
    #endregion Enumeradores
}
