using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;


namespace Launcher
{
  /// <summary>
  ///  Classe para manipulação da base de dados
  /// </summary>
  public class DBConexao : IDisposable


    {
        /// <summary>
        /// Nome do datatime para ser usando no formatdata.
        /// </summary>
        public string sDateFormat { get; set; } = "dd/MM/yyyy";
        #region "DECLARAÇÕES"
        /// <summary>
        /// The provider selects the SQL dialect throughout: TOP or LIMIT, date functions, and
        /// whether commands are given the transaction. OpenConnection rejects TipoBD.Nenhum.
        /// </summary>
        public PDVNFCe.Objetos.TipoBD  TpProvider;
        /// <summary>
        /// Determina qual provedor está sendo usado.
        /// Npgsql - PostgreSQL
        /// System.Data.SqlClient - SQL Server
        /// </summary>
        private string _sProviderName = string.Empty;
        /// <summary>
        /// string de conexão do banco de dados
        /// </summary>
        private string _sConnection = string.Empty;
        /// <summary>
        /// Ip ou nome da maquina servidor de banco informada
        /// </summary>
        public string sServer { get; set; }
        /// <summary>
        /// Porta informada 
        /// </summary>
        public string sPort { get; set; }
        /// <summary>
        ///  Base de dados a ser acessada
        /// </summary>
        public string sDataBase { get; set; }
        /// <summary>
        ///  Usuario a ser usado para acesso a base de dados.
        /// </summary>
        public string sUser { get; set; }
        /// <summary>
        ///  Password para acesso dados 
        /// </summary>
        public string sPasswd { get; set; }
        /// <summary>
        /// O objeto conexão não precisa gerar log e sim o objeto chamador 
        /// a propriedade desativa as gerações troca o valor para true ou false
        /// dependendo do objeto que está chamando
        /// </summary>
        public bool NaoGerarLog { get; set; }

        /// <summary>
        /// Status da conexão falso fechada / true aberta
        /// </summary>
        private bool bStateOpen = false;
        /// <summary>
        /// Status da transação falso fechada / true aberta.
        /// </summary>
        private bool bStateTrnOpen = false;
        /// <summary>
        /// Status da conexão falso fechada / true aberta
        /// </summary>
        public  bool StateOpen
        {

            get
            {
                return bStateOpen;
            }
        }
        /// <summary>
        /// Status da transação falso fechada / true aberta.
        /// </summary>
        public  bool StateTrnOpen
        {
            get
            {
                return bStateTrnOpen;
            }
        }
        /// <summary>
        /// Referencia da conexão do banco de dados.
        /// </summary>
        System.Data.IDbConnection _IdbCn { get; set; }
        /// <summary>
        /// Referencia da transação aberta para o banco de dados.
        /// </summary>
        System.Data.IDbTransaction _IdbTrn { get; set; }
        /// <summary>
        /// objeto será criado para cada provedor.
        /// </summary>
        protected internal DBAcesso IclsAcessoDB;

        /// <summary>
        /// Define o tempo limite para que o comando selecione execute
        /// </summary>
        public int CmdTimeout
        {
            get
            {
                return cmdtimeout;
            }
            set
            {
                cmdtimeout = value;
            }
        }
        /// <summary>
        /// Define o tempo limite para que o comando selecione execute
        /// </summary>
        private int cmdtimeout;
        #endregion
        /// <summary>
        /// Classe Database - Classe para manipulação da base de dados
        /// </summary>
        public DBConexao()
        {
            // This constructor leaves the connection fields null, so they must be set before
            // OpenConnection.
            IclsAcessoDB = new DBAcesso();
            // -1 marks the command timeout as unset, so getReg and ExecuteDataReader leave the
            // provider default (or the 0 set in getReg) in place.
            cmdtimeout = -1;
        }

