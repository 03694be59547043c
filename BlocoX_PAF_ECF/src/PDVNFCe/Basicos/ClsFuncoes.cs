/*
 * Static helpers for a Windows Forms application: modal message boxes that log before they show, a
 * daily log file, an XML settings file, CPF, CNPJ, check-line and bar-code check digits, text
 * masks, and small file, network and enum lookups. Almost every dialog helper writes through
 * LogSistema, which passes each written line through Crypt2. GetConfig and SetConfig call DeCrypt2
 * and Crypt2 when asked, so these two character shifts shape both the log and any settings stored
 * in scrambled form. The settings file name strPDVConfig and the version text in dialog titles
 * come from ClsObjetos through the static import, and the database-backed helpers call into CN.
 */
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using static PDVNFCe.Objetos.ClsObjetos;

namespace PDVNFCe.Basicos
{
    public static class ClsFuncoes
    {
        /// <summary>
        /// Public mutable statics shared by every caller in the process. This class only declares
        /// them, and both hold -1 until other code assigns them.
        /// </summary>
        public static long cdFilialAnt = -1;
        public static long cdCxAnt = -1;
        
        /// <summary>
        /// Win32 call from wininet. Only IsConnectedToInternet uses it, and only after getSO
        /// reports Windows.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        //======================================================
        public static void Critica(string strMensagem)
        {
            // Each message helper keeps the same order. It pumps pending window messages, writes
            // the text to the log, and shows a modal box titled with its kind and
            // strVersaoPainelBlocoX. It then pumps again so the windows behind repaint after the
            // box closes. Logging comes first, so the text is already recorded while the box waits
            // for the user.
            Application.DoEvents();
            LogSistema("Critica: " + strMensagem);
            MessageBox.Show(strMensagem, "Crítica - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.DoEvents();
        }
        //======================================================
        public static void Critica(string strOrigem, string strMensagem)
        {
            // The origin goes into both the log prefix and the title. An origin of Vendas gives
            // the title 'Vendas - Critica - ' followed by the version text.
            string strTitulo = strOrigem + " - Critica";
            Application.DoEvents();
            LogSistema(strTitulo + ": " + strMensagem);
            MessageBox.Show(strMensagem, strTitulo + " - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.DoEvents();
        }
        //======================================================
        public static void Critica(IWin32Window formowner, string strMensagem)
        {
            // The owner argument makes the box modal to that window instead of to whichever window
            // is active.
            Application.DoEvents();
            LogSistema("Critica: " + strMensagem);
            MessageBox.Show(formowner, strMensagem, "Crítica - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.DoEvents();
        }
        //======================================================
        public static void Critica(string strMensagem, Exception ex)
        {
            // The log gets the stack trace but not ex.Message, and the user sees only strMensagem.
            // A null ex throws here after the first log line has been written.
            Application.DoEvents();
            LogSistema("Critica: " + strMensagem);
            LogSistema("Exception: " + ex.StackTrace);
            MessageBox.Show(strMensagem, "Crítica - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.DoEvents();
        }
        //======================================================
        public static void Informacao(string strMensagem)
        {
            Application.DoEvents();
            // Same sequence as Critica with the information icon. It returns only after the user
            // clicks OK.
            LogSistema("Informacao: " + strMensagem);
            MessageBox.Show(strMensagem, "Informação - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            Application.DoEvents();
        }
        //======================================================
        public static void Informacao(Form frmOwner, string strMensagem)
        {
            Application.DoEvents();
            LogSistema("Informacao: " + strMensagem);
            MessageBox.Show(frmOwner, strMensagem, "Informação - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            Application.DoEvents();
        }
        //======================================================
        public static void Advertencia(string strMensagem)
        {
            Application.DoEvents();
            // The log prefix and the title both use the accented word, so searches in the log must
            // match it exactly.
            LogSistema("Advertência: " + strMensagem);
            MessageBox.Show(strMensagem, "Advertência - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Application.DoEvents();
        }
        //======================================================
        public static void Advertencia(string strMensagem, Exception ex)
        {
            Application.DoEvents();
            LogSistema("Advertência: " + strMensagem);
            // As in the Critica overload that takes an exception, the log gets the stack trace and
            // never the exception message.
            LogSistema("Exception: " + ex.StackTrace);
            MessageBox.Show(strMensagem, "Advertência - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Application.DoEvents();
        }
        //======================================================
        public static void Advertencia(Form frmOwner, string strMensagem)
        {
            Application.DoEvents();
            LogSistema("Advertência: " + strMensagem);
            MessageBox.Show(frmOwner, strMensagem, "Advertência - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Application.DoEvents();
        }

        //======================================================
        public static DateTime ObtemUltimoDiaDoMes(DateTime data)
        {
            // Steps to the first of the month, forward one month, then back one day, so month
            // lengths and leap years come from DateTime. Any day of a leap-year February gives the
            // 29th, and the time of day is dropped.
            DateTime Fim = new DateTime(data.Year, data.Month, 1);
            return Fim.AddMonths(1).AddDays(-1);
        }

        //======================================================
        public static void copiaDataGridView(DataGridView grid)
        {
            // Builds tab-separated text: the header row first, a tab after every cell including
            // the last, and a newline after each row. The result pastes as a grid into spreadsheet
            // programs.
            string dadosGrid = "";
            // Copiando os Cabeçalhos
            foreach (DataGridViewColumn col in grid.Columns)
            {
                dadosGrid += col.HeaderText;
                dadosGrid += "\t";
            }
            dadosGrid += "\n";

            // Copiando os dados
            foreach (DataGridViewRow row in grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Tabs and line breaks inside a value are removed, not escaped, because they
                    // would otherwise split the cell into extra columns or rows. A null cell
                    // becomes empty.
                    dadosGrid += (cell.Value == null) ? "" : cell.Value.ToString().Replace("\n", "").Replace("\t", "").Replace("\r", "");
                    dadosGrid += "\t";

                }

                dadosGrid += "\n";
            }

            // Replaces whatever the clipboard held, then tells the user through Informacao, which
            // also logs.
            Clipboard.SetText(dadosGrid);
            ClsFuncoes.Informacao("Dados copiados para memória.");
        }

        //=========================================================================
        public static int ObtemMesesDeDiferenca(DateTime dataIni, DateTime dataFim)
        {
            // Both end months count. November to February of the next year gives 13 - 11 + 2 = 4;
            // each full year in between adds 12.
            int meses = 0;
            // Within the same year the count is end month minus start month plus one, so equal
            // months give 1. An end month earlier than the start month in that year gives zero or
            // a negative count, as March to January gives -1.
            if (dataFim.Year > dataIni.Year)
            {
                meses = 13 - dataIni.Month;
                meses += dataFim.Month;
                meses += (dataFim.Year - dataIni.Year - 1) * 12;
            }
            else
                meses = dataFim.Month - dataIni.Month + 1;

            return meses;
        }


        //======================================================
        public static DialogResult Pergunta(string strMensagem, bool booMarcaBtNao = false)
        {
            Application.DoEvents();
            LogSistema("Pergunta: " + strMensagem);

            DialogResult dr;
            // booMarcaBtNao makes No the default button, so a stray Enter answers No.
            if (booMarcaBtNao)
            {
                dr = MessageBox.Show(strMensagem, "Pergunta - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
            }
            else
            {
                dr = MessageBox.Show(strMensagem, "Pergunta - " + ClsObjetos.strVersaoPainelBlocoX,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
            }
            // Any result other than Yes is logged as Nao. The DialogResult itself is returned for
            // the caller to compare.
            LogSistema("Resposta: " + (dr == DialogResult.Yes ? "Sim" : "Nao"));
            Application.DoEvents();
            return dr;
        }
        //======================================================
        public static DialogResult Pergunta(Form frmOwner, string strMensagem, bool booMarcaBtNao = false)
        {
            // Same flow as the overload above, with the box owned by frmOwner.
            Application.DoEvents();
            LogSistema("Pergunta: " + strMensagem);

            DialogResult dr;
            if (booMarcaBtNao)
            {
                dr = MessageBox.Show(frmOwner, strMensagem, "Pergunta - " + ClsObjetos.strVersaoPainelBlocoX,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
            }
            else
            {
                dr = MessageBox.Show(frmOwner, strMensagem, "Pergunta - " + ClsObjetos.strVersaoPainelBlocoX,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
            }
            LogSistema("Resposta: " + (dr == DialogResult.Yes ? "Sim" : "Nao"));
            Application.DoEvents();
            return dr;
        }
        //======================================================
        //=======
        //Lista de Seleção
        public static string ItensSelecionadosLista(ListBox lst)
        {
            // Returns the Key of every selected item, joined by commas in SelectedIndices order:
            // selections with keys 3 and 7 give "3,7". With nothing selected it returns an empty
            // string, never null.
            string strRet = null;

            //Declaração
            List<KeyValuePair<string, string>> itens = new List<KeyValuePair<string, string>>();

            ListBox.SelectedIndexCollection cSelectedIndices = null;


            int i = 0;
            bool ftemvirgula = false;


            strRet = string.Empty;
            // The as cast gives null when DataSource is anything other than a
            // List<KeyValuePair<string, string>>, and indexing it then fails. Selected indices are
            // read as positions in that list, so the list order must match the displayed items.
            itens = lst.DataSource as List<KeyValuePair<string, string>>;

            cSelectedIndices = lst.SelectedIndices;


            if (cSelectedIndices.Count > 0)
            {
                for (i = 0; i <= cSelectedIndices.Count - 1; i++)
                {
                    // ftemvirgula puts a comma before every key after the first, so the result has
                    // no trailing comma.
                    if (ftemvirgula)
                    {
                        strRet += ",";
                    }

                    strRet += itens[(int)cSelectedIndices[i]].Key;
                    ftemvirgula = true;
                }
            }

            return strRet;
        }
        //======================================================
        public static int Asc(string strLetra)
        {
            // Returns the Windows-1252 byte of the single character given. Convert.ToChar throws
            // unless the string has exactly one character, and a character outside that code page
            // cannot keep its own code.
            byte[] bytes = Encoding.GetEncoding(1252).GetBytes(new char[] { System.Convert.ToChar(strLetra) });

            return bytes[0];
        }

        //======================================================
        public static char Chr(int intCodigo)
        {
            // Counterpart of Asc. The cast keeps only the low byte of intCodigo, which is then
            // decoded as Windows-1252.
            byte[] bytes = new byte[] { (byte)intCodigo };
            string s = Encoding.GetEncoding(1252).GetString(bytes);

            return System.Convert.ToChar(s);
        }
        //======================================================
        public static string Crypt(string strTexto)
        {
            // Shifts each character's Windows-1252 code by an amount that depends only on its
            // position, in a cycle of six characters. intCymbol stays 0, so the shifts are fixed:
            // positions 1 to 6 move by -4, +6, +1, +7, 0 and +2. For example, 'A' (65) in the
            // first position becomes code 61. The output always has the same length as the input.
            string strRetCript = string.Empty;
            int intCymbol = 0;
            int intCharStr = 0;
            int intChar = 0;
            int intChar25 = 0;

            for (int i = 0; i < strTexto.Length; i++)
            {
                // intChar25 counts 1 to 5, then wraps to 0 on the sixth character. It selects the
                // branch and is also added to the result.
                intChar25 += 1;
                intCharStr = Asc(strTexto.Substring(i, 1));
                intChar = 0;
                if (intChar25 == 6)
                {
                    intChar25 = 0;
                }
                if (intChar25 == 0)
                {
                    intChar = intCharStr - (intCymbol - 2);
                }
                if (intChar25 == 1)
                {
                    intChar = intCharStr + (intCymbol - 5);
                }
                if (intChar25 == 2)
                {
                    intChar = intCharStr - (intCymbol - 4);
                }
                if (intChar25 == 3)
                {
                    intChar = intCharStr + (intCymbol - 2);
                }
                if (intChar25 == 4)
                {
                    intChar = intCharStr - (intCymbol - 3);
                }
                if (intChar25 == 5)
                {
                    intChar = intCharStr + (intCymbol - 5);
                }
                intChar += intChar25;

                strRetCript += Chr(intChar).ToString();
            }

            return strRetCript;
        }

        //======================================================	
        public static string DeCrypt(string strTexto)
        {
            // Mirror of Crypt: every branch swaps + and -, and the position counter is subtracted
            // instead of added. This gives shifts of +4, -6, -1, -7, 0 and -2 for positions 1 to
            // 6, the exact opposites of Crypt's shifts.
            string strRetCript = string.Empty;
            int intCymbol = 0;
            int intCharStr = 0;
            int intChar = 0;
            int intChar25 = 0;

            for (int i = 0; i < strTexto.Length; i++)
            {
                intChar25 += 1;
                intCharStr = Asc(strTexto.Substring(i, 1));
                intChar = 0;
                if (intChar25 == 6)
                {
                    intChar25 = 0;
                }
                if (intChar25 == 0)
                {
                    intChar = intCharStr + (intCymbol - 2);
                }
                if (intChar25 == 1)
                {
                    intChar = intCharStr - (intCymbol - 5);
                }
                if (intChar25 == 2)
                {
                    intChar = intCharStr + (intCymbol - 4);
                }
                if (intChar25 == 3)
                {
                    intChar = intCharStr - (intCymbol - 2);
                }
                if (intChar25 == 4)
                {
                    intChar = intCharStr + (intCymbol - 3);
                }
                if (intChar25 == 5)
                {
                    intChar = intCharStr - (intCymbol - 5);
                }
                intChar += -intChar25;

                strRetCript += Chr(intChar).ToString();
            }

            return strRetCript;
        }

        //======================================================
        public static string Crypt2(string strTexto)
        {
            int intAsc = 0;
            string strRetCript = string.Empty;

            for (int i = 0; i < strTexto.Length; i++)
            {
                if (Asc(strTexto.Substring(i, 1)) < 128)
                {
                    intAsc = Asc(strTexto.Substring(i, 1)) + 128;
                }
                else if (Asc(strTexto.Substring(i, 1)) > 128)
                {
                    intAsc = Asc(strTexto.Substring(i, 1)) - 128;
                }

                if (intAsc == 129)
                {
                    intAsc = 130;
                }
                else if (intAsc > 129)
                {
                    if (intAsc + 2 < 255)
                    {
                        intAsc += 2;
                    }
                }
                else if (intAsc < 129)
                {
                    intAsc += 10;
                }
                strRetCript += Chr(intAsc).ToString();
            }

            return strRetCript;
        }

        //======================================================	
        public static string DeCrypt2(string strTexto)
        {
            // Undoes the Crypt2 steps in reverse order: it first removes the +2 or +10, then moves
            // the code back across the midpoint. Tracing 195: it is above 129 so it drops to 193,
            // and being above 130 it loses 128 to give 65, 'A'. Tracing 115: minus 10 gives 105,
            // which is below 128, so adding 128 gives 233.
            int intAsc = 0;
            string strRetCript = string.Empty;

            for (int i = 0; i < strTexto.Length; i++)
            {
                intAsc = Asc(strTexto.Substring(i, 1));
                if (intAsc == 130)
                {
                    intAsc = 130;
                }
                else if (intAsc > 129)
                {
                    if (intAsc + 2 < 255)
                    {
                        intAsc -= 2;
                    }
                }
                else if (intAsc < 129)
                {
                    intAsc -= 10;
                }
                if (intAsc < 128)
                {
                    intAsc += 128;
                }
                else if (intAsc > 130)
                {
                    intAsc -= 128;
                }

                strRetCript += Chr(intAsc).ToString();
            }

            return strRetCript;
        }

        //======================================================	
        /// <summary>
        /// Retorna o nome da máquina.
        /// </summary>
        public static string getHostName()
        {
            string strRetorno = System.Environment.MachineName;

            // A name that is empty after trimming gives an empty string; otherwise the untrimmed
            // name is returned.
            if (strRetorno.Trim().Length == 0)
                return "";

            return strRetorno;
        }

        public static void LogSistema(string strDsOperacao, Boolean booOnLine = false)
        {
            try
            {
                // Appends to one file per day, PainelBlocoX- plus the formatted day with a .dmp
                // extension, in a Logs folder under the current working directory. The log
                // location therefore moves if the working directory changes. Every line written,
                // separator included, goes through Crypt2, so reading the file back needs DeCrypt2
                // applied to each line.
                string strPath = Environment.CurrentDirectory + "/Logs";

                string strPathFile = Environment.CurrentDirectory + "/Logs/PainelBlocoX-" + System.DateTime.Now.FormatarData("yyyy-MM-dd") + ".dmp";

                string strData = System.DateTime.Now.FormatarData("yyyy-MM-dd HH:mm:ss") + " - ";

                if (!Directory.Exists(strPath))
                    Directory.CreateDirectory(strPath);

                string[] aStrDsOperacao;

                // Each newline-separated piece becomes its own log line, and a message with no
                // newline yields a single piece. A carriage return before a newline is removed by
                // the Trim below.
                if (strDsOperacao.Split('\n').Count() > 0)
                    aStrDsOperacao = strDsOperacao.Split('\n');
                else
                    aStrDsOperacao = new string[] { strDsOperacao };

                // UTF8Encoding(false) writes no byte-order mark, so appending to an existing file
                // never inserts one mid-file. FileMode.Append creates the file on first use.
                Encoding encoding = new UTF8Encoding(false);
                using (FileStream fs = new FileStream(strPathFile, FileMode.Append))
                using (StreamWriter MyStr = new StreamWriter(fs, encoding))
                {
                    // A separator of 100 dashes opens each entry. booOnLine puts ON LINE before
                    // that separator and an extra dash before each message line.
                    if (!booOnLine)
                        MyStr.WriteLine(Crypt2(new string('-', 100)));
                    else
                        MyStr.WriteLine(Crypt2("ON LINE " + new string('-', 100)));

                    foreach (string strDS in aStrDsOperacao)
                    {
                        if (!booOnLine)
                            MyStr.WriteLine(Crypt2(strData + strDS.Trim()));
                        else
                            MyStr.WriteLine(Crypt2(strData + "-" + strDS.Trim()));

                        // Only the first line carries the timestamp. Later lines get the same
                        // number of spaces so their text stays aligned under it.
                        strData = new string(' ', strData.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // Not logged through LogSistema again: a log that cannot be written would recurse.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        //========================
        public static string GetVersaoPainelBlocoX()
        {
            //Retornar versão do sistema.
            return Application.ProductVersion;
        }

        //========================================
        public static string GetIpCaixa(NetworkInterface intf)
        {
            // Returns the first IPv4 unicast address that is not transient, as text. It returns
            // null when no interface is given and an empty string when the interface has no such
            // address, so callers must handle both.
            if (intf == null)
                return null;

            foreach (UnicastIPAddressInformation ip in intf.GetIPProperties().UnicastAddresses)
            {
                if (ip.Address.AddressFamily == AddressFamily.InterNetwork && !ip.IsTransient)
                    return ip.Address.ToString();
            }

            return "";
        }

        public static NetworkInterface GetDefaultInterface()
        {
            // Picks the first interface, in the order the system lists them, that is up, is not
            // loopback, and has at least one gateway and one unicast address. It returns null when
            // none qualifies, and GetIpCaixa turns that null into a null address.
            foreach (var intf in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (intf.OperationalStatus == OperationalStatus.Up
                    && intf.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    var props = intf.GetIPProperties();

                    // In case of a GRE interface (very likely to be VPN), null is reported
                    if (props == null)
                        continue;

                    var gateways = props.GatewayAddresses;
                    if (gateways == null || gateways.Count == 0)
                        continue;

                    var addrs = props.UnicastAddresses;
                    if (addrs == null || addrs.Count == 0)
                        continue;

                    return intf;
                }
            }

            return null;
        }

        //===============================
        public static enumPlataformaSO getSO()
        {
            // Only the Unix and MacOSX platform IDs are told apart. Every other PlatformID,
            // including all Windows variants, counts as Windows.
            OperatingSystem osInfo = Environment.OSVersion;

            if (osInfo.Platform == PlatformID.Unix)
                return enumPlataformaSO.Linux;
            else if (osInfo.Platform == PlatformID.MacOSX)
                return enumPlataformaSO.MacOS;
            else
                return enumPlataformaSO.Windows;
        }

        //===============================
        /// <summary>
        /// Executa pausa. 
        /// No valor do parametro "dblSegundos" é recomedado utilizar decimal para melhor preecisão.
        /// </summary>
        /// <param name="dblSegundos">Segundos para fazer a pausa.</param>
        public static void Pausa(double dblSegundos, bool executarDoevents = true)
        {
            // Busy-waits on the clock instead of sleeping, which keeps a CPU core busy for the
            // whole pause. With executarDoevents true the message loop runs on every pass, so
            // clicks and timers are processed during the pause and can re-enter the calling code.
            // Zero or negative seconds return at once.
            DateTime dataAtual = DateTime.Now;

            //Valida para nunca travar a aplicação.
            //Utiliza "while" pois o método "System.Threading.Thread.Sleep(10);" trava a aplicação.
            while (dataAtual.AddSeconds(dblSegundos) > DateTime.Now)
            {
                if (executarDoevents)
                    Application.DoEvents();
            }
        }

        //==================================================
        public static string GetConfig(string strSection, string strTag, bool descriptar = false)
        {
            // Loads the whole file named by strPDVConfig on every call and reads
            // configuration/section/tag as trimmed inner text. A missing file, root, section or
            // tag gives an empty string, the same as an empty value, so callers cannot tell these
            // cases apart. Malformed XML throws from Load.
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops Load from fetching any external DTD or entity that the file
            // refers to.
            doc.XmlResolver = null;

            if (!File.Exists(strPDVConfig)) return string.Empty;

            doc.Load(strPDVConfig);

            XmlNode nodeConfiguration = doc.SelectSingleNode("configuration");

            if (nodeConfiguration == null) return string.Empty;

            if (nodeConfiguration.SelectSingleNode(strSection) != null && nodeConfiguration.SelectSingleNode(strSection).SelectSingleNode(strTag) != null)
            {
                string valor = nodeConfiguration.SelectSingleNode(strSection).SelectSingleNode(strTag).InnerText.Trim();
                // With descriptar the stored text goes through DeCrypt2, matching values that
                // SetConfig wrote with encriptar.
                valor = descriptar ? DeCrypt2(valor) : valor;
                return valor;
            }
            return string.Empty;
        }

        //==================================================
        public static void SetConfig(string strSection, string strTag, string strValue, bool encriptar = false)
        {
            // Read-modify-write of the file GetConfig reads. It loads the file, or starts a new
            // document with an XML declaration, and creates the configuration root, the section
            // and the tag when they are missing. It then sets the tag's text and saves the whole
            // document, so every call rewrites the file.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            if (!File.Exists(strPDVConfig))
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            }
            else
            {
                doc.Load(strPDVConfig);
            }


            XmlNode nodeConfiguration = doc.SelectSingleNode("configuration");

            if (nodeConfiguration == null)
            {
                doc.AppendChild(doc.CreateElement(string.Empty, "configuration", string.Empty));
                nodeConfiguration = doc.SelectSingleNode("configuration");
            }

            XmlNode nodeSession = nodeConfiguration.SelectSingleNode(strSection);


            if (nodeSession == null)
            {
                nodeConfiguration.AppendChild(doc.CreateElement("configuration", strSection, string.Empty));
                doc.AppendChild(nodeConfiguration);
                nodeSession = nodeConfiguration.SelectSingleNode(strSection);
            }



            XmlNode nodeTag = nodeConfiguration.SelectSingleNode(strSection).SelectSingleNode(strTag);

            if (nodeTag == null)
            {
                nodeSession.AppendChild(doc.CreateElement(strSection, strTag, string.Empty));
                nodeTag = nodeSession.SelectSingleNode(strTag);
            }

            // With encriptar the value is stored through Crypt2, and GetConfig must be called with
            // descriptar true to get the same text back.
            strValue = encriptar ? Crypt2(strValue) : strValue;
            nodeTag.InnerText = strValue;

            // The save path adds the current directory in front, while Load used strPDVConfig as
            // given. Both refer to the same file when strPDVConfig is a relative name.
            doc.Save(Environment.CurrentDirectory + "/" + strPDVConfig);
        }

        /// <summary>
        /// Makes ctlParent the container of ctlObjeto and subtracts the parent's location so the
        /// control keeps its visible spot. This holds when both controls were positioned in the
        /// same container before the call.
        /// </summary>
        public static void ControlParent(Control ctlParent, Control ctlObjeto)
        {
            ctlParent.BackColor = System.Drawing.Color.Transparent;
            ctlObjeto.Parent = ctlParent;
            ctlObjeto.Location = new System.Drawing.Point(ctlObjeto.Location.X - ctlParent.Location.X,
                ctlObjeto.Location.Y - ctlParent.Location.Y);

            Application.DoEvents();
        }

        /// <summary>
        /// KeyPress filter in which setting Handled drops the key. A comma is dropped for Ponto and
        /// Nenhum. A dot is dropped for Virgula and Nenhum and becomes a comma for
        /// ConvertePontoVirgula. Any other key that IsNumeric rejects is dropped unless it is
        /// backspace (code 8), so editing still works.
        /// </summary>
        public static void SoNumeros(KeyPressEventArgs e, enumVirgulaPonto intVirgulaPonto = enumVirgulaPonto.Nenhum)
        {
            if (e.KeyChar == Asc(","))
            {
                if (intVirgulaPonto == enumVirgulaPonto.Ponto || intVirgulaPonto == enumVirgulaPonto.Nenhum)
                {
                    e.Handled = true;
                    return;
                }
            }

            if (e.KeyChar == Asc("."))
            {
                if (intVirgulaPonto == enumVirgulaPonto.Virgula || intVirgulaPonto == enumVirgulaPonto.Nenhum)
                {
                    e.Handled = true;
                    return;
                }

                if (intVirgulaPonto == enumVirgulaPonto.ConvertePontoVirgula)
                {
                    e.KeyChar = ',';
                    return;
                }
            }

            // Chr(e.KeyChar) round-trips the key through Windows-1252 before IsNumeric tests it.
            if (!Chr(e.KeyChar).ToString().IsNumeric() &&
                e.KeyChar != Asc(",") && e.KeyChar != Asc("."))
            {
                if (e.KeyChar != Asc(Chr(8).ToString()))
                    e.Handled = true;
            }
        }

        public static void TiraApostrofo(KeyPressEventArgs e)
        {
            //Não aceita apostrofo
            if (e.KeyChar == Asc("'"))
            {
                e.Handled = true;
            }
        }

        public static void Enter(KeyPressEventArgs e, enumTipoLetra intTpLetra = enumTipoLetra.Maiuscula)
        {
            //Transformar em maiuscula
            if (intTpLetra == enumTipoLetra.Maiuscula)
                e.KeyChar = Chr(Asc(e.KeyChar.ToString().ToUpper()));
            else if (intTpLetra == enumTipoLetra.Minuscula)
                e.KeyChar = Chr(Asc(e.KeyChar.ToString().ToLower()));

            //Se pressionar enter envia TAB
            if (e.KeyChar == Convert.ToChar(13))
            {
                SendKeys.Send("{TAB}");
            }
        }

        public static string LimpaNumeros(String strText)
        {
            int i;
            string nstrActualChar;
            string strRetorno = string.Empty;
            // Keeps, in order, each single character that IsNumeric accepts: "AB12C3" gives "123".
            // Input with no accepted characters gives an empty string.
            for (i = 0; i < strText.Length; i++)
            {
                nstrActualChar = strText.Substring(i, 1);
                if (nstrActualChar.IsNumeric())
                {
                    strRetorno += nstrActualChar;
                }
            }
            return strRetorno;
        }

        public static string MascaraCNPJCPF(string strCNPJCPF)
        {
            string strRetorno = LimpaNumeros(strCNPJCPF);

            // Eleven digits get the CPF mask and fourteen get the CNPJ mask. ToLong drops leading
            // zeros, but the 0 placeholders in the format restore them, so 01234567890 prints as
            // 012.345.678-90. Any other digit count returns the all-zero CPF mask instead of an
            // error.
            if (strRetorno.Length == 11)
            {
                return string.Format(@"{0:000\.000\.000\-00}", strRetorno.ToLong());
            }

            if (strRetorno.Length == 14)
            {
                return string.Format(@"{0:00\.000\.000\/0000\-00}", strRetorno.ToLong());
            }

            return "000.000.000-00";
        }

        public static string GetData()
        {
            // Forwards to CN.GetDataDB and returns its text unchanged. The three wrappers below do
            // the same with their CN counterparts.
            return CN.GetDataDB();
        }

        public static string GetHora()
        {
            return CN.GetHoraDB();
        }

        public static string GetDataHora()
        {
            return CN.GetDataHoraDB();
        }

        public static string GetDataHoraUTC()
        {
            return CN.getDataHoraDBUtc("");
        }

        /// <summary>
        /// Computes both CNPJ check digits with modulus 11 and compares them with the last two
        /// digits, so it expects 14 digits after LimpaNumeros. A remainder of 0 or 1 gives digit 0;
        /// otherwise the digit is 11 minus the remainder.
        /// </summary>
        private static bool DigitoVerificadorCGC(String CGC)
        {
            string strCorpo, strFilial;
            string strCGC = LimpaNumeros(CGC);
            long lngCalculo;
            int intResto;
            int intDVCalculado = 0;
            int intPesoFixo2 = 0;
            int intDigito;
            int intPesoFixo1;

            // Right(6).Left(4) picks the four digits before the two check digits, the 9th to the
            // 12th of 14.
            strFilial = strCGC.Right(6);
            strFilial = strFilial.Left(4);

            intPesoFixo1 = 0;

            strCorpo = strCGC.Left(8);
            strCorpo = strCorpo.Right(4) + strFilial;

            // First digit: the eight digits from the 5th to the 12th get weights 9 down to 2 from
            // the left. The loop below then gives the first four digits 5 down to 2, so the whole
            // body is weighted 5,4,3,2,9,8,7,6,5,4,3,2.
            for (int i = 2; i <= 9; i++)
            {
                // Right(i-1).Left(1) reads the digit i-1 places from the right end, so the
                // rightmost digit gets weight 2.
                intPesoFixo2 = strCorpo.Right(i - 1).Left(1).ToInt32() * i;
                intDVCalculado += intPesoFixo2;
            }

            strCorpo = strCGC.Left(4);
            for (int i = 2; i <= 5; i++)
            {
                intPesoFixo2 = strCorpo.Right(i - 1).Left(1).ToInt32() * i;
                intPesoFixo1 += intPesoFixo2;
            }

            int intResul1Soma = intDVCalculado + intPesoFixo1;
            // Integer division by 11, multiplied back and subtracted, leaves the remainder of the
            // sum by 11.
            lngCalculo = (int)(intResul1Soma / 11) * (long)11;
            intResto = (int)(intResul1Soma - lngCalculo);

            if (intResto == 0 || intResto == 1)
            {
                intDigito = 0;
            }
            else
            {
                intDigito = 11 - intResto;
            }

            intDVCalculado = 0;
            intPesoFixo1 = 0;
            intPesoFixo2 = 0;

            strFilial = strCGC.Right(6);
            strFilial = strFilial.Left(4);

            // Second digit: the 6th to 12th digits plus the new first digit take weights 9 down to
            // 2, and the first five digits take 6 down to 2.
            strCorpo = strCGC.Left(8);
            strCorpo = strCorpo.Right(3) + strFilial + intDigito.ToString();

            for (int i = 2; i <= 9; i++)
            {
                intPesoFixo2 = strCorpo.Right(i - 1).Left(1).ToInt32() * i;
                intDVCalculado += intPesoFixo2;
            }

            strCorpo = strCGC.Left(5);
            for (int i = 2; i <= 6; i++)
            {
                intPesoFixo2 = strCorpo.Right(i - 1).Left(1).ToInt32() * i;
                intPesoFixo1 += intPesoFixo2;
            }

            int intResul2Soma = intDVCalculado + intPesoFixo1;
            lngCalculo = (int)(intResul2Soma / 11) * (long)11;
            intResto = (int)(intResul2Soma - lngCalculo);

            int intDigito2;
            if (intResto == 0 || intResto == 1)
            {
                intDigito2 = 0;
            }
            else
            {
                intDigito2 = 11 - intResto;
            }

            string strValida = intDigito.ToString() + intDigito2.ToString();
            if (strValida != strCGC.Right(2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CPF check. The first nine digits are weighted 10 down to 2 and the remainder by 11 gives
        /// the first digit. The same is done with that digit appended and weights 11 down to 2. A
        /// remainder of 0 or 1 gives 0. For 111.444.777-35 the first sum is 162, remainder 8, so
        /// the digit is 3. The second sum is 204, remainder 6, so the digit is 5.
        /// </summary>
        private static bool DigitoVerificadorCPF(String CPF)
        {
            string strDigitos, strCPF;
            int intFator;
            long lngCalculo = 0;
            int intResto = 0;
            strCPF = LimpaNumeros(CPF);

            int intDigito1;
            int intDigito2;

            strDigitos = strCPF.Left(9);

            for (int i = 2; i <= 10; i++)
            {
                // Right(i-1).Left(1) reads the digit i-1 places from the right end, so the
                // rightmost of the nine gets weight 2.
                intFator = strDigitos.Right(i - 1).Left(1).ToInt32() * i;
                lngCalculo += intFator;
            }

            intResto = (int)(lngCalculo / 11) * 11;
            intResto = (int)(lngCalculo - intResto);

            if (intResto == 0 || intResto == 1)
                intDigito1 = 0;
            else
                intDigito1 = 11 - intResto;

            strDigitos += intDigito1.ToString();
            lngCalculo = 0;
            intFator = 0;

            for (int i = 2; i <= 11; i++)
            {
                intFator = strDigitos.Right(i - 1).Left(1).ToInt32() * i;
                lngCalculo += intFator;
            }

            intResto = (int)(lngCalculo / 11) * 11;
            intResto = (int)(lngCalculo - intResto);

            if (intResto == 0 || intResto == 1)
                intDigito2 = 0;
            else
                intDigito2 = 11 - intResto;

            string strValida = intDigito1.ToString() + intDigito2.ToString();

            if (strValida != strCPF.Right(2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the digits pass DigitoVerificadorCGC (more than 11 digits) or
        /// DigitoVerificadorCPF (11 or fewer). A number made of one repeated digit, such as
        /// 11111111111, returns false without any message. Blank input shows the wrong-length
        /// message when blnMsg is set.
        /// </summary>
        public static bool ValidaCNPJCPF(String CGC_CPF, bool blnMsg = false)
        {
            String strValStr;
            String strValor;
            bool semValor = false;
            bool blnReturn = false;

            if (CGC_CPF.Trim() != "")
            {
                strValor = ClsFuncoes.LimpaNumeros(CGC_CPF);
                // Looks for any digit that differs from the one before it. If none does, the
                // number is a single repeated digit and is rejected.
                strValStr = strValor.Substring(0, 1);
                for (int i = 1; i < strValor.Length; i++)
                {
                    if (strValStr != strValor.Substring(i, 1))
                    {
                        semValor = true;
                        break;
                    }
                    strValStr = strValor.Substring(i, 1);
                }
                if (!semValor)
                {
                    return false;
                }
                if (strValor.Length > 11)
                {
                    blnReturn = DigitoVerificadorCGC(CGC_CPF);
                }
                else
                {
                    blnReturn = DigitoVerificadorCPF(CGC_CPF);
                }
            }
            else
            {
                blnReturn = false;
            }

            if (blnReturn)
            {
                return blnReturn;
            }
            // A CPF (11 digits) or CNPJ (14 digits) of the right length has wrong check digits.
            int intResultado = new[] { 11, 14 }.Contains(LimpaNumeros(CGC_CPF).Length) ? 1 : 0;
            blnReturn = (intResultado != 0);

            // With blnMsg, a number of the right length gets the wrong-digits message and any
            // other length gets the wrong-count message. Either way the result is false.
            if (intResultado != 0 && blnMsg)
            {
                Critica("CGC ou CPF Incorreto, Por favor Verifique!");
            }
            else if (blnMsg)
            {
                Critica("Número incorreto de caracteres!");
            }

            return false;
        }

        public static bool ValidaCMC7(string CMC7)
        {
            // Expects at least 30 digits after LimpaNumeros, or Substring throws. The check-line
            // code is split into groups of 7, 10 and 10 digits, with check digits at indexes 7, 18
            // and 29.
            CMC7 = ClsFuncoes.LimpaNumeros(CMC7);

            string A = CMC7.Substring(0, 7);
            string B = CMC7.Substring(8, 10);
            string C = CMC7.Substring(19, 10);
            int DVA = CMC7.Substring(7, 1).ToInt32();
            int DVB = CMC7.Substring(18, 1).ToInt32();
            int DVC = CMC7.Substring(29, 1).ToInt32();

            // The first group is checked against the digit at index 7 (named DVB here) and the
            // second against index 18 (named DVA), each with CalculaDVModulo10LinhaDigChq.
            if (CalculaDVModulo10LinhaDigChq(A) != DVB)
                return false;

            if (CalculaDVModulo10LinhaDigChq(B) != DVA)
                return false;

            if (CalculaDVModulo10LinhaDigChq(C) != DVC)
                return false;

            return true;
        }

        /// <summary>
        /// Modulus-10 digit. From the rightmost digit leftwards the weights alternate 2,1,2,1, and
        /// each product's decimal digits are added separately, so 7·2=14 adds 1+4. The result is 10
        /// minus the sum's remainder by 10, or 0 when that remainder is 0. For "12": 2·2=4 and
        /// 1·1=1, sum 5, digit 5.
        /// </summary>
        public static int CalculaDVModulo10LinhaDigChq(string StrNumero)
        {
            string strNumAtu;
            string strNumero = StrNumero;
            double Soma;
            int Resto, DV;
            int flPeso = 2;

            Soma = 0;
            for (int i = strNumero.Length - 1; i >= 0; i--)
            {
                strNumAtu = (strNumero.Substring(i, 1).ToInt32() * flPeso).ToString();
                for (int i2 = 0; i2 < strNumAtu.Length; i2++)
                {
                    Soma = Soma + strNumAtu.Substring(i2, 1).ToDouble();
                }
                // The weight goes from 2 to 3 and is reset to 1, then goes from 1 to 2 and stays,
                // so it alternates.
                flPeso += 1;
                if (flPeso > 2)
                {
                    flPeso = 1;
                }
            }

            Resto = (int)(Soma % 10);
            if (Resto == 0)
            {
                DV = Resto;
            }
            else
            {
                DV = 10 - Resto;
            }
            return DV;
        }
        /// <summary>
        /// Modulus-11 digit. From the rightmost digit leftwards the weights run 9,8,…,2 and then
        /// start again at 9. The result is the sum's remainder by 11, with 10 mapped to 0. For
        /// "12": 2·9+1·8=26, remainder 4. Convert.ToInt32 throws on a non-digit.
        /// </summary>
        public static int CalculaDVModulo11LinhaDigChq(string StrNumero)
        {
            string strNumAtu = StrNumero;
            double Soma;
            int var_num, Resto, DV;
            int flPeso = 9;

            Soma = 0;
            for (int i = strNumAtu.Length - 1; i >= 0; i--)
            {
                var_num = Convert.ToInt32(strNumAtu.Substring(i, 1));
                Soma = Soma + (var_num * flPeso);
                flPeso = flPeso - 1;
                if (flPeso == 1)
                {
                    flPeso = 9;
                }
            }

            Resto = (int)(Soma % 11);
            if (Resto == 10)
            {
                DV = 0;
            }
            else
            {
                DV = Resto;
            }
            return DV;
        }

        //======================================================	
        public static T FromXml<T>(string xml)
        {
            // Deserializes xml into T with XmlSerializer. Malformed XML or an unexpected root
            // makes Deserialize throw InvalidOperationException, which is swallowed without a log
            // entry. Other failures, such as a null xml, are logged. Either way the result is
            // default(T), so callers must check for null.
            T retorno = default(T);

            try
            {
                
                using (TextReader reader = new StringReader(xml))
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        retorno = (T)serializer.Deserialize(reader);
                    }
                    catch (InvalidOperationException)
                    {
                        // let null be returned
                    }
                }
            }
            catch (Exception ex)
            {
                LogSistema(ex.Message);
            }

            return retorno;
        }

        public static void GeraLogObjeto<T>(T objeto, string mensagemInicial = "")
        {
            // Logs the public properties of objeto through reflection, one "NAME: value" per
            // property. Null values, empty strings and properties declared as object are left out.
            // A null object is ignored.
            if (objeto == null) return;

            dynamic valorPropriedade;
            string texto = string.Empty;

            foreach (var key in objeto.GetType().GetProperties())
            {
                valorPropriedade = key.GetValue(objeto, null);
                if (valorPropriedade != null)
                {
                    // valorPropriedade is dynamic, so string.IsNullOrEmpty binds to the runtime
                    // string value.
                    if (
                        !(
                        (key.PropertyType == typeof(string) && string.IsNullOrEmpty(valorPropriedade)) ||
                        key.PropertyType == typeof(object)
                        )
                        )
                        texto = string.Format("{0} \n{1}: {2}", texto, key.Name.ToUpper(), key.GetValue(objeto));
                }
            }

            // Each entry starts with a newline, so LogSistema writes the header and every property
            // on its own line. Without mensagemInicial the header names the runtime type. When no
            // property qualifies, nothing is logged.
            if (!string.IsNullOrEmpty(texto))
            {
                mensagemInicial = mensagemInicial == string.Empty ? string.Format("Instancia do Objeto {0}", objeto.GetType().Name) : mensagemInicial;
                LogSistema(string.Format("{0}{1}", mensagemInicial, texto));
            }
        }


        /// <summary>
        /// Turns the digits of strSenha into a number: each digit's Windows-1252 code is squared,
        /// multiplied by its one-based position, and summed. For "12": 49²·1 + 50²·2 = 2401 + 5000
        /// = 7401. Characters that LimpaNumeros removes do not count, and no digits gives 0.
        /// </summary>
        public static long PassaNumero(string strSenha)
        {
            double dblResultado = 0;

            strSenha = LimpaNumeros(strSenha);

            for (int i = 0; i < strSenha.Length; i++)
            {
                dblResultado += Math.Pow(Asc(LimpaNumeros(strSenha).Substring(i, 1)), 2) * ((i) + 1);
            }

            return ((double)dblResultado).ToLong();
        }

        private static bool GravaRegistroSerial(string strSerial)
        {
            // Removes dots and writes the result as the Key value under the current user's
            // registry path shown. Registry.SetValue creates the key when it is missing. Errors
            // propagate, so a return of true means the write completed.
            strSerial = strSerial.Replace(".", "");
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\XpVd\\register", "Key", strSerial);

            return true;
        }

        public static string CryptMD5(string strValor)
        {
            // The database computes the hash from a SELECT MD5('…') query. Single quotes are
            // doubled so the value stays one SQL literal, and null is treated as empty. Returns an
            // empty string when CN.getReg returns false; otherwise it returns the first row's md5
            // column as text.
            StringBuilder sql = new StringBuilder();
            DataSet ds = new DataSet();
            sql.AppendFormat("SELECT MD5('{0}') AS md5", (strValor ?? string.Empty).Replace("'", "''"));
            if (!CN.getReg(ref ds, sql, 1)) return "";

            if (ds.Tables[0].Rows[0]["md5"] == null) return "";

            return ds.Tables[0].Rows[0]["md5"].ToString();
        }

        public static string RemoverCharEspecial(string valor)
        {
            // Removes every character other than ASCII letters, digits and the space. Accented
            // letters are dropped here, whereas RetiraCaracteresEspeciais maps them to plain
            // letters.
            return Regex.Replace(valor, @"[^0-9a-zA-Z ]+", "");
        }

        public static string MascaraTelefone(string strTel)
        {

            // Ten digits format as (12)  3456-7890, with two spaces after the area code, and
            // eleven as (12) 93456-7890. Any other length, or digits that ToLong reads as zero,
            // give an empty string.
            strTel = LimpaNumeros(strTel);

            if (strTel.ToLong() == 0)
            {
                return "";
            }

            if (strTel.Length == 10)
            {
                return string.Format(@"{0:\(00\)\ \ 0000\-0000}", strTel.ToLong());
            }

            if (strTel.Length == 11)
            {
                return string.Format(@"{0:\(00\)\ 00000\-0000}", strTel.ToLong());
            }

            return "";
        }

        public static byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // Always encodes as GIF, whatever format the source image had, so colours are reduced
            // to GIF's palette.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            return ms.ToArray();
        }

        public static byte[] GetArquivo(string caminhoArquivo)
        {
            byte[] buffer = null;

            // Reads the whole file into memory in one call. A missing file throws from the
            // FileStream constructor.
            using (FileStream fs = new FileStream(caminhoArquivo, FileMode.Open, FileAccess.Read))
            {
                BinaryReader br = new BinaryReader(fs);

                buffer = br.ReadBytes((Int32)fs.Length);

                br.Close();
                fs.Close();
            }

            return buffer;

        }

        public static void MoverArquivo(string arquivoOrigem, string arquivoDestino, bool msgCritica = true)
        {
            // Moves a file, replacing any existing destination and creating the destination folder
            // if needed. If the source does not exist, an empty file is created first, so the move
            // always leaves a destination file, possibly empty. On failure the message goes to
            // Critica, or, with msgCritica false, the exception goes back to the caller.
            try
            {
                if (!File.Exists(arquivoOrigem))
                {
                    using (File.Create(arquivoOrigem)) { }
                }

                string pastaDestino = Path.GetDirectoryName(arquivoDestino);

                if (!Directory.Exists(pastaDestino))
                    Directory.CreateDirectory(pastaDestino);

                // File.Move refuses to overwrite, so an existing destination is deleted first.
                if (File.Exists(arquivoDestino))
                    File.Delete(arquivoDestino);

                File.Move(arquivoOrigem, arquivoDestino);
            }
            catch (Exception e)
            {
                if (msgCritica)
                    ClsFuncoes.Critica(e.Message);
                else
                    throw e;
            }
        }

        public static void LimparPasta(string FolderName)
        {
            // Empties FolderName recursively: deletes its files, then empties and deletes each
            // subfolder, but keeps FolderName itself. The first failure, such as a locked file or
            // a missing folder, shows Critica and stops, leaving the rest in place.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(FolderName);

                foreach (FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }

                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    LimparPasta(di.FullName);
                    di.Delete();
                }
            }
            catch (Exception err)
            {
                Critica("Erro:" + err.Message);
            }
        }

        public static bool IsConnectedToInternet()
        {
            int Desc = 0;
            // On anything other than Windows this always reports connected. On Windows it returns
            // the wininet result, which reflects the local connection state, not whether any
            // server answers.
            return getSO() == enumPlataformaSO.Windows ? InternetGetConnectedState(out Desc, 0) : true;
        }

        public static bool IsValidLuhnn(string val)
        {
            int dig;
            int evenOddDigit = 0;
            int sum = 0;
            // Any non-digit, including a space, returns false at once. An empty string or all
            // zeros gives a sum of 0 and fails. Example: 79927398713 sums to 70, so it is valid.
            for (int i = val.Length - 1; i >= 0; i--)
            {
                if (!int.TryParse(val.Substring(i, 1), out dig))
                {
                    return false;
                }
                // Shifting left by one doubles the digit, and a doubled value above 9 counts as
                // its digits' sum, so 16 counts 7. Every second digit counting from the right end
                // is doubled, and the rightmost is not, whatever the length.
                evenOddDigit = dig << ((val.Length - i - 1) & 1);
                sum += evenOddDigit > 9 ? evenOddDigit - 9 : evenOddDigit;
            }

            return sum > 0 && sum % 10 == 0;
        }

        public static bool isValidCreditCardNumber(string cc)
        {
            // Requires digits only and a length from 16 to 19 before the Luhn test, so a 15-digit
            // number fails even when its Luhn sum is valid.
            if (!cc.All(Char.IsDigit))
            {
                return false;
            }

            if (16 > cc.Length || cc.Length > 19)
            {
                return false;
            }
            return IsValidLuhnn(cc);
        }

        /// <summary>
        /// Retorna se um formulario filho está aberto
        /// </summary>
        /// <param name="frmType">O tipo do Formulario Ex.: typeof(NameOfMyForm)</param>
        /// <returns>Verdadeiro se estiver aberta, Falso Caso contraria</returns>
        public static bool OpenForm(Type frmType)
        {
            foreach (Form frmTemp in Application.OpenForms)
            {
                // Matches the exact runtime type only, so an open form of a derived type does not
                // count.
                if (frmTemp.GetType().Equals(frmType))
                {
                    return true;

                }
            }
            return false;
        }

        public static bool ValidaData(string data)
        {
            DateTime parsed;
            // Accepts only eight digits in year, month, day order that form a real calendar date,
            // so a 30th of February or a month 13 fails. The parsed value is discarded.
            if (!DateTime.TryParseExact(data,
                                   "yyyyMMdd",
                                   CultureInfo.InvariantCulture,
                                   DateTimeStyles.AssumeUniversal,
                                   out parsed))
            {
                return false;
            }
            return true;
        }

        public static bool ValidaHora(string hora)
        {
            DateTime parsed;
            // Six digits read as 24-hour hours, minutes and seconds, so 240000 or 126000 fail.
            if (!DateTime.TryParseExact(hora,
                                   "HHmmss",
                                   CultureInfo.InvariantCulture,
                                   DateTimeStyles.AssumeUniversal,
                                   out parsed))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subtrair uma data da outra
        /// </summary>
        /// <param name="_DataPrincipal">Data principal</param>
        /// <param name="_DataAComparar">Data para comparar</param>
        /// <returns>número de dias de uma para outra</returns>
        public static int SubtrairData(DateTime _DataPrincipal, DateTime _DataAComparar)
        {
            int dias = 0;
            // Subtracts the first argument from the second and keeps whole days, truncating toward
            // zero. 36 hours gives 1, minus 36 hours gives -1, and the result is negative when
            // _DataAComparar is the earlier one.
            TimeSpan t = (_DataAComparar - _DataPrincipal);
            dias = t.Days;
            return dias;
        }

        public static string Base64Encode(string plainText)
        {
            // UTF-8 is used both ways, so Base64Decode(Base64Encode(s)) gives s back.
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public static string Base64Decode(string base64EncodedData)
        {
            // Invalid Base64 text makes Convert.FromBase64String throw to the caller.
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);

            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        public static bool ehURLValida(string URL)
        {
            Uri uri;
            // Only absolute http or https addresses pass. Relative paths and other schemes such as
            // ftp or mailto return false.
            return Uri.TryCreate(URL, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static void SalvaDadosEmissaoNotas(string numeracao, string serie)
        {
            try
            {
                // Both values are stored scrambled and must be read back with GetConfig(...,
                // true). A failure is logged and thrown to the caller; it can leave the first
                // value saved without the second.
                SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.ProximaNumeracaoNota, numeracao, true);
                SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.SerieNota, serie, true);
                LogSistema("Informações da emissão de notas salvas com sucesso.");
            }
            catch (Exception ex)
            {
                LogSistema("Falha ao salvar informações da emissão de notas.");
                LogSistema(ex.StackTrace);
                throw;
            }
        }

        public static bool exigeIdentificacaoCliente(long codigoCliente, long codigoConvenio)
        {
            StringBuilder sql = new StringBuilder();
            DataSet ds = new DataSet();

            // With a convenio code above zero, the client-and-convenio view answers 1 when either
            // flag_requer_senha or exige_senha_compra is 1. Otherwise only the client's
            // exige_senha_compra is read. In both queries a null flag counts as 0, and the codes
            // are formatted into the SQL as numbers.
            if (codigoConvenio > 0)
                sql.AppendFormat(@"
                    SELECT
                        CASE
                            WHEN (COALESCE(flag_requer_senha, 0) = 1)
                                OR (COALESCE(exige_senha_compra, 0) = 1) 
                                THEN 1
                            ELSE 0
                        END AS exigeSenha
                    FROM v_pdv_vd_rc_cli_conv
                    WHERE cd_cli = {0}
                            AND cd_conv = {1}", codigoCliente, codigoConvenio);
            else
                sql.AppendFormat(@"
                    SELECT
                        COALESCE(rc_cli.exige_senha_compra, 0::numeric) AS exigeSenha
                    FROM rc_cli
                    WHERE cd_cli = {0}", codigoCliente);

            // When CN.getReg returns false an exception is thrown. Otherwise the first row's
            // exigeSenha is converted with ToBool.
            if (!CN.getReg(ref ds, sql, 1)) throw new Exception("As informações do cliente não foram encontradas.");

            return ds.Tables[0].Rows[0]["exigeSenha"].ToBool();
        }

        public static string DecodeFromZIP(string binario)
        {
            string comprimido = String.Empty;
            // Reverses Base64 and then gzip: it decodes the text to bytes, decompresses them, and
            // reads the result with StreamReader's default UTF-8 encoding. Invalid Base64, or data
            // that is not gzip, throws to the caller.
            using (MemoryStream ms = new System.IO.MemoryStream(Convert.FromBase64String(binario)))
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    using (StreamReader sr = new StreamReader(gzip))
                    {
                        comprimido = sr.ReadToEnd();
                    }
                }
            }

            return comprimido;
        }

        public static List<string> GeraListaMesmoComprimento(string stringEntrada, int tamanhoMaximoItem)
        {
            //Retorna uma Lista de Strings do mesmo comprimento em cada ítem.
            List<string> listaRetorno = new List<string>();

            // Cuts stringEntrada into consecutive pieces of tamanhoMaximoItem characters, the last
            // one shorter if needed: abcdefg with 3 gives abc, def and g. An empty input gives an
            // empty list. A null input throws inside the try, is logged, and also gives an empty
            // list.
            string sTMP = stringEntrada;
            int iQtdeTemp = 0;
            try
            {
                while (sTMP.Length > 0)
                {
                    iQtdeTemp = tamanhoMaximoItem;
                    if (iQtdeTemp > sTMP.Length)
                        iQtdeTemp = sTMP.Length;
                    listaRetorno.Add(sTMP.Mid(0, iQtdeTemp));
                    sTMP = sTMP.Remove(0, iQtdeTemp);
                }
            }
            catch (Exception err)
            {
                LogSistema(err.Message);
            }

            return listaRetorno;
        }

        public static string RetiraCaracteresEspeciais(String Texto, bool NaoRetiraPonto = false)
        {
            // Maps each character by its Windows-1252 code. Parentheses, the slash, digits and
            // ASCII letters stay, and the dot stays only with NaoRetiraPonto. Accented letters in
            // the listed ranges become their plain letter, so à to å become a and È to Ë become E.
            // Everything else, spaces included, becomes a space, so the result is never shorter
            // than the input.
            string RetCar = string.Empty;

            for (int i = 0; i < Texto.Length; i++)
            {
                int intAscII = ClsFuncoes.Asc(Texto.Mid(i, 1));

                if (intAscII == 40 | intAscII == 41)
                {
                    RetCar += Texto.Mid(i, 1);
                }
                else if (intAscII == 46 & NaoRetiraPonto == true)
                {
                    RetCar += Texto.Mid(i, 1);
                }
                else if (intAscII >= 47 & intAscII <= 57)
                {
                    RetCar += Texto.Mid(i, 1);
                }
                else if (intAscII >= 65 & intAscII <= 90)
                {
                    //MAIUSCULAS
                    RetCar += Texto.Mid(i, 1);
                }
                else if (intAscII == 92)
                {
                    //BARRA
                    RetCar += Texto.Mid(i, 1) + "\\\\\\";
                }
                else if (intAscII >= 97 & intAscII <= 122)
                {
                    //MINUSCULAS
                    RetCar += Texto.Mid(i, 1);
                }

                else if (intAscII >= 224 & intAscII <= 229)
                {
                    RetCar += "a";
                }
                else if (intAscII >= 192 & intAscII <= 197)
                {
                    RetCar += "A";
                }
                else if (intAscII >= 200 & intAscII <= 203)
                {
                    RetCar += "E";
                }
                else if (intAscII >= 204 & intAscII <= 207)
                {
                    RetCar += "I";
                }
                else if (intAscII >= 210 & intAscII <= 214)
                {
                    RetCar += "O";
                }
                else if (intAscII >= 217 & intAscII <= 220)
                {
                    RetCar += "U";
                }
                else if (intAscII == 231)
                {
                    RetCar += "c";
                }
                else if (intAscII >= 232 & intAscII <= 235)
                {
                    RetCar += "e";
                }
                else if (intAscII >= 236 & intAscII <= 239)
                {
                    RetCar += "i";
                }
                else if (intAscII >= 242 & intAscII <= 246)
                {
                    RetCar += "o";
                }
                else if (intAscII >= 249 & intAscII <= 252)
                {
                    RetCar += "u";
                }

                else
                {
                    RetCar += " ";
                }
            }

            return RetCar;
        }

        public static bool ValidaCodigoBarras(String strCdBarras, bool booMostraMsg = false)
        {
            double dblVerificador;
            double dblSoma;
            double dblDigito;
            int flag;

            // A code that ToLong reads as zero or negative is rejected before any arithmetic, with
            // an optional warning.
            if (strCdBarras.ToLong() <= 0)
            {
                if (booMostraMsg)
                    Advertencia("Código de barras inválido!");

                return false;
            }

            // The number is formatted with a 13-zero pattern, so shorter codes gain leading zeros.
            // The last digit is then the check digit and the first twelve are the body.
            strCdBarras = strCdBarras.ToLong().Formatar(new string('0', 13));

            dblDigito = strCdBarras.Right(1).ToInt32();
            strCdBarras = LimpaNumeros(strCdBarras);
            string strCorpo = strCdBarras.Left(12);

            dblSoma = 0;
            flag = 1;
            // Weights alternate 1,3,1,3 from the left across the twelve body digits. For
            // 123456789012 the sum is 92.
            for (int i = 0; i < strCorpo.Length; i++)
            {
                dblSoma += strCorpo.Substring(i, 1).ToInt32() * flag;

                if (flag == 1)
                {
                    flag = 3;
                }
                else
                {
                    flag = 1;
                }
            }

            // Distance from the sum to the next multiple of 10: 92 gives 100−92=8, so
            // 1234567890128 is valid. A sum that is already a multiple of 10 yields 10, which
            // becomes 0 below.
            dblVerificador = (((int)(dblSoma / 10) + 1) * 10) - dblSoma;

            if (dblVerificador == 10)
            {
                dblVerificador = 0;

            }

            if (dblDigito != dblVerificador)
            {
                if (booMostraMsg)
                    Advertencia("Código de barras inválido!");

                return false;
            }

            return true;
        }

        public static int RetornaValueEnumStatusBlocoX(string description, bool ehTipoArquivo = false)
        {
            int enumValue;

            // Finds the StatusBlocoX member, or the TipoArquivo member when ehTipoArquivo is true,
            // whose GetDescription text equals the trimmed description ignoring case, and returns
            // its integer value. First throws InvalidOperationException when no member matches, so
            // unknown text is never mapped to a default.
            if (!ehTipoArquivo)
                enumValue =
                    Enum.GetValues(typeof(StatusBlocoX)).Cast<StatusBlocoX>()
                          .Where(n => string.Equals(n.GetDescription(), description.Trim(), StringComparison.OrdinalIgnoreCase))
                          .Select(n => new { status = (int)n, value = description }).First().status;
            else
                enumValue = Enum.GetValues(typeof(TipoArquivo)).Cast<TipoArquivo>()
                           .Where(n => string.Equals(n.GetDescription(), description.Trim(), StringComparison.OrdinalIgnoreCase))
                           .Select(n => new { status = (int)n, value = description }).First().status;

            return enumValue;
        }

        public static bool EhDataValida(string dataStr, string mask = "MM/yyyy")
        {
            DateTime resultado;
            // Exact match against mask using the invariant culture. The default mask expects
            // month, slash, four-digit year, so a month 13 fails.
            return DateTime.TryParseExact(dataStr, mask, CultureInfo.InvariantCulture, DateTimeStyles.None, out resultado);
        }

        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            // Walks the enum's public fields. A field with a DescriptionAttribute matches only on
            // that text, compared case-sensitively; a field without one matches on its name. No
            // match returns default(T), the zero value, which can look like a valid member.
            foreach (var field in typeof(T).GetFields())
            {
                var attribute = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;

                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            return default(T);
        }

    }
}
