/*
 * Exercises Enviar end to end against the web service whose URL comes from BLOCOX_WS_URL, covering
 * sends, consultations, reprocessing, cancellation, history, pending items, the Requisito XXVI
 * zip, an unreachable service and the raw SOAP client. Each test gets its own Enviar with a fresh
 * temporary folder, while the static crz counter and the environment variable are shared, which is
 * why parallel runs are disabled for the assembly. Most tests first send a file to obtain a
 * receipt and then act on it, so their asserts depend on the order of calls.
 */
using BriraVan.Basicos;
using BriraVan.EnvioFisco;
using BriraVan.XML;
using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriraVan.Tests
{
    /// <summary>
    /// Envios e consultas pelo Enviar, contra o stand-in do web service (stubs/iniciar.sh, BLOCOX_WS_URL).
    /// </summary>
    public class EnvioFiscoTests
    {
        /// <summary>
        /// Passed unchanged as the third argument of every Enviar call in this class.
        /// </summary>
        const int SC = 42;
        const enumTpAmb Homologacao = enumTpAmb.Homologacao;
        static readonly string UrlStandIn = Environment.GetEnvironmentVariable("BLOCOX_WS_URL") ?? "http://127.0.0.1:58080/wsDfeSiv/BlocoX.asmx";
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own export folder.
        /// </summary>
        readonly Enviar enviar = ExportarArquivosTests.NovoEnviar(ExportarArquivosTests.NovaPasta());

        /// <summary>
        /// Writes the URL back at every test start, so a test that changes the variable cannot
        /// leave later tests pointed elsewhere.
        /// </summary>
        public EnvioFiscoTests()
        {
            Environment.SetEnvironmentVariable("BLOCOX_WS_URL", UrlStandIn);
        }

        /// <summary>
        /// Seeded from the low 16 bits of Environment.TickCount, 0 to 65535, so separate runs start
        /// at different numbers; a tick count of 0x12345678 gives 0x5678, 22136. Each ++crz makes a
        /// Z reduction unlike earlier ones, since the service rejects an identical file with error
        /// 1009.
        /// </summary>
        static int crz = Environment.TickCount & 0xFFFF;

        string EnviaReducaoZ()
        {
            // A non-null reduction with an empty receipt sends; the 36 characters asserted below
            // are the length of a hyphenated Guid string.
            FiscoResposta envio = enviar.EnviarConsultarReducaoZ(ExportarArquivosTests.NovaReducaoZ(++crz), "", SC, Homologacao);
            Assert.Equal(0, envio.Codigo);
            Assert.Equal(36, envio.Recibo.Length);
            return envio.Recibo;
        }

        [Fact]
        public void EnviarConsultarReducaoZ_EnviaEDepoisConsultaPeloRecibo()
        {
            var reducaoZ = ExportarArquivosTests.NovaReducaoZ(++crz);
            FiscoResposta envio = enviar.EnviarConsultarReducaoZ(reducaoZ, null, SC, Homologacao);
            Assert.Equal(0, envio.Codigo);
            Assert.True(File.Exists(envio.CaminhoXML));

            FiscoResposta consulta = enviar.EnviarConsultarReducaoZ(null, envio.Recibo, SC, Homologacao);
            Assert.Equal(1, consulta.Codigo);
            Assert.Equal("Processado com sucesso", consulta.CodigoDescricao);
            Assert.Equal(envio.Recibo, consulta.Recibo);

            // Sending the same object again reproduces the identical file, so the reply reports
            // error 1009, returns the first receipt and writes that reply to a file.
            FiscoResposta repetido = enviar.EnviarConsultarReducaoZ(reducaoZ, "", SC, Homologacao);
            Assert.Equal(2, repetido.Codigo);
            Assert.Contains("Erro 1009: Um arquivo idêntico a este já foi recepcionado anteriormente.", repetido.Mensagem);
            Assert.Contains("está processado com sucesso.", repetido.Mensagem);
            Assert.Equal(envio.Recibo, repetido.Recibo);
            Assert.Contains("1009", File.ReadAllText(repetido.CaminhoXML));
        }

        [Fact]
        public void EnviarEstoque_EEnviarConsultarEstoque()
        {
            var estoque = ExportarArquivosTests.NovoEstoque();
            // Setting the first product's quantity to a fresh counter value keeps this stock file
            // distinct from any sent before.
            estoque.FiscoDadosEstoque.Produtos[0].Quantidade = ++crz;
            FiscoResposta envio = enviar.EnviarEstoque(estoque, SC, Homologacao);
            Assert.Equal(0, envio.Codigo);
            Assert.True(File.Exists(envio.CaminhoXML));

            Assert.Equal(1, enviar.EnviarConsultarEstoque(null, envio.Recibo, SC, Homologacao).Codigo);

            // Changing the second product gives new content again, so the combined send is
            // accepted with code 0 instead of being refused as a repeat.
            estoque.FiscoDadosEstoque.Produtos[1].Quantidade = ++crz;
            Assert.Equal(0, enviar.EnviarConsultarEstoque(estoque, "", SC, Homologacao).Codigo);
        }

        [Fact]
        public void Reprocessar_CancelarArquivo_EHistorico()
        {
            string recibo = EnviaReducaoZ();
            string aguardando = EnviaReducaoZ();
            FiscoResposta consulta = enviar.Consultar(recibo, SC, Homologacao);
            Assert.Equal(1, consulta.Codigo);

            FiscoResposta reprocessado = enviar.Reprocessar(recibo, "TESTE", SC, Homologacao);
            Assert.Equal(0, reprocessado.Codigo);
            FiscoResposta novaConsulta = enviar.Consultar(recibo, SC, Homologacao);
            Assert.Equal(1, novaConsulta.Codigo);
            // A segunda resposta do mesmo recibo vai para outro arquivo, e é esse o informado.
            Assert.NotEqual(consulta.CaminhoXML, novaConsulta.CaminhoXML);
            Assert.True(File.Exists(novaConsulta.CaminhoXML));

            // After reprocessing and a new consultation, cancelling is expected to return code 3
            // with the reason echoed in the description.
            FiscoResposta cancelado = enviar.CancelarArquivo(recibo, "CANCELAMENTO POR DUPLICAÇÃO", SC, Homologacao);
            Assert.Equal(3, cancelado.Codigo);
            Assert.Contains("Cancelado. Motivo: CANCELAMENTO POR DUPLICAÇÃO", cancelado.CodigoDescricao);

            FiscoResposta recusado = enviar.CancelarArquivo(aguardando, "TESTE", SC, Homologacao);
            Assert.Contains("Somente arquivos processadas com sucesso podem ser cancelados!", recusado.CodigoDescricao);

            FiscoRespostaConsultarHistoricoArquivo historico = enviar.ConsultarHistoricoArquivo(recibo, SC, Homologacao);
            Assert.Equal(0, historico.SituacaoOperacaoCodigo);
            // The event codes mirror, in order, the codes asserted above for sending, consulting,
            // reprocessing, consulting again and cancelling.
            Assert.Equal(new[] { 0, 1, 0, 1, 3 }, historico.Eventos.ConvertAll(e => e.Codigo).ToArray());
        }

        [Fact]
        public void ReciboDesconhecido_ERejeitado()
        {
            FiscoResposta consulta = enviar.Consultar(Guid.NewGuid().ToString(), SC, Homologacao);
            Assert.Equal(1, consulta.Codigo);
            Assert.Contains("não encontrado", consulta.CodigoDescricao);
            Assert.Equal("", consulta.Recibo);
        }

        [Fact]
        public async System.Threading.Tasks.Task ConsultarPendenciasContribuinte_ListaOsNaoProcessados()
        {
            string recibo = EnviaReducaoZ();
            // The inscription matches the one in NovaReducaoZ, so the receipt just sent should
            // appear in the pending list text.
            FiscoResposta resposta = enviar.ConsultarPendenciasContribuinte("255555555", SC, Homologacao);
            Assert.Equal(0, resposta.Codigo);
            Assert.Contains(recibo, resposta.Mensagem);

            RespostaConsultarPendenciasContribuinte objeto = await enviar.ConsultarPendenciasContribuinteObjeto("255555555", SC, Homologacao);
            Assert.Equal(0, objeto.SituacaoOperacaoCodigo);
            Assert.Equal("2019-09-01", objeto.DataInicioObrigacao);
        }

        [Fact]
        public void EnviarRequisitoXXVI_CompactaEEnviaQuandoPedido()
        {
            // Removing the output folder left by earlier runs means the zip asserted below can
            // only come from this test.
            string requisitos = Path.Combine(Environment.CurrentDirectory, "ARQ_REQUISITO_XXVI");
            if (Directory.Exists(requisitos))
                Directory.Delete(requisitos, true);
            string pasta = ExportarArquivosTests.NovaPasta();
            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "requisito.txt"), "requisito XXVI " + Guid.NewGuid());

            // With the last argument false the folder is only zipped: the zip exists but there is
            // no receipt.
            FiscoResposta soZip = enviar.EnviarRequisitoXXVI(pasta, SC, Homologacao, false);
            Assert.True(File.Exists(soZip.LocalArquivoZip));
            Assert.Equal("", soZip.Recibo);

            System.Threading.Thread.Sleep(1100);
            FiscoResposta enviado = enviar.EnviarRequisitoXXVI(pasta, SC, Homologacao, true);
            Assert.Equal(0, enviado.Codigo);
            Assert.Equal(36, enviado.Recibo.Length);
            Assert.True(File.Exists(enviado.LocalArquivoZip));
        }

        [Fact]
        public void WebServiceSemResposta_Codigo999()
        {
            // Port 1 on the loopback address is used as an endpoint expected not to answer.
            Environment.SetEnvironmentVariable("BLOCOX_WS_URL", "http://127.0.0.1:1/wsDfeSiv/BlocoX.asmx");
            FiscoResposta resposta = enviar.Consultar(Guid.NewGuid().ToString(), SC, Homologacao);
            // The URL is restored before the asserts, because a failing assert throws and would
            // otherwise leave the bad URL for later tests.
            Environment.SetEnvironmentVariable("BLOCOX_WS_URL", UrlStandIn);
            Assert.Equal(999, resposta.Codigo);
            Assert.False(string.IsNullOrEmpty(resposta.Mensagem));
        }

        /// <summary>
        /// Builds an in-memory zip with one entry holding the given text. The archive is opened
        /// with leaveOpen true and disposed before ToArray, because its closing records are written
        /// on dispose and the stream must outlive it.
        /// </summary>
        static byte[] Zip(string nome, string xml)
        {
            var memoria = new MemoryStream();
            using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
            using (var escritor = new StreamWriter(zip.CreateEntry(nome).Open()))
                escritor.Write(xml);
            return memoria.ToArray();
        }

        [Fact]
        public void RecepcaoSoapClient_OperacoesDoServicoAntigo()
        {
            string pasta = ExportarArquivosTests.NovaPasta();
            // Exports a signed Z reduction with a separate Enviar, then reads it back to get both
            // the signed root and a copy whose sales total is changed after signing.
            Assert.True(ExportarArquivosTests.NovoEnviar(pasta).GerarExportarArquivoReducaoZ(ExportarArquivosTests.NovaReducaoZ(++crz), pasta, 1, 1, "01/12/2026"));
            var doc = new XmlDocument();
            doc.Load(Path.Combine(pasta, "ReducaoZExportados/1/1/ReducaoZ-2026-12-01.xml"));
            string assinado = doc.DocumentElement.OuterXml;
            // Editing after OuterXml was captured leaves assinado intact, so only adulterado
            // carries a signature that no longer matches its content.
            doc.SelectSingleNode("//VendaBrutaDiaria").InnerText = "00000000999999";
            string adulterado = doc.DocumentElement.OuterXml;

            var cliente = new RecepcaoSoapClient(new BasicHttpBinding(), new EndpointAddress(UrlStandIn));

            var recibo = new XmlDocument();
            recibo.LoadXml(cliente.Enviar(Zip("rz.xml", assinado)));
            string nrRecibo = recibo.SelectSingleNode("//Recibo").InnerText;
            Assert.Contains("<SituacaoProcessamentoCodigo>1</SituacaoProcessamentoCodigo>", cliente.Consultar(nrRecibo));

            recibo.LoadXml(cliente.Enviar(Zip("rz.xml", adulterado)));
            string consulta = cliente.Consultar(recibo.SelectSingleNode("//Recibo").InnerText);
            Assert.Contains("<SituacaoProcessamentoCodigo>2</SituacaoProcessamentoCodigo>", consulta);
            Assert.Contains("Assinatura digital inválida", consulta);

            Assert.Contains("<SituacaoOperacaoCodigo>0</SituacaoOperacaoCodigo>", cliente.Validar(false, true, assinado));
            Assert.Contains("Assinatura digital inválida", cliente.Validar(false, true, adulterado));
            // With the second flag false the tampered XML passes validation, so in these calls
            // that flag is what turns on the signature check.
            Assert.Contains("<SituacaoOperacaoCodigo>0</SituacaoOperacaoCodigo>", cliente.Validar(false, false, adulterado));

            string situacao = cliente.ConsultarSituacaoPafEcf("<PafEcf><NumeroCredenciamento>CRED-77</NumeroCredenciamento></PafEcf>");
            Assert.Contains("<NumeroCredenciamento>CRED-77</NumeroCredenciamento>", situacao);
            Assert.Contains("<ArquivosProcessadosComSucesso>", situacao);
        }
    }
}
