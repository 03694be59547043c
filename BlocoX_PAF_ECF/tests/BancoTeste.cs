/*
 * Test support for the panel. It creates a temporary working folder with an encrypted PDV.xml
 * pointing at the proxy port, then opens the menu through AbreSistema. It seeds and queries
 * PostgreSQL directly on a different port. Because it changes the process-wide current directory,
 * test parallelization is disabled for the assembly. FechandoMensagens runs an action while a
 * watcher thread closes any message forms the action opens and collects their texts.
 */
using Npgsql;
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlocoX_PAF_ECF.Tests
{
    /// <summary>
    /// Banco de teste (blocox_teste, criado por stubs/iniciar.sh) e pasta de trabalho com o PDV.xml
    /// apontando para o proxy, como o Painel roda.
    /// </summary>
    public static class BancoTeste
    {
        /// <summary>
        /// Goes five directory levels up from the test binaries folder to reach the repository
        /// root, where the stubs folder is found.
        /// </summary>
        public static readonly string Raiz = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public static readonly string Pfx = Path.Combine(Raiz, "stubs/certificado/teste.pfx");

        public static string NovaPastaDeTrabalho()
        {
            // A GUID-named folder keeps each call from reusing files left by an earlier test.
            string pasta = Path.Combine(Path.GetTempPath(), "painel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            new XElement("configuration", new XElement("ServerDB",
                new XElement("Host", ClsFuncoes.Crypt("127.0.0.1")),
                new XElement("DataBase", ClsFuncoes.Crypt("blocox_teste")),
                new XElement("UserName", ClsFuncoes.Crypt("postgres")),
                new XElement("Password", ClsFuncoes.Crypt("postgres")),
                new XElement("Port", ClsFuncoes.Crypt("51433")))).Save(Path.Combine(pasta, "PDV.xml"));
            // The current directory is process-wide state, and FormMenu.AbreSistema checks it to
            // choose pgSQL. Tests therefore run one at a time.
            Environment.CurrentDirectory = pasta;
            return pasta;
        }

        /// <summary>
        /// Abre o sistema pelo FormMenu, como o Painel faz ao iniciar.
        /// </summary>
        public static FormMenu AbreMenu()
        {
            NovaPastaDeTrabalho();
            var menu = new FormMenu();
            // Only AbreSistema is called and the form is never shown, so FormMenu_Load does not
            // run and pnlTelas stays disabled.
            Assert.True(menu.AbreSistema());
            return menu;
        }

        /// <summary>
        /// Executa a ação fechando as caixas de mensagem que ela abrir; devolve os textos delas.
        /// </summary>
        public static List<string> FechandoMensagens(Action acao)
        {
            var textos = new List<string>();
            bool fim = false;
            // Every 200 ms the watcher finds open forms whose type name contains MessageBox.
            // Through BeginInvoke it records each form's child texts joined by spaces plus its
            // caption, then closes it on that form's own thread.
            var vigia = new Thread(() =>
            {
                while (!Volatile.Read(ref fim))
                {
                    Thread.Sleep(200);
                    foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                        caixa.BeginInvoke((Action)(() => { textos.Add(string.Join(" ", caixa.Controls.Cast<Control>().Select(c => c.Text)) + caixa.Text); caixa.Close(); }));
                }
            });
            vigia.Start();
            // The finally block stops and joins the watcher even when the action throws, so no
            // thread outlives the test.
            try { acao(); }
            finally { Volatile.Write(ref fim, true); vigia.Join(); }
            return textos;
        }

        public static T Controle<T>(Control tela, string nome) where T : Control
        {
            // Searches nested controls and takes the first match. With no control of that name,
            // indexing the empty array throws.
            return (T)tela.Controls.Find(nome, true)[0];
        }

        public static object Valor(string sql)
        {
            // Port 55432 bypasses the proxy that PDV.xml points to. ExecuteScalar returns only the
            // first column of the first row.
            using (var conexao = new NpgsqlConnection("Host=127.0.0.1;Port=55432;Username=postgres;Database=blocox_teste"))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                    return comando.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executa SQL direto no PostgreSQL (sem o proxy), para montar os dados de cada teste.
        /// </summary>
        public static void Executa(string sql, params NpgsqlParameter[] parametros)
        {
            using (var conexao = new NpgsqlConnection("Host=127.0.0.1;Port=55432;Username=postgres;Database=blocox_teste"))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                {
                    comando.Parameters.AddRange(parametros);
                    comando.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Banco limpo com duas filiais consolidadoras de SC (1 e 2) e uma de PR (3), com caixas e o
        /// certificado da filial 1.
        /// </summary>
        public static void DadosBasicos()
        {
            // CASCADE also empties tables that reference these, so each test starts from the same
            // rows whatever it wrote before.
            Executa(@"TRUNCATE GLB_CID, PRC_FILIAL, PRC_EMP_CONFIG, PDV_IDENTIFICA_PAF, PDV_CX, PDV_CX_NFCE_CERTIFICADO, V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_ECF,
                    PDV_MAPA_RESUMO, V_ENVIA_PRODUTOS_FISCOREDUCAOZ, EST_FISCO_ENV, EST_PROD_UN_MED, EST_PROD, EST_PROD_CD_BARRA, EST_PROD_CPL, EST_TRIB,
                    EST_PROD_CPL_TRIB_EST, V_EST_PROD_CPL_PDV, EST_FECHA, EST_FECHA_PARCIAL CASCADE;
                INSERT INTO GLB_CID VALUES (1, 'SC'), (2, 'PR');
                INSERT INTO PRC_FILIAL (CD_EMP, CD_FILIAL, CD_CID, FLAG_CONSOLIDADOR_ATIVO, RZ_FILIAL, INSC_EST) VALUES
                    (1, 1, 1, 1, 'LOJA CENTRO', '255.555.555'), (1, 2, 1, 1, 'LOJA NORTE', '256.666.666'), (1, 3, 2, 1, 'LOJA PR', '9012');
                INSERT INTO PDV_CX VALUES (1, 1, 1, 0), (1, 1, 2, 0), (1, 2, 1, 0);");
            // The certificate is stored as the raw PFX bytes from the stubs folder. The PIN goes
            // through Crypt2 instead of the Crypt used for the PDV.xml values.
            Executa("INSERT INTO PDV_CX_NFCE_CERTIFICADO (CD_CTR, CD_FILIAL, ARQ_CERTIFICADO, PIN_TOKEN) VALUES (1, 1, @arq, @pin)",
                new NpgsqlParameter("arq", File.ReadAllBytes(Pfx)), new NpgsqlParameter("pin", ClsFuncoes.Crypt2("1234")));
        }
    }
}
