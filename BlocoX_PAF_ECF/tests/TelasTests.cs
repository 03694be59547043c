/*
 * UI-level tests for the menu's screens over a seeded test database. They cover the pending and
 * processed transmission lists, the stock sending screen, how a fisco response code is stored on a
 * send record, and the export of signed Reduction Z and stock XML files. Each test seeds tables
 * with SQL and then opens the menu, so the shared connection and fisco settings exist. Forms are
 * driven by finding controls by name and then setting values or clicking. Messages raised during a
 * call are gathered by FechandoMensagens, so tests can assert on warnings.
 */
using BlocoX_PAF_ECF.Controllers;
using BlocoX_PAF_ECF.Model;
using BlocoX_PAF_ECF.View;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BlocoX_PAF_ECF.Tests
{
    /// <summary>
    /// As telas do menu sobre o banco de teste e os stand-ins.
    /// </summary>
    public class TelasTests
    {
        /// <summary>
        /// Product 42 exists in branches 1 and 2, and product 43 only in branch 1. Product 43 uses
        /// tax code 2, the one with SUBS_TRIB set. EST_FECHA holds the month-end close for both
        /// branches; its quantities 120 and 80 are what the export tests expect to see.
        /// </summary>
        const string Estoque = @"
            INSERT INTO PDV_IDENTIFICA_PAF (CD_EMP, CD_FILIAL, NR_CREDENCIAMENTO_SEFAZ) VALUES (1, 1, 'CRED-77'), (1, 2, 'CRED-77');
            INSERT INTO EST_PROD_UN_MED VALUES (1, 'UN');
            INSERT INTO EST_PROD (CD_EMP, CD_PROD, DS_PROD, NR_NCM, CD_UN_VD) VALUES (1, 42, 'ARROZ TIPO 1', '10063021', 1), (1, 43, 'FEIJAO PRETO', '07133319', 1);
            INSERT INTO EST_TRIB (CD_TRIB, CD_TRIB_FC, ICMS, SUBS_TRIB) VALUES (1, '000', 1, 0), (2, '060', 0, 1);
            INSERT INTO EST_PROD_CPL VALUES (1, 1, 42, 0), (1, 1, 43, 0), (1, 2, 42, 0);
            INSERT INTO V_EST_PROD_CPL_PDV VALUES (1, 42, 1), (1, 43, 2), (2, 42, 1);
            INSERT INTO EST_PROD_CPL_TRIB_EST VALUES (1, 1, 42, 1, 0, 17), (1, 1, 43, 2, 0, 0), (1, 2, 42, 1, 0, 17);
            INSERT INTO EST_FECHA VALUES (1, 1, 2025, 12, 42, 120, 200, 20), (1, 1, 2025, 12, 43, 80, 100, 7.9), (1, 2, 2025, 12, 42, 40, 60, 20);";

        /// <summary>
        /// Basic data plus the stock rows above; both the stock sending and the export tests need
        /// these together.
        /// </summary>
        static void DadosEstoque()
        {
            BancoTeste.DadosBasicos();
            BancoTeste.Executa(Estoque);
        }

        /// <summary>
        /// A consulta tem TOP e ISNULL, que passam pelo stand-in do SQL Server.
        /// </summary>
        [Fact]
        public void Pendentes_FiltraPorSituacaoTipoFilialECaixa()
        {
            BancoTeste.DadosBasicos();
            BancoTeste.Executa(@"INSERT INTO PDV_MAPA_RESUMO (CD_EMP, CD_FILIAL, CD_CX, DT_ECF) VALUES
                    (1, 1, 1, '2026-11-02'), (1, 1, 1, '2026-11-03'), (1, 1, 2, '2026-11-02'), (1, 1, 2, '2026-11-03'), (1, 2, 1, '2026-11-02'), (1, 1, 1, '2019-08-30');
                INSERT INTO EST_FISCO_ENV (CD_EMP, CD_FILIAL, CD_CTR, CD_CX, DT_REF, STS_ENV, TP_ARQ, ULTIMA_MSG) VALUES
                    (1, 1, 1, 1, '2026-11-02', 0, 0, 'Aguardando'), (1, 1, 2, 1, '2026-11-03', 2, 0, 'Erro'), (1, 1, 1, 2, '2026-11-02', -1, 0, NULL),
                    (1, 1, 2, 2, '2026-11-03', 3, 0, 'Cancelado'), (1, 2, 1, 1, '2026-11-02', -1, 1, NULL), (1, 1, 3, 1, '2019-08-30', -1, 0, NULL);");
            var menu = BancoTeste.AbreMenu();

            // Each row is packed as filial*100 + caixa*10 + ctr, so one number shows which row
            // came back; for example, branch 1, till 2, control 1 gives 121. This only reads
            // correctly while every part stays below 10.
            Func<long, long, bool, bool, long[]> pendentes = (filial, caixa, aguardando, estoque) =>
            {
                var lista = new List<EST_FISCO_ENV>();
                BuscaDadosController.ObtemListaDePendencias(TipoArquivo.ArqReducaoZ, ref lista, filial, caixa, aguardando, estoque);
                return lista.Select(p => p.cd_filial * 100 + p.cd_cx * 10 + p.cd_ctr).ToArray();
            };
            // Of the six seeded rows, the default call keeps only branch 1 till 2, with status -1
            // and 3. The status 0 row appears only with aguardando set, and the type 1 row only
            // with estoque set. The row with the older reference date appears in no result.
            Assert.Equal(new long[] { 121, 122 }, pendentes(-1, -1, false, false));
            Assert.Equal(new long[] { 111 }, pendentes(-1, -1, true, false));
            Assert.Equal(new long[] { 211 }, pendentes(-1, -1, false, true));
            Assert.Equal(new long[] { 121, 122 }, pendentes(1, 2, false, false));
            // Branch 1 till 1 holds exactly the rows the default filter drops, so the list is
            // empty.
            Assert.Empty(pendentes(1, 1, false, false));

            var doCaixa = new List<EST_FISCO_ENV>();
            // The return value is the row count written with three digits, here 002 for the two
            // rows.
            Assert.Equal("002", BuscaDadosController.ObtemListaDePendencias(TipoArquivo.ArqReducaoZ, ref doCaixa, 1, 2, false));
            // The NULL ULTIMA_MSG of the status -1 row comes back as a fixed message. Status and
            // type codes are turned into display text: -1 becomes pending, 3 becomes cancelled,
            // and type 0 becomes Reduction Z.
            Assert.Equal("ENVIO AO FISCO NÃO LOCALIZADO", doCaixa[0].ultima_msg);
            Assert.Equal("Pendente Transmissão", doCaixa[0].sts_env);
            Assert.Equal("Cancelado", doCaixa[1].sts_env);
            Assert.Equal("Arquivo Redução Z", doCaixa[1].tp_arq);

            // Caixa 1 da filial 1, depois "Todas" as filiais e F5: o caixa escondido não filtra mais.
            using (var tela = new FormPendenteTransmissao(enumTpAmb.Homologacao, menu))
            {
                tela.Show();
                BancoTeste.Controle<ComboBox>(tela, "cbFilial").SelectedItem = 1L;
                BancoTeste.Controle<ComboBox>(tela, "cbCaixa").SelectedItem = 1L;
                BancoTeste.Controle<ComboBox>(tela, "cbFilial").SelectedItem = "Todas";
                // OnKeyDown is protected, so reflection raises F5 on the form as a key press
                // would. The label then shows 002, the unfiltered count; if till 1 still applied,
                // the list would be empty.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { new KeyEventArgs(Keys.F5) });
                Assert.Equal("002", BancoTeste.Controle<Label>(tela, "lblTotalExibido").Text);
            }
        }

        [Fact]
        public void Processados_ListaSoOsProcessadosComSucesso()
        {
            BancoTeste.DadosBasicos();
            var menu = BancoTeste.AbreMenu();
            // Sem nenhum processado, escolher "Todas" não tem filtro a limpar.
            using (var vazia = new FormProcessadosComSucesso(enumTpAmb.Homologacao, menu))
            {
                vazia.Show();
                BancoTeste.Controle<ComboBox>(vazia, "cbFilial").SelectedItem = "Todas";
            }

            // R1 and R2 have status 1 and type 0. The blank-receipt row has status 0. R3 also has
            // status 1, but it has type 1 and till 0, and it must not appear.
            BancoTeste.Executa(@"INSERT INTO EST_FISCO_ENV (CD_EMP, CD_FILIAL, CD_CTR, CD_CX, DT_REF, NR_RECIBO, STS_ENV, TP_ARQ) VALUES
                (1, 1, 1, 1, '2026-11-02', 'R1', 1, 0), (1, 1, 2, 1, '2026-11-03', '', 0, 0), (1, 2, 1, 1, '2026-11-02', 'R2', 1, 0), (1, 1, 3, 0, '2025-12-31', 'R3', 1, 1);");

            using (var tela = new FormProcessadosComSucesso(enumTpAmb.Homologacao, menu))
            {
                tela.Show();
                var grade = BancoTeste.Controle<DataGridView>(tela, "ProcessadoComSucessoGrid");
                // Receipts are sorted before comparing, so the grid's own row order does not
                // matter.
                Assert.Equal(new[] { "R1", "R2" }, grade.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nr_recibo"].Value.ToString()).OrderBy(r => r));
                Assert.All(grade.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Processado com sucesso", r.Cells["sts_env"].Value));
            }
        }

        [Fact]
        public void EnvioDeEstoque_EnviaCadaFilialEGuardaARespostaDoFisco()
        {
            DadosEstoque();
            var menu = BancoTeste.AbreMenu();

            using (var tela = new FormEnvioEstoque(enumTpAmb.Homologacao, menu))
            {
                tela.Show();
                // The day before the month's end is rejected with a warning and nothing is
                // written. The month's last day, set next, goes through.
                BancoTeste.Controle<MaskedTextBox>(tela, "mskDtRef").Text = "30/12/2025";
                var avisos = BancoTeste.FechandoMensagens(() => BancoTeste.Controle<Button>(tela, "btnReprocessar").PerformClick());
                Assert.Contains(avisos, a => a.Contains("Advertência"));
                Assert.Equal(0L, BancoTeste.Valor("SELECT COUNT(*) FROM EST_FISCO_ENV"));

                BancoTeste.Controle<MaskedTextBox>(tela, "mskDtRef").Text = "31/12/2025";
                BancoTeste.Controle<Button>(tela, "btnReprocessar").PerformClick();
            }

            // The send runs in a progress form that stays open after the stock screen is disposed.
            // The test therefore fetches the most recently opened one from Application.OpenForms
            // and closes it by hand.
            var progresso = Application.OpenForms.OfType<FormProgressBar>().Last();
            string log = BancoTeste.Controle<RichTextBox>(progresso, "txtVisualLog").Text;
            Assert.Contains("Filial : 0001", log);
            Assert.Contains("Filial : 0002", log);
            Assert.Contains("Processamento Finalizado", log);
            progresso.Close();

            // Each of the two branches got a record: type 1, status 0, a 36-character receipt, and
            // the month's last day as the reference.
            Assert.Equal(2L, BancoTeste.Valor("SELECT COUNT(*) FROM EST_FISCO_ENV WHERE TP_ARQ = 1 AND STS_ENV = 0 AND LENGTH(NR_RECIBO) = 36 AND DT_REF = '2025-12-31'"));
            Assert.Contains("<Estoque", (string)BancoTeste.Valor("SELECT XML_FISCO FROM EST_FISCO_ENV WHERE CD_FILIAL = 1"));

            // O mesmo estoque de novo: o fisco responde 1009 e o envio fica aguardando com o recibo do primeiro.
            string recibo = (string)BancoTeste.Valor("SELECT NR_RECIBO FROM EST_FISCO_ENV WHERE CD_FILIAL = 1");
            var progresso2 = new FormProgressBar(menu);
            progresso2.PrepararBarraDeProgresso(0, 1, 2);
            // Branch 1 is sent again directly, with the same date and type. The progress form,
            // prepared just before, is passed by ref and receives the log.
            BuscaDadosController.EnviosAoFisco(1, 1, 0, 0, "31/12/2025", "", TipoArquivo.ArqEstoque, StatusBlocoX.PendenteTransmissão, enumTpAmb.Homologacao, ref progresso2);
            Assert.Contains("Erro 1009", BancoTeste.Controle<RichTextBox>(progresso2, "txtVisualLog").Text);
            Assert.Equal(recibo, (string)BancoTeste.Valor("SELECT NR_RECIBO FROM EST_FISCO_ENV WHERE CD_FILIAL = 1 AND CD_CTR = 2"));
            progresso2.Close();

            // Nenhuma filial consolidadora: a lista fica vazia e o envio só avisa.
            BancoTeste.Executa("UPDATE PRC_FILIAL SET FLAG_CONSOLIDADOR_ATIVO = 0");
            using (var tela = new FormEnvioEstoque(enumTpAmb.Homologacao, menu))
            {
                tela.Show();
                BancoTeste.Controle<MaskedTextBox>(tela, "mskDtRef").Text = "31/12/2025";
                var avisos = BancoTeste.FechandoMensagens(() => BancoTeste.Controle<Button>(tela, "btnReprocessar").PerformClick());
                // With no consolidating branch, the click only raises a warning message.
                Assert.Contains(avisos, a => a.Contains("Advertência"));
            }
        }

        [Fact]
        public void AlteraDadosFisco_GuardaASituacaoConformeOCodigoDaResposta()
        {
            BancoTeste.DadosBasicos();
            BancoTeste.AbreMenu();
            string xml = Path.Combine(Environment.CurrentDirectory, "resposta.xml");

            // Each call writes a fresh record with the same keys and sts_ultimo_env -1, then reads
            // back STS_ENV and NR_RECIBO joined as status|receipt.
            Func<int, string, string, string> situacao = (codigo, mensagem, recibo) =>
            {
                File.WriteAllText(xml, "<Resposta/>");
                var resposta = new BriraVan.XML.FiscoResposta { Codigo = codigo, CodigoDescricao = "descricao", Mensagem = mensagem, Recibo = recibo, CaminhoXML = xml };
                var envio = new EST_FISCO_ENV { cd_emp = 1, cd_filial = 1, cd_ctr = 1, cd_cx = 1, dt_ref = new DateTime(2026, 11, 2), nr_recibo = "", tp_arq = "0", sts_ultimo_env = -1 };
                var mensagens = new StringBuilder();
                Assert.True(BuscaDadosController.AlteraDadosFisco(resposta, envio, TipoArquivo.ArqReducaoZ, ref mensagens));
                return BancoTeste.Valor("SELECT STS_ENV FROM EST_FISCO_ENV WHERE CD_CTR = 1") + "|" + BancoTeste.Valor("SELECT NR_RECIBO FROM EST_FISCO_ENV WHERE CD_CTR = 1");
            };

            // Codes 0 and 3 keep their number and receipt. Code 1 keeps status 1 only when a
            // receipt came back; without one, the record falls back to -1 with no receipt.
            Assert.Equal("0|R0", situacao(0, "", "R0"));
            Assert.Equal("1|R1", situacao(1, "", "R1"));
            Assert.Equal("-1|", situacao(1, "", ""));
            // Code 2 stores status 2 and drops the receipt, except when the message carries error
            // 1009; that case is stored as status 0 with the receipt. An unknown code such as 999
            // is stored like code 2.
            Assert.Equal("2|", situacao(2, "Erro 3009", "R2"));
            Assert.Equal("0|R9", situacao(2, "Erro 1009: Um arquivo idêntico a este já foi recepcionado anteriormente.", "R9"));
            Assert.Equal("3|R3", situacao(3, "", "R3"));
            Assert.Equal("2|", situacao(999, "sem resposta", ""));
        }

        [Fact]
        public void ExportarArquivos_GravaReducaoZEEstoqueAssinados()
        {
            DadosEstoque();
            // Seeds one till of branch 1 with its serial, a Reduction Z day with counter 101, and
            // one product line; the signed file must carry all three.
            BancoTeste.Executa(@"INSERT INTO V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_ECF (CD_EMP, CD_FILIAL, CD_CX, NR_SERIE_IMP) VALUES (1, 1, 1, 'BE0909SC56780001');
                INSERT INTO PDV_MAPA_RESUMO (CD_EMP, CD_FILIAL, CD_CX, DT_ECF, CONT_RED_Z, COO_REDUCAO_Z, CONT_REINICIO_OP, HR_CAD, VLR_VEND_BRUTA, VLR_GT_FIN)
                    VALUES (1, 1, 1, '2026-11-02', 101, 5001, 1, '2026-11-02 22:01:00', 20, 1020);
                INSERT INTO V_ENVIA_PRODUTOS_FISCOREDUCAOZ (CD_EMP, CD_FILIAL, CD_CX, DT_VD, TOTALIZADOR, CD_PROD, DS_PROD, QT_IT, UNIDADE, VLR_TOT_LIQ_IT)
                    VALUES (1, 1, 1, '2026-11-02', 'T17,00', 42, 'ARROZ TIPO 1', 1, 'UN', 20);");
            BancoTeste.AbreMenu();
            string pasta = Path.Combine(Environment.CurrentDirectory, "Exportados");

            // True writes a Reduction Z file and false a stock file, each into its own subfolder
            // of pasta. The stock call passes till 0.
            Assert.True(BuscaDadosController.GeraGravaArquivosBlocoX(1, 1, 1, "02/11/2026", pasta, true));
            string reducaoZ = File.ReadAllText(Path.Combine(pasta, "ReducaoZExportados/1/1/ReducaoZ-2026-11-02.xml"));
            Assert.Contains("<NumeroFabricacao>BE0909SC56780001</NumeroFabricacao>", reducaoZ);
            // Counter 101 is written with four digits, as 0101.
            Assert.Contains("<CRZ>0101</CRZ>", reducaoZ);
            Assert.Contains("<Descricao>ARROZ TIPO 1</Descricao>", reducaoZ);
            Assert.Contains("<Signature", reducaoZ);

            Assert.True(BuscaDadosController.GeraGravaArquivosBlocoX(1, 1, 0, "31/12/2025", pasta, false));
            string estoque = File.ReadAllText(Path.Combine(pasta, "EstoqueExportados/1/Estoque-2025-12-31.xml"));
            Assert.Contains("<Descricao>FEIJAO PRETO</Descricao>", estoque);
            Assert.Contains("<SituacaoTributaria>Presumido</SituacaoTributaria>", estoque);
            Assert.Contains("<Signature", estoque);
        }

        /// <summary>
        /// Mês sem fechamento: o Painel chama P_EST_FECHA_FILIAL_MES (EXECUTE, pelo stand-in do SQL Server),
        /// que leva o último fechamento anterior para EST_FECHA_PARCIAL; sem fechamento anterior, a mensagem do Painel.
        /// </summary>
        [Fact]
        public void ExportarEstoque_MesSemFechamentoUsaOFechamentoParcial()
        {
            DadosEstoque();
            BancoTeste.AbreMenu();
            string pasta = Path.Combine(Environment.CurrentDirectory, "Exportados");

            // No close exists for the requested month, so the export uses the previous close's
            // quantities, 120 and 80. Two rows for that month land in EST_FECHA_PARCIAL.
            Assert.True(BuscaDadosController.GeraGravaArquivosBlocoX(1, 1, 0, "31/12/2026", pasta, false));
            string estoque = File.ReadAllText(Path.Combine(pasta, "EstoqueExportados/1/Estoque-2026-12-31.xml"));
            Assert.Contains("<DataReferencia>2026-12-31</DataReferencia>", estoque);
            // Quantities are written with three decimals and a comma as the decimal separator.
            Assert.Contains("<Quantidade>120,000</Quantidade>", estoque);
            Assert.Contains("<Quantidade>80,000</Quantidade>", estoque);
            Assert.Equal(2L, BancoTeste.Valor("SELECT COUNT(*) FROM EST_FECHA_PARCIAL WHERE CD_FILIAL = 1 AND ANO_FECHA = 2026 AND MES_FECHA = 12"));

            // For a month with no earlier close at all, the call throws a plain Exception instead
            // of returning false.
            var erro = Assert.Throws<Exception>(() => BuscaDadosController.GeraGravaArquivosBlocoX(1, 1, 0, "31/12/2024", pasta, false));
            Assert.StartsWith("Não foi encontrado o fechamento de estoque", erro.Message);
        }
    }
}
