/*
 * Tests the signed XML exports of Enviar and provides the fixtures EnvioFiscoTests reuses: an
 * Enviar set up with the test certificate, fresh temporary folders, a Z reduction and a stock
 * message with fixed data, and a signature check. Each export test generates a file, reloads it,
 * checks selected elements and their formatting, and verifies the signature against the same
 * certificate file.
 */
using BriraVan;
using BriraVan.XML;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Xunit;

namespace BriraVan.Tests
{
    public class ExportarArquivosTests
    {
        /// <summary>
        /// Resolved from the test binary folder five levels up to the certificate file; NovoEnviar
        /// and AssinaturaConfere open it with the same PIN.
        /// </summary>
        public static readonly string CaminhoCertificado = Path.GetFullPath(Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/certificado/teste.pfx"));

        /// <summary>
        /// Creates the destination folder first, since SemPastaDestino_NaoExporta shows that an
        /// export into a missing folder returns false.
        /// </summary>
        public static Enviar NovoEnviar(string pasta)
        {
            Directory.CreateDirectory(pasta);
            return new Enviar { PastaDestinoXml = pasta, CaminhoCertificado = CaminhoCertificado, CertificadoPIN = "1234" };
        }

        /// <summary>
        /// Only builds a unique path; the folder is not created here.
        /// </summary>
        public static string NovaPasta()
        {
            return Path.Combine(Path.GetTempPath(), "brira-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Worked example: the default crz 12 is expected as "0012", COO 4567 as "000004567" and
        /// VendaBrutaDiaria 1234.5 as "00000000123450", zero-padded with the cents kept. The two
        /// totalizers give the file one product and one service.
        /// </summary>
        public static FiscoReducaoZ NovaReducaoZ(int crz = 12)
        {
            var r = new FiscoReducaoZ();
            r.FiscoEstabelecimento.Ie = "255555555";
            r.FiscoPafEcf.NumeroCredenciamento = "CRED-77";
            r.FiscoEcf.NumeroFabricacao = "BE0909SC56780001";
            var dados = r.FiscoEcf.FiscoDadosReducaoZ;
            dados.DataReferencia = "01/12/2026";
            dados.DataHoraEmissao = "01/12/2026 22:10:05";
            dados.CRZ = crz;
            dados.COO = 4567;
            dados.CRO = 7;
            dados.VendaBrutaDiaria = 1234.5;
            dados.GT = 98765.43;
            var t1 = dados.addTotalizadorParcialNome("T18,00");
            t1.Valor = 20;
            t1.ProdutosServicos.addProduto(new FiscoProduto { Descricao = "ARROZ TIPO 1", CodigoProprio = "0000000042", Quantidade = 2, Unidade = "UN", ValorTotalLiquido = 20 });
            var t2 = dados.addTotalizadorParcialNome("01S05,00");
            t2.Valor = 15.5;
            t2.ProdutosServicos.addServico(new FiscoServico { Descricao = "INSTALACAO", CodigoProprio = "0000000099", Quantidade = 1, Unidade = "SV", ValorTotalLiquido = 15.5 });
            return r;
        }

        public static FiscoEstoque NovoEstoque()
        {
            var e = new FiscoEstoque();
            e.FiscoEstabelecimento.Ie = "255555555";
            e.FiscoPafEcf.NumeroCredenciamento = "CRED-77";
            e.FiscoDadosEstoque.DataReferencia = "31/12/2026";
            // The first product sets an Aliquota; the second leaves it at zero and has a different
            // tax and stock situation, so the export test can check both enum values.
            e.FiscoDadosEstoque.addProdutoEstq(new ProdutoEstq { Descricao = "FEIJAO PRETO", CodigoProprio = "0000000043", Quantidade = 10, Unidade = "KG", ValorUnitario = 7.9, SituacaoTributaria = Basicos.enumSituacaoTributaria.IncidenciaPropria, Aliquota = 17, SituacaoEstoque = Basicos.enumSituacaoEstoque.Normal });
            e.FiscoDadosEstoque.addProdutoEstq(new ProdutoEstq { Descricao = "OLEO DE SOJA", CodigoProprio = "0000000044", Quantidade = 3, Unidade = "UN", ValorUnitario = 8.5, SituacaoTributaria = Basicos.enumSituacaoTributaria.Presumido, SituacaoEstoque = Basicos.enumSituacaoEstoque.Negativa });
            return e;
        }

        /// <summary>
        /// Verifies the first Signature element against the certificate file; passing true to
        /// CheckSignature checks only the signature, not the certificate chain.
        /// </summary>
        public static bool AssinaturaConfere(XmlDocument doc)
        {
            var assinatura = new SignedXml(doc);
            assinatura.LoadXml((XmlElement)doc.GetElementsByTagName("Signature")[0]);
            return assinatura.CheckSignature(new X509Certificate2(CaminhoCertificado, "1234"), true);
        }

        private static XmlDocument Carregar(string arquivo)
        {
            // Whitespace is preserved so the check sees the file exactly as saved rather than a
            // reformatted copy.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(arquivo);
            return doc;
        }

        [Fact]
        public void GerarExportarArquivoReducaoZ_GravaArquivoAssinadoComOsDados()
        {
            string pasta = NovaPasta();
            // The numeric arguments 3 and 5 become nested folder names under ReducaoZExportados,
            // with the date forming the file name.
            Assert.True(NovoEnviar(pasta).GerarExportarArquivoReducaoZ(NovaReducaoZ(), pasta, 3, 5, "01/12/2026"));

            var doc = Carregar(Path.Combine(pasta, "ReducaoZExportados", "3", "5", "ReducaoZ-2026-12-01.xml"));
            Assert.Equal("ReducaoZ", doc.DocumentElement.Name);
            Assert.Equal("255555555", doc.SelectSingleNode("/ReducaoZ/Mensagem/Estabelecimento/Ie").InnerText);
            var dados = doc.SelectSingleNode("/ReducaoZ/Mensagem/Ecf/DadosReducaoZ");
            Assert.Equal("2026-12-01", dados["DataReferencia"].InnerText);
            Assert.Equal("2026-12-01T22:10:05", dados["DataHoraEmissao"].InnerText);
            Assert.Equal("0012", dados["CRZ"].InnerText);
            Assert.Equal("000004567", dados["COO"].InnerText);
            Assert.Equal("00000000123450", dados["VendaBrutaDiaria"].InnerText);
            Assert.Equal(2, dados.SelectNodes("TotalizadoresParciais/TotalizadorParcial").Count);
            Assert.Equal("ARROZ TIPO 1", dados.SelectSingleNode("TotalizadoresParciais/TotalizadorParcial[Nome='T18,00']/ProdutosServicos/Produto/Descricao").InnerText);
            Assert.Equal("15,50", dados.SelectSingleNode("TotalizadoresParciais/TotalizadorParcial[Nome='01S05,00']/ProdutosServicos/Servico/ValorTotalLiquido").InnerText);
            Assert.True(AssinaturaConfere(doc));

            // Com o schema instalado, o arquivo assinado é validado por ele: um que não confere não é exportado.
            string xsd = Path.Combine(Environment.CurrentDirectory, "ReducaoZ.xsd");
            // This schema declares ReducaoZ as plain text, which a document with child elements
            // cannot satisfy, so the export must return false; it is deleted in finally so later
            // tests do not pick it up.
            File.WriteAllText(xsd, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='ReducaoZ' type='xs:string'/></xs:schema>");
            // Uses folder 6 so this attempt does not touch the file checked above.
            try { Assert.False(NovoEnviar(pasta).GerarExportarArquivoReducaoZ(NovaReducaoZ(), pasta, 3, 6, "01/12/2026")); }
            finally { File.Delete(xsd); }
        }

        [Fact]
        public void GerarExportarArquivoEstoque_GravaArquivoAssinadoComOsProdutos()
        {
            string pasta = NovaPasta();
            Assert.True(NovoEnviar(pasta).GerarExportarArquivoEstoque(NovoEstoque(), pasta, 3, "31/12/2026"));

            var doc = Carregar(Path.Combine(pasta, "EstoqueExportados", "3", "Estoque-2026-12-31.xml"));
            // Unlike the Z-reduction test, this one checks the root's Versao attribute.
            Assert.Equal("1.0", doc.DocumentElement.GetAttribute("Versao"));
            Assert.Equal("2026-12-31", doc.SelectSingleNode("/Estoque/Mensagem/DadosEstoque/DataReferencia").InnerText);
            var produtos = doc.SelectNodes("/Estoque/Mensagem/DadosEstoque/Produtos/Produto");
            Assert.Equal(2, produtos.Count);
            Assert.Equal("FEIJAO PRETO", produtos[0]["Descricao"].InnerText);
            // Three decimals with a comma separator: the Quantidade of 10 becomes "10,000".
            Assert.Equal("10,000", produtos[0]["Quantidade"].InnerText);
            Assert.Equal("Incidencia propria", produtos[0]["SituacaoTributaria"].InnerText);
            Assert.Equal("Negativa", produtos[1]["SituacaoEstoque"].InnerText);
            Assert.True(AssinaturaConfere(doc));
        }

        [Fact]
        public void SemPastaDestino_NaoExporta()
        {
            // Built directly, not through NovoEnviar, so neither PastaDestinoXml nor the folder
            // passed to the export exists.
            var enviar = new Enviar { PastaDestinoXml = NovaPasta(), CaminhoCertificado = CaminhoCertificado, CertificadoPIN = "1234" };
            Assert.False(enviar.GerarExportarArquivoReducaoZ(NovaReducaoZ(), NovaPasta(), 3, 5, "01/12/2026"));
        }

        [Fact]
        public void SemCertificado_NaoAssinaNemExporta()
        {
            string pasta = NovaPasta();
            var enviar = NovoEnviar(pasta);
            // The first export with a valid certificate must succeed so the failure below can only
            // come from the changed path.
            Assert.True(enviar.GerarExportarArquivoEstoque(NovoEstoque(), pasta, 3, "31/12/2026"));
            // O certificado da chamada anterior não assina esta.
            enviar.CaminhoCertificado = Path.Combine(pasta, "inexistente.pfx");
            Assert.False(enviar.GerarExportarArquivoEstoque(NovoEstoque(), pasta, 3, "31/12/2026"));
        }
    }
}