        /// <summary>
        /// Classe Database - Classe para manipulação da base de dados
        ///  <param name="TpProvider">Determina qual provedor está sendo usado (PostgreSQL ou SQL Server)</param> 
        /// <param name="sServer">Ip ou nome da maquina servidor de banco informada</param>
        /// <param name="sPort">Porta informada </param>
        /// <param name="sDataBase">Base de dados a ser acessada</param>
        /// <param name="sUser">Usuario a ser usado para acesso a base de dados.</param>
        /// <param name="sPasswd"> Password para acesso dados </param>
        /// </summary>
        public DBConexao(PDVNFCe.Objetos.TipoBD TpProvider, string sServer, string sPort, string sDataBase, string sUser, string sPasswd)
        {
            IclsAcessoDB = new DBAcesso();
            this.TpProvider = TpProvider;
            this.sServer = sServer;
            this.sPort = sPort;
            this.sDataBase = sDataBase;
            this.sUser = sUser;
            this.sPasswd = sPasswd;
            cmdtimeout = -1;
        }
        /// <summary>
        ///  Abre a conexão com o banco de dados;
        /// </summary>
        /// <param name="booMostraMsg">Mostra as mensagens na tela.</param>
        /// <returns>verdadeira se OK ou falso se ocorreu algum erro</returns>
        public bool OpenConnection(bool booMostraMsg = true)
        {
            try
            {
                if (sDataBase == null || sDataBase.Trim().Length == 0)
                {
                    throw new Excecao("Database não informado.");
                }
                // Only PostgreSQL needs the port, because the SQL Server string has no Port key.
                if ((sPort == null || sPort.Trim().Length == 0) && TpProvider == TipoBD.pgSQL)
                {
                    throw new Excecao("Porta de acesso ao banco de dados não informada.");
                }
                if (TpProvider == TipoBD.Nenhum)
                {
                    throw new Excecao("Provedor não informado.");
                }
                if (sServer == null || sServer.Trim().Length == 0)
                {
                    throw new Excecao("Server não informado.");
                }
                if (sUser == null || sUser.Trim().Length == 0)
                {
                    throw new Excecao("User não informado.");
                }

                if (TpProvider == TipoBD.pgSQL)
                {
                    _sProviderName = "Npgsql";
                    // For PostgreSQL an empty password leaves the Password key out. The SQL Server
                    // string always includes Password=, even when it is empty.
                    if (sPasswd == null || sPasswd.Trim().Length == 0)
                    {
                        _sConnection = "Server=" + sServer + ";Port=" + sPort + ";Database=" + sDataBase + ";User Id=" + sUser + ";";
                    }
                    else
                    {
                        _sConnection = "Server=" + sServer + ";Port=" + sPort + ";Database=" + sDataBase + ";User Id=" + sUser + ";Password=" + sPasswd + ";";
                    }

                }
                else if (TpProvider == TipoBD.SQLServer)
                {
                    _sProviderName = "System.Data.SqlClient";
                    _sConnection = "Server=" + sServer+";Database="+sDataBase+";User Id="+sUser+";Password="+sPasswd+";";
                }
                // When already open, the call keeps the existing connection and returns true. New
                // values in sServer, sDataBase and the other fields take effect only after
                // CloseConnection.
                if (!bStateOpen)
                {
                    IclsAcessoDB.strConexao = _sConnection;
                    IclsAcessoDB.strProviderName = _sProviderName;
                    _IdbCn = IclsAcessoDB.ISrvCreateConnection();
                    _IdbCn.Open();
                    bStateOpen = true;
                }
            }
            catch (Exception exp)
            {
                // booMostraMsg only controls logging. Every failure is rethrown as Excecao, so
                // this method either returns true or throws.
                if (booMostraMsg)
                {
                    GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                }
                throw new Excecao("Falha ao conectar no banco de dados.Erro : " + exp.Message);
            }

            return true;

        }
        /// <summary>
        ///  Fecha a conexção com o banco de dados
        /// </summary>
        public void CloseConnection()
        {
            if (bStateOpen)
            {
                _IdbCn.Dispose();
                _IdbCn.Close();
                GeraLog("Connection close");
                _IdbCn = null;
                bStateOpen = false;
            }
            // A transaction still pending is disposed without Commit, and the flag is cleared so
            // BeginTransacion can start a new one.
            if (_IdbTrn != null)
            {
                _IdbTrn.Dispose();
                bStateTrnOpen = false;
            }
        }
        /// <summary>
        /// Inicia a transação com o banco de dados;
        /// Será necessário a execução depois das transações utilizando a opções de "Commit" para efetivar a transação ou "Rollback" para cancelar a transação aberta.
        /// </summary>
        /// <returns>verdadeiro se ok ou falso se não ocorreu erro na abertura do mesmo.</returns>
        public bool BeginTransacion()
        {
            try
            {
                // Failures here show a message and return false instead of throwing, so callers
                // must check the result.
                if (!bStateOpen)
                {
                    ClsFuncoes.Informacao("Não é possível abrir transação com o banco de dados fechado.");
                    return false;
                }

                // Only one transaction at a time. Asking for a second while one is open returns
                // false and leaves the first untouched.
                if (!bStateTrnOpen)
                {
                    _IdbTrn = _IdbCn.BeginTransaction();
                    bStateTrnOpen = true;
                    GeraLog("begin");
                    return true;
                }
                else
                {
                    ClsFuncoes.Informacao("Existe uma transação no banco de dados aberta anteriormente.");
                    return false;
                }
            }
            catch (Exception exp)
            {
                ClsFuncoes.Informacao("Falha ao abrir transação. \n" + exp.Message);
                return false;
            }
        }
        /// <summary>
        /// Efetiva a transação
        /// </summary>
        /// <returns>Retorna verdadeiro se efetivou a transação</returns>
        public bool CommitTransacion()
        {
            // With no open transaction this returns false and does nothing, and Rollback below
            // works the same way.
            if (bStateTrnOpen)
            {
                _IdbTrn.Commit();
                GeraLog("commit;");
                bStateTrnOpen = false;
                return true;
            }
            return false;
        }
        /// <summary>
        ///  Cancela a transação.
        /// </summary>
        /// <returns>retorna verdadeiro se cancelada transação;</returns>
        public bool RollbackTransacion()
        {
            if (bStateTrnOpen)
            {
                _IdbTrn.Rollback();
                GeraLog("rollback;");
                bStateTrnOpen = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Retorna um dataset de uma tabela ou dos parametros da tabela ou outro.
        /// </summary>
        /// <param name="DsRet">Dataset para dados de retorno.</param>
        /// <param name="strTabela">Tabela para busca do conteudo.</param>
        /// <param name="strCampos">Lista de campos para busca</param>
        /// <param name="strCriterio">Cluasula where quando houver.</param>
        /// <param name="strOrdem">Ordem a ser utilizada quando houver.</param>
        /// <param name="intQtMaxReg">Quantidade maxima de registros a retornar caso não informado todos serão retornados.</param>
        /// <param name="timeout">Se timeout falso então não executa o comando selecione para timeout no banco de dados retornando o valor para default se existir.</param>
        /// <returns>Verdadeiro caso retorne dados falso caso não retorne dados. se houver erro será levantada excessão</returns>
        public bool getReg(ref DataSet DsRet, string strTabela, string strCampos, string strCriterio, string strOrdem = "", int intQtMaxReg = 0, bool timeout=false)
        {
            StringBuilder strSql = new StringBuilder();

            DsRet = new DataSet();

            if (strTabela == null)
            {
                throw new Excecao("Nome da tabela não informado para execução de comando.");
            }
            if (strCampos == null)
            {
                throw new Excecao("Nome da tabela não informado para execução de comando.");
            }
            if (strTabela.Trim().Length == 0)
            {
                throw new Excecao("Nome da tabela não informado para execução de comando.");
            }
            if (strCampos.Trim().Length == 0)
            {
                throw new Excecao("Campos da tabela não informado para execução de comando.");
            }
            strSql.Append("SELECT ");
            // SQL Server limits rows with TOP right after SELECT, and PostgreSQL with LIMIT at the
            // end, after ORDER BY. For intQtMaxReg 5, fields "a,b", table X and order "a": SQL
            // Server gives "SELECT  TOP 5 a,b FROM X ORDER BY a" and PostgreSQL gives "SELECT a,b
            // FROM X ORDER BY a LIMIT 5". A value of 0 or less means no limit.
            if (intQtMaxReg > 0 && TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
            {
                strSql.Append(" TOP " + intQtMaxReg.ToString() + " ");
            }

            strSql.Append(strCampos + " FROM " + strTabela);

            // strCriterio has no default and must not be null. An empty string means no WHERE
            // clause, and an empty strOrdem likewise means no ORDER BY.
            if (strCriterio.Length > 0)
            {
                strSql.Append(" WHERE " + strCriterio);
            }

            if (strOrdem.Length > 0)
            {
                strSql.Append(" ORDER BY " + strOrdem);
            }
            if (intQtMaxReg > 0 && TpProvider == PDVNFCe.Objetos.TipoBD.pgSQL)
            {
                strSql.Append(" LIMIT " + intQtMaxReg.ToString());
            }
            try
            {
                IDbCommand dbCmd = null;

                dbCmd = IclsAcessoDB.ISrvCreateCommand();

                GeraLog(strSql.ToString());
                dbCmd.CommandText = strSql.ToString();
                dbCmd.Connection = _IdbCn;
                // The Transaction is assigned only for SQL Server. SqlClient rejects a command on
                // a connection with a pending local transaction unless the command carries that
                // transaction, while Npgsql enlists commands in the connection's open transaction
                // by itself. This same provider check appears before every command in the class.
                if (TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }
                // With timeout false, CommandTimeout 0 means no time limit for the first
                // execution. If cmdtimeout has been set, it then replaces that value before the
                // adapter's Fill.
                if (!timeout)
                {
                    dbCmd.CommandTimeout = 0;
                }

                // This runs the statement once, and Fill below runs it again to load the rows. Any
                // side effect of strSql therefore happens twice.
                dbCmd.ExecuteNonQuery();


                DbDataAdapter adp = IclsAcessoDB.ISrvCreateAdapter();
                // cmdtimeout -1 means "not set". Only values of 0 or more override the command's
                // timeout.
                if (cmdtimeout > -1)
                {
                    dbCmd.CommandTimeout = cmdtimeout;
                }
                adp.SelectCommand = (DbCommand)dbCmd;
                adp.Fill(DsRet);
                // A SELECT always yields at least one table after Fill, so true means at least one
                // row came back.
                if (DsRet.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Erro - " + exp.Message);

            }
        }
        /// <summary>
        /// Busca registro pelo texto SQL, com log.
        /// </summary>
        public bool getReg(ref DataSet DsRet, StringBuilder strSql, eTpExecuteSql tpExecuteSql)
        {
            // The enum is passed as its int value, and the log is written only when that value is
            // 1.
            return getReg(ref DsRet, strSql, (int)tpExecuteSql);
        }

        /// <summary>
        /// Busca registro no banco de dados
        /// </summary>
        /// <param name="DsRet">Dataset para receber o conteudo buscado</param>
        /// <param name="strSql">Stringbuilder para com a string sql para busca</param>
        /// <param name="intLog">0 desativar o log</param>
        /// <returns>verdadeiro quando encontrar algo e falso quando não encontra nada</returns>
        public bool getReg(ref DataSet DsRet, StringBuilder strSql, int intLog = 1)
        {
            try
            {
                IDbCommand dbCmd = null;

                DsRet = new DataSet();

                if (strSql.Length == 0)
                {
                    throw new Excecao("String SQL não informada.");
                }

                dbCmd = IclsAcessoDB.ISrvCreateCommand();
                // Any value other than 1 turns logging off. It also changes error handling: with
                // logging on, failures are wrapped in Excecao; with logging off, the original
                // exception is rethrown.
                if (intLog == 1)
                {
                    GeraLog(strSql.ToString());
                }
                dbCmd.CommandText = strSql.ToString();
                dbCmd.Connection = _IdbCn;
                if (TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }
                // This overload always runs without a time limit and ignores cmdtimeout.
                dbCmd.CommandTimeout = 0;
                dbCmd.ExecuteNonQuery();


                DbDataAdapter adp = IclsAcessoDB.ISrvCreateAdapter();
                adp.SelectCommand = (DbCommand)dbCmd;
                adp.Fill(DsRet);
                if (DsRet.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }

            catch (Exception exp)
            {
                if (intLog == 1)
                {
                    GeraLog(exp.Message + "\n" + exp.StackTrace);
                    throw new Excecao("Erro - " + exp.Message);
                }
                else
                {
                    throw;
                }
            }
        }



        /// <summary>
        /// Busca uma lista de registro e devolve em um dbdata reader.
        /// </summary>
        /// <param name="strSQL">Comando SQL da busca.</param>
        /// <param name="drRet">DataReader que recebe o resultado.</param>
        /// <param name="bFuncAgregadas">não utilizado</param>
        /// <returns>Verdadeiro quando o comando foi executado.</returns>
        private bool ExecuteDataReader(StringBuilder strSQL, ref IDataReader drRet, bool bFuncAgregadas = false)
        {
            IDbCommand dbCmd = null;

            dbCmd = IclsAcessoDB.ISrvCreateCommand();
            try
            {
                try
                {
                    // The reader passed in is closed before the reference is reused. A failure to
                    // close it is only logged.
                    if (drRet != null)
                    {
                        drRet.Close();
                    }
                }
                catch (Exception exp)
                {
                    GeraLog(exp.Message);
                }

                GeraLog("consulta datareader");
                GeraLog(strSQL.ToString());

                dbCmd.CommandText = strSQL.ToString();
                dbCmd.Connection = _IdbCn;
                if (TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }
                if (cmdtimeout > -1)
                {
                    dbCmd.CommandTimeout = cmdtimeout;
                }

                // The open reader is handed to the caller, who owns it and must Close it.
                // Disposing the command does not close it.
                drRet = dbCmd.ExecuteReader();

                try
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                catch (Exception exc)
                {
                    GeraLog(exc.Message);
                    exc = null;
                }

                return true;

            }
            catch (Exception exp)
            {
                GeraLog(exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Erro - " + exp.Message);
            }
        }

        /// <summary>
        /// Busca o campo primaryk da entidade FieldID independente do cliente,quando não existir uma FieldID corresponde ao banco retorna false.
        /// Para que seja possivel haver o FieldID é necessario que o campo exista no cliente pois ela é personalizada para cada um.
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="Entity">Objeto da entidade.</param>
        /// <param name="sFieldID">Recebe o nome do campo FieldID.</param>
        /// <returns>Verdadeiro quando encontrado.</returns>
        public bool getNameFieldID<T>(ref T Entity, ref string sFieldID) where T : class
        {
            try
            {
                // The FieldID property holds the name of the ID column, not its value. A type
                // without FieldID makes GetProperty return null, and the resulting exception is
                // wrapped, so this method never returns false.
                System.Reflection.PropertyInfo PropertyeField = typeof(T).GetProperty("FieldID");
                sFieldID = PropertyeField.GetValue(Entity, null).ToString();

                return true;
            }
            catch (Exception exp)
            {
                GeraLog(exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao buscar o campo principal da chave na tabela " + typeof(T).Name + " atraves do objeto.\nErro : " + exp.Message);
            }
        }
        /// <summary>
        /// Busca as chave primarias de uma tabela através de um objeto passado pela entidade
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="Entity">Objeto passado </param>
        /// <param name="bSemCampoID">Quando verdadeiro faz a busca porem não inclui a FieldID</param>
        /// <returns>Clausula where com as chaves primarias.</returns>
        public string getPrimaryKeys<T>(ref T Entity, bool bSemCampoID = false) where T : class
        {
            try
            {
                string strColuna = string.Empty;
                DataSet dsRetorno = new DataSet();
                string szCampoKey = string.Empty;
                string szFieldId = string.Empty;

                string szWhere = string.Empty;
                ClassToDataTable<T>(ref strColuna, Entity);

                System.Data.Common.DbDataAdapter da = IclsAcessoDB.ISrvCreateAdapter();
                da.SelectCommand = (DbCommand)IclsAcessoDB.ISrvCreateCommand();
                if (strColuna.Trim() == "")
                {
                    strColuna = "*";
                }
                // WHERE 1 <> 1 returns no rows, but with MissingSchemaAction.AddWithKey, Fill
                // still loads the column schema, including the table's primary key, which is read
                // below. The class name must equal the table name and the property names must
                // equal the column names.
                System.Text.StringBuilder strBusca = new StringBuilder(string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", strColuna, typeof(T).Name));

                GeraLog(strBusca.ToString());
                da.SelectCommand.CommandText = strBusca.ToString();
                da.SelectCommand.Connection = (System.Data.Common.DbConnection)_IdbCn;
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    da.SelectCommand.Transaction = (System.Data.Common.DbTransaction)_IdbTrn;
                }
                da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                da.Fill(dsRetorno, typeof(T).Name);

                System.Data.DataColumn[] dColuna = dsRetorno.Tables[0].PrimaryKey;
                // GetUpperBound(0) is -1 for an empty array, so this rejects tables without a
                // primary key.
                if (dColuna.GetUpperBound(0) < 0)
                {
                    throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");
                }

                // bSemCampoID drops the key column named by FieldID from the clause, leaving only
                // the other key columns to scope MAX. With keys (cd_loja, cd_venda), FieldID
                // "cd_venda" and cd_loja 3, the result is "cd_loja = 3". A single-column key gives
                // an empty string.
                if (bSemCampoID == true)
                {
                    if (!getNameFieldID<T>(ref Entity, ref szFieldId))
                    {
                        return "";
                    }
                }
                for (int i = 0; i <= dColuna.GetUpperBound(0); i++)
                {
                    szCampoKey = dColuna[i].ColumnName;

                    if (bSemCampoID)
                    {
                        if (szFieldId != szCampoKey)
                        {
                            System.Reflection.PropertyInfo PropertyeField = typeof(T).GetProperty(szCampoKey);
                            if (szWhere.Length > 0)
                            {
                                szWhere += " AND ";
                            }
                            var Valor = PropertyeField.GetValue(Entity, null);
                            if (Valor.IsDate())
                                szWhere += szCampoKey + " = " + Valor.PreparaData();
                            else if (PropertyeField.PropertyType == typeof(string))
                            {
                                // Single quotes inside string keys are doubled, so d'agua becomes
                                // 'd''agua'.
                                szWhere += szCampoKey + " = '" + Convert.ToString(Valor).Replace("'", "''") + "'";
                            }
                            else
                            {
                                szWhere += szCampoKey + " = " + Valor;
                            }
                        }
                    }

                    else
                    {
                        System.Reflection.PropertyInfo PropertyeField = typeof(T).GetProperty(szCampoKey);
                        if (szWhere.Length > 0)
                        {
                            szWhere += " AND ";
                        }
                        var Valor = PropertyeField.GetValue(Entity, null);
                        if (Valor != null)
                        {
                            if (Valor.IsDate())
                                szWhere += szCampoKey + " = " + Valor.PreparaData();
                            else if (PropertyeField.PropertyType == typeof(string))
                            {
                                szWhere += szCampoKey + " = '" + Convert.ToString(Valor).Replace("'", "''") + "'";
                            }
                            else
                            {
                                szWhere += szCampoKey + " = " + Valor;
                            }
                        }
                    }
                }

                return szWhere;
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "-" + exp.StackTrace);
                throw new Excecao("Falha ao buscar chave primaria da tabela " + typeof(T).Name + " atraves do objeto.\nErro : " + exp.Message);
            }
        }
        /// <summary>
        /// Busca as chave primarias de uma tabela através de um datatable, parametro de busca e datatable
        /// </summary>
        /// <param name="objTable">Objeto </param>
        /// <param name="ObjParametro">Lista de parametros </param>
        /// <param name="TabValores">Datatable que será ultilizado na criação de parametro.</param>
        /// <param name="iLinha">numero da linha que seŕa ultilizado na criação dos parametros.</param>
        /// <returns>Clausula where com os parametros das chaves.</returns>
        private string getPrimaryKeys(System.Data.DataTable objTable, ref List<System.Data.IDbDataParameter> ObjParametro, System.Data.DataTable TabValores, int iLinha)
        {
            string szData = string.Empty;
            string szCampoKey = string.Empty;
            string szParam = string.Empty;
            // Key parameters are named @P plus the column, for example keys (a, b) give "a = @Pa
            // AND b = @Pb". This keeps them apart from the SET parameters of the same columns,
            // which use the column name itself.
            var objColuna = objTable.PrimaryKey;

            object value;
            System.Data.IDbDataParameter ObjParTemp;
            for (int i = 0; i <= objColuna.GetUpperBound(0); i++)
            {
                szCampoKey = objColuna[i].ColumnName;
                if (i == 0)
                {
                    szData = szCampoKey + " = @P" + szCampoKey;
                }
                else
                {
                    szData = szData + " AND " + szCampoKey + " = @P" + szCampoKey;
                }
                szParam = "@P" + szCampoKey;
                // Row iLinha of TabValores must contain every primary key column of objTable.
                // DateTime values are typed as DbType.Date and everything else takes the
                // provider's inferred type.
                value = TabValores.Rows[iLinha][szCampoKey];
                if (value is DateTime)
                {
                    ObjParTemp = IclsAcessoDB.ISrvCreateParameter(szParam, DbType.Date, value);
                }
                else
                {
                    ObjParTemp = IclsAcessoDB.ISrvCreateParameter(szParam, value);
                }
                ObjParametro.Add(ObjParTemp);
            }
            return szData;
        }
        /// <summary>
        /// Dado uma determina classe passada por referencia será feita a busca no banco de dados retornando todos os dados na entidade
        /// </summary>
        /// <typeparam name="T">Classe para entidade de variavel passada por referencia o Entity</typeparam>
        /// <param name="Entity">Objeto com a classe a ser utilizada.</param>
        /// <param name="intLog">0 desativar a geração de log default é 1 </param>
        /// <returns>Verdadeira quando encontrar algum registro falso quando não encontrar nada</returns>
        public bool getReg<T>(ref T Entity, int intLog = 1) where T : class
        {
            string szCampos = string.Empty;
            DataSet dsRegistros = new DataSet();
            System.Text.StringBuilder sSql;

            string szPrimaryKeys = string.Empty;


            // Every public property except FieldID is selected, so each property must exist as a
            // column of the table named after the type.
            foreach (System.Reflection.PropertyInfo Property in typeof(T).GetProperties())
            {
                if (Property.Name != "FieldID")
                {
                    szCampos += Property.Name + ",";
                }
            }
            szCampos = szCampos.Left(szCampos.Length - 1);

            sSql = new StringBuilder(string.Format("SELECT {0} FROM {1} ", szCampos, typeof(T).Name));
            // The WHERE clause uses every primary key column with the entity's current values, so
            // those key properties must be filled in before the call.
            szPrimaryKeys = getPrimaryKeys<T>(ref Entity, false);
            if (szPrimaryKeys.Length == 0)
            {
                throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");
            }
            else
                sSql.AppendFormat("WHERE {0}", szPrimaryKeys);
            if (getReg(ref dsRegistros, sSql, intLog))
            {
                // If several rows match, each one overwrites the entity in turn and the last row
                // wins. A full key match yields at most one row.
                for (int i = 0; i < dsRegistros.Tables[0].Rows.Count; i++)
                {
                    for (int j = 0; j < dsRegistros.Tables[0].Columns.Count; j++)
                    {
                        string strCampos = dsRegistros.Tables[0].Columns[j].ColumnName;
                        System.Reflection.PropertyInfo Property = typeof(T).GetProperty(strCampos);
                        // DBNull converts to an empty string, so NULL dates leave the property as
                        // it was, and so do NULL values of other types, which are skipped below.
                        if (Property.PropertyType == typeof(DateTime))
                        {
                            if (!(dsRegistros.Tables[0].Rows[i][strCampos] == null))
                                if (dsRegistros.Tables[0].Rows[i][strCampos].ToString().Length > 0)
                                    Property.SetValue(Entity, Convert.ChangeType(dsRegistros.Tables[0].Rows[i][strCampos], TypeCode.DateTime), null);
                        }
                        else if (Property.PropertyType.IsEnum)
                        {
                            if (dsRegistros.Tables[0].Rows[i][strCampos] != null && dsRegistros.Tables[0].Rows[i][strCampos] != DBNull.Value)
                            {
                                // Enum columns are read as Int32 before being assigned.
                                Property.SetValue(Entity, Convert.ChangeType(dsRegistros.Tables[0].Rows[i][strCampos], TypeCode.Int32), null);
                            }
                        }
                        else
                        {
                            if (dsRegistros.Tables[0].Rows[i][strCampos] != null&& dsRegistros.Tables[0].Rows[i][strCampos] != DBNull.Value)
                                Property.SetValue(Entity, Convert.ChangeType(dsRegistros.Tables[0].Rows[i][strCampos], Property.PropertyType), null);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Busca registro no banco de dados
        /// </summary>
        /// <param name="drRet">DataReader para guardar os registros</param>
        /// <param name="strSQL">Stringbuilder com o SQL</param>
        /// <param name="bFuncAgregadas">não utilizado</param>
        /// <returns>Verdadeiro quando o comando foi executado.</returns>
        public bool getReg(ref IDataReader drRet, StringBuilder strSQL, bool bFuncAgregadas = false)
        {
            try
            {
                if (strSQL.Length == 0)
                {
                    throw new Excecao("String SQL não informada.");
                }
                if (!ExecuteDataReader(strSQL, ref drRet, bFuncAgregadas))
                {
                    return false;
                }

                return true;
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "-" + exp.StackTrace);
                throw new Excecao("Erro - " + exp.Message);
            }
        }

        /// <summary>
        /// Faz a busca do campo chave passado em uma determinda tabela e classe passada e buscar o proximo numero 1 a mais para ser utilizado na inserção de novo registro acrescentando 1 ao numero se nao tiver nada é 1.
        /// </summary>
        /// <typeparam name="T">Classe para entidade de variavel passada por referencia o Entity</typeparam>
        /// <param name="objClass">Obejto passado por referencia para ser feita a busca no campo passado. </param>
        /// <returns>Verdadeiro caso ocorra sem erro e falso caso ocorra erro.</returns>
        public bool generateNextID<T>(ref T objClass) where T : class
        {
            double xCodigo = 0;
            string strColunaPK;
            string sFieldID;
            try
            {
                // The value of FieldID names the column that receives the new ID. An entity type
                // without FieldID returns false and is left unchanged.
                System.Reflection.PropertyInfo PropertyeField = typeof(T).GetProperty("FieldID");
                if (PropertyeField == null)
                {    // Entidade sem o FieldID
                    return false;

                }
                else
                {
                    sFieldID = PropertyeField.GetValue(objClass, null).ToString();
                }
                strColunaPK = getPrimaryKeys<T>(ref objClass, true);
                // The next ID is MAX of the FieldID column, restricted to the current values of
                // the other key columns, plus 1. For example, a MAX of 41 gives 42.
                if (generateNextID(ref xCodigo, typeof(T).Name, sFieldID, strColunaPK))
                {

                    // A result of 0 is raised to 1, so the first ID assigned is at least 1.
                    if (xCodigo == 0)
                    {
                        xCodigo = 1;

                    }

                    PropertyeField = typeof(T).GetProperty(sFieldID);
                    // The double is converted to the property's own type, for example 42.0 becomes
                    // an int property value of 42.
                    PropertyeField.SetValue(objClass, Convert.ChangeType(xCodigo, PropertyeField.PropertyType), null);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "-" + exp.StackTrace);
                throw new Excecao(exp.Message);
            }

        }
        /// <summary>
        ///  Faz a busca do campo chave passado em uma determinda tabela e buscar o proximo numero 1 a mais para ser utilizado na inserção de novo registro acrescentando 1 ao numero se nao tiver nada é 1
        /// </summary>
        /// <param name="dblCodigo">Variavel passada para retorno do resultado, passada a referencia.</param>
        /// <param name="strTabela">O nome da tabela a ser a feita pesquisa dos numeros ou o nome da sequence quando utilizada.</param>
        /// <param name="strCampoChave">Campo do codigo a ser buscado</param>
        /// <param name="strCrit">Criterio para pesquisa where deve ser usado apenas a clausula.</param>
        /// <param name="bSequence">Determina se usa uma sequencia ou busca.</param>
        /// <returns>Verdadeiro quando ok.</returns>
        public bool generateNextID(ref double dblCodigo, string strTabela, string strCampoChave, string strCrit, bool bSequence = false)
        {
            IDataReader dreader = null;
            StringBuilder sSql = new StringBuilder();
            try
            {
                // bSequence uses PostgreSQL's nextval with strTabela as the sequence name. strCrit
                // is still appended as a WHERE clause in both forms and must not be null.
                if (bSequence)
                {
                    sSql.Append("SELECT nextval('" + strTabela + "') as NextID");

                }
                else
                {
                    sSql.AppendFormat("SELECT MAX({0}) as NextID FROM {1} ", strCampoChave, strTabela);
                }
                if (strCrit.Length > 0)
                {
                    sSql.AppendFormat(" WHERE {0}", strCrit);
                }
                if (getReg(ref dreader, sSql, false))
                {
                    // Every row is read and the last one wins. Both queries return a single row.
                    while (dreader.Read())
                    {
                        if (bSequence == true)
                        {
                            // A sequence value is used as returned, while MAX gets + 1 below.
                            dblCodigo = dreader["NextID"].ToDouble();
                        }
                        else
                        {
                            dblCodigo = dreader["NextID"].ToDouble() + 1;
                        }


                    }
                    dreader.Close();
                    dreader = null;
                }
            }
            catch (Exception exp)
            {
                if (dreader != null)
                    dreader.Close();
                GeraLog("Erro:" + exp.Message + "-" + exp.StackTrace);
                throw new Excecao("Falha ao buscar proximo codigo \n" + exp.Message);

            }

            // Any path that does not throw returns true. A query that returns no row leaves
            // dblCodigo unchanged.
            return true;
        }
        /// <summary>
        /// Faz a busca do maximo campo chave passado em uma determinda tabela e classe passada.
        /// </summary>
        /// <typeparam name="T">Classe para entidade de variavel passada por referencia o Entity</typeparam>
        /// <param name="objClass">Obejto passado por referencia para ser feita a busca no campo passado. </param>
        /// <returns>Verdadeiro caso ocorra sem erro e falso caso ocorra erro.</returns>
        public bool getMaxID<T>(ref T objClass) where T : class
        {
            double Codigo = 0;
            string strColunaPK = string.Empty;
            string sFieldID = string.Empty;
            try
            {

                System.Reflection.PropertyInfo objPropertyField = typeof(T).GetProperty("FieldID");
                if (objPropertyField == null)
                {    // Entidade sem o FieldID
                    return false;

                }
                else
                {
                    sFieldID = objPropertyField.GetValue(objClass, null).ToString();
                }
                strColunaPK = getPrimaryKeys<T>(ref objClass, true);
                // For entity types whose name contains "PDV_VD", the maximum is also scoped by the
                // entity's cd_cx value when the key clause does not already mention CD_CX
                // (compared case-insensitively). Such types must expose a cd_cx property.
                if ((typeof(T).Name.Contains("PDV_VD")) && !strColunaPK.ToUpper().Contains("CD_CX"))
                {

                    string sCx = typeof(T).GetProperty("cd_cx").GetValue(objClass, null).ToString();
                    strColunaPK = strColunaPK + " AND CD_CX = " + sCx;
                }

                // Unlike generateNextID, this stores the current maximum with no + 1 and no
                // raising of 0 to 1.
                if (getMaxID(ref Codigo, typeof(T).Name, sFieldID, strColunaPK))
                {

                    objPropertyField = typeof(T).GetProperty(sFieldID);
                    objPropertyField.SetValue(objClass, Convert.ChangeType(Codigo, objPropertyField.PropertyType), null);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "-" + exp.StackTrace);
                throw new Excecao(exp.Message);

            }

        }

        /// <summary>
        /// Busca o maximo valor de uma chave e coluna em uma determinada tabela e passa o resultado a referencia.
        /// </summary>
        /// <param name="dblCodigo">Variavel passada para referência e retorno da fução.</param>
        /// <param name="strTabela">Tabela a ser feita busca.</param>
        /// <param name="strCampoChave">Campo chave a ser feita a busca.</param>
        /// <param name="strCrit">clausula where da busca.</param>
        /// <returns>Verdadeiro quando ok, falso quando ocorrer erro.</returns>
        public bool getMaxID(ref double dblCodigo, string strTabela, string strCampoChave, string strCrit)
        {
            IDataReader dreader = null;
            StringBuilder sSql = new StringBuilder();

            try
            {
                if (strCrit.Length > 0)
                {
                    strCrit = "WHERE " + strCrit;
                }
                sSql.AppendFormat("SELECT MAX({0}) as MaxID FROM {1} {2}", strCampoChave, strTabela, strCrit);
                if (getReg(ref dreader, sSql, false))
                {
                    while (dreader.Read())
                    {
                        dblCodigo = dreader["MaxID"].ToDouble();
                    }

                    dreader.Close();
                    dreader = null;

                }

            }
            catch (Exception exp)
            {
                if (dreader != null)
                    dreader.Close();
                GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao buscar o valor maximo da chave \n" + exp.Message);

            }

            // Returns true on every path that does not throw. When no row is read, dblCodigo keeps
            // the value the caller passed.
            return true;
        }
        /// <summary>
        /// Busca a data no banco de dados
        /// </summary>
        /// <returns>Data no formato de sDateFormat</returns>
        public string GetDataDB()
        {
            StringBuilder stbSql;
            DataSet dsRegistros = new DataSet();
            stbSql = new StringBuilder();
            // Any other provider value leaves the SQL empty, and getReg then throws "String SQL
            // não informada.".
            if (this.TpProvider == PDVNFCe.Objetos.TipoBD.pgSQL)
            {
                // Current_Date has no time part. The result is formatted with sDateFormat, which
                // defaults to dd/MM/yyyy.
                stbSql.Append("SELECT Current_Date AS date");
            }
            else if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
            {
                stbSql.Append("SELECT getdate() AS date");
            }
            // intLog 0 keeps these reads out of the log and rethrows errors without wrapping. An
            // empty result returns an empty string.
            if (getReg(ref dsRegistros, stbSql, 0))
            {
                return dsRegistros.Tables[0].Rows[0]["date"].FormatarData(sDateFormat);
            }

            return string.Empty;
        }
        /// <summary>
        /// Retorna a hora do banco de dados
        /// </summary>
        /// <returns>string retornando a hora do banco de dados</returns>
        public string GetHoraDB()
        {
            StringBuilder stbSql;
            DataSet dsRegistros = new DataSet();
            stbSql = new StringBuilder();
            if (this.TpProvider == PDVNFCe.Objetos.TipoBD.pgSQL)
            {
                stbSql.Append("SELECT current_timestamp AS date");
            }
            else if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
            {
                stbSql.Append("SELECT getdate() AS date");
            }
            if (getReg(ref dsRegistros, stbSql, 0))
            {
                // HH gives 24-hour time.
                return dsRegistros.Tables[0].Rows[0]["date"].FormatarData("HH:mm:ss");
            }

            return string.Empty;
        }
        /// <summary>
        /// Data concatenada com a hora do banco de dados.
        /// </summary>
        /// <returns>string containda a data e a hora</returns>
        public string GetDataHoraDB()
        {

            StringBuilder stbSql;
            DataSet dsRegistros = new DataSet();
            stbSql = new StringBuilder();
            if (this.TpProvider == PDVNFCe.Objetos.TipoBD.pgSQL)
            {
                stbSql.Append("SELECT current_timestamp AS date");
            }
            else if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
            {
                stbSql.Append("SELECT getdate() AS date");
            }
                if (getReg(ref dsRegistros, stbSql, 0))
            {
                return dsRegistros.Tables[0].Rows[0]["date"].FormatarData(sDateFormat+" HH:mm:ss");
            }
            return "";
        }
        /// <summary>
        /// Busca a data hora do banco de dados no formato utc.
        /// </summary>
        /// <param name="strData">Para busca data em uma determinada data especifica passar se não pesquisa data atual.</param>
        /// <returns>Data e hora retornadas pelo banco de dados.</returns>
        public string getDataHoraDBUtc(string strData="")
        {
            StringBuilder stbSql;
            DataSet dsRegistros = new DataSet();
            stbSql = new StringBuilder();
            if (this.TpProvider == PDVNFCe.Objetos.TipoBD.pgSQL)
            {
                if (strData == "")
                {
                    // The date and time come out in 24-hour form, followed by the session's
                    // whole-hour offset and a fixed ":00". A session at UTC-3 gets "-03:00", and a
                    // positive offset gets a space where the sign goes, because to_char with '00'
                    // keeps a sign position. The offset always comes from now(), even when strData
                    // is given.
                    stbSql.Append("SELECT to_char(current_timestamp,'YYYY-MM-DDThh24:MI:ss') || to_char(extract(timezone_hour from now()) ,'00') || ':00' AS date");
                }
                else
                    stbSql.Append("SELECT to_char('" + strData.Replace("'", "''") + "'::timestamp without time zone,'YYYY-MM-DDThh24:MI:ss') || to_char(extract(timezone_hour from now()) ,'00') || ':00' AS date");
            }
            else if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
            {
                // On SQL Server, strData is ignored and the value is getdate() turned to text by
                // the current culture, without an offset.
                stbSql.Append("SELECT getdate() AS date");
            }
            if (getReg(ref dsRegistros, stbSql, 0))
            {
                return dsRegistros.Tables[0].Rows[0]["date"].ToString();
            }
            return "";
        }
        /// <summary>
        /// Inserir um datatable dinamicamente
        /// </summary>
        /// <param name="Dt">Datatable com os dados a serem inseridos no banco de dados</param>
        /// <returns>Verdadeiro ok , falso não inseriu.</returns>
        public bool InsertDataTable(DataTable Dt)
        {
            try
            {
                string szCampos = string.Empty;
                for (int i = 0; i < Dt.Columns.Count; i++)
                {
                    szCampos = szCampos + Dt.Columns[i].ColumnName + ",";
                }
                // Only rows in the Added state are inserted. Rows added with Rows.Add qualify,
                // while rows after AcceptChanges are Unchanged and are skipped. Dt.TableName must
                // be the database table.
                szCampos = szCampos.Left(szCampos.Length - 1);

                DbDataAdapter adapter = IclsAcessoDB.ISrvCreateAdapter();
                adapter.SelectCommand = (DbCommand)IclsAcessoDB.ISrvCreateCommand();
                adapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", szCampos, Dt.TableName);
                adapter.SelectCommand.Connection = (System.Data.Common.DbConnection)_IdbCn;

                adapter.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;


                // The command builder derives the INSERT from the schema of the SELECT above,
                // which is why that SELECT names exactly the columns and the single table of Dt.
                System.Data.Common.DbCommandBuilder dbComBuilder = IclsAcessoDB.ISrvCreateCommandBuilder();
                dbComBuilder.DataAdapter = adapter;
                adapter.InsertCommand = dbComBuilder.GetInsertCommand();

                adapter.Update(Dt);
                return true;
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao inserir no banco de dados.\nErro : " + exp.Message);

            }
        }


        /// <summary>
        /// Insere registro no banco dinamicamente usando classe gerada pela struct do banco.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto </typeparam>
        /// <param name="Entity">Classe a ser gravado no banco de dados:</param>
        /// <param name="bGenerateID">Determina se faz a busca do ultimo valor da chave independente o codigo passado e gerar um novo numero antes do insert sendo gerando um novo numero maior ou igual a busca por isso não vale a informação passado anteriormente.</param>
        /// <param name="booIDSequence">Determina será utilizado a sequence para poder pegar a sequencia posterior. /false vale informação passada anteriormente.</param>
        /// <param name="booGeraLog">Ativar a geração de log</param>
        /// <returns>Retorna verdadeiro caso ok ou falso quando ocorrer erro.</returns>
        public bool InsertClass<T>(T Entity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            string szInserir = string.Empty;
            string szValorCampo = string.Empty;
            StringBuilder szComando = new StringBuilder();
            StringBuilder szQuery = new StringBuilder();
            StringBuilder objValorCampo = new StringBuilder();
            bool booIsToContinue;
            string szFieldID = string.Empty;
            try
            {
                // Only SQL Server combined with booIDSequence skips ID generation. Every other
                // combination takes the else branch, so on PostgreSQL booIDSequence still leads to
                // generateNextID<T>, which uses MAX + 1 and not a sequence.
                if (booIDSequence && this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    System.Reflection.PropertyInfo Property;
                    Property = typeof(T).GetProperty("FieldID");
                    if (Property == null)
                    {    // Entidade sem o FieldID
                        return false;

                    }
                    else
                    {
                        szFieldID = Property.GetValue(Entity, null).ToString();
                    }
                }
                else
                {
                    if (bGenerateID)
                    {
                        // The return value is ignored. An entity without a FieldID property, or
                        // one whose generation yields false, is inserted with the key values it
                        // already holds.
                        this.generateNextID(ref Entity);
                    }

                }


                szInserir = string.Empty;
                szComando.Clear();
                szInserir = string.Format("INSERT INTO {0} ", typeof(T).Name);
                szQuery.Clear();
                szComando.AppendFormat("INSERT INTO {0} ", typeof(T).Name);
                System.Data.IDbCommand dbCommand = IclsAcessoDB.ISrvCreateCommand();

                System.Data.IDbDataParameter dbParametro = null;
                int i = 0;
                szValorCampo = " (";
                objValorCampo.Append(" VALUES (");
                foreach (System.Reflection.PropertyInfo Property in typeof(T).GetProperties())
                {
                    booIsToContinue = false;
                    // With booIDSequence on SQL Server, the column named by FieldID is left out of
                    // the INSERT, so the database supplies its value. On PostgreSQL this flag
                    // changes nothing here; the ID comes from generateNextID when bGenerateID is
                    // set.
                    if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer & (Property.Name == szFieldID) & booIDSequence == true)
                    {
                        booIsToContinue = true;
                    }
                    // Properties whose value is null are left out of the column list, so the
                    // database default applies to them. Value-type properties are never null and
                    // are always sent.
                    if ((Property.Name != "FieldID") && Property.GetValue(Entity, null) != null && booIsToContinue == false)
                    {


                        // i counts only the columns actually emitted, so commas go between emitted
                        // columns, even when skipped properties come first.
                        if (i > 0)
                        {
                            szValorCampo += ",";
                            objValorCampo.Append(",");
                            szQuery.Append(",");
                        }
                        szValorCampo += string.Format(" {0}", Property.Name);
                        objValorCampo.AppendFormat(" @{0}", Property.Name);

                        dbParametro = null;
                        if (Property.PropertyType.IsEnum)
                        {
                            // For an enum backed by int, GetHashCode returns its numeric value, so
                            // the column receives the number and not the name.
                            dbParametro = IclsAcessoDB.ISrvCreateParameter("@" + Property.Name, Property.GetValue(Entity, null).GetHashCode());

                            // Two statements are built side by side. szComando, with @name
                            // placeholders and parameters, is the one executed. szInserir and
                            // szQuery hold a literal copy of the values and are used only for the
                            // log line.
                            szQuery.Append(dbParametro.Value);
                        }
                        else if (Property.GetValue(Entity, null) is DateTime)
                        {
                            dbParametro = IclsAcessoDB.ISrvCreateParameter("@" + Property.Name, DbType.DateTime, Property.GetValue(Entity, null));
                            if (Property.GetValue(Entity, null) != null)
                            {
                                szQuery.Append(Property.GetValue(Entity, null).PreparaData());
                            }
                            else
                            {
                                szQuery.Append("");
                            }
                        }
                        else
                        {
                            switch (Property.PropertyType.Name.ToLower())
                            {
                                case "double":
                                case "decimal":
                                    // The comma-to-dot swap affects only the logged text. The
                                    // executed command carries the value as a parameter.
                                    szQuery.Append(Property.GetValue(Entity, null).ToString().Replace(",", "."));
                                    break;
                                case "string":
                                    szQuery.AppendFormat("'{0}'", Property.GetValue(Entity, null));
                                    break;
                                default:
                                    szQuery.Append(Property.GetValue(Entity, null));
                                    break;
                            }
                            dbParametro = IclsAcessoDB.ISrvCreateParameter("@" + Property.Name, Property.GetValue(Entity, null));
                        }
                        dbCommand.Parameters.Add(dbParametro);
                        i++;
                    }
                }

                szValorCampo += ")";

                szInserir += szValorCampo;
                szInserir += " VALUES (";
                objValorCampo.Append(")");

                szQuery.Append(")");

                szInserir += szQuery.ToString();
                szComando.Append(szValorCampo);
                szComando.Append(objValorCampo);


                dbCommand.Connection = _IdbCn;
                szInserir += ";";
                if (booGeraLog)
                {
                    GeraLog(szInserir);
                }

                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCommand.Transaction = _IdbTrn;
                }
                dbCommand.CommandText = szComando.ToString();
                if (dbCommand.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                if (booGeraLog)
                {
                    GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                }
                throw new Excecao("Falha ao inserir no banco de dados.\nErro : " + exp.Message);
            }
        }
        /// <summary>
        /// Atualiza datatable dinamicamente
        /// </summary>
        /// <param name="Dt">Datatable a ser utilizada para atualização campos e valores passada por parametro.</param>
        /// <returns>verdadeiro caso ok , falso quando nao abteve exito.</returns>
        public bool UpdateDataTable(DataTable Dt)
        {
            try
            {

                string szCampos = string.Empty;
                for (int i = 0; i < Dt.Columns.Count; i++)
                {
                    szCampos = szCampos + Dt.Columns[i].ColumnName + ",";
                }


                // Each row produces its own UPDATE that sets every column of Dt, key columns
                // included. The first row that matches nothing returns false, and the rows before
                // it stay updated.
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    System.Data.IDbCommand dbCmd = null;
                    List<System.Data.IDbDataParameter> ObjParametro = new List<IDbDataParameter>();

                    System.Data.Common.DbDataAdapter adapter = IclsAcessoDB.ISrvCreateAdapter();
                    string szSQL = string.Empty;
                    string szData = string.Empty;
                    DataSet ds = new DataSet();
                    System.Data.IDbDataParameter par = null;


                    adapter.SelectCommand = (DbCommand)IclsAcessoDB.ISrvCreateCommand();
                    adapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", szCampos.TrimEnd(','), Dt.TableName);
                    adapter.SelectCommand.Connection = (System.Data.Common.DbConnection)_IdbCn;
                    if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                    {
                        adapter.SelectCommand.Transaction = (System.Data.Common.DbTransaction)_IdbTrn;
                    }
                    adapter.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;



                    // The query uses WHERE 1 <> 1, so no row comes back. With AddWithKey, only the
                    // schema and primary key are loaded to build the WHERE clause.
                    adapter.Fill(ds, 1, 1, Dt.TableName);



                    szSQL = "UPDATE " + Dt.TableName + " SET ";
                    for (int i2 = 0; i2 < Dt.Columns.Count; i2++)
                    {
                        if (i2 == 0)
                        {
                            szSQL = szSQL + Dt.Columns[i2].ColumnName + " = @" + Dt.Columns[i2].ColumnName;
                        }
                        else
                        {
                            szSQL = szSQL + "," + Dt.Columns[i2].ColumnName + " = @" + Dt.Columns[i2].ColumnName;
                        }

                        par = null;
                        // A value counts as a date when it is a DateTime or when its text passes
                        // IsDate. It is then sent as a string formatted with sDateFormat and typed
                        // DbType.Date.
                        if ((Dt.Rows[i][i2] is DateTime) || (Dt.Rows[i][i2].ToString().IsDate()))
                        {
                            DateTime date = Convert.ToDateTime(Dt.Rows[i][i2]);
                            par = IclsAcessoDB.ISrvCreateParameter(Dt.Columns[i2].ColumnName, DbType.Date, date.ToString(sDateFormat));
                        }
                        else
                        {
                            par = IclsAcessoDB.ISrvCreateParameter(Dt.Columns[i2].ColumnName, Dt.Rows[i][i2]);
                        }
                        ObjParametro.Add(par);
                    }

                    // The key parameters are appended after the SET parameters in the same list.
                    // Both lists go into one command, so each column appears once in SET and once
                    // more, as @P, in WHERE.
                    szData = getPrimaryKeys(ds.Tables[0], ref ObjParametro, Dt, i);
                    if (szData.Length == 0)
                    {
                        throw new Excecao("Tabela " + Dt.TableName + " sem chave primaria definida.");
                    }
                    szSQL = szSQL + " WHERE " + szData;
                    dbCmd = IclsAcessoDB.ISrvCreateCommand();
                    dbCmd.Connection = _IdbCn;
                    if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                    {
                        dbCmd.Transaction = _IdbTrn;
                    }
                    dbCmd.CommandText = szSQL;
                    for (int i3 = 0; i3 < ObjParametro.Count; i3++)
                    {
                        dbCmd.Parameters.Add(ObjParametro[i3]);
                    }

                    if (dbCmd.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                }
                return true;
            }

            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao atualizar registro no banco de dados.\nErro : " + exp.Message);

            }
        }
        /// <summary>
        /// Faz a o update de uma determinado registro na classe e gera log dependendo do parametro,
        /// Caso realize uma busca (select) antes para ver se existe não atualiza ou insere demanda uma boa quantidade de tempo devendo ser usado apenas em casos onde seja necessaria essa forma.
        /// </summary>
        /// <typeparam name="T">Variavel para classe usada como entidade da classe passada como paramentro.</typeparam>
        /// <param name="Entity">Objeto contendo os dados da classe a ser utilizadas para update.</param>
        /// <param name="bGenerateID">Gera o proximo codigo quando for inserção.</param>
        /// <param name="booIDSequence">Utiliza a sequence quando for inserção.</param>
        /// <param name="booGeraLog">Ativar log.</param>
        /// <returns>Retorna verdadeiro caso ok ou falso quando ocorrer erro.</returns>
        public bool UpdateOrInsertClass<T>(T Entity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            bool booRetorno = false;
            try
            {
                // The lookup goes through objClone, because getReg<T> writes the stored column
                // values into the object it receives. UpdateClass or InsertClass then works from
                // Entity as the caller gave it.
                var objClone = Clonable.Clone<T>(Entity);
                // intLog 0 keeps the existence check out of the log and rethrows its errors
                // without wrapping.
                if (getReg<T>(ref objClone, 0))
                {
                    booRetorno = UpdateClass<T>(Entity, booGeraLog);
                }
                else
                {
                    booRetorno = InsertClass<T>(Entity, bGenerateID, booIDSequence, booGeraLog);
                }

            }
            catch (Exception exp)
            {
                booRetorno = false;
                ClsFuncoes.LogSistema("Erro:" + exp.Message + "\n" + exp.StackTrace, false);
                throw new Excecao("Falha ao atualizar registro no banco de dados.\nErro : " + exp.Message);

            }
            return booRetorno;
        }
        /// <summary>
        /// Faz o update de uma lista de objetos de determinada classe
        /// </summary>
        /// <typeparam name="T">Variavel para classe usada como entidade da classe passada como paramentro.</typeparam>
        /// <param name="listOfEntity">Lista de objeto contendo os dados da classe a serem atualizadas.</param>
        /// <param name="bGenerateID">não utilizado</param>
        /// <param name="booIDSequence">não utilizado</param>
        /// <param name="booGeraLog">não utilizado</param>
        /// <returns>Resultado da ultima atualização.</returns>
        public bool UpdateOrInsertListOfClass<T>(List<T> listOfEntity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {

            bool booRetorno = false;
            try
            {
                if (listOfEntity != null)
                {
                    foreach (T objEntity in listOfEntity)
                    {
                        // The flags passed here are always false, false, true. The returned value
                        // reflects only the last entity, and a null or empty list returns false.
                        // An exception stops the loop, and the entities before it stay written.
                        booRetorno = UpdateOrInsertClass<T>(objEntity, false, false, true);
                    }
                }

            }
            catch (Exception exp)
            {
                booRetorno = false;
                throw exp;
            }
            return booRetorno;
        }
        /// <summary>
        /// Faz o update diretamente na classe passada na string campo e o objeto sem buscar nada antes,faz validação de objetos.
        /// </summary>
        /// <typeparam name="T">Variavel para classe usada como entidade da classe passada como paramentro.</typeparam>
        /// <param name="Entity">Objeto contendo os dados da classe a ser atualizada.</param>
        /// <param name="booGeraLog">Ativar log.</param>
        /// <returns>Verdadeiro quando atualizado ou sem alterações.</returns>
        public bool UpdateClass<T>(T Entity, bool booGeraLog = true) where T : class
        {
            System.Data.DataSet ds = new DataSet();

            string szSQLCampo = string.Empty;
            string szComando = string.Empty;
            System.Text.StringBuilder sUpdate = new StringBuilder();
            // tabela holds one row with the entity's values, enums as int. szComando receives the
            // comma-separated list of its columns.
            DataTable tabela = ClassToDataTable<T>(ref szComando, Entity);
            try
            {
                System.Data.Common.DbDataAdapter da = IclsAcessoDB.ISrvCreateAdapter();
                da.SelectCommand = (DbCommand)IclsAcessoDB.ISrvCreateCommand();
                System.Text.StringBuilder inCommand = new StringBuilder(string.Format("SELECT {0} FROM {1} ", szComando, typeof(T).Name));
                da.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", szComando, typeof(T).Name);
                da.SelectCommand.Connection = (System.Data.Common.DbConnection)_IdbCn;
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    da.SelectCommand.Transaction = (System.Data.Common.DbTransaction)_IdbTrn;
                }
                da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                System.Data.Common.DbCommandBuilder objInsertCommand = IclsAcessoDB.ISrvCreateCommandBuilder();
                objInsertCommand.DataAdapter = da;
                da.Fill(ds, typeof(T).Name);

                System.Data.DataColumn[] Chave = ds.Tables[0].PrimaryKey;
                if (Chave.GetUpperBound(0) < 0)
                {
                    throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");
                }
                else
                {
                    szSQLCampo = string.Empty;
                    for (int i = 0; i <= Chave.GetUpperBound(0); i++)
                    {
                        szComando = Chave[i].ColumnName;
                        if (i > 0)
                        {
                            szSQLCampo = szSQLCampo + " AND ";
                        }
                        // The key clause is built with literal values, and string keys get their
                        // single quotes doubled. The same clause is reused for the final UPDATE.
                        if (tabela.Rows[0][szComando].IsDate())
                            szSQLCampo = szSQLCampo + szComando + " = " + tabela.Rows[0][szComando].PreparaData();
                        else if (tabela.Columns[szComando].DataType == typeof(string))
                        {
                            szSQLCampo = szSQLCampo + szComando + " = '" + tabela.Rows[0][szComando].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            szSQLCampo = szSQLCampo + szComando + " = " + tabela.Rows[0][szComando];
                        }
                    }
                }
                inCommand.AppendFormat(" WHERE {0}", szSQLCampo);
                ds = new DataSet();


                // The stored row is read by key first, both to confirm it exists and to compare
                // values column by column below.
                if (!getReg(ref ds, inCommand, 1))
                {
                    throw new Excecao("Registro não encontrado para alteração.");
                }
                inCommand.Clear();
                sUpdate.Clear();
                inCommand.AppendFormat("UPDATE {0} SET  ", typeof(T).Name);
                sUpdate.AppendFormat("UPDATE {0} SET  ", typeof(T).Name);
                
                int i2 = 0;
                System.Data.IDbCommand dbCmd = null;
                dbCmd = IclsAcessoDB.ISrvCreateCommand();
                System.Data.IDbDataParameter Param = null;
                foreach (System.Data.DataColumn Column in tabela.Columns)
                {
                    szComando = Column.ColumnName;
                    // A column enters the SET list only when its stored value is NULL or differs
                    // from the entity's value after both are converted to the entity's column
                    // type. For example, stored nm 'A' against entity nm 'A' is skipped, while
                    // stored qt 2 against entity qt 3 is included.
                    if ((ds.Tables[0].Rows[0][Column.ColumnName] == DBNull.Value)
                        || (!(Convert.ChangeType(ds.Tables[0].Rows[0][Column.ColumnName], Column.DataType).Equals(Convert.ChangeType(tabela.Rows[0][Column.ColumnName], Column.DataType))))
                      )
                    {
                        if (i2 > 0)
                        {
                            inCommand.Append(",");
                            sUpdate.Append(",");
                        }
                        inCommand.AppendFormat(" {0} = @{1}", Column.ColumnName, Column.ColumnName);

                        Param = null;
                        if (tabela.Rows[0][Column.ColumnName] is System.DateTime)
                        {
                            Param = IclsAcessoDB.ISrvCreateParameter("@" + Column.ColumnName, System.Data.DbType.Date, tabela.Rows[0][Column.ColumnName]);
                            // sUpdate is the log-only copy of the statement. inCommand and the
                            // parameters added to dbCmd are what actually run.
                            sUpdate.Append(Column.ColumnName + "=" + Param.Value.ToString().PreparaData());
                        }
                        else
                        {
                            Param = IclsAcessoDB.ISrvCreateParameter("@" + Column.ColumnName, tabela.Rows[0][Column.ColumnName]);
                            switch (Column.DataType.Name.ToLower())
                            {
                                case "double":
                                case "decimal":
                                    sUpdate.Append(Column.ColumnName + "=" + Param.Value.ToString().Replace(",", "."));
                                    break;
                                case "string":
                                    sUpdate.AppendFormat("'{0}={1}'", Column.ColumnName, Param.Value.ToString());
                                    break;
                                default:
                                    sUpdate.Append(Column.ColumnName + "=" + Param.Value);
                                    break;



                            }

                        }
                        dbCmd.Parameters.Add(Param);
                        i2++;
                    }
                }

                // If no column differs, the method returns true without sending an UPDATE.
                // "Nothing to change" and "updated" therefore give the same result.
                if (dbCmd.Parameters.Count == 0)
                {
                    return true;
                }
                inCommand.AppendFormat(" WHERE {0}", szSQLCampo);
                sUpdate.AppendFormat(" WHERE {0};", szSQLCampo);
                if (booGeraLog)
                {
                    this.GeraLog(sUpdate.ToString());
                }

                dbCmd.Connection = _IdbCn;
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }

                dbCmd.CommandText = inCommand.ToString();
                if (dbCmd.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                return false;


            }
            catch (Exception exp)
            {
                if (booGeraLog)
                {
                    this.GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                }
                throw new Excecao("Falha ao efetuar Update no banco de dados.\nErro : " + exp.Message);
            }
        }
        /// <summary>
        /// Atualiza tabela normal sem DataTable.
        /// </summary>
        /// <param name="strTable">Nome da tabela a ser atualizada.</param>
        /// <param name="lstFields">lista de campos de uma determinda tabela.</param>
        /// <param name="lstData">Lista de dados da tabela contendo as informações dos campos</param>
        /// <param name="strCrit">Parte da clausula where para realizar o update.</param>
        /// <param name="booGeraLog">Default é True ativa log.</param>
        /// <returns>Verdadeiro quando algum registro foi atualizado.</returns>
        public bool Update(string strTable, List<string> lstFields, List<object> lstData, string strCrit, bool booGeraLog = true)
        {
            try
            {
                System.Text.StringBuilder sSql = new StringBuilder();
                System.Text.StringBuilder strLog = new StringBuilder();
                System.Data.IDbCommand dbCmd = null;
                System.Data.IDbDataParameter Param = null;
                dbCmd = IclsAcessoDB.ISrvCreateCommand();
                dbCmd.Connection = _IdbCn;
                strLog.Clear();
                sSql.Append("UPDATE " + strTable + " SET ");
                strLog.Append(sSql.ToString());
                int i = 0;
                for (i = 0; i < lstFields.Count; i++)
                {
                    if (i > 0)
                    {
                        strLog.Append(",");
                    }

                    sSql.Append(lstFields[i].ToString() + "=@" + lstFields[i].ToString() + ",");
                    // Every value is sent as its string form. DateTime is typed DbType.Date, and a
                    // double has its decimal comma turned into a dot first. lstData must have at
                    // least as many items as lstFields.
                    if (lstData[i] is System.DateTime)
                    {
                        Param = IclsAcessoDB.ISrvCreateParameter(lstFields[i].ToString(), System.Data.DbType.Date, lstData[i].ToString());
                    }
                    else if (lstData[i] is System.Double)
                    {
                        Param = IclsAcessoDB.ISrvCreateParameter(lstFields[i].ToString(), lstData[i].ToString().Replace(',', '.'));
                    }
                    else
                    {
                        Param = IclsAcessoDB.ISrvCreateParameter(lstFields[i].ToString(), lstData[i].ToString());
                    }
                    strLog.Append(lstFields[i].ToString() + "=" + Param.Value);
                    dbCmd.Parameters.Add(Param);
                }
                // Each SET item ends with a comma, and this removes the final one.
                sSql.Remove(sSql.Length - 1, 1);
                // An empty strCrit adds no WHERE clause, so the UPDATE applies to every row of the
                // table.
                if (strCrit.ToString().Length > 0)
                {
                    sSql.Append(" where " + strCrit);
                    strLog.Append(" where " + strCrit);
                }
                dbCmd.CommandText = sSql.ToString();
                strLog.Append(";");
                if (booGeraLog)
                {
                    this.GeraLog(strLog.ToString());
                }
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }

                // True when at least one row changed. Statements that report no row count, where
                // ExecuteNonQuery returns -1, also give false.
                if (dbCmd.ExecuteNonQuery() >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                if (booGeraLog)
                {
                    GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                    throw new Excecao("Falha ao efetuar Update no banco de dados.\nErro : " + exp.Message);
                }
                else
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Atualizar ou inserir registro no banco de dados dinamicamente.
        /// </summary>
        /// <param name="strSQL">String qualquer contendo a parte do update ou insert solicitado.</param>
        /// <returns>Verdadeiro quando algum registro foi afetado.</returns>
        public bool Update(System.Text.StringBuilder strSQL)
        {
            try
            {
                System.Data.IDbCommand dbCmd = null;

                dbCmd = IclsAcessoDB.ISrvCreateCommand();
                dbCmd.Connection = _IdbCn;
                dbCmd.CommandText = strSQL.ToString();
                this.GeraLog(strSQL.ToString() + ";");

                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }

                // Runs any statement text. True only when at least one row is reported affected,
                // so DDL, for which ExecuteNonQuery returns -1, gives false.
                if (dbCmd.ExecuteNonQuery() >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao efetuar Update no banco de dados.\nErro : " + exp.Message);
            }
        }
        /// <summary>
        /// Efetua a limpeza do registro atrelado a nome da tabela e clausula where quando exitir.
        /// </summary>
        /// <param name="strTable">Nome da tabela</param>
        /// <param name="strCrit">Clausula where utilizada.</param>
        /// <returns>Verdadeiro quando algum registro foi excluido.</returns>
        public bool Delete(string strTable, string strCrit)
        {
            try
            {
                System.Text.StringBuilder strTemp = new StringBuilder();

                // The command comes from the connection itself, so it is already bound to _IdbCn.
                // On SQL Server the transaction is still assigned below.
                System.Data.IDbCommand dbCmd = _IdbCn.CreateCommand();

                strTemp.Append("DELETE FROM " + strTable);


                // An empty strCrit adds no WHERE clause, and every row of the table is deleted.
                if (strCrit.ToString().Length > 0)
                {
                    strTemp.Append(" WHERE " + strCrit);
                }
                this.GeraLog(strTemp.ToString());
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }

                dbCmd.CommandText = strTemp.ToString();
                if (dbCmd.ExecuteNonQuery() >= 1)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {
                this.GeraLog("Erro:" + exp.Message + "\n" + exp.StackTrace);
                throw new Excecao("Falha ao excluir registro no banco de dados.\nErro : " + exp.Message);

            }
        }
        /// <summary>
        /// Cria um DataTable de uma lista de classe.
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="list">Lista de uma determina entidade.</param>
        /// <returns>Tabela com os dados da lista.</returns>
        public DataTable CreateDataTable<T>(IList<T> list) where T : class
        {
            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();
            DataTable dataTable = new DataTable();

            foreach (System.Reflection.PropertyInfo info in properties)
            {
                if (info.Name != "FieldID")
                {
                    // A Nullable<> property type makes DataColumn throw, which is why
                    // ClassListToTable below unwraps Nullable and this method does not.
                    dataTable.Columns.Add(new DataColumn(info.Name, info.PropertyType));
                }
            }
            foreach (T entity in list)
            {
                List<object> values = new List<object>();
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i].Name != "FieldID")
                    {
                        values.Add(properties[i].GetValue(entity, null));
                    }
                }

                // The values follow the same property order, skipping FieldID, so they line up
                // with the columns added above.
                dataTable.Rows.Add(values.ToArray());
            }
            return dataTable;
        }
        /// <summary>
        /// Cria um DataTable de campos uma classe
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="sProperties">Campos</param>
        /// <param name="entity">Dados dos campos.</param>
        /// <returns>Tabela da entidade</returns>
        public DataTable ClassToDataTable<T>(ref string sProperties, T entity) where T : class
        {
            DataTable tabela = new DataTable();

            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();


            foreach (System.Reflection.PropertyInfo info in properties)
            {
                if (info.Name != "FieldID")
                {
                    // New names are appended to whatever sProperties already holds, so callers
                    // pass an empty string.
                    sProperties = sProperties + info.Name + ",";
                    if (info.PropertyType.IsEnum)
                    {
                        tabela.Columns.Add(info.Name, typeof(int) );
                    }
                    else
                    {
                        tabela.Columns.Add(info.Name, info.PropertyType);
                    }
                }
            }
            // Drops the trailing comma, for example "a,b," becomes "a,b".
            sProperties = sProperties.Left(sProperties.Length - 1);

            List<object> values = new List<object>();
            foreach (System.Reflection.PropertyInfo info in properties)
            {
                if (info.Name != "FieldID")
                {
                    if (info.PropertyType.IsEnum)
                    {
                        // For an int-backed enum, GetHashCode is its numeric value, matching the
                        // int column type.
                        values.Add(info.GetValue(entity, null).GetHashCode());
                    }
                    else
                    {
                        values.Add(info.GetValue(entity, null));
                    }
                }
            }
            tabela.Rows.Add(values.ToArray());
            return tabela;

        }
        /// <summary>
        /// Gera um datatable de uma determinada entidade passada como parametro.
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="entity">Os dados da classe para entidade.</param>
        /// <returns>Tabela da entidade</returns>
        public DataTable ClassToDataTable<T>(T entity) where T : class
        {
            DataTable tabela = new DataTable();

            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();


            foreach (System.Reflection.PropertyInfo info in properties)
            {
                if (info.Name != "FieldID")
                {
                    if (info.PropertyType.IsEnum)
                    {
                        tabela.Columns.Add(info.Name, typeof(int));
                    }
                    else
                        tabela.Columns.Add(info.Name, info.PropertyType);
                }
            }

            List<object> values = new List<object>();
            foreach (System.Reflection.PropertyInfo info in properties)
            {
                if (info.Name != "FieldID")
                {
                    if (info.PropertyType.IsEnum)
                    {
                        values.Add(info.GetValue(entity, null).GetHashCode());
                    }
                    else
                    {
                        values.Add(info.GetValue(entity, null));
                    }
                }
            }
            tabela.Rows.Add(values.ToArray());
            return tabela;

        }
        /// <summary>
        /// Transforma classe em dataset. 
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="entity">Classe com os dados.</param>
        /// <returns>DataSet contendo a tabela da entidade.</returns>
        public DataSet ClassToDataSet<T>(T entity) where T : class
        {
            var tabela = ClassToDataTable(entity);

            DataSet ds = new DataSet();
            ds.Tables.Add(tabela);
            return ds;



        }
        /// <summary>
        /// Transfoma  de um dataset para uma lista de classes do objeto passado por generics
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="dataset">DataSet com os dados na primeira tabela.</param>
        /// <returns>Lista de entidades.</returns>
        public List<T> DataSetToClassList<T>(DataSet dataset) where T : class
        {
            DataTable dataTable = dataset.Tables[0];
            List<T> data = new List<T>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // T needs a public parameterless constructor. Columns without a property of the
                // exact same name are ignored, because GetProperty matches case-sensitively.
                T tData = System.Activator.CreateInstance<T>();
                for (int cols = 0; cols < dataTable.Columns.Count; cols++)
                {
                    var _colName = dataTable.Columns[cols].ColumnName;
                    if (_colName != null)
                    {
                        System.Reflection.PropertyInfo tInfo = typeof(T).GetProperty(_colName);
                        if (!(tInfo == null))
                        {
                            // DBNull leaves the property at its default. Enum columns are assigned
                            // as Int32.
                            if ((dataTable.Rows[i][_colName] != null && !(dataTable.Rows[i][_colName] == DBNull.Value)))
                            {
                                if (tInfo.PropertyType == typeof(DateTime))
                                {
                                    if (dataTable.Rows[i][_colName].ToString().Length > 0)
                                        tInfo.SetValue(tData, Convert.ChangeType(dataTable.Rows[i][_colName], TypeCode.DateTime), null);
                                }
                                else if (tInfo.PropertyType.IsEnum)
                                {
                                    tInfo.SetValue(tData, Convert.ChangeType(dataTable.Rows[i][_colName], TypeCode.Int32), null);
                                }
                                else
                                {
                                    tInfo.SetValue(tData, Convert.ChangeType(dataTable.Rows[i][_colName], tInfo.PropertyType), null);
                                }



                            }
                        }
                    }

                }
                data.Add(tData);
            }
            return data;
        }

        /// <summary>
        /// Retorna apenas o primeiro elemento de uma tabela passada em dataset
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="dataset">DataSet com os dados na primeira tabela.</param>
        /// <returns>Primeira entidade ou nulo.</returns>
        public T DataSetToFirstElmentClass<T>(DataSet dataset) where T : class
        {
            var tabela = DataSetToClassList<T>(dataset);
            if (tabela.Count > 0)
            {
                return tabela.First();
            }
            return null;

        }
        /// <summary>
        /// Gera um DataSet de uma Lista
        /// </summary>
        /// <typeparam name="T">Classe da entidade</typeparam>
        /// <param name="data">Lista de entidades.</param>
        /// <returns>DataSet com uma tabela contendo os dados da lista.</returns>
        public DataSet ClassListToTable<T>(IList<T> data) where T : class
        {
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (System.ComponentModel.PropertyDescriptor prop in properties)
            {
                if (prop.Name != "FieldID")
                {
                    // Nullable<> is unwrapped because DataColumn does not accept nullable types,
                    // and nulls go in as DBNull below.
                    table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }
            }
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (System.ComponentModel.PropertyDescriptor prop in properties)
                {
                    if (prop.Name != "FieldID")
                    {
                        row.SetField(prop.Name, prop.GetValue(item) ?? DBNull.Value);
                    }
                }
                table.Rows.Add(row);


            }
            return new DataSet() { Tables = { table } };
        }
        /// <summary>
        /// Gera log caso esteja impostado como true, utilizar através da propriedade do objeto NaoGerarLog
        /// </summary>
        /// <param name="strDsOperacao">Texto a ser gravado no log.</param>
        private void GeraLog(string strDsOperacao)
        {
            // NaoGerarLog silences only GeraLog. ExecutaSQL and UpdateOrInsertClass call
            // ClsFuncoes.LogSistema directly and log regardless.
            if (this.NaoGerarLog)
            {
                return;
            }

            ClsFuncoes.LogSistema(strDsOperacao, false);
        }

        /// <summary>
        /// Executa SQL.
        /// </summary>
        /// <param name="strSQL">Variavel Builder</param>
        /// <returns>verdadeiro quando algum registro foi afetado.</returns>
        public bool ExecutaSQL(System.Text.StringBuilder strSQL)
        {
            try
            {

                // Empty SQL returns false without throwing, unlike getReg, which throws for an
                // empty statement.
                if (string.IsNullOrEmpty(strSQL.ToString()))
                {
                    ClsFuncoes.LogSistema("Erro: SQL vazia.", false);
                    return false;
                }
                System.Data.IDbCommand dbCmd = _IdbCn.CreateCommand();
                // This log ignores NaoGerarLog.
                ClsFuncoes.LogSistema(strSQL.ToString(), false);
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }
                dbCmd.CommandText = strSQL.ToString().Trim();
                // True only when at least one row is reported affected. DDL returns -1 and so
                // gives false.
                if (dbCmd.ExecuteNonQuery() >= 1)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {

                ClsFuncoes.LogSistema("Erro:" + exp.Message + "\n" + exp.StackTrace, false);
                throw new Excecao("Falha ao executar SQL no banco de dados.\nErro : " + exp.Message);

            }
        }
        /// <summary>
        ///  Executa SQL:
        /// </summary>
        /// <param name="strSQL">SQL em string comum.</param>
        /// <returns>verdadeiro quando algum registro foi afetado.</returns>
        public bool ExecutaSQL(string strSQL)
        {
            try
            {
                if (string.IsNullOrEmpty(strSQL.ToString()))
                {
                    ClsFuncoes.LogSistema("Erro: SQL vazia.", false);
                    return false;
                }
                System.Data.IDbCommand dbCmd = _IdbCn.CreateCommand();
                ClsFuncoes.LogSistema(strSQL.ToString(), false);
                if (this.TpProvider == PDVNFCe.Objetos.TipoBD.SQLServer)
                {
                    dbCmd.Transaction = _IdbTrn;
                }
                dbCmd.CommandText = strSQL.ToString().Trim();
                if (dbCmd.ExecuteNonQuery() >= 1)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {

                ClsFuncoes.LogSistema("Erro:" + exp.Message + "\n" + exp.StackTrace, false);
                throw new Excecao("Falha ao executar SQL no banco de dados.\nErro : " + exp.Message);

            }
        }

        /// <summary>
        /// Dispose releases nothing, so the connection stays open until CloseConnection is called.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
