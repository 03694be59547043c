// Exemplo de uso da BriraVan: monta uma Redução Z, envia pelo Enviar, consulta o recibo e mostra as respostas.
//     mono Exemplo.exe <certificado.pfx> <PIN> [pasta dos XMLs]
using BriraVan;
using BriraVan.Basicos;
using BriraVan.XML;
using System;
using System.IO;

namespace Exemplo
{
    static class Program
    {
        /// <summary>
        /// args[0] and args[1] are read without a length check, so at least two arguments are
        /// required. The XML folder defaults to a subfolder of the temp path and is created before
        /// sending.
        /// </summary>
        static void Main(string[] args)
        {
            var enviar = new Enviar
            {
                CaminhoCertificado = args[0],
                CertificadoPIN = args[1],
                PastaDestinoXml = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "BriraVanExemplo")
            };
            Directory.CreateDirectory(enviar.PastaDestinoXml);

            var reducaoZ = new FiscoReducaoZ();
            reducaoZ.FiscoEstabelecimento.Ie = "255555555";
            reducaoZ.FiscoPafEcf.NumeroCredenciamento = "CRED-0001";
            reducaoZ.FiscoEcf.NumeroFabricacao = "BE0909SC56780001";
            var dados = reducaoZ.FiscoEcf.FiscoDadosReducaoZ;
            dados.DataReferencia = DateTime.Today.ToString("d");
            dados.DataHoraEmissao = DateTime.Now.ToString();
            // CRZ and COO come from the current day of the year and the seconds since midnight, so
            // they change from run to run.
            dados.CRZ = DateTime.Now.DayOfYear;
            dados.COO = (int)(DateTime.Now.TimeOfDay.TotalSeconds);
            dados.CRO = 1;
            dados.VendaBrutaDiaria = 20;
            dados.GT = 1020;
            // The totalizer receives the value 20, the same as VendaBrutaDiaria, and holds the
            // single product.
            var totalizador = dados.addTotalizadorParcialNome("T17,00");
            totalizador.Valor = 20;
            totalizador.ProdutosServicos.addProduto(new FiscoProduto { Descricao = "ARROZ TIPO 1 5KG", CodigoProprio = "0000000042", Quantidade = 1, Unidade = "UN", ValorTotalLiquido = 20 });

            // A Reduction Z with an empty receipt is sent. The consult call passes null plus the
            // returned receipt, and runs only when a receipt came back.
            FiscoResposta envio = enviar.EnviarConsultarReducaoZ(reducaoZ, "", 42, enumTpAmb.Homologacao);
            Mostra("Envio", envio);
            if (envio.Recibo != "")
                Mostra("Consulta", enviar.EnviarConsultarReducaoZ(null, envio.Recibo, 42, enumTpAmb.Homologacao));
        }

        /// <summary>
        /// Prints the code, its description, the receipt and the message of one response.
        /// </summary>
        static void Mostra(string operacao, FiscoResposta resposta)
        {
            Console.WriteLine("{0}: Codigo {1} - {2}", operacao, resposta.Codigo, resposta.CodigoDescricao);
            Console.WriteLine("  Recibo  : {0}", resposta.Recibo);
            Console.WriteLine("  Mensagem: {0}", resposta.Mensagem);
        }
    }
}
