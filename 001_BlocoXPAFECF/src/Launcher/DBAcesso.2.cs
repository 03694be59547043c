using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;
 
namespace Launcher
 {
     /// <summary>
     /// Classe resposável pela criação de automatica de objetos do provedor devidamente já definido pelo sistema.
     /// </summary>
    public class DBAcesso
    {
         /// <summary>
         /// Cria uma conexão no provedor selecionado
         /// </summary>
         /// <returns>Conexão do provedor selecionado.</returns>
         public IDbConnection ISrvCreateConection()
         {
             if (strProviderName == "Npgsql")
             {
                 return new NpgsqlConnection(strConexao); ;
             }
             else
             {
                 return  new  SqlConnection(strConexao);
                
             }
         }
         /// <summary>
         /// Cria um adpter para o provedor selecionado;
         /// </summary>
         /// <returns>Adapter do provedor selecionado.</returns>
        public DbDataAdapter ISrvCreateAdapter()
         {
             if (strProviderName =="Npgsql")
             {
                 return new NpgsqlDataAdapter();
             }
             else
             {
                 return new SqlDataAdapter();
             }
         }
         /// <summary>
         /// Cria um parametro para o provedor seleionado
         /// </summary>
         /// <param name="sParamName">Nome do parametro</param>
         /// <param name="typeValue">Tipo dos dados.</param>
         /// <returns>Parametro criado.</returns>
         public IDbDataParameter ISrvCreateParameter(string sParamName,DbType typeValue)
         {
             if (strProviderName == "Npgsql")
             {
                 return new NpgsqlParameter(sParamName,typeValue);
             }
             else
             {
                  return new SqlParameter { ParameterName = sParamName, DbType = typeValue };
             }
         }
         /// <summary>
         /// Cria um parametro para o provedor seleionado
         /// </summary>
         /// <param name="sParamName">Nome do parametro</param>
         /// <param name="Value">Valor do parametro.</param>
         /// <returns>Parametro criado.</returns>
         public IDbDataParameter ISrvCreateParameter(string sParamName, object Value)
         {
             if (strProviderName == "Npgsql")
             {
                 return new NpgsqlParameter(sParamName, Value); 
             }
             else
             {
                 return new SqlParameter(sParamName, Value); 
             }
         }
         /// <summary>
         /// Cria um parametro tipado com valor para o provedor seleionado
         /// </summary>
         /// <param name="sParamName">Nome do parametro</param>
         /// <param name="typeValue">Tipo dos dados.</param>
         /// <param name="Value">Valor do parametro.</param>
         /// <returns>Parametro criado.</returns>
         public IDbDataParameter ISrvCreateParameter(string sParamName, DbType typeValue, object Value)
         {
             IDbDataParameter objParametro = ISrvCreateParameter(sParamName, typeValue);
             objParametro.Value = Value;
             return objParametro;
         }
         /// <summary>
         /// Cria um command para o provedor selecionado.
         /// </summary>
         /// <returns>Command do provedor selecionado.</returns>
        public IDbCommand ISrvCreateCommand()
         {
             if (strProviderName == "Npgsql")
             {
                 return  new NpgsqlCommand();
             }
             else
             {
                 return  new SqlCommand();
             }
         }
        /// <summary>
        /// Cria um command bulder para o provedor selecionado.
        /// </summary>
        /// <returns>Command builder do provedor selecionado.</returns>
        public DbCommandBuilder ISrvCreateCommandBuilder()
        {
            if (strProviderName == "Npgsql")
            {

                return new NpgsqlCommandBuilder();
            }
            else
            {

                return new SqlCommandBuilder();
            }
        }
         /// <summary>
         /// Nome do provedor Npgsql - System.Data.SqlClient
         /// </summary>
        public string strProviderName { get; set; }
         /// <summary>
         /// Descrição da conexão
         /// </summary>
        public string strConexao { get; set; }
     }
}
