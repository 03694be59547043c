/*
 * Builds ADO.NET connections, data adapters, command builders, commands and parameters for the
 * provider named in strProviderName by going through DbProviderFactories, so callers never
 * reference a concrete provider type. Every method looks the factory up again on each call, so
 * strProviderName must be set before any method runs. Any failure is logged with message and stack
 * trace through ClsFuncoes.LogSistema, then rethrown as Excecao carrying only the message text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Launcher {
    public class DBAcesso {
        /// <summary>
        /// Provider invariant name handed to DbProviderFactories.GetFactory; a name with no
        /// registered factory makes every method below throw Excecao.
        /// </summary>
        public string strProviderName { get; set; }
        /// <summary>
        /// Read only by ISrvCreateConnection; the other methods ignore it.
        /// </summary>
        public string strConexao { get; set; }

        public IDbConnection ISrvCreateConnection() {
            try {
                // The connection comes back unopened, and the caller is responsible for opening
                // and disposing it.
                DbConnection connection = DbProviderFactories.GetFactory(strProviderName).CreateConnection();
                connection.ConnectionString = strConexao;
                return connection;
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                // Only ex.Message is passed on, so the original exception type and inner details
                // survive only in the log.
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        public DbDataAdapter ISrvCreateAdapter() {
            try {
                // The adapter has no commands or connection attached; the caller must assign
                // SelectCommand and the others.
                return DbProviderFactories.GetFactory(strProviderName).CreateDataAdapter();
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        public DbCommandBuilder ISrvCreateCommandBuilder() {
            try {
                // The builder is returned without a DataAdapter, so it cannot generate statements
                // until the caller assigns one.
                return DbProviderFactories.GetFactory(strProviderName).CreateCommandBuilder();
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        public DbCommand ISrvCreateCommand() {
            try {
                // The command has no connection, text or parameters yet.
                return DbProviderFactories.GetFactory(strProviderName).CreateCommand();
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        public DbCommand ISrvCreateCommand(List<DbParameter> listParametros) {
            try {
                DbProviderFactory factory = DbProviderFactories.GetFactory(strProviderName);
                DbCommand command = factory.CreateCommand();
                // A null or empty list both yield a command with no parameters, the same as the
                // parameterless overload.
                if(listParametros != null) {
                    foreach(DbParameter parameter in listParametros) {
                        command.Parameters.Add(parameter);
                    }
                }

                return command;
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        public DbParameter ISrvCreateParameter(string nomeParametro, DbType tipoParametro, object valorParametro) {
            try {
                DbParameter param = DbProviderFactories.GetFactory(strProviderName).CreateParameter();
                // A factory may return null here, in which case null is returned without setting
                // any property.
                if(param != null) {
                    param.ParameterName = nomeParametro;
                    param.DbType = tipoParametro;
                    param.Value = valorParametro;
                }

                return param;
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Cria um parametro para o provedor seleionado
        /// </summary>
        /// <param name="sParamName">Nome do parametro</param>
        /// <param name="typeValue">Tipo dos dados.</param>
        /// <returns>Parametro criado.</returns>
        public IDbDataParameter ISrvCreateParameter(string sParamName, DbType typeValue) {
            // Passes null as the value, so the caller sets Value later through the returned
            // interface.
            return ISrvCreateParameter(sParamName, typeValue, null);
        }

        /// <summary>
        /// DbType is not set here, unlike the three-argument overload, so it stays at the
        /// provider's default.
        /// </summary>
        public DbParameter ISrvCreateParameter(string nomeParametro, object valorParametro) {
            try {
                DbParameter param = DbProviderFactories.GetFactory(strProviderName).CreateParameter();
                if(param != null) {
                    param.ParameterName = nomeParametro;
                    param.Value = valorParametro;
                }

                return param;
            } catch(Exception ex) {
                PDVNFCe.Basicos.ClsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false);
                throw new PDVNFCe.Basicos.Excecao(ex.Message);
            }
        }

    }
}
