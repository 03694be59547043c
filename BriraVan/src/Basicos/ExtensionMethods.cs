using System;

namespace BriraVan.Basicos
{
	/// <summary>
	/// Small conversion and substring helpers used across the component, written as extension
	/// methods.
	/// </summary>
	public static class ExtensionMethods
    {
        /// <summary>
        /// Parses the object's text with DateTime.Parse under the current culture, so the same
        /// string can give different dates on differently configured machines.
        /// </summary>
        public static DateTime ToDate(this object objeto)
        {
            DateTime dtConvertida;
            try
            {
                // A null object throws here too and ends up as the generic message below.
                dtConvertida = DateTime.Parse(objeto.ToString());
            }
            catch (Exception)
            {
                // The original exception is dropped; callers only see this message.
                throw new Exception("Não foi possível converter o objeto para o tipo Data.");
            }
            return dtConvertida;
        }
        /// <summary>
        /// Returns the date as text in the given format; sFormato is inserted straight into the
        /// format string, so braces in it break the format.
        /// </summary>
        public static string ToDate(this object objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto.ToDate());
        }
        public static string Formatar(this double objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto);
        }
        /// <summary>
        /// Pads on the left up to iQtdeVezes total characters, for example "42" with 5 and '0'
        /// gives "00042"; longer text is left unchanged.
        /// </summary>
        public static string FormatarTexto(this string objeto, int iQtdeVezes, char sCaracterFormatacao)
        {
            return objeto.PadLeft(iQtdeVezes, sCaracterFormatacao);
        }
		/// <summary>
		/// Metodo que retorna o nr de caracteres da esquerda para o texto recebido
		/// </summary>
		/// <param name="strTexto"> string a ser utilizada para pegar os caracteres</param>
		/// <param name="intLen">numero de caracteres a ser retornado</param>
		/// <returns>string</returns>
		public static string Left(this string strTexto, int intLen)
		{
			string retorno = "";
			// Null input gives an empty string rather than an exception.
			if (strTexto == null) { return retorno; }
			else if (intLen > strTexto.Length)
			{
				return strTexto;
			}
			else
			{
				return strTexto.Substring(0, intLen);
			}
		}
	 
		/// <summary>
		/// Metodo que retorna o nr de caracteres da direita para o texto recebido
		/// </summary>
		/// <param name="strTexto">string a ser utilizada para pegar os caracteres</param>
		/// <param name="intLen">numero de caracteres a ser retornado</param>
		/// <returns>string</returns>
		public static string Right(this string strTexto, int intLen)
	    {
			string retorno = "";
			// A negative intLen still reaches Substring and throws.
			if (strTexto == null) { return retorno; }
			else if (intLen > strTexto.Length)
			{
				return strTexto;
			}
			else
			{
				return strTexto.Substring(strTexto.Length - intLen, intLen);
			}
		}
 
	    /// <summary>
	    /// Metodo que retorna o nr de caracteres pulando um certo número de caracteres no texto recebido
	    /// </summary>
	    /// <param name="strTexto">string a ser utilizada para pegar os caracteres</param>
	    /// <param name="intStart">numero de caracteres a ser pulado</param>
	    /// <param name="intLen">numero de caracteres a ser retornado, a partir do ponto pulado</param>
	    /// <returns>string</returns>
	    public static string Mid(this string strTexto, int intStart, int intLen)
	    {
			string retorno = "";
			if (strTexto == null) { return retorno; }
			else if (intStart + intLen > strTexto.Length)
			{
				return strTexto.Substring(intStart);
			}
			else
			{
				return strTexto.Substring(intStart, intLen);
			}
		}

		/// <summary>
		/// Unparseable text gives 0 instead of failing, and parsing follows the current culture's
		/// decimal separator.
		/// </summary>
		public static double ToDouble(this object objeto)
		{
			double numero;

			return double.TryParse(objeto.ToString(), out numero) ? numero : 0;
		}
	}
}
