using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PDVNFCe.Basicos
{
    /// <summary> 
    /// Métodos de extensão usada geralmente para converter tipos, contém extensões públicas.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Função que valida se o objeto informado se é numero
        /// </summary>
        /// <param name="objeto">Objeto qualquer que será validado se é numerico</param>
        /// <returns>Verdadeiro / Falso</returns>
        public static bool IsNumeric(this object objeto)
        {
            if (objeto == null)
            {
                // Null is replaced with false, whose text "False" does not parse as a number. So
                // null gives false instead of throwing.
                objeto = false;
            }
            double result;
            // TryParse uses the current culture, so whether "1,5" or "1.5" counts as numeric
            // depends on the machine's regional settings.
            return double.TryParse(objeto.ToString(), out result);
        }

        /// <summary>
        /// Converte o string no tipo enun definido.
        /// </summary>
        /// <typeparam name="T">Enum a ser utilizado na conversão</typeparam>
        /// <param name="value">Valor a converter</param>
        /// <returns>retornar um tipo enun</returns>
        public static T ToEnum<T>(this string value)
        {
            // The enum name match ignores case, and numeric text such as "2" is also accepted.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Valida se a string informada se é uma data
        /// </summary>
        /// <param name="objeto">Objeto a ser validado</param>
        /// <returns>Verdadeiro / Falso</returns>
        public static bool IsDate(this object objeto)
        {
            DateTime result;
            // Unlike IsNumeric, there is no null check here, so a null object throws on ToString.
            return DateTime.TryParse(objeto.ToString(), out result);
        }

        /// <summary>
        /// Formatar uma informação, colocando o Len
        /// </summary>
        /// <param name="strTexto">String a ser formatada</param>
        /// <param name="intLen">Lente do caractere a retirar da direita</param>
        /// <returns>String</returns>
        public static string Right(this string strTexto, int intLen)
        {
            if (strTexto == null)
            {
                return "";
            }
            // A length longer than the text returns the whole text. For example, Right("abc", 5)
            // gives "abc".
            if (intLen > strTexto.Length)
            {
                return strTexto;
            }
            // Right("12345", 2) starts at index 3 and gives "45".
            return strTexto.Substring(strTexto.Length - intLen, intLen);
        }

        /// <summary>
        /// Formatar uma informação, colocando o Len
        /// </summary>
        /// <param name="strTexto">String a ser formatada</param>
        /// <param name="intLen">Lente do caractere a retirar da esquerda</param>
        /// <returns>String</returns>
        public static string Left(this string strTexto, int intLen)
        {
            if (strTexto == null)
            {
                return "";
            }
            if (intLen > strTexto.Length)
            {
                return strTexto;
            }
            return strTexto.Substring(0, intLen);
        }

        /// <summary>
        /// Formatar uma informação, colocando o Inicio e tamanho da string
        /// </summary>
        /// <param name="strTexto">String a ser formaatada</param>
        /// <param name="intStart">Inicio da string</param>
        /// <param name="intLen">Tamanho da string</param>
        /// <returns></returns>
        public static string Mid(this string strTexto, int intStart, int intLen)
        {
            if (strTexto == null)
            {
                return "";
            }
            // A length that runs past the end returns the available tail from intStart.
            if (intStart + intLen > strTexto.Length)
            {
                return strTexto.Substring(intStart);
            }
            return strTexto.Substring(intStart, intLen);
        }

        /// <summary>
        /// Formatar a informação para Int32
        /// </summary>
        /// <param name="objeto">Qualquer objeto a ser formatado</param>
        /// <returns>Int32</returns>
        public static int ToInt32(this object objeto)
        {
            int Valor;
            // Empty, non-numeric or out-of-range text all give 0, so a real zero cannot be told
            // apart from a failure. A null object throws before TryParse is reached.
            if (!int.TryParse(objeto.ToString(), out Valor))
            {
                return 0;
            }
            return Valor;
        }

        /// <summary>
        /// Formatar a informação para Long
        /// </summary>
        /// <param name="objeto">Qualquer objeto a ser formatado</param>
        /// <returns>Long</returns>
        public static long ToLong(this object objeto)
        {
            long retorno;
            if (!long.TryParse(objeto.ToString(), out retorno))
            {
                return 0;
            }
            return retorno;
        }

        /// <summary>
        /// Formatar a informação para Double
        /// </summary>
        /// <param name="objeto">Qualquer objeto a ser formatado</param>
        /// <returns>Double</returns>
        public static double ToDouble(this object objeto)
        {
            double valor;
            // Text is read in the current culture, and failures give 0.
            if (!double.TryParse(objeto.ToString(), out valor))
            {
                return 0;
            }
            return valor;
        }

        /// <summary>
        /// Formatar a informação para DateTime
        /// </summary>
        /// <param name="objeto">objeto qualquer</param>
        /// <returns>retorna um DateTime</returns>
        public static DateTime ToDate(this object objeto)
        {
            try
            {
                // Parsing follows the current culture's date order, so "03/04/2024" can mean 3
                // April or 4 March depending on the machine.
                DateTime dateValue = DateTime.Parse(objeto.ToString());
                return dateValue;
            }
            catch (Exception)
            {
                // Every parse failure, including a null object, is turned into Excecao with one
                // fixed message, and the original exception is dropped.
                throw new Excecao("Não e possível converter objeto para tipo Data");
            }

        }

        /// <summary>
        /// formartar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">objeto a ser formatado</param>
        /// <param name="sFormato">Formatação desejada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string Formatar(this double objeto, string sFormato)
        {
            // The pattern is placed inside the composite format item, so "N2" produces "{0:N2}". A
            // pattern containing braces would break the format string.
            return string.Format("{0:" + sFormato + "}", objeto);
        }

        /// <summary>
        /// formartar o valor do objeto trocando a vírgula por ponto
        /// </summary>
        /// <param name="objeto">double com qualquer valor</param>
        /// <returns>retorna um texto com ponto como separador decimal</returns>
        public static string ToStr(this double objeto)
        {
            // The current culture may write 1234.5 as "1234,5". Swapping the comma for a dot gives
            // "1234.5", but this swap assumes the culture inserts no group separators.
            return objeto.ToString().Replace(',', '.');
        }

        /// <summary>
        /// formatar de acordo com a quantidade solicitada e completando de caracteres
        /// </summary>
        /// <param name="objeto">objeto a ser formatado</param>
        /// <param name="iQtdeVezes">qtde de caracteres de formatação</param>
        /// <param name="sCaracterFormatacao">caractere à ser preenchido</param>
        /// <returns>retorna um texto formatado</returns>
        public static string FormatarTexto(this string objeto, int iQtdeVezes, char sCaracterFormatacao)
        {
            // PadLeft never shortens the text. "7" padded to 3 with '0' gives "007".
            return objeto.PadLeft(iQtdeVezes, sCaracterFormatacao);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string Formatar(this long objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string Formatar(this string objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string Formatar(this int objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto);
        }


        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string FormatarData(this DateTime objeto, string sFormato)
        {
            return string.Format("{0:" + sFormato + "}", objeto);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string FormatarData(this object objeto, string sFormato)
        {
            try
            {
                // Any conversion failure returns empty text instead of throwing, so callers cannot
                // tell bad input apart from a blank result.
                return string.Format("{0:" + sFormato + "}", Convert.ToDateTime(objeto));
            }
            catch (Exception)
            {

                return "";
            }
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <param name="sFormato">formatação a ser aplicada</param>
        /// <returns>retorna um texto formatado</returns>
        public static string FormatarData(this string objeto, string sFormato)
        {
            try
            {
                return string.Format("{0:" + sFormato + "}", Convert.ToDateTime(objeto));
            }
            catch (Exception)
            {

                return "";
            }
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <returns>retorna um texto data formatado pelo SQL</returns>
        public static string PreparaData(this object objeto)
        {
            // Wraps the date in single quotes (char 39) so it can be placed straight into SQL
            // text. The pattern comes from CN.sDateFormat, so the output changes with that
            // setting. A value that Convert.ToDateTime cannot read throws instead of returning
            // empty text.
            return Convert.ToChar(39) + string.Format("{0:" + Objetos.ClsObjetos.CN.sDateFormat + "}", Convert.ToDateTime(objeto)) + Convert.ToChar(39);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <returns>retorna um texto data formatado pelo SQL</returns>
        public static string PreparaDataConsulta(this object objeto)
        {
            // The format is fixed at yyyy-MM-dd, so this query form does not follow
            // CN.sDateFormat. For example, 5 March 2024 becomes '2024-03-05' with its quotes.
            return Convert.ToChar(39) + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(objeto)) + Convert.ToChar(39);
        }

        /// <summary>
        /// Formatar a informação de acordo com a validação
        /// </summary>
        /// <param name="objeto">qualquer objeto a ser formatado</param>
        /// <returns>retorna um texto data-hora formatado pelo SQL</returns>
        public static string PreparaDataHora(this object objeto)
        {
            // The time is added as " HH:mm:ss" after the configured date pattern. HH is the
            // 24-hour clock, so 14:05:09 stays 14:05:09 and not 02:05:09.
            return Convert.ToChar(39) + string.Format("{0:" + Objetos.ClsObjetos.CN.sDateFormat + " HH:mm:ss}", Convert.ToDateTime(objeto)) + Convert.ToChar(39);
        }

        /// <summary>
        /// Formatar a informação em uma string reversa.
        /// </summary>
        /// <param name="objeto">objeto a ser formatado</param>
        /// <returns>retorna um texto tipo string</returns>
        public static string strReverse(this string objeto)
        {
            // Characters are reversed as UTF-16 units, so surrogate pairs are split apart.
            var charArray = objeto.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Converte o objeto para Boolean
        /// </summary>
        /// <param name="objeto"> objeto a ser covertido</param>
        /// <returns>retornar boolean</returns>
        public static bool ToBool(this object objeto)
        {
            // Numeric text is read as an integer, where zero is false and any other value is true.
            // Other text must be "true" or "false", ignoring case. Anything else gives false.
            if (!Basicos.ExtensionMethods.IsNumeric(objeto))
            {
                bool auxiliar = false;
                bool.TryParse(objeto.ToString(), out auxiliar);
                return auxiliar;
            }
            // A value such as "1.5" counts as numeric but fails int.TryParse, so ToInt32 returns 0
            // and the result is false.
            return Convert.ToBoolean(objeto.ToInt32());
        }

        /// <summary>
        /// Totalizar a coluna de um DataGridView
        /// </summary>
        /// <param name="ObjGrid">objeto DataGridView</param>
        /// <param name="ObjGridColuna">objeto DataGridView Coluna</param>
        /// <returns>Double</returns>
        public static double TotalizaColuna(this DataGridView ObjGrid, DataGridViewColumn ObjGridColuna)
        {
            double dTemp = 0;
            // Each row is checked only at the column that is the same object as ObjGridColuna.
            // Cells that are not numeric are skipped and do not stop the total.
            foreach (DataGridViewRow Row in ObjGrid.Rows)
            {
                foreach (DataGridViewColumn ObjColuna in ObjGrid.Columns)
                {
                    if (ObjColuna == ObjGridColuna)
                    {
                        // A cell whose Value is null counts as not numeric, because IsNumeric
                        // treats null as false.
                        if (ObjGrid.Rows[Row.Index].Cells[ObjColuna.Index].Value.IsNumeric())
                        {
                            dTemp = dTemp + ObjGrid.Rows[Row.Index].Cells[ObjColuna.Index].Value.ToDouble();
                        }
                    }
                }
            }
            return dTemp;
        }

        /// <summary>
        /// Função do sistema utilizada para debugar o programar, comparar a saída do sistema e a saida do programador
        /// </summary>
        /// <param name="objeto"></param>
        public static void Stop(this object objeto)
        {
            // Breaks into an attached debugger. If none is attached, the .NET Framework may offer
            // to attach one.
            Debugger.Break();
        }
        /// <summary>
        /// Returns the text of the DescriptionAttribute on the enum member. It returns empty text
        /// when the value matches no named member or the member has no such attribute.
        /// </summary>
        public static string GetDescription(this System.Enum value)
        {
            var type = value.GetType();
            // A combined flag value or an undefined number has no name, so GetName returns null
            // here.
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute descritionAttribute = Attribute.GetCustomAttribute(field,
                        typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (descritionAttribute != null)
                    {
                        return descritionAttribute.Description;
                    }
                }
            }
            return "";
        }

    }
}
