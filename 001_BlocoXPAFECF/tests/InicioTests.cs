using BlocoX_PAF_ECF.Controllers;
using BlocoX_PAF_ECF.Model;
using PDVNFCe.Objetos;
using System.Collections.Generic;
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
                Assert.True(menu.AbreSistema());
            }

            Assert.True(ClsObjetos.CN.StateOpen);
            Assert.Equal(File.ReadAllBytes(BancoTeste.Pfx), File.ReadAllBytes(Path.Combine(pasta, "certificadodigital.pfx")));
            Assert.Equal(pasta + "/certificadodigital.pfx", BuscaDadosController.fisco.CaminhoCertificado);
            Assert.Equal("1234", BuscaDadosController.fisco.CertificadoPIN);
            Assert.Equal(pasta + "/EnviosFiscos", BuscaDadosController.fisco.PastaDestinoXml);
            Assert.True(Directory.Exists(BuscaDadosController.fisco.PastaDestinoXml));
        }

        [Fact]
        public void ObtemListaDePendencias_ConsultaComTopEIsNullPeloProxy()
        {
            BancoTeste.DadosBasicos();
            BancoTeste.Executa(@"INSERT INTO PDV_MAPA_RESUMO (CD_EMP, CD_FILIAL, CD_CX, DT_ECF, CONT_RED_Z) VALUES
                    (1, 1, 1, '2026-11-02', 10), (1, 1, 1, '2026-11-03', 11), (1, 1, 1, '2026-11-04', 12), (1, 3, 1, '2026-11-02', 5);
                INSERT INTO EST_FISCO_ENV (CD_EMP, CD_FILIAL, CD_CTR, CD_CX, DT_REF, STS_ENV, TP_ARQ, ULTIMA_MSG) VALUES
                    (1, 1, 1, 1, '2026-11-02', -1, 0, NULL), (1, 1, 2, 1, '2026-11-03', 1, 0, 'OK'), (1, 1, 3, 1, '2026-11-04', 3, 0, 'Cancelado'),
                    (1, 3, 1, 1, '2026-11-02', -1, 0, NULL);");
            BancoTeste.NovaPastaDeTrabalho();
            Assert.True(new FormMenu().AbreSistema());

            var lista = new List<EST_FISCO_ENV>();
            Assert.Equal("002", BuscaDadosController.ObtemListaDePendencias(TipoArquivo.ArqReducaoZ, ref lista, 0, 0, false));

            Assert.Equal(new long[] { 1, 3 }, lista.ConvertAll(p => p.cd_ctr));
            Assert.Equal("ENVIO AO FISCO NÃO LOCALIZADO", lista[0].ultima_msg);
            Assert.Equal("Pendente Transmissão", lista[0].sts_env);
            Assert.Equal("Cancelado", lista[1].sts_env);
        }
    }
}
