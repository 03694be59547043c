/*
 * Opens the PDV database connection. It reads host, database, user, password and port from the PDV
 * config for PostgreSQL, or from an INI file for any other TipoBD. It then checks the required
 * values, decrypts them, stores the new connection in the ref parameter and opens it. The server
 * and database name are also published to ClsObjetos statics. Every failure, including exceptions,
 * ends as a false return, with messages shown only when booMostraMsg is true.
 */
using System;
using System.IO;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;

namespace Launcher
{
	internal class DBInteracao
	{

        /// <summary>
        /// _CN is replaced only after the values pass the checks; on an early false return it keeps
        /// whatever the caller passed in.
        /// </summary>
        public static bool AbreConexao(ref DBConexao _CN, TipoBD tipoConexao, bool booMostraMsg = true)
        {
            string server = "", data = "", user = "", passwd = "", port = "", sDateFormat = "";
            string filePathName = @"C:\Windows\siga2.ini";
            int intSeguranca = 0;

            try
            {
                if (tipoConexao == TipoBD.pgSQL)
                {
                    // A missing config file only shows a notice; reading goes on, and the
                    // resulting empty values are then caught by the check below.
                    if (!File.Exists(Environment.CurrentDirectory + "/" + ClsObjetos.strPDVConfig))
                    {
                        ClsFuncoes.Informacao("Arquivo de configuração " + ClsObjetos.strPDVConfig + " não encontrado.");
                    }

                    server = ClsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Host, false);
                    data = ClsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.DataBase, false);
                    user = ClsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.UserName, false);
                    passwd = ClsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Password, false);
                    port = ClsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Port, false);
                }
                else
                {
                    server = clsParametrosIni.IniReadString("Banco de Dados", "Servidor", "", filePathName);
                    data = clsParametrosIni.IniReadString("Banco de Dados", "Arquivo Dados", "", filePathName);
                    user = clsParametrosIni.IniReadString("Banco de Dados", "User Name", "", filePathName);
                    passwd = clsParametrosIni.IniReadString("Banco de Dados", "Password", "", filePathName);
                    port = clsParametrosIni.IniReadString("Banco de Dados", "Servidor", "", filePathName);
                    // A Security value of 1 turns on DeCrypt for the INI values further down; any
                    // other value leaves them exactly as read.
                    intSeguranca = clsParametrosIni.IniReadString("Banco de Dados", "Security", "", filePathName).ToInt32();
                }

                if (tipoConexao == TipoBD.pgSQL)
                {
                    //# Conexão de banco de dados postgree
                    sDateFormat = "yyyy-MM-dd";

                    // passwd is not part of this check.
                    if (server == "" || data == "" || user == "" || port == "")
                    {
                        ClsFuncoes.Critica("Informe os parâmetros de conexão no arquivo " + ClsObjetos.strPDVConfig);
                        return false;
                    }

                    // Decryption happens only after the emptiness check, so that check sees the
                    // stored encrypted text.
                    server = ClsFuncoes.DeCrypt(server);
                    data = ClsFuncoes.DeCrypt(data);
                    user = ClsFuncoes.DeCrypt(user);
                    passwd = ClsFuncoes.DeCrypt(passwd);
                    port = ClsFuncoes.DeCrypt(port);
                    sDateFormat = "yyyy-MM-dd";
                }
                else
                {
                    // On this path the port is not required but the password is, the opposite of
                    // the PostgreSQL branch.
                    if (server == "" || data == "" || user == "" || passwd == "")
                    {
                        ClsFuncoes.Informacao("Configure os parâmetros para conexão com a matriz.");
                        // As on pgSQL, the INI path stops before decrypting when a required value
                        // is empty.
                        return false;
                    }

                    if (intSeguranca == 1)
                    {
                        server = ClsFuncoes.DeCrypt(server);
                        data = ClsFuncoes.DeCrypt(data);
                        user = ClsFuncoes.DeCrypt(user);
                        passwd = ClsFuncoes.DeCrypt(passwd);
                        port = ClsFuncoes.DeCrypt(port);
                    }

                    // Each provider gets its own date format string, which is stored on the
                    // connection object.
                    sDateFormat = "mm/dd/yyyy";
                }

                _CN = new DBConexao
                {
                    TpProvider = tipoConexao,
                    sServer = server,
                    sDataBase = data,
                    sUser = user,
                    sPasswd = passwd,
                    sPort = port,
                    sDateFormat = sDateFormat
                };
                // These statics are set before the open attempt, so they keep the new values even
                // when the connection then fails.
                PDVNFCe.Objetos.ClsObjetos.sIpBancoDeDados = server;
                PDVNFCe.Objetos.ClsObjetos.sBaseDeDados = data;

                // The message flag is passed through to OpenConnection; the generic failure notice
                // below follows only when messages are on.
                if (!_CN.OpenConnection(booMostraMsg))
                {
                    if (booMostraMsg )
                    {
                        ClsFuncoes.Critica("Falha ao conectar na base de dados do pdv.");
                    }
                    return false;
                }

                if (booMostraMsg)
                {
                    ClsFuncoes.LogSistema("Connection open", false);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from config reading, decryption or opening all end up here and become
                // a false return.
                if (booMostraMsg)
                {
                    ClsFuncoes.Critica(ex.Message, ex);
                }
                return false;
            }
        }
    }

}
