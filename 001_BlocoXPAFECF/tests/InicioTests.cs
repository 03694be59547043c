using BlocoX_PAF_ECF.Controllers;
using PDVNFCe.Objetos;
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
    }
}
