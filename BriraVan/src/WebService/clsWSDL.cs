/*
 * Resolves a numeric state code to a pair of web service addresses, one for homologation and one
 * for production. The constructor fills a lookup table, takes the entry for the given code or
 * throws, and then lets an environment variable replace both addresses; callers read the result
 * from UrlWebService.
 */
using System;
using System.Collections.Generic;

namespace BriraVan.WebService
{
    internal class clsWSDL
    {
        public UrlWS UrlWebService { get; set; }

        /// <summary>
        /// Rebuilt on every construction; the only key added is 42, so any other code makes the
        /// constructor throw.
        /// </summary>
        private Dictionary<int, UrlWS> UrlWebServiceList = new Dictionary<int, UrlWS>();

        public clsWSDL(int cUF)
        {
            CriarListaWSDL();

            if (!UrlWebServiceList.ContainsKey(cUF))
                throw new Exception("Não foi encontrado o WebService para a UF: " + cUF.ToString());

            UrlWebService = UrlWebServiceList[cUF];

            // BLOCOX_WS_URL, quando definida, aponta os dois ambientes para outro endereço (o stand-in local).
            string urlLocal = Environment.GetEnvironmentVariable("BLOCOX_WS_URL");
            if (!string.IsNullOrEmpty(urlLocal))
                UrlWebService = new UrlWS { urlHomologacao = urlLocal, urlProducao = urlLocal };
        }

        private void CriarListaWSDL()
        {
            UrlWebServiceList.Clear();

            UrlWebServiceList.Add(42, new UrlWS
            {
                urlHomologacao = @"https://webservices.sathomologa.sef.sc.gov.br/wsDfeSiv/BlocoX.asmx",
                urlProducao = @"https://webservices.sef.sc.gov.br/wsDfeSiv/BlocoX.asmx"
            });
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UrlWS
    {
        public string urlHomologacao { get; set; }
        public string urlProducao { get; set; }
    }
}
