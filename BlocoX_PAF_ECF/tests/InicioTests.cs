/*
 * Tests for start-up and the shared connection. Opening the menu form must connect to the
 * database, copy the certificate into the working folder and fill the static fisco settings. The
 * connection in ClsObjetos.CN must report transaction commits, rollbacks and reopening correctly.
 * Some string, date, card-number and log helpers are checked on fixed inputs.
 */
using BlocoX_PAF_ECF.Controllers;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.IO;
using Xunit;

namespace BlocoX_PAF_ECF.Tests
{
    public class InicioTests
    {
        [Fact]
        public void FormMenu_AbreConexaoECarregaOCertificadoDoBanco()
        {
            BancoTeste.DadosBasicos();
            string pasta = BancoTeste.NovaPastaDeTrabalho();

            using (var menu = new FormMenu())
            {
                // The form is disposed right after this call, yet the checks below still find the
                // connection open and the fisco settings filled, because both live in static
                // members.
                Assert.True(menu.AbreSistema());
            }

            Assert.True(ClsObjetos.CN.StateOpen);
            Assert.Equal(File.ReadAllBytes(BancoTeste.Pfx), File.ReadAllBytes(Path.Combine(pasta, "certificadodigital.pfx")));
            // The expected path joins folder and file with a forward slash rather than
            // Path.Combine, so it must match that exact form.
            Assert.Equal(pasta + "/certificadodigital.pfx", BuscaDadosController.fisco.CaminhoCertificado);
            Assert.Equal("1234", BuscaDadosController.fisco.CertificadoPIN);
            Assert.Equal(pasta + "/EnviosFiscos", BuscaDadosController.fisco.PastaDestinoXml);
            Assert.True(Directory.Exists(BuscaDadosController.fisco.PastaDestinoXml));
        }

        /// <summary>
        /// Transações e UpdateDataTable da conexão que o menu abre.
        /// </summary>
        [Fact]
        public void Conexao_TransacoesEUpdateDataTable()
        {
            BancoTeste.DadosBasicos();
            BancoTeste.AbreMenu();
            var cn = ClsObjetos.CN;
            var avisos = BancoTeste.FechandoMensagens(() =>
            {
                // Commit with no transaction begun returns false instead of throwing, and it
                // returns false again right after a successful commit below.
                Assert.False(cn.CommitTransacion());

                var caixa = new DataTable("PDV_CX");
                foreach (string coluna in new[] { "CD_EMP", "CD_FILIAL", "CD_CX", "STS_PDV" })
                    caixa.Columns.Add(coluna, typeof(long));
                caixa.Rows.Add(1L, 1L, 2L, 1L);
                Assert.True(cn.BeginTransacion());
                Assert.True(cn.UpdateDataTable(caixa));
                Assert.True(cn.CommitTransacion());
                Assert.False(cn.CommitTransacion());

                // Fechar com a transação aberta e reabrir deixa abrir outra.
                Assert.True(cn.BeginTransacion());
                cn.CloseConnection();
                Assert.True(cn.OpenConnection());
                Assert.True(cn.BeginTransacion());
                Assert.True(cn.RollbackTransacion());
            });
            Assert.Empty(avisos);
            // The rollback leaves the committed row alone: STS_PDV is still 1, and no message was
            // shown during the block.
            Assert.Equal(1, BancoTeste.Valor("SELECT STS_PDV FROM PDV_CX WHERE CD_FILIAL = 1 AND CD_CX = 2"));
        }

        [Fact]
        public void Basicos_MidMesesCartaoELogSemPasta()
        {
            // Mid starts at a zero-based index and clips the length at the string's end: index 4
            // of ABCDEF leaves EF, and index 1 of ABC leaves BC.
            Assert.Equal("EF", "ABCDEF".Mid(4, 5));
            Assert.Equal("BC", "ABC".Mid(1, 5));
            // The two dates are fifteen calendar months apart, but the expected count is 16, so
            // both end months are counted.
            Assert.Equal(16, ClsFuncoes.ObtemMesesDeDiferenca(new DateTime(2024, 11, 1), new DateTime(2026, 2, 28)));
            // The two numbers differ only in the last digit, so that digit alone decides whether
            // the check passes.
            Assert.True(ClsFuncoes.isValidCreditCardNumber("6011000000000000001"));
            Assert.False(ClsFuncoes.isValidCreditCardNumber("6011000000000000002"));

            // "Logs" é um arquivo: o log não pode ser gravado e LogSistema volta sem derrubar o programa.
            string pasta = BancoTeste.NovaPastaDeTrabalho();
            File.WriteAllText(Path.Combine(pasta, "Logs"), "");
            // No assertion follows, so this part fails only if an exception escapes LogSistema.
            ClsFuncoes.LogSistema("sem pasta de log");
        }
    }
}
