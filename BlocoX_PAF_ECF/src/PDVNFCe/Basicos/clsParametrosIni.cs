using System;
using System.IO;

namespace PDVNFCe.Basicos
{
    /// <summary>
    /// Leitura de parâmetros de arquivos INI ([Seção] e Chave=Valor).
    /// </summary>
    public static class clsParametrosIni
    {
        /// <summary>
        /// Retorna o valor da chave na seção, ou strPadrao quando o arquivo, a seção ou a chave não
        /// existem.
        /// </summary>
        public static string IniReadString(string strSecao, string strChave, string strPadrao, string strArquivo)
        {
            if (!File.Exists(strArquivo))
                return strPadrao;

            bool naSecao = false;
            foreach (string linha in File.ReadAllLines(strArquivo))
            {
                string texto = linha.Trim();
                if (texto.StartsWith("[") && texto.EndsWith("]"))
                {
                    naSecao = string.Equals(texto.Substring(1, texto.Length - 2).Trim(), strSecao, StringComparison.OrdinalIgnoreCase);
                }
                else if (naSecao && texto.Contains("="))
                {
                    int posicao = texto.IndexOf('=');
                    if (string.Equals(texto.Substring(0, posicao).Trim(), strChave, StringComparison.OrdinalIgnoreCase))
                        return texto.Substring(posicao + 1).Trim();
                }
            }
            return strPadrao;
        }
    }
}
