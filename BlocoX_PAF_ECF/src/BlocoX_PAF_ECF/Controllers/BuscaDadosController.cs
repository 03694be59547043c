/*
 * Builds, sends, checks and repairs the Bloco X fiscal submissions of daily Z reductions and
 * monthly stock for a PAF-ECF. Submission state is kept in EST_FISCO_ENV and the daily totals in
 * PDV_MAPA_RESUMO. BuscaDadosCertificadoDigital has to run first, because it builds the shared
 * fisco client that every send, consult, cancel and reprocess wrapper calls. EnviosAoFisco handles
 * one file: it may repair CRZ and GT sequences from the previous error text, generates the file
 * from database views, sends or consults it, and lets AlteraDadosFisco map the reply code onto the
 * local row. The remaining public methods fill pending lists and combo boxes for the screens.
 */
using BlocoX_PAF_ECF.Model;
using BlocoX_PAF_ECF.View;
using BriraVan;
using BriraVan.WebService;
using BriraVan.XML;
using Microsoft.VisualBasic;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF.Controllers
{
    /// <summary>
    /// All members are static and share the fisco field, so every screen that calls into this class
    /// uses the same client, certificate and XML folder.
    /// </summary>
    public static class BuscaDadosController
    {
        /// <summary>
        /// Client for the fiscal web service. BuscaCertificadoBD assigns it: a plain Enviar when no
        /// stored certificate is found, otherwise one with certificate path, PIN and XML folder.
        /// The send, consult, cancel, reprocess and export wrappers below all dereference it, so
        /// BuscaDadosCertificadoDigital must have run before any of them.
        /// </summary>
        public static Enviar fisco;

        /// <summary>
        /// Reads the ECF data row for company, branch and register from the fiscal-menu view and
        /// returns its NR_SERIE_IMP. GeraArquivoParaEnvioDaReducaoZ stores that value in
        /// FiscoEcf.NumeroFabricacao. A false getReg result throws, which aborts the Z file before
        /// anything else is built. Only the first returned row is read.
        /// </summary>
        private static string ObtemNumeroCaixa(long codigoEmpresa, long codigoFilial, long nrCaixa)
        {
            DataSet ds = new DataSet();
            string strTabelas = "V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_ECF";
            string strColunas = "CD_EMP,CD_FILIAL,CD_CX,VERSAO_SOFTWARE_BASICO,DATA_GRAVACAO_SOFTWARE_BASICO,HORA_GRAVACAO_SOFTWARE_BASICO,";
            strColunas += "NR_PROPIETARIO_ECF,FLAG_DESCONTO_ISS,MARCA_ECF,";
            strColunas += "MODELO_ECF,TIPO_ECF,NR_SERIE_IMP,LETRA_MF_ADICIONAL,";
            strColunas += "CODIGO_NACIONAL_IDENTIFICACAO_ECF,REG_ALTERADO";
            // Company, branch and register are numeric and are interpolated directly, so the view
            // row must exist for exactly this combination.
            string strWhere = $"CD_EMP={codigoEmpresa} AND CD_FILIAL={codigoFilial} AND CD_CX={nrCaixa}";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere))
                throw new Exception("Dados de ecf do PAF não encontrado para o envio do arquivo ao fisco. View :V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_ECF");

            return ds.Tables[0].Rows[0]["NR_SERIE_IMP"].ToString();
        }

        /// <summary>
        /// Appends pending submissions to the caller's list and returns the number of rows the
        /// query gave, padded to three digits. For example, 7 rows give "007" and a failed or empty
        /// query gives "000". The list is not cleared first, so repeated calls accumulate entries.
        /// Z reductions come from PDV_MAPA_RESUMO left-joined to EST_FISCO_ENV, with at most 700
        /// rows. Any other type reads EST_FISCO_ENV directly, with at most 20 rows.
        /// </summary>
        public static string ObtemListaDePendencias(TipoArquivo tipoArquivo,
            ref List<Model.EST_FISCO_ENV> listaPendenciasAtual, long cdFilial, long cdCx,
            bool retornaAguardando = true, bool retornaArquivosEstoque = false)
        {
            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            // This is already a SQL-ready date literal. Both branches use it as the lower bound on
            // the reference date, so days before the obligation start never appear in the list.
            string dataInicioObrigatoriedade = ObtemDataObrigatoriedade();

            if (tipoArquivo == TipoArquivo.ArqReducaoZ)
            {
                // The inner joins keep only branches whose city has the UF given in the literal
                // and whose FLAG_CONSOLIDADOR_ATIVO is 1. The ISNULL defaults make a map day
                // without a submission row read as status -1, with the message saying that no send
                // was found. In that case DT_REF falls back to the map date.
                SQL.Clear()
                    .Append(" SELECT   TOP 700                                                ")
                    .Append(" MP.CD_EMP,                                                         ")
                    .Append("	MP.CD_FILIAL,                                                      ")
                    .Append("	FISCO.CD_CTR,                                                      ")
                    .Append("	MP.CD_CX,                                                          ")
                    .Append("	ISNULL(TP_ARQ, 0) AS TP_ARQ,                                       ")
                    .Append("	XML_FISCO,                                                         ")
                    .Append("	ISNULL(FISCO.DT_REF, MP.DT_ECF) as DT_REF,                         ")
                    .Append("	ISNULL(STS_ENV, -1) as STS_ENV,                                    ")
                    .Append("	ISNULL(STS_ULTIMO_ENV, -1) as STS_ULTIMO_ENV,                      ")
                    .Append("	ISNULL(NR_RECIBO, '') as NR_RECIBO,                                ")
                    .Append("	ISNULL(ULTIMA_MSG, 'ENVIO AO FISCO NÃO LOCALIZADO') AS ULTIMA_MSG  ")
                    .Append(" FROM PDV_MAPA_RESUMO MP                                            ")
                    .Append("		INNER JOIN PRC_FILIAL AS FILIAL ON                             ")
                    .Append("			MP.CD_EMP = FILIAL.CD_EMP AND                              ")
                    .Append("			MP.CD_FILIAL = FILIAL.CD_FILIAL                            ")
                    .Append("		INNER JOIN GLB_CID AS GLB ON                                   ")
                    .Append("			FILIAL.CD_CID = GLB.CD_CID AND GLB.UF = 'SC'AND            ")
                    .Append("			FILIAL.FLAG_CONSOLIDADOR_ATIVO = 1                         ")
                    .Append("		LEFT JOIN EST_FISCO_ENV FISCO on                               ")
                    .Append("			MP.CD_EMP = FISCO.CD_EMP                                   ")
                    .Append("			AND MP.CD_FILIAL = FISCO.CD_FILIAL                         ")
                    .Append("			AND MP.CD_CX = FISCO.CD_CX                                 ")
                    .Append("			AND MP.DT_ECF = FISCO.DT_REF                               ");


                // With retornaAguardando set, only rows waiting for reprocessing are listed.
                // Otherwise the rows listed are pending transmission or cancelled, and a missing
                // status counts as -1 before it is compared. The enums' GetHashCode value serves
                // as their numeric code in the SQL.
                if (retornaAguardando)
                {
                    SQL.AppendFormat(" WHERE FISCO.STS_ENV = {0} ", StatusBlocoX.AguardandoReProcessamento.GetHashCode());
                }
                else
                {
                    SQL.AppendFormat(" WHERE ISNULL(FISCO.STS_ENV,-1) IN ({0}, {1}) ", StatusBlocoX.PendenteTransmissão.GetHashCode(), StatusBlocoX.Cancelado.GetHashCode());
                }

                // TP_ARQ 0 limits this branch to Z-reduction submissions and 1 to stock
                // submissions, following retornaArquivosEstoque.
                if (!retornaArquivosEstoque)
                {
                    SQL.AppendFormat(" AND FISCO.TP_ARQ = 0 ");
                }
                else
                {
                    SQL.AppendFormat(" AND FISCO.TP_ARQ = 1 ");
                }


                // A branch or register of 0 or less adds no filter on that column. Passing 0
                // therefore lists every branch or every register.
                if (cdFilial > 0)
                {
                    SQL.AppendFormat(" AND MP.CD_FILIAL = {0}", cdFilial);
                }

                if (cdCx > 0)
                {
                    SQL.AppendFormat(" AND MP.CD_CX = {0}", cdCx);
                }

                // The date filter applies to the map date DT_ECF. The ordering by the same column
                // puts the oldest pending day first.
                SQL.AppendFormat(" AND MP.DT_ECF >= {0}", dataInicioObrigatoriedade);

                SQL.Append("	ORDER BY MP.DT_ECF  ");
            }
            else
            {
                // The non-Z branch ignores cdFilial, cdCx, retornaAguardando and
                // retornaArquivosEstoque. It lists rows of any type that are pending transmission
                // or awaiting reprocessing, filtered only by the obligation date.
                SQL.Clear()
                    .Append(" SELECT TOP 20                                                   ")
                    .Append("    CD_EMP, CD_FILIAL, CD_CTR, CD_CX, TP_ARQ, XML_FISCO, DT_REF, STS_ENV, ")
                    .Append("	   STS_ULTIMO_ENV, NR_RECIBO, ULTIMA_MSG, ULTIMA_MSG  ")
                    .Append(" FROM EST_FISCO_ENV");

                SQL.AppendFormat(" WHERE STS_ENV IN ({0}, {1}) ", StatusBlocoX.PendenteTransmissão.GetHashCode(), StatusBlocoX.AguardandoReProcessamento.GetHashCode());

                SQL.AppendFormat(" AND DT_REF >= {0}", dataInicioObrigatoriedade);

                SQL.Append("	ORDER BY DT_REF  ");
            }

            // The timeout is changed on the shared ClsObjetos.CN object itself. It therefore also
            // applies to later commands on that object unless something else resets it.
            ClsObjetos.CN.CmdTimeout = 0;
            if (ClsObjetos.CN.getReg(ref ds, SQL, eTpExecuteSql.SQLText))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // sts_env and tp_arq are filled with enum descriptions, not numbers, so these
                    // objects serve display rather than writing back. dt_ref is formatted as
                    // dd/MM/yyyy before it is parsed into a date.
                    EST_FISCO_ENV myRow = new EST_FISCO_ENV()
                    {
                        cd_emp = dr["cd_emp"].ToLong(),
                        cd_filial = dr["cd_filial"].ToLong(),
                        cd_ctr = dr["cd_ctr"].ToLong(),
                        cd_cx = dr["cd_cx"].ToLong(),
                        dt_ref = dr["dt_ref"].ToString().FormatarData("dd/MM/yyyy").ToDate(),
                        nr_recibo = dr["nr_recibo"].ToString(),
                        sts_ultimo_env = dr["sts_ultimo_env"].ToInt32(),
                        xml_fisco = dr["xml_fisco"].ToString(),
                        ultima_msg = dr["ultima_msg"].ToString(),
                        sts_env = ((StatusBlocoX)dr["sts_env"].ToInt32()).GetDescription(),
                        tp_arq = ((TipoArquivo)dr["tp_arq"].ToInt32()).GetDescription()
                    };

                    listaPendenciasAtual.Add(myRow);
                }

                // The TOP limits keep the count at 700 or fewer, so it always fits three digits.
                // For example, 20 rows give "020".
                return ds.Tables[0].Rows.Count.ToString("D3");
            }

            return 0.ToString("D3");
        }

        /// <summary>
        /// Returns the start of the Bloco X obligation as a SQL date literal built by
        /// PreparaDataConsulta. A value stored under DATA_INICIO_OBRIGA_BLOCO_X in PRC_EMP_CONFIG
        /// wins when it parses as dd/MM/yyyy or yyyy-MM-dd. A missing key, or text in any other
        /// shape, falls back to the hard-coded default.
        /// </summary>
        public static string ObtemDataObrigatoriedade()
        {
            string dataInicioObrigatoriedade = "2019-09-01";

            System.Data.DataSet ds = new DataSet();

            //Buscando manualmente data de inicio da obrigatoriedade, caso esteja preenchida.
            if (ClsObjetos.CN.getReg(ref ds, "PRC_EMP_CONFIG", "VALOR", "CD_CHAVE='DATA_INICIO_OBRIGA_BLOCO_X'"))
            {
                // Only the first returned row is read. If the key appears more than once, the row
                // the query happens to list first decides.
                dataInicioObrigatoriedade = ds.Tables[0].Rows[0]["VALOR"].ToString();
            }
            //Verificando se valor da data é valido, senão força a data padrão
            if (!ClsFuncoes.EhDataValida(dataInicioObrigatoriedade, "dd/MM/yyyy") && !ClsFuncoes.EhDataValida(dataInicioObrigatoriedade, "yyyy-MM-dd"))
            {
                dataInicioObrigatoriedade = "2019-09-01";
            }
            // The chosen text is normalized to yyyy-MM-dd before conversion, so both accepted
            // input formats produce the same literal.
            dataInicioObrigatoriedade = dataInicioObrigatoriedade.FormatarData("yyyy-MM-dd");
            return dataInicioObrigatoriedade.PreparaDataConsulta();
        }

        /// <summary>
        /// Reads the branch's INSC_EST from PRC_FILIAL and passes it through
        /// ClsFuncoes.LimpaNumeros. A missing branch row throws, and so does an empty cleaned
        /// value. Either way the Z file, the stock file and ObtemDataInicialObrigatoriedade fail
        /// before any request is made.
        /// </summary>
        private static string ObtemInscricaoEstadual(long codigoEmpresa, long codigoFilial)
        {
            DataSet ds = new DataSet(); string strTabelas = "PRC_FILIAL"; string strColunas = "RZ_FILIAL, CGC, INSC_EST"; string strWhere = $"CD_EMP={codigoEmpresa} AND CD_FILIAL={codigoFilial}";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere))
                throw new Exception("Dados do estabelecimento não encontrado para o envio do arquivo ao fisco.");

            string inscricaoEstadual = ClsFuncoes.LimpaNumeros(ds.Tables[0].Rows[0]["INSC_EST"].ToString());

            if (string.IsNullOrEmpty(inscricaoEstadual))
                throw new Exception("Inscrição estadual da filial não encontrada para o envio do arquivo ao fisco.");

            return inscricaoEstadual;
        }

        /// <summary>
        /// Returns the trimmed NR_CREDENCIAMENTO_SEFAZ from PDV_IDENTIFICA_PAF for the company and
        /// branch. Both file types store it as FiscoPafEcf.NumeroCredenciamento. No row, or a blank
        /// value, throws, so a branch without a credential number cannot produce either file.
        /// </summary>
        private static string ObtemNumeroCredenciamento(long codigoEmpresa, long codigoFilial)
        {
            DataSet ds = new DataSet(); string strTabelas = "PDV_IDENTIFICA_PAF"; string strColunas = "CGC, NM_FANT, NM_COMERCIAL_PAF, VERSAO_ESPECIFICACAO_REQUISITOS, NR_LAUDO_PAF, RAZAO_SOCIAL, NR_CREDENCIAMENTO_SEFAZ"; string strWhere = $"CD_EMP={codigoEmpresa} AND CD_FILIAL={codigoFilial}";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere))
                throw new Exception("Dados de identificação do PAF-ECF não encontrado para o envio do arquivo ao fisco.");

            string credenciamento = ds.Tables[0].Rows[0]["NR_CREDENCIAMENTO_SEFAZ"].ToString().Trim();

            if (string.IsNullOrEmpty(credenciamento))
                throw new Exception("Número do credenciamento da empresa na SEFAZ  não encontrada na tabela PDV_IDENTIFICA_PAF.!");

            return credenciamento;
        }

        /// <summary>
        /// Returns the items sold by one register on one day from V_ENVIA_PRODUTOS_FISCOREDUCAOZ.
        /// dtEcf is the dd/MM/yyyy reference text of the Z data, converted here by
        /// PreparaDataConsulta. When nothing is found it returns null rather than an empty
        /// collection, and the caller relies on that to add a single zero totalizer.
        /// </summary>
        private static DataRowCollection RetornaItensMapaResumo(long codigoEmpresa, long codigoFilial, long nrCaixa, string dtEcf)
        {
            DataSet ds = new DataSet();

            string strTabelas = "V_ENVIA_PRODUTOS_FISCOREDUCAOZ AS G";

            string strColunas = " G.TOTALIZADOR , G.DS_PROD, G.CD_PROD, G.CODIGO_PRODUTO, G.QT_IT, G.UNIDADE, G.VLR_IT, G.DT_VD, ";
            // NR_NCM is aliased as NCM_PROD, the name the product builder reads.
            strColunas += " G.VLR_TOT_LIQ_IT_CANCEL ,G.TP_PROD , G.VLR_TOT_LIQ_IT, G.VLR_DESC_IT, G.NR_CEST,G.NR_CEST,G.NR_NCM as NCM_PROD ";

            //Buscando os dados da View
            string strWhere = " G.CD_EMP=" + codigoEmpresa + " AND ";

            strWhere += " G.CD_FILIAL =" + codigoFilial;
            strWhere += " AND G.CD_CX=" + nrCaixa;
            strWhere += " AND G.DT_VD =" + dtEcf.PreparaDataConsulta();

            // Ordering by TOTALIZADOR brings the items of the same partial totalizer together, as
            // the item loop of the Z generator expects.
            string strOrderBy = "G.TOTALIZADOR";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere, strOrderBy))
            {
                return null;
            }

            return ds.Tables[0].Rows;
        }

        /// <summary>
        /// Renumbers a day's CONT_RED_Z from CRZBanco to CRZNovo. The WHERE also requires the
        /// current counter to equal CRZBanco, so a day that was already renumbered matches no row.
        /// For example, CRZBanco 120 and CRZNovo 119 change only a row still holding 120. dataECF
        /// is pasted in as is and must already be a date literal. The result is whatever ExecutaSQL
        /// reports.
        /// </summary>
        public static bool AtualizaCrzMapaResumo(long codigoEmpresa, long codigoFilial, long nrCaixa, string dataECF, int CRZBanco, int CRZNovo)
        {
            var SQL = "UPDATE PDV_MAPA_RESUMO ";

            SQL += " SET CONT_RED_Z = " + CRZNovo;
            SQL += " WHERE CD_EMP = " + codigoEmpresa;
            SQL += " AND CD_FILIAL = " + codigoFilial;
            SQL += " AND CD_CX = " + nrCaixa;
            SQL += " AND DT_ECF = " + dataECF;
            SQL += " AND CONT_RED_Z  = " + CRZBanco;

            if (ClsObjetos.CN.ExecutaSQL(SQL))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the gross sales value reported by the fisco and recomputes VLR_GT_FIN as
        /// VLR_GT_INI plus that value in the same statement. Commas become dots because
        /// double.ToString follows the current culture; for example 1520,75 is written as 1520.75.
        /// The row is matched by company, branch, register, date literal and CRZ.
        /// </summary>
        private static bool AtualizaTotalVendaBrutaDiariaMapaResumo(long codigoEmpresa, long codigoFilial, long nrCaixa, string dataECF, int CRZ, double valorVendaBruta)
        {
            var SQL = "UPDATE PDV_MAPA_RESUMO ";

            SQL += " SET VLR_VEND_BRUTA = " + valorVendaBruta.ToString().Replace(",", ".") + ",";
            SQL += " VLR_GT_FIN = VLR_GT_INI + " + valorVendaBruta.ToString().Replace(",", ".");
            SQL += " WHERE CD_EMP = " + codigoEmpresa;
            SQL += " AND CD_FILIAL = " + codigoFilial;
            SQL += " AND CD_CX = " + nrCaixa;
            SQL += " AND DT_ECF = " + dataECF;
            SQL += " AND CONT_RED_Z  = " + CRZ;

            if (ClsObjetos.CN.ExecutaSQL(SQL))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the GT-inconsistent and GT-wrong error codes found in msgErro; any other message
        /// returns 0 without touching data. It first compares the Z with CRZ-1 to the Z with CRZ.
        /// If the earlier final GT differs from this initial GT, it rebuilds the later GTs and
        /// returns that earlier final GT. Otherwise it cancels the receipt cited in the message,
        /// updates the matching rows and returns 0. An exception also returns 0.
        /// </summary>
        private static double VerificaCorrigeGT(string msgErro, long codigoEmpresa, long codigoFilial,
            long nrCaixa, int CRZ, enumTpAmb tipoAmbiente)
        {
            try
            {
                if (msgErro.Contains("Erro " + ErrosFisco.ErroGTInconsistente.GetHashCode()) || msgErro.Contains("Erro " + ErrosFisco.ErroGTErrado.GetHashCode()))
                {
                    StringBuilder SQLSelect = new StringBuilder();
                    DataSet dsValoresGT = new DataSet();

                    SQLSelect.Clear();
                    SQLSelect.Append("select p.VLR_VEND_BRUTA, p.VLR_GT_INI, p.VLR_GT_FIN, p.cont_red_z, p.DT_ECF ");
                    SQLSelect.Append(" from pdv_mapa_resumo p  inner join est_fisco_env e on p.cd_emp = e.cd_emp and p.cd_filial = e.cd_filial ");
                    SQLSelect.Append(" and p.cd_cx = e.cd_cx and p.dt_ecf = e.dt_ref  ");
                    // Both rows must have a Z submission row (tp_arq 0). Ordering by the counter
                    // makes row 0 the previous Z and row 1 the current one.
                    SQLSelect.Append(" where e.tp_arq = 0 and p.cont_red_z in (" + (CRZ - 1) + "," + CRZ + ") and p.cd_emp = " + codigoEmpresa + " and p.cd_filial = " + codigoFilial + " and p.cd_cx = " + nrCaixa + " order by p.cont_red_z ");

                    if (ClsObjetos.CN.getReg(ref dsValoresGT, SQLSelect, eTpExecuteSql.SQLText) && dsValoresGT.Tables[0].Rows.Count == 2)
                    {
                        // This branch needs exactly two rows. Example: with CRZ 15, Z 14 ending at
                        // 1000.00 and Z 15 starting at 990.00, the chain is rebuilt from Z 14's
                        // date and 1000.00 is returned.
                        if (dsValoresGT.Tables[0].Rows[0]["VLR_GT_FIN"].ToDouble() != dsValoresGT.Tables[0].Rows[1]["VLR_GT_INI"].ToDouble())
                        {
                            //Deu erro anterior, atualiza os pŕoximos do mapa resumo
                            CorrigeGTsPosteriores(codigoEmpresa, codigoFilial, nrCaixa, dsValoresGT.Tables[0].Rows[0]["DT_ECF"].PreparaDataConsulta());

                            //Atualiza o primeiro resumo.
                            return dsValoresGT.Tables[0].Rows[0]["VLR_GT_FIN"].ToDouble();
                        }
                    }

                    // Two spellings of the receipt marker are tried. InStr returns 0 when neither
                    // spelling appears, and in that case nothing is cancelled.
                    string strRecibo = "Recibo(a): ";

                    int posRecibo = Strings.InStr(1, msgErro, strRecibo, CompareMethod.Binary);

                    if (posRecibo == 0)
                    {
                        strRecibo = "Recibo (a):";

                        posRecibo = Strings.InStr(1, msgErro, strRecibo, CompareMethod.Binary);
                    }

                    if (posRecibo == 0)
                    {
                        return 0;
                    }

                    // InStr gives a 1-based position. The receipt is the 36 characters taken from
                    // that position plus the marker length minus one.
                    int inicioRecibo = posRecibo + strRecibo.Length - 1;
                    string recibo = msgErro.Mid(inicioRecibo, 36);
                    dsValoresGT = new DataSet();
                    string strColunas = " EST_FISCO_ENV.CD_EMP, EST_FISCO_ENV.CD_FILIAL, EST_FISCO_ENV.CD_CTR, EST_FISCO_ENV.CD_CX, EST_FISCO_ENV.DT_REF ";

                    string strTabelas = " EST_FISCO_ENV ";
                    strTabelas += " INNER JOIN PDV_MAPA_RESUMO ON ";
                    strTabelas += " EST_FISCO_ENV.CD_EMP = PDV_MAPA_RESUMO.CD_EMP AND ";
                    strTabelas += " EST_FISCO_ENV.CD_FILIAL = PDV_MAPA_RESUMO.CD_FILIAL AND ";
                    strTabelas += " EST_FISCO_ENV.CD_CX = PDV_MAPA_RESUMO.CD_CX  AND ";
                    strTabelas += " EST_FISCO_ENV.DT_REF = PDV_MAPA_RESUMO.DT_ECF ";

                    string strWhere = $" EST_FISCO_ENV.CD_EMP = {codigoEmpresa}";
                    strWhere += $" AND EST_FISCO_ENV.CD_FILIAL = {codigoFilial}";
                    strWhere += $" AND EST_FISCO_ENV.CD_CX = {nrCaixa}";
                    strWhere += " AND EST_FISCO_ENV.NR_RECIBO = '" + recibo.Replace("'", "''") + "'";

                    // The cancel request goes out before the local lookup. It is therefore sent
                    // even when no local row carries this receipt.
                    BriraVan.XML.FiscoResposta FiscoRetorno = CancelarArquivo(recibo, "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3010", 42, tipoAmbiente.GetHashCode());

                    if (ClsObjetos.CN.getReg(ref dsValoresGT, strTabelas, strColunas, strWhere))
                    {
                        // The local rows are found by the receipt within this company, branch and
                        // register. Each row found is updated from the same cancellation reply.
                        foreach (DataRow dr in dsValoresGT.Tables[0].Rows)
                        {
                            if (FiscoRetorno != null)
                            {
                                // A reply counts as cancelled only when its code equals Cancelado
                                // and its description also says so. AlteraDadosFisco is then
                                // called with colocaCanceladoPendente true, which sets the row
                                // back to pending with an empty receipt so it will be sent again.
                                if (FiscoRetorno.Codigo == StatusBlocoX.Cancelado.GetHashCode() && FiscoRetorno.CodigoDescricao.Contains("Cancelado"))
                                {
                                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                    {
                                        cd_emp = dr["CD_EMP"].ToLong(),
                                        cd_filial = dr["CD_FILIAL"].ToLong(),
                                        cd_ctr = dr["CD_CTR"].ToLong(),
                                        cd_cx = dr["CD_CX"].ToLong(),
                                        dt_ref = dr["DT_REF"].ToDate(),
                                        nr_recibo = FiscoRetorno.Recibo,
                                        sts_ultimo_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode(),
                                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                                    };

                                    StringBuilder msgRetorno = new StringBuilder("");

                                    AlteraDadosFisco(FiscoRetorno, estCancela, TipoArquivo.ArqReducaoZ, ref msgRetorno, true);
                                }
                                else if (FiscoRetorno.CodigoDescricao.Contains("Somente arquivos processadas com sucesso podem ser cancelados!"))
                                {
                                    // When the fisco refuses because the file was never processed
                                    // successfully, the row is set to processing error with
                                    // receipt and XML cleared. It is written straight through
                                    // UpdateOrInsertClass, bypassing AlteraDadosFisco.
                                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                    {
                                        cd_emp = dr["CD_EMP"].ToLong(),
                                        cd_filial = dr["CD_FILIAL"].ToLong(),
                                        cd_ctr = dr["CD_CTR"].ToLong(),
                                        cd_cx = dr["CD_CX"].ToLong(),
                                        dt_ref = dr["DT_REF"].ToDate(),
                                        nr_recibo = "",
                                        sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString(),
                                        sts_ultimo_env = StatusBlocoX.ErroProcessamento.GetHashCode(),
                                        xml_fisco = "",
                                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                                    };
                                    ClsObjetos.CN.UpdateOrInsertClass<EST_FISCO_ENV>(estCancela, true, false, false);
                                }

                            }
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Handles only the gross daily sales error. It reads the total computed by the fisco from
        /// the text after "Resultado da soma dos valores: R$ " to the end of the message. It stores
        /// that total through AtualizaTotalVendaBrutaDiariaMapaResumo and returns it. Zero or
        /// negative values, a failed update, another error code and any exception all return 0,
        /// which PreencheDadosMpResumo reads as nothing to correct.
        /// </summary>
        private static double VerificaCorrigeTotalVendaBrutaDiaria(string msgErro, long codigoEmpresa, long codigoFilial,
            long nrCaixa, string dataECF, int CRZ)
        {
            try
            {
                if (msgErro.Contains("Erro " + ErrosFisco.ErroValorVendaBrutaDiaria.GetHashCode()))
                {
                    string strSoma = "Resultado da soma dos valores: R$ ";

                    int posSoma = Strings.InStr(1, msgErro, strSoma, CompareMethod.Binary);

                    // As with the other markers, the 1-based InStr position plus the marker length
                    // minus one gives the start. Everything from there to the end of the message
                    // is parsed as the value.
                    int inicioSoma = posSoma + strSoma.Length - 1;
                    double valorVendaBruta = msgErro.Mid(inicioSoma, msgErro.Length - inicioSoma).ToDouble();

                    if (valorVendaBruta > 0)
                    {
                        if (AtualizaTotalVendaBrutaDiariaMapaResumo(
                            codigoEmpresa, codigoFilial, nrCaixa, dataECF, CRZ, valorVendaBruta))
                        {
                            return valorVendaBruta;
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the GT chain of one register from dataECF onward, in CRZ order. The first row's
        /// VLR_GT_FIN is the seed and stays unchanged. Each later row gets VLR_GT_INI equal to the
        /// running total and VLR_GT_FIN equal to that total plus its own VLR_VEND_BRUTA. Example: a
        /// seed of 1000.00 with later sales of 200.00 and 50.00 gives 1000.00/1200.00, then
        /// 1200.00/1250.00. dataECF must already be a SQL date literal.
        /// </summary>
        public static void CorrigeGTsPosteriores(long codigoEmpresa, long codigoFilial, long nrCaixa, string dataECF)
        {
            StringBuilder SQLSelect = new StringBuilder();
            DataSet dsValoresGT = new DataSet();

            SQLSelect.Clear();
            SQLSelect.Append("select  p.cd_emp, p.cd_filial, p.cd_cx, p.VLR_VEND_BRUTA, p.VLR_GT_INI, p.VLR_GT_FIN, p.cont_red_z, p.DT_ECF ");
            SQLSelect.Append(" from pdv_mapa_resumo p  inner join est_fisco_env e on p.cd_emp = e.cd_emp and p.cd_filial = e.cd_filial ");
            SQLSelect.Append(" and p.cd_cx = e.cd_cx and p.dt_ecf = e.dt_ref  ");
            // Only days with a Z submission row take part. The order comes from the counter, not
            // from the date.
            SQLSelect.Append(" where e.tp_arq = 0 and p.dt_ecf >= " + dataECF + " and p.cd_emp = " + codigoEmpresa + " and p.cd_filial = " + codigoFilial + " and p.cd_cx = " + nrCaixa + " order by p.cont_red_z ");
            if (ClsObjetos.CN.getReg(ref dsValoresGT, SQLSelect, eTpExecuteSql.SQLText))
            {
                int indQtLinhas = 0;

                double VlrGTIniCorreto = 0;

                foreach (DataRow item in dsValoresGT.Tables[0].Rows)
                {
                    double VlrGTFin = item["VLR_GT_FIN"].ToDouble();

                    if (indQtLinhas == 0)
                    {
                        VlrGTIniCorreto = VlrGTFin;
                    }
                    else
                    {
                        // The result of AtualizaValoresGTMapaResumo is not checked. When an update
                        // fails, the running total does not grow, and the next row starts from the
                        // same value.
                        AtualizaValoresGTMapaResumo(item, ref VlrGTIniCorreto);
                    }

                    indQtLinhas++;
                }
            }
        }

        private static bool AtualizaValoresGTMapaResumo(DataRow item, ref double VlrGTIniCorreto)
        {
            try
            {

                var SQL = "UPDATE PDV_MAPA_RESUMO ";

                SQL += " SET VLR_GT_INI = " + VlrGTIniCorreto.ToString().Replace(",", ".") + ",";
                // VLR_GT_FIN is computed by the database from the stored VLR_VEND_BRUTA. The
                // running total in memory grows by the same value afterwards, so both stay in
                // step.
                SQL += " VLR_GT_FIN = " + VlrGTIniCorreto.ToString().Replace(",", ".") + " + VLR_VEND_BRUTA ";
                SQL += " WHERE CD_EMP = " + item["CD_EMP"].ToDouble();
                SQL += " AND CD_FILIAL = " + item["CD_FILIAL"].ToDouble();
                SQL += " AND CD_CX = " + item["CD_CX"].ToDouble();
                SQL += " AND DT_ECF = " + item["DT_ECF"].PreparaDataConsulta();
                SQL += " AND CONT_RED_Z  = " + item["CONT_RED_Z"].ToDouble();

                if (ClsObjetos.CN.ExecutaSQL(SQL))
                {
                    VlrGTIniCorreto += item["VLR_VEND_BRUTA"].ToDouble();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Adjusts a day's CRZ from the fisco's CRZ errors and returns the counter to use. That is
        /// the new value when PDV_MAPA_RESUMO was renumbered, otherwise the CRZ passed in. The
        /// CRZ-too-high and CRZ-too-low branches read the number cited between "com CRZ " and " e
        /// data de referência". The previously-processed branch instead compares this day with the
        /// day of the earlier Z.
        /// </summary>
        private static int VerificaCorrigeErroCRZ(
            string msgErro, long codigoEmpresa, long codigoFilial, long nrCaixa, string dataECF,
            int CRZ, string DataReferenciaFormatada, enumTpAmb tipoAmbiente)
        {
            string strCRZ;
            int NR_CRZ;

            if (Strings.InStr(1, msgErro, "Erro " + ErrosFisco.ErroCRZMaiorQueEsperado.GetHashCode(), CompareMethod.Binary) > 0)
            {
                #region Erro 3007 - CRZ Maior que esperado

                string strInicioCRZ = "com CRZ ";
                string strFimCRZ = " e data de referência";

                int startPos = Strings.InStr(1, msgErro, strInicioCRZ, CompareMethod.Binary);
                int endPos = Strings.InStr(1, msgErro, strFimCRZ, CompareMethod.Binary);

                // Example: in "... com CRZ 120 e data de referência ..." the text between the
                // markers is 120. It must pass IsNumeric, otherwise the method ends by returning
                // CRZ unchanged.
                strCRZ = msgErro.Mid(startPos + strInicioCRZ.Length - 1, endPos - startPos - strInicioCRZ.Length);

                if (strCRZ.IsNumeric())
                {
                    // The target counter is one less than the number cited. If a local Z with
                    // STS_ENV 1 already holds that counter for this branch and register, the
                    // receipt cited in the message is cancelled and CRZ is returned unchanged.
                    // Otherwise this day is renumbered to the target.
                    NR_CRZ = (strCRZ.ToInt32()) - 1;

                    StringBuilder SQLSelect = new StringBuilder("SELECT DT_ECF, NR_RECIBO FROM EST_FISCO_ENV " +
                        "INNER JOIN PDV_MAPA_RESUMO ON EST_FISCO_ENV.CD_EMP = PDV_MAPA_RESUMO.CD_EMP " +
                        "AND EST_FISCO_ENV.CD_FILIAL = PDV_MAPA_RESUMO.CD_FILIAL " +
                        "AND EST_FISCO_ENV.CD_CX = PDV_MAPA_RESUMO.CD_CX  " +
                        "AND EST_FISCO_ENV.DT_REF = PDV_MAPA_RESUMO.DT_ECF " +
                        "WHERE EST_FISCO_ENV.STS_ENV = 1 AND PDV_MAPA_RESUMO.cont_red_z = " + NR_CRZ +
                        " and EST_FISCO_ENV.cd_filial = " + codigoFilial + " and EST_FISCO_ENV.cd_cx = " + nrCaixa);

                    DataSet dataSet = new DataSet();
                    if (ClsObjetos.CN.getReg(ref dataSet, SQLSelect, eTpExecuteSql.SQLText))
                    {
                        // The cited receipt is the 36 characters after "Existe uma Redução Z de
                        // recibo ".
                        string NR_RECIBO = msgErro.Mid(Strings.InStr(msgErro, "Existe uma Redução Z de recibo ", CompareMethod.Binary) + "Existe uma Redução Z de recibo ".Length - 1, 36);

                        BriraVan.XML.FiscoResposta FiscoRetorno = CancelarArquivo(NR_RECIBO, "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3010", 42, tipoAmbiente.GetHashCode());

                        StringBuilder SQLSelect2 = new StringBuilder("SELECT EST_FISCO_ENV.CD_CTR, EST_FISCO_ENV.DT_REF FROM EST_FISCO_ENV " +
                        "INNER JOIN PDV_MAPA_RESUMO ON EST_FISCO_ENV.CD_EMP = PDV_MAPA_RESUMO.CD_EMP " +
                        "AND EST_FISCO_ENV.CD_FILIAL = PDV_MAPA_RESUMO.CD_FILIAL " +
                        "AND EST_FISCO_ENV.CD_CX = PDV_MAPA_RESUMO.CD_CX  " +
                        "AND EST_FISCO_ENV.DT_REF = PDV_MAPA_RESUMO.DT_ECF WHERE EST_FISCO_ENV.STS_ENV = 1 " +
                        "AND EST_FISCO_ENV.NR_RECIBO= '" + NR_RECIBO.Replace("'", "''") + "'" +
                        " and EST_FISCO_ENV.cd_filial = " + codigoFilial + " and EST_FISCO_ENV.cd_cx = " + nrCaixa);

                        DataSet zCancela = new DataSet();
                        // The local row is looked up by that receipt among rows with STS_ENV 1.
                        // Only its CD_CTR and DT_REF are used; company, branch and register come
                        // from the arguments.
                        if (ClsObjetos.CN.getReg(ref zCancela, SQLSelect2, eTpExecuteSql.SQLText))
                        {
                            DataRow dr = zCancela.Tables[0].Rows[0];
                            if (FiscoRetorno != null)
                            {
                                // The same two outcomes as elsewhere: a confirmed cancellation
                                // sets the row back to pending through AlteraDadosFisco, and a
                                // refusal for a never-processed file marks it as a processing
                                // error.
                                if (FiscoRetorno.Codigo == StatusBlocoX.Cancelado.GetHashCode() && FiscoRetorno.CodigoDescricao.Contains("Cancelado"))
                                {
                                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                    {
                                        cd_emp = codigoEmpresa,
                                        cd_filial = codigoFilial,
                                        cd_ctr = dr["CD_CTR"].ToLong(),
                                        cd_cx = nrCaixa,
                                        dt_ref = dr["DT_REF"].ToDate(),
                                        nr_recibo = FiscoRetorno.Recibo,
                                        sts_ultimo_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode(),
                                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                                    };
                                    StringBuilder msgRetorno = new StringBuilder("");
                                    AlteraDadosFisco(FiscoRetorno, estCancela, TipoArquivo.ArqReducaoZ, ref msgRetorno, true);
                                }
                                else if (FiscoRetorno.CodigoDescricao.Contains("Somente arquivos processadas com sucesso podem ser cancelados!"))
                                {
                                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                    {
                                        cd_emp = codigoEmpresa,
                                        cd_filial = codigoFilial,
                                        cd_ctr = dr["CD_CTR"].ToLong(),
                                        cd_cx = nrCaixa,
                                        dt_ref = dr["DT_REF"].ToDate(),
                                        nr_recibo = "",
                                        sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString(),
                                        sts_ultimo_env = StatusBlocoX.ErroProcessamento.GetHashCode(),
                                        xml_fisco = "",
                                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                                    };
                                    ClsObjetos.CN.UpdateOrInsertClass<EST_FISCO_ENV>(estCancela, true, false, false);
                                }
                            }
                        }

                        // CRZ is returned whether or not the cancellation and the local update
                        // worked.
                        return CRZ;
                    }
                    else
                    {
                        // No local Z holds the lower counter, so this day takes it. For example,
                        // with 120 cited, the day is renumbered from CRZ to 119 and 119 is
                        // returned. If the update fails, the method falls through and returns CRZ.
                        if (AtualizaCrzMapaResumo(codigoEmpresa, codigoFilial, nrCaixa, dataECF, CRZ, NR_CRZ))
                        {
                            return NR_CRZ;
                        }
                    }
                }

                #endregion
            }

            else if (Strings.InStr(1, msgErro, "Erro " + ErrosFisco.ErroCRZMenorQueEsperado.GetHashCode(), CompareMethod.Binary) > 0)
            {
                #region Erro 3008 - CRZ Menor que o esperado

                // Aumenta 1 no sequencial de crz da redução.
                string strInicioCRZ = "com CRZ ";
                string strFimCRZ = " e data de referência";

                int startPos = Strings.InStr(1, msgErro, strInicioCRZ, CompareMethod.Binary);
                int endPos = Strings.InStr(1, msgErro, strFimCRZ, CompareMethod.Binary);

                strCRZ = msgErro.Mid(startPos + strInicioCRZ.Length - 1, endPos - startPos - strInicioCRZ.Length);

                if (strCRZ.IsNumeric())
                {
                    // Too-low branch: the counter becomes the cited number plus one. For example,
                    // 118 cited gives 119, and the day is renumbered from CRZ to that value. If
                    // the update fails, the original CRZ is returned.
                    NR_CRZ = (strCRZ.ToInt32()) + 1;

                    if (AtualizaCrzMapaResumo(codigoEmpresa, codigoFilial, nrCaixa, dataECF, CRZ, NR_CRZ))
                    {
                        return NR_CRZ;
                    }
                }
                #endregion
            }

            else if (Strings.InStr(1, msgErro, "Erro " + ErrosFisco.ArquivoProcessadoAnteriormenteComSucesso.GetHashCode(), CompareMethod.Binary) > 0)
            {
                // Previously-processed branch. Only messages that name an earlier Z with the same
                // CRZ and give its receipt are handled. The receipt is the 36 characters after "
                // já processada com sucesso é ".
                if (msgErro.Contains("Já existe Redução Z com CRZ") && msgErro.Contains(" já processada com sucesso é "))
                {
                    string reciboAnterior = msgErro.Mid(Strings.InStr(msgErro, " já processada com sucesso é ", CompareMethod.Binary) + " já processada com sucesso é ".Length - 1, 36);

                    StringBuilder SQLSelectEnvioAnterior = new StringBuilder("SELECT DT_ECF, CONT_RED_Z FROM EST_FISCO_ENV INNER JOIN PDV_MAPA_RESUMO ON EST_FISCO_ENV.CD_EMP = PDV_MAPA_RESUMO.CD_EMP AND EST_FISCO_ENV.CD_FILIAL = PDV_MAPA_RESUMO.CD_FILIAL AND EST_FISCO_ENV.CD_CX = PDV_MAPA_RESUMO.CD_CX  AND EST_FISCO_ENV.DT_REF = PDV_MAPA_RESUMO.DT_ECF WHERE NR_RECIBO = '" + reciboAnterior.Replace("'", "''") + "' and EST_FISCO_ENV.cd_filial = " + codigoFilial + " and EST_FISCO_ENV.cd_cx = " + nrCaixa);

                    DataSet dataSetEnvAnterior = new DataSet();
                    if (ClsObjetos.CN.getReg(ref dataSetEnvAnterior, SQLSelectEnvioAnterior, eTpExecuteSql.SQLText))
                    {
                        // Only the first matching row is used. Its DT_ECF is the only value read.
                        DataRow dr = dataSetEnvAnterior.Tables[0].Rows[0];

                        // If this day is later than the earlier Z's day, the counter goes up by
                        // one; otherwise it goes down by one. For example, CRZ 50 becomes 51 when
                        // this day follows the earlier one. Apostrophes are stripped from dataECF
                        // before it is converted with ToDate.
                        if (dataECF.Replace("'", "").ToDate() > dr["DT_ECF"].ToDate())
                        {
                            NR_CRZ = CRZ + 1;
                        }
                        else
                        {
                            NR_CRZ = CRZ - 1;
                        }

                        if (AtualizaCrzMapaResumo(codigoEmpresa, codigoFilial, nrCaixa, dataECF, CRZ, NR_CRZ))
                        {
                            return NR_CRZ;
                        }
                    }
                    else
                    {
                        // When no local row carries the earlier receipt, it is cancelled at the
                        // fisco, and CRZ is returned unchanged.
                        CancelarArquivo(reciboAnterior, "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3010", 42, tipoAmbiente.GetHashCode());
                    }
                }
            }

            return CRZ;
        }

        /// <summary>
        /// Fills CD_CTR and DT_REF of estCancela from the EST_FISCO_ENV row with the given receipt.
        /// The match uses the company, branch and register already set on the object. Returns false
        /// and leaves the object untouched when nothing matches. A null receipt is searched as an
        /// empty string.
        /// </summary>
        private static bool RetornaRegistroPeloRecibo(string Recibo, ref EST_FISCO_ENV estCancela)
        {
            DataSet ds = new DataSet();

            string strTabelas = "EST_FISCO_ENV";
            string strColunas = " CD_CTR, DT_REF ";
            string strWhere = $"CD_EMP={estCancela.cd_emp} AND CD_FILIAL={estCancela.cd_filial} AND CD_CX ={estCancela.cd_cx} AND NR_RECIBO='" + (Recibo ?? "").Replace("'", "''") + "'";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere))
            {
                return false;
            }

            estCancela.cd_ctr = ds.Tables[0].Rows[0]["CD_CTR"].ToLong();
            estCancela.dt_ref = ds.Tables[0].Rows[0]["DT_REF"].ToDate();

            return true;
        }

        /// <summary>
        /// Loads the Z data of one register for the single day dataConsulta, where BETWEEN uses the
        /// same bound twice, and maps each row to FiscoDadosReducaoZ. When called from the error
        /// screen (origemChamada "FormErroProcessamento"), it also applies corrections taken from
        /// msgErro. Gross sales are corrected first and GT second, so a GT recomputed here already
        /// includes the corrected sales. No row throws, which aborts file generation.
        /// </summary>
        private static List<FiscoDadosReducaoZ> PreencheDadosMpResumo(long codigoEmpresa, long codigoFilial, long nrCaixa,
            string dataConsulta, string msgErro = "", string origemChamada = "", enumTpAmb tipoAmbiente = enumTpAmb.Homologacao)
        {
            DataSet ds = new DataSet();
            FiscoDadosReducaoZ rdz;
            List<FiscoDadosReducaoZ> ListResults = new List<FiscoDadosReducaoZ>();

            string strTabelas = "V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_REDUCAOZ AS MP ";

            string strColunas = "MP.CONT_RED_Z,MP.COO_REDUCAO_Z,MP.CONT_REINICIO_OP,MP.DT_ECF,MP.DT_CAD,ISNULL(MP.HR_CAD, MP.DT_CAD) AS HR_CAD,";
            strColunas += "MP.VLR_VEND_BRUTA,MP.VLR_BASE_ICMS_SUBS,MP.VLR_ISENTAS,";
            strColunas += "MP.VLR_N_TRIB,MP.VLR_DESC,MP.VLR_CANC,MP.DT_USUARIO_ECF, MP.DT_USUARIO_SOFTWARE_BASICO,";
            strColunas += "MP.LETRA_MF_ADICIONAL,MODELO_ECF,MP.VLR_GT_FIN ";

            //Buscando os dados da View
            string strWhere = $"MP.CD_EMP={codigoEmpresa} AND MP.CD_FILIAL ={codigoFilial} AND MP.CD_CX={nrCaixa}";
            strWhere += $" AND MP.DT_ECF BETWEEN {dataConsulta.PreparaDataConsulta()} AND {dataConsulta.PreparaDataConsulta()}";
            string strOrderBy = "DT_ECF";

            if (!ClsObjetos.CN.getReg(ref ds, strTabelas, strColunas, strWhere, strOrderBy))
            {
                throw new Exception("Dados de reducao z do PAF não encontrado para o envio do arquivo ao fisco. View :V_PDV_MENU_FISCAL_MOVIMENTO_ECF_DADOS_REDUCAOZ.");
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // DataReferencia keeps the dd/MM/yyyy text that RetornaItensMapaResumo later turns
                // back into a query date. HR_CAD falls back to DT_CAD in the query when the time
                // is missing.
                rdz = new FiscoDadosReducaoZ()
                {
                    DataReferencia = dr["DT_ECF"].FormatarData("dd/MM/yyyy"),
                    DataHoraEmissao = dr["HR_CAD"].FormatarData("dd/MM/yyyy HH:mm:ss"),
                    CRZ = dr["CONT_RED_Z"].ToString().Formatar("000000").ToInt32(),
                    COO = dr["COO_REDUCAO_Z"].ToString().Formatar("000000000").ToInt32(),
                    CRO = dr["CONT_REINICIO_OP"].ToString().Formatar("000000").ToInt32(),
                    VendaBrutaDiaria = Math.Round(dr["VLR_VEND_BRUTA"].ToDouble(), 2),
                    GT = Math.Round(dr["VLR_GT_FIN"].ToDouble(), 2)
                };

                if (origemChamada == "FormErroProcessamento")
                {

                    // Verifica se o erro foi o 3012 - valor da venda bruta diária.
                    double valorVendaBrutaCorrigido = VerificaCorrigeTotalVendaBrutaDiaria(msgErro, codigoEmpresa, codigoFilial, nrCaixa, dataConsulta.PreparaDataConsulta(), rdz.CRZ);

                    // A positive corrected value replaces the sales in the file. The GT chain is
                    // then rebuilt from this day, because this day's final GT was just recomputed
                    // by the update.
                    if (valorVendaBrutaCorrigido > 0)
                    {
                        rdz.VendaBrutaDiaria = valorVendaBrutaCorrigido;

                        //Atualiza os próximos registros GT.
                        CorrigeGTsPosteriores(codigoEmpresa, codigoFilial, nrCaixa, dataConsulta.PreparaDataConsulta());
                    }


                    // Verifica se o erro foi o 3010 - valor de GT inconsistente
                    double gtCorreto = VerificaCorrigeGT(msgErro, codigoEmpresa, codigoFilial, nrCaixa, rdz.CRZ, tipoAmbiente);

                    // A positive value is the previous Z's final GT. The file's GT becomes that
                    // value plus this day's sales; for example, 1000.00 + 250.00 gives 1250.00.
                    // The chain is then rebuilt from the day before, so that day's final GT seeds
                    // this and later days.
                    if (gtCorreto > 0)
                    {
                        rdz.GT = gtCorreto + rdz.VendaBrutaDiaria;

                        //Atualiza os próximos registros GT.
                        CorrigeGTsPosteriores(codigoEmpresa, codigoFilial, nrCaixa, (dataConsulta.ToDate().AddDays(-1)).PreparaDataConsulta());
                    }
                }
                ListResults.Add(rdz);
            }
            return ListResults;
        }

        /// <summary>
        /// Runs the CRZ and receipt repair for errors 3001, 3007 and 3008 and swallows any
        /// exception. A failed repair therefore never stops EnviosAoFisco from generating and
        /// sending the file.
        /// </summary>
        private static void CorrigeErrosArquivos(long cdEmp, long cdFilial, long cdCaixa,
           enumTpAmb tipoAmbiente, string msgErro)
        {
            try
            {
                CorrigeErros3001_3007_3008(cdEmp, cdFilial, cdCaixa, tipoAmbiente, msgErro);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks every Z submission of one branch and register since the obligation date, in date
        /// order. It forces CONT_RED_Z to rise by one per day, starting from the first row's value.
        /// A renumbered day whose STS_ENV is ProcessadoComSucesso is cancelled at the fisco and set
        /// back to pending, so it is resent with the new counter. A row with the same date as the
        /// previous row is deleted from EST_FISCO_ENV.
        /// </summary>
        private static void CorrigeSequenciaCRZ_Caixa(long cd_filial, long cd_cx,
            enumTpAmb tipoAmbiente)
        {
            DataSet ds = new DataSet();
            StringBuilder SQLSelect = new StringBuilder();

            SQLSelect.Clear();
            SQLSelect.Append(" select e.nr_recibo, e.sts_env, p.cd_emp, p.cd_filial, e.cd_ctr, p.cd_cx, e.dt_ref, p.cont_red_z ");
            SQLSelect.Append(" from pdv_mapa_resumo p  inner join est_fisco_env e on p.cd_emp = e.cd_emp and p.cd_filial = e.cd_filial and p.cd_cx = e.cd_cx and p.dt_ecf = e.dt_ref ");
            SQLSelect.Append(" where e.tp_arq = 0 and p.dt_ecf >= " + ObtemDataObrigatoriedade() + " and p.cd_filial = " + cd_filial + " and p.cd_cx = " + cd_cx);
            SQLSelect.Append(" order by dt_ecf");

            if (ClsObjetos.CN.getReg(ref ds, SQLSelect, eTpExecuteSql.SQLText))
            {

                // Referencia da linha atual.
                int line = 0;

                long cont_red_z_anterior = 0;

                string dt_ecf_anterior = "";

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Example: CRZ values 10, 12, 12 and 14 on four consecutive rows with distinct
                    // dates become 10, 11, 12 and 13. Rows whose date repeats the previous one are
                    // deleted instead and do not advance the expected value.
                    if (line > 0) //Default, o primeiro Arquivo não será verificado.
                    {
                        string dt_ecf = dr["dt_ref"].PreparaDataConsulta();
                        // Trata um dia por vez.
                        if (dt_ecf != dt_ecf_anterior)
                        {
                            // Atualiza o numero do CROD de acordo com o último CROD processado.
                            long vlr_crod_correto_dia = cont_red_z_anterior + 1;

                            // Caso a CRZ do registro esteja diferente do valor do CRZ anterior + 1, registro errado.
                            if (!(dr["cont_red_z"].ToLong().Equals(vlr_crod_correto_dia)))
                            {
                                //Update no CRZ de mapa resumo.
                                if (AtualizaCrzMapaResumo(dr["cd_emp"].ToLong(), dr["cd_filial"].ToLong(), dr["cd_cx"].ToLong(), dr["dt_ref"].PreparaDataConsulta(),
                                    dr["cont_red_z"].ToInt32(), vlr_crod_correto_dia.ToInt32()))
                                {
                                    // Only rows whose status equals ProcessadoComSucesso are
                                    // cancelled at the fisco. Rows with any other status only get
                                    // the renumbered counter locally.
                                    if (dr["sts_env"].ToLong().Equals(StatusBlocoX.ProcessadoComSucesso.GetHashCode()))//Está em processamento.
                                    {
                                        // Corrige o CRZ no Fisco.
                                        BriraVan.XML.FiscoResposta FiscoRetorno = CancelarArquivo(dr["NR_RECIBO"].ToString(), "CANCELAMENTO SEFAZ", 42, tipoAmbiente.GetHashCode());
                                        if (FiscoRetorno != null)
                                        {
                                            if (FiscoRetorno.Codigo == StatusBlocoX.Cancelado.GetHashCode() && FiscoRetorno.CodigoDescricao.Contains("Cancelado"))
                                            {
                                                EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                                {
                                                    cd_emp = dr["cd_emp"].ToLong(),
                                                    cd_filial = cd_filial,
                                                    cd_ctr = dr["CD_CTR"].ToLong(),
                                                    cd_cx = cd_cx,
                                                    dt_ref = dr["DT_REF"].ToDate(),
                                                    nr_recibo = FiscoRetorno.Recibo,
                                                    sts_ultimo_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode(),
                                                    tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                                                };
                                                StringBuilder msgRetorno = new StringBuilder("");
                                                AlteraDadosFisco(FiscoRetorno, estCancela, TipoArquivo.ArqReducaoZ, ref msgRetorno, true);

                                            }
                                        }
                                    }
                                }
                            }

                            // The expected value advances even when no update was needed or the
                            // update failed. The sequence is therefore built from position, not
                            // from the stored counters.
                            cont_red_z_anterior = vlr_crod_correto_dia;
                        }
                        else //Deleta o registro de crz inserido
                        {
                            // Duplicate date: the EST_FISCO_ENV row is removed by branch,
                            // register, date and CD_CTR. The PDV_MAPA_RESUMO row is left as it is,
                            // and dt_ecf_anterior keeps the same date.
                            StringBuilder SQLExc = new StringBuilder();

                            SQLExc.Clear();
                            SQLExc.Append(" DELETE FROM EST_FISCO_ENV WHERE CD_FILIAL = " + cd_filial + "");
                            SQLExc.Append(" AND CD_CX = " + cd_cx + "");
                            SQLExc.Append(" AND DT_REF = " + dr["dt_ref"].PreparaDataConsulta() + "");
                            SQLExc.Append(" AND CD_CTR = " + dr["CD_CTR"] + "");

                            ClsObjetos.CN.ExecutaSQL(SQLExc);
                        }

                        dt_ecf_anterior = dt_ecf;

                    }
                    else
                    {
                        // The first row is never changed. Its date and counter become the base for
                        // the rest of the walk.
                        dt_ecf_anterior = dr["dt_ref"].PreparaDataConsulta();

                        cont_red_z_anterior = dr["cont_red_z"].ToLong();
                    }
                    line++;
                }
            }
        }

        /// <summary>
        /// Acts only when msgErro cites 3001, 3007 or 3008. It first renumbers the register's CRZ
        /// sequence, then cancels at the fisco the 36-character receipt that follows the marker of
        /// the cited error. If no local row holds that receipt, it stops after cancelling.
        /// Otherwise the reply decides the row's new state: pending again after a cancellation, or
        /// processing error with receipt and XML cleared when the file was never processed
        /// successfully.
        /// </summary>
        private static void CorrigeErros3001_3007_3008(long cdEmp, long cdFilial, long cdCaixa,
           enumTpAmb tipoAmbiente, string msgErro)
        {
            // Sai do método se não referente a esses erros.
            if (!msgErro.Contains("Erro 3001") && !msgErro.Contains("Erro 3007") && !msgErro.Contains("Erro 3008"))
            {
                return;
            }

            #region Corrigi os CRODs do Arquivo, caso tenha algum erro de CROD.

            string recibo = "";
            // The sequence is repaired before any cancellation, using only branch and register.
            CorrigeSequenciaCRZ_Caixa(cdFilial, cdCaixa, tipoAmbiente);
            int localIni;
            // Verifica se localiza o caracter que antecipa o número do recibo.
            if (msgErro.Contains("Erro 3001"))
            {
                //Erro 3001
                string strRetorno = "recibo da Redução Z já processada com sucesso é ";
                // A 3001 message gives the receipt after the already-processed marker, while 3007
                // and 3008 give it after "Existe uma Redução Z de recibo ". When several codes
                // appear, 3001 is checked first.
                localIni = Strings.InStr(msgErro, strRetorno, CompareMethod.Binary) + strRetorno.Length - 1;
            }
            else
            {
                //Erro 3007 e 3008
                string strRetorno = "Existe uma Redução Z de recibo ";
                localIni = Strings.InStr(msgErro, strRetorno, CompareMethod.Binary) + strRetorno.Length - 1;
            }
            // Localiza o número do recibo de erro.
            recibo = msgErro.Mid(localIni, 36);

            StringBuilder SQLSelect = new StringBuilder();

            DataSet ds = new DataSet();

            SQLSelect.Clear();
            SQLSelect.Append("SELECT CD_EMP, CD_FILIAL, CD_CX, CD_CTR, DT_REF FROM EST_FISCO_ENV WHERE " +
                "CD_EMP = " + cdEmp + " AND " +
                "CD_FILIAL = " + cdFilial + " AND " +
                "CD_CX = " + cdCaixa + " AND " +
                "NR_RECIBO = '" + recibo.Replace("'", "''") + "'");

            // No local row holds the receipt. The receipt is still cancelled at the fisco, but
            // there is nothing to update locally.
            if (!ClsObjetos.CN.getReg(ref ds, SQLSelect, eTpExecuteSql.SQLText))
            {
                CancelarArquivo(recibo, "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3007/3008",
                    42, tipoAmbiente.GetHashCode());

                return;
            }

            // Pega o primeiro e único registro retornado do recibo.
            DataRow dr = ds.Tables[0].Rows[0];

            // Only the first row for the receipt is used, and the cancellation below is issued
            // once, whatever the count.
            BriraVan.XML.FiscoResposta FiscoRetorno = CancelarArquivo(recibo, "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3007/3008",
                    42, tipoAmbiente.GetHashCode());

            if (FiscoRetorno != null)
            {
                if (FiscoRetorno.Codigo == StatusBlocoX.Cancelado.GetHashCode() && FiscoRetorno.CodigoDescricao.Contains("Cancelado"))
                {
                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                    {
                        cd_emp = dr["CD_EMP"].ToLong(),
                        cd_filial = dr["CD_FILIAL"].ToLong(),
                        cd_ctr = dr["CD_CTR"].ToLong(),
                        cd_cx = dr["CD_CX"].ToLong(),
                        dt_ref = dr["DT_REF"].ToDate(),
                        nr_recibo = FiscoRetorno.Recibo,
                        sts_ultimo_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode(),
                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                    };

                    StringBuilder msgRetorno = new StringBuilder("");

                    AlteraDadosFisco(FiscoRetorno, estCancela, TipoArquivo.ArqReducaoZ, ref msgRetorno, true);
                }
                else if (FiscoRetorno.CodigoDescricao.Contains("Somente arquivos processadas com sucesso podem ser cancelados!"))
                {
                    EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                    {
                        cd_emp = dr["CD_EMP"].ToLong(),
                        cd_filial = dr["CD_FILIAL"].ToLong(),
                        cd_ctr = dr["CD_CTR"].ToLong(),
                        cd_cx = dr["CD_CX"].ToLong(),
                        dt_ref = dr["DT_REF"].ToDate(),
                        nr_recibo = "",
                        sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString(),
                        sts_ultimo_env = StatusBlocoX.ErroProcessamento.GetHashCode(),
                        xml_fisco = "",
                        tp_arq = TipoArquivo.ArqReducaoZ.GetHashCode().ToString()
                    };

                    ClsObjetos.CN.UpdateOrInsertClass<EST_FISCO_ENV>(estCancela, true, false, false);
                }
            }
            #endregion
        }

        /// <summary>
        /// Processes one file for the progress form. It writes a header to the log, then either
        /// sends a new file or consults an existing receipt, stores the outcome through
        /// AlteraDadosFisco and advances the progress bar by one. Exceptions are caught and logged,
        /// so the caller can continue with the next file, and the bar still advances. When called
        /// from the error screen, a later awaiting-reprocessing reply is recorded with the
        /// last-send status set to processing error.
        /// </summary>
        public static void EnviosAoFisco(long cdEmp, long cdFilial, long cdCaixa, long cdCtr, string dataReferencia, string nrRecibo,
        TipoArquivo tpArquivo, StatusBlocoX statusEnvio, enumTpAmb tipoAmbiente, ref FormProgressBar frmProgresso,
        string msgErro = "", string origemChamada = "")
        {
            // Controla se houve erro para inserir o status correto na atualização de envio
            bool existeErronoRetorno = false;

            // msgHistorico is declared outside the try so that the catch can log with it.
            StringBuilder msgHistorico = null;

            // Recebe o erro antes de fazer o envio, se for 3001 ou 3010 receberá mensagem adequada.
            if (origemChamada.Equals("FormErroProcessamento"))
            {
                existeErronoRetorno = true;
            }

            try
            {
                bool arquivoDeReducaoZ = tpArquivo == TipoArquivo.ArqReducaoZ;

                msgHistorico = new StringBuilder("==========================")
                    .AppendLine()
                    .AppendFormat("Processando {0}:", tpArquivo.GetDescription())
                    .AppendLine()
                    .AppendFormat("..........Data   : {0}", dataReferencia.FormatarData("dd/MM/yyyy"))
                    .AppendLine()
                    .AppendFormat("..........Filial : {0}", cdFilial.ToString("D4"))
                    .AppendLine();

                // Only Z files show the register in the log header, because stock is sent per
                // branch and month.
                if (arquivoDeReducaoZ)
                {
                    msgHistorico.AppendFormat("..........Caixa  : {0}", cdCaixa.ToString("D3"))
                        .AppendLine();
                }

                msgHistorico.AppendLine("--------------------------");
                frmProgresso.AddLogProgresso(msgHistorico.ToString());

                BriraVan.XML.FiscoResposta respostaFisco;
                Model.EST_FISCO_ENV estRetorno;

                // Verifica se é Pendente de transmissão ou se não trata-se de um arquivo anteriormente reprocessado ou cancelado
                // 13/09/2019 - Verifica se o número do recibo está em erro.
                //              trata o erro e reenvia
                if (statusEnvio == StatusBlocoX.PendenteTransmissão || statusEnvio == StatusBlocoX.Cancelado || string.IsNullOrEmpty(nrRecibo)
                    || (msgErro.Contains("Erro 3001: Já existe Redução Z") && !msgErro.Contains("já processada com sucesso")))
                {
                    // This is the send path. It is taken for rows that are pending or cancelled,
                    // rows without a receipt, and a 3001 "Já existe Redução Z" error that does not
                    // say the earlier file was processed successfully. Every other row goes to the
                    // consult path with its stored receipt.
                    msgHistorico.Clear();
                    msgHistorico.AppendLine("Gerando arquivo para envio...");
                    frmProgresso.AddLogProgresso(msgHistorico.ToString());

                    msgHistorico.Clear();
                    msgHistorico.AppendLine("Enviando arquivo ao FISCO...");

                    if (tpArquivo == TipoArquivo.ArqReducaoZ)
                    {
                        // CorrigeErrosArquivos Pode resolver alguns erros não possiveis a correção direta.
                        if (statusEnvio == StatusBlocoX.ErroProcessamento)
                        {
                            // With statusEnvio ErroProcessamento, the CRZ and receipt repair runs
                            // first, so the generation below reads the database after the repair.
                            CorrigeErrosArquivos(cdEmp, cdFilial, cdCaixa, tipoAmbiente, msgErro);
                        }

                        // msgCritica false makes generation errors throw into this method's catch
                        // instead of opening a dialog. msgErro and origemChamada are passed along
                        // so that PreencheDadosMpResumo can correct sales and GT.
                        FiscoReducaoZ reducaoZ = GeraArquivoParaEnvioDaReducaoZ(dataReferencia, cdEmp, cdFilial, cdCaixa,
                            false, msgErro, origemChamada, tipoAmbiente);

                        frmProgresso.AddLogProgresso(msgHistorico.ToString());
                        // A file with an empty receipt makes this call a send.
                        respostaFisco = EnviarConsultarReducaoZ(reducaoZ, string.Empty, 42, tipoAmbiente.GetHashCode());

                        // Error 1009 means an identical file was received before. The reply's
                        // receipt then refers to that earlier submission, and the text of the
                        // reply decides what happens next.
                        if (respostaFisco.Mensagem.Contains("Erro 1009: Um arquivo idêntico a este já foi recepcionado anteriormente."))
                        {
                            // Verifica se o Fisco retornou para o número do erro 1009 a resposta está com erro de processamento.
                            // Atualiza o Erro caso o erro respondido seja esse e trata GTs, sendo anteriores ou posteriores.
                            if (msgErro.Contains("Erro 3010: Valor GT inconsistente.") && respostaFisco.Mensagem.Contains("está com erro no processamento")
                                && statusEnvio.Equals(StatusBlocoX.ErroProcessamento))
                            {
                                #region Cancela os envios posteriores processados.

                                // This block runs when the previous error was 3010, the earlier
                                // submission is in processing error, and statusEnvio is
                                // ErroProcessamento. Every later Z of this register with STS_ENV 1
                                // and DT_REF after this day is cancelled first, since each later
                                // GT starts from this day's final GT. After that the earlier
                                // receipt is reprocessed.
                                DataSet dsEnviosPosteriores = new DataSet();
                                string strTabelasEnviosPosteriores = "EST_FISCO_ENV";
                                string strColunasEnviosPosteriores = " NR_RECIBO,CD_CTR, DT_REF ";
                                string strWhereEnviosPosteriores = $"CD_EMP={cdEmp} AND CD_FILIAL={cdFilial} AND CD_CX ={cdCaixa} AND STS_ENV = 1 AND DT_REF > " + dataReferencia.PreparaDataConsulta();

                                if (ClsObjetos.CN.getReg(ref dsEnviosPosteriores, strTabelasEnviosPosteriores, strColunasEnviosPosteriores, strWhereEnviosPosteriores))
                                {
                                    foreach (DataRow dr in dsEnviosPosteriores.Tables[0].Rows)
                                    {
                                        BriraVan.XML.FiscoResposta respostaCancelamento = CancelarArquivo(dr["NR_RECIBO"].ToString(), "CANCELAMENTO VIA PAINEL BLOCO X DEVIDO ERRO 3010", 42, tipoAmbiente.GetHashCode());

                                        if (respostaCancelamento != null)
                                        {
                                            // The cancellation outcomes mirror those in the other
                                            // repair methods, keyed by the arguments plus the
                                            // row's CD_CTR and DT_REF. tp_arq comes from tpArquivo
                                            // here.
                                            if (respostaCancelamento.Codigo == StatusBlocoX.Cancelado.GetHashCode() && respostaCancelamento.CodigoDescricao.Contains("Cancelado"))
                                            {
                                                EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                                {
                                                    cd_emp = cdEmp,
                                                    cd_filial = cdFilial,
                                                    cd_ctr = dr["CD_CTR"].ToLong(),
                                                    cd_cx = cdCaixa,
                                                    dt_ref = dr["DT_REF"].ToDate(),
                                                    nr_recibo = respostaCancelamento.Recibo,
                                                    sts_ultimo_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode(),
                                                    tp_arq = tpArquivo.ToInt32().ToString()
                                                };
                                                StringBuilder msgRetorno = new StringBuilder("");
                                                AlteraDadosFisco(respostaCancelamento, estCancela, TipoArquivo.ArqReducaoZ, ref msgRetorno, true);
                                            }
                                            else if (respostaCancelamento.CodigoDescricao.Contains("Somente arquivos processadas com sucesso podem ser cancelados!"))
                                            {
                                                EST_FISCO_ENV estCancela = new EST_FISCO_ENV()
                                                {
                                                    cd_emp = cdEmp,
                                                    cd_filial = cdFilial,
                                                    cd_ctr = dr["CD_CTR"].ToLong(),
                                                    cd_cx = cdCaixa,
                                                    dt_ref = dr["DT_REF"].ToDate(),
                                                    nr_recibo = "",
                                                    sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString(),
                                                    sts_ultimo_env = StatusBlocoX.ErroProcessamento.GetHashCode(),
                                                    xml_fisco = "",
                                                    tp_arq = tpArquivo.ToInt32().ToString()
                                                };
                                                ClsObjetos.CN.UpdateOrInsertClass<EST_FISCO_ENV>(estCancela, true, false, false);
                                            }
                                        }
                                    }
                                }


                                #endregion

                                // Atualiza erro de duplicidade e chama o reenvio, cancelando o número.
                                respostaFisco = ReprocessarReducaoZ(respostaFisco.Recibo, "REPROCESSAMENTO PELO PAINEL BLOCO X", 42, tipoAmbiente.GetHashCode());
                                // The reprocess reply replaces respostaFisco and is stored below,
                                // with the error flag set.
                                existeErronoRetorno = true;
                            }
                            else
                            {
                                // Verifica se está com sucesso de processamento.
                                if (respostaFisco.Mensagem.Contains("está processado com sucesso."))
                                {
                                    // The earlier identical submission is already processed, so
                                    // its receipt is consulted and stored. The method returns here
                                    // after closing its own progress step, skipping the shared
                                    // storing step and the 403 check below.
                                    msgHistorico.Clear();
                                    msgHistorico.AppendLine("Consultando processamento do recibo no Fisco...");
                                    frmProgresso.AddLogProgresso(msgHistorico.ToString());

                                    if (tpArquivo == TipoArquivo.ArqReducaoZ)
                                    {
                                        respostaFisco = EnviarConsultarReducaoZ(null, respostaFisco.Recibo, 42, tipoAmbiente.GetHashCode());
                                    }

                                    // nr_recibo comes from the consult reply here, not from the
                                    // nrRecibo argument.
                                    estRetorno = new Model.EST_FISCO_ENV()
                                    {
                                        cd_emp = cdEmp,
                                        cd_filial = cdFilial,
                                        cd_ctr = cdCtr,
                                        cd_cx = cdCaixa,
                                        dt_ref = dataReferencia.ToDate(),
                                        nr_recibo = respostaFisco.Recibo,
                                        sts_ultimo_env = statusEnvio.GetHashCode(),
                                        tp_arq = tpArquivo.GetHashCode().ToString()
                                    };

                                    msgHistorico.Clear();
                                    msgHistorico.AppendLine("Atualizando dados armazenados...");
                                    frmProgresso.AddLogProgresso(msgHistorico.ToString());
                                    msgHistorico.Clear();

                                    AlteraDadosFisco(respostaFisco, estRetorno, tpArquivo, ref msgHistorico, false, existeErronoRetorno);

                                    msgHistorico.AppendLine("--------------------------");
                                    frmProgresso.AddLogProgresso(msgHistorico.ToString());

                                    // Fecha o passo na barra e limpa o 403, como no fim do envio.
                                    frmProgresso.erro403 = false;
                                    // This path returns before the increment at the end of the
                                    // method, so it adds its own step.
                                    frmProgresso.AddProgressBar(1);
                                    return;
                                }
                                else
                                {
                                    //Verifica se o número é um recibo incorreto.
                                    if (respostaFisco.Mensagem.Contains("Você pode reprocessá-lo pelo web service ou pela aplicação") ||
                                        respostaFisco.Mensagem.Contains("está cancelado"))
                                    {
                                        // A receipt that the fisco says can be reprocessed, or one
                                        // that is cancelled, is reprocessed instead of resending
                                        // the identical file. Any other 1009 reply is stored as it
                                        // came back.
                                        respostaFisco = ReprocessarReducaoZ(respostaFisco.Recibo, "REPROCESSAMENTO PELO PAINEL BLOCO X", 42, tipoAmbiente.GetHashCode());
                                    }
                                }
                            }
                        }
                    }
                    //Estoque trabalha com um arquivo por mês, por isso não tem erros ou posições diferentes
                    else
                    {
                        // Stock is generated for the month of dataReferencia and sent without any
                        // repair step.
                        FiscoEstoque estoque = GeraArquivoParaEnvioDoEstoque(dataReferencia, cdEmp, cdFilial, false);

                        frmProgresso.AddLogProgresso(msgHistorico.ToString());
                        respostaFisco = EnviarConsultarEstoque(estoque, string.Empty, 42, tipoAmbiente.GetHashCode());
                    }
                }
                else
                {
                    // Consult path: the stored receipt is queried and a null file is passed.
                    msgHistorico.Clear();
                    msgHistorico.AppendLine("Consultando processamento do recibo no Fisco...");
                    frmProgresso.AddLogProgresso(msgHistorico.ToString());

                    if (tpArquivo == TipoArquivo.ArqReducaoZ)
                    {
                        respostaFisco = EnviarConsultarReducaoZ(null, nrRecibo, 42, tipoAmbiente.GetHashCode());
                    }
                    else
                    {
                        respostaFisco = EnviarConsultarEstoque(null, nrRecibo, 42, tipoAmbiente.GetHashCode());
                    }
                }

                // The row is keyed by the arguments. nr_recibo starts as the argument, and
                // AlteraDadosFisco then overwrites it by reply code: with the reply receipt on
                // success, awaiting or cancelled, and with an empty one on pending or error.
                estRetorno = new Model.EST_FISCO_ENV()
                {
                    cd_emp = cdEmp,
                    cd_filial = cdFilial,
                    cd_ctr = cdCtr,
                    cd_cx = cdCaixa,
                    dt_ref = dataReferencia.ToDate(),
                    nr_recibo = nrRecibo,
                    sts_ultimo_env = statusEnvio.GetHashCode(),
                    tp_arq = tpArquivo.GetHashCode().ToString()
                };

                msgHistorico.Clear();
                msgHistorico.AppendLine("Atualizando dados armazenados...");
                frmProgresso.AddLogProgresso(msgHistorico.ToString());
                msgHistorico.Clear();

                // existeErronoRetorno becomes TemErro, which only changes the result when the
                // reply is awaiting reprocessing.
                AlteraDadosFisco(respostaFisco, estRetorno, tpArquivo, ref msgHistorico, false, existeErronoRetorno);
                msgHistorico.AppendLine("--------------------------");
                frmProgresso.AddLogProgresso(msgHistorico.ToString());

                // Sinaliza erro 403 (acesso proibido) na tentativa de acesso ao serviço.
                frmProgresso.erro403 = false;
                // A reply with code 999 and "(403) Proibido" in its message raises erro403 on the
                // form. The flag is reset first, so each file starts clean.
                if (respostaFisco.Codigo == 999 && respostaFisco.Mensagem.Contains("(403) Proibido"))
                {
                    frmProgresso.erro403 = true;
                }
            }
            catch (Exception ex)
            {
                // Every exception ends up here, including those rethrown by the generators. The
                // failure is logged, and the bar still advances below.
                msgHistorico.Clear();
                msgHistorico.AppendFormat("Falha ao enviar {0} ao fisco...", tpArquivo.GetDescription())
                    .AppendLine();
                msgHistorico.AppendLine("......Erro: " + ex.Message);
                frmProgresso.AddLogProgresso(msgHistorico.ToString());
            }

            frmProgresso.AddProgressBar(1);
        }

        /// <summary>
        /// Builds one Z or stock file and writes it to Diretorio through the fisco client instead
        /// of sending it. The Z file is generated with Homologacao and no error text, so no
        /// corrections are applied. For stock, DataMovimento is passed as the export reference date
        /// and becomes the file's DataReferencia and query month unchanged. Generation errors
        /// propagate to the caller because msgCritica is false.
        /// </summary>
        public static bool GeraGravaArquivosBlocoX(long CdEmpresa, long CdFilial, long CdCaixa, string DataMovimento, string Diretorio, bool ReducaoZ)
        {
            if (ReducaoZ)
            {
                var RZ = GeraArquivoParaEnvioDaReducaoZ(DataMovimento, CdEmpresa, CdFilial, CdCaixa, false, "", "", enumTpAmb.Homologacao);
                return GerarExportarArquivoReducaoZ(RZ, Diretorio, CdFilial, CdCaixa, DataMovimento);
            }
            else
            {
                var ET = GeraArquivoParaEnvioDoEstoque("", CdEmpresa, CdFilial, false, DataMovimento);
                return GerarExportarArquivoEstoque(ET, Diretorio, CdFilial, DataMovimento);
            }
        }

        /// <summary>
        /// Builds the Z-reduction file of one register and day. It first reads the ECF serial, the
        /// branch IE and the credential, then the Z data and its items grouped into partial
        /// totalizers. Any failure sets the result to null. With msgCritica the error is shown and
        /// null is returned; otherwise the exception is rethrown to the caller.
        /// </summary>
        public static FiscoReducaoZ GeraArquivoParaEnvioDaReducaoZ(string dtReferencia, long codigoEmpresa, long codigoFilial,
            long nrCaixa, bool msgCritica = true, string msgErro = "", string origemChamada = "",
            enumTpAmb tipoAmbiente = enumTpAmb.Homologacao)
        {
            FiscoReducaoZ ReducaoZ = new FiscoReducaoZ();
            TotalizadorParcial FiscoTP;
            try
            {
                // The three identity lookups run before the Z data. A missing ECF, IE or
                // credential therefore fails before any sales data is read.
                ReducaoZ.FiscoEcf.NumeroFabricacao = ObtemNumeroCaixa(codigoEmpresa, codigoFilial, nrCaixa);

                ReducaoZ.FiscoEstabelecimento.Ie = ObtemInscricaoEstadual(codigoEmpresa, codigoFilial);
                ReducaoZ.FiscoPafEcf.NumeroCredenciamento = ObtemNumeroCredenciamento(codigoEmpresa, codigoFilial);

                // Each Z row becomes the current FiscoDadosReducaoZ, and its items are attached to
                // it before the next row. Rows, corrections included, come from
                // PreencheDadosMpResumo.
                foreach (FiscoDadosReducaoZ dadosRdZFisco in PreencheDadosMpResumo(codigoEmpresa, codigoFilial, nrCaixa,
                    dtReferencia, msgErro, origemChamada, tipoAmbiente))
                {
                    ReducaoZ.FiscoEcf.FiscoDadosReducaoZ = dadosRdZFisco;

                    var lstItens = RetornaItensMapaResumo(
                        codigoEmpresa,
                        codigoFilial, nrCaixa, ReducaoZ.FiscoEcf.FiscoDadosReducaoZ.DataReferencia);

                    if (lstItens == null)
                    {
                        // No items that day: a single totalizer with the literal name and value 0
                        // is added, so the Z still carries a totalizer.
                        FiscoTP = new TotalizadorParcial()
                        {
                            Nome = "T1700",
                            Valor = 0
                        };

                        ReducaoZ.FiscoEcf.FiscoDadosReducaoZ.addTotalizadorParcial(FiscoTP);
                    }
                    else
                    {
                        foreach (DataRow dr in lstItens)
                        {
                            // addTotalizadorParcialNome returns the totalizer object for that
                            // name. Each item's net total is added to its Valor, rounded to two
                            // decimals at every step. Example: items of 12.35 and 7.50 under the
                            // same name give 19.85.
                            FiscoTP = ReducaoZ.FiscoEcf.FiscoDadosReducaoZ.addTotalizadorParcialNome(dr["TOTALIZADOR"].ToString());

                            // Service items go in as FiscoServico, without GTIN, NCM or CEST.
                            // Every other product type goes in as FiscoProduto.
                            if (dr["TP_PROD"].ToInt32() == enumTpProd.TpProdServico.GetHashCode())
                            {
                                // The description is cut to 40 characters before special
                                // characters are removed. The code is padded to ten digits with
                                // Formatar.
                                FiscoServico servico = new FiscoServico
                                {
                                    CodigoProprio = dr["CD_PROD"].ToString().Formatar("0000000000"),
                                    Descricao = ClsFuncoes.RetiraCaracteresEspeciais(dr["DS_PROD"].ToString().Left(40), false),
                                    Quantidade = dr["QT_IT"].ToDouble(),
                                    Unidade = dr["UNIDADE"].ToString(),
                                    ValorDesconto = Math.Round(dr["VLR_DESC_IT"].ToDouble(), 2),
                                    ValorTotalLiquido = Math.Round(dr["VLR_TOT_LIQ_IT"].ToDouble(), 2),
                                    ValorCancelamento = Math.Round(dr["VLR_TOT_LIQ_IT_CANCEL"].ToDouble(), 2)
                                };

                                FiscoTP.Valor = Math.Round(FiscoTP.Valor + servico.ValorTotalLiquido, 2);

                                FiscoTP.ProdutosServicos.addServico(servico);
                            }
                            else
                            {
                                //Adicionado para verificação do chamado DWYPG-2887
                                var codBarraValidado = dr["CODIGO_PRODUTO"].ToString().Formatar("0000000000000").Trim();
                                // The barcode is padded to thirteen characters and then checked
                                // with ValidaCodigoBarras. A code that fails the check is sent as
                                // an empty GTIN instead of the padded value.
                                if (ClsFuncoes.ValidaCodigoBarras(codBarraValidado, false) == false)
                                {
                                    codBarraValidado = string.Empty;
                                }

                                FiscoProduto produto = new FiscoProduto
                                {
                                    CodigoGTIN = codBarraValidado,
                                    CodigoProprio = dr["CD_PROD"].ToString().Formatar("0000000000"),
                                    CodigoNCMSH = dr["NCM_PROD"].ToString().Trim(),
                                    CodigoCEST = dr["NR_CEST"].ToString().Trim(),
                                    Descricao = ClsFuncoes.RetiraCaracteresEspeciais(dr["ds_prod"].ToString().Left(40), false),
                                    Quantidade = dr["QT_IT"].ToDouble(),
                                    Unidade = dr["UNIDADE"].ToString(),
                                    ValorDesconto = Math.Round(dr["VLR_DESC_IT"].ToDouble(), 2),
                                    ValorTotalLiquido = Math.Round(dr["VLR_TOT_LIQ_IT"].ToDouble(), 2),
                                    ValorCancelamento = Math.Round(dr["VLR_TOT_LIQ_IT_CANCEL"].ToDouble(), 2)
                                };

                                FiscoTP.Valor = Math.Round(FiscoTP.Valor + produto.ValorTotalLiquido, 2);

                                FiscoTP.ProdutosServicos.addProduto(produto);
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Nulling the result first means the msgCritica path returns null to the caller
                // after the dialog.
                ReducaoZ = null;

                if (msgCritica)
                    ClsFuncoes.Critica(ex.Message);
                else
                    throw ex;
            }

            return ReducaoZ;
        }

        /// <summary>
        /// Returns the closed stock of one branch for the year and month of dtEcf. There is one row
        /// per product with positive QT_EST, types 10 and 11 excluded, joined to the sale taxation
        /// found through V_EST_PROD_CPL_PDV. If the monthly closing has no rows,
        /// P_EST_FECHA_FILIAL_MES is asked to build one and EST_FECHA_PARCIAL is queried instead.
        /// If that is also empty, the method throws.
        /// </summary>
        private static DataRowCollection RetornaItensEstoqueFisco(long codigoEmpresa, long codigoFilial, string dtEcf)
        {
            StringBuilder SQL = new StringBuilder();
            SQL.Append("SELECT DISTINCT ");

            SQL.Append(" EST_FECHA.CD_EMP ,EST_FECHA.CD_FILIAL,EST_FECHA.MES_FECHA,EST_FECHA.ANO_FECHA,EST_PROD.CD_PROD,EST_PROD.DS_USUAL, EST_PROD.DS_PROD, ");
            // The subquery takes one barcode per product without any ordering, and an empty string
            // when there is none. An empty CEST is replaced by the text SEM CEST.
            SQL.Append(" COALESCE((SELECT TOP 1 EST_PROD_CD_BARRA.CD_BARRA FROM EST_PROD_CD_BARRA WHERE EST_PROD.CD_EMP = EST_PROD_CD_BARRA.CD_EMP AND EST_PROD.CD_PROD = EST_PROD_CD_BARRA.CD_PROD), '' ) AS CD_BARRA, ");
            SQL.Append(" EST_FECHA.QT_EST,EST_FECHA.QT_ENT,EST_FECHA.VLR_VD,PRC_FILIAL.ALIQ_ICMS,EST_PROD_CPL_TRIB_EST.PERC_ICMS AS ALIQ_ICMS_TRIB, ");
            SQL.Append(" COALESCE(EST_TRIB.ICMS, 0) AS ICMS, COALESCE(EST_TRIB.SUBS_TRIB, 0 ) AS SUBS_TRIB, EST_TRIB.CD_TRIB_FC, ");
            SQL.Append(" COALESCE(EST_TRIB.ISENTO, 0 ) AS ISENTO, COALESCE(EST_TRIB.SUBS_TRIB_ANT, 0 ) AS SUBS_TRIB_ANT, COALESCE(EST_TRIB.FLAG_OUTROS, 0 ) AS FLAG_OUTROS, ");
            SQL.Append(" COALESCE(EST_PROD_UN_MED.DS_UN, 'UN') AS DS_UN, EST_PROD_CPL.TP_PROD, ");
            SQL.Append(" CASE WHEN COALESCE(EST_PROD.NR_CEST, '') = '' THEN 'SEM CEST' ELSE EST_PROD.NR_CEST END AS NR_CEST, ");
            SQL.Append(" EST_PROD.NR_SERV, EST_PROD.NR_NCM ");

            SQL.Append(" FROM EST_FECHA ");
            SQL.Append(" JOIN EST_PROD ON EST_FECHA.CD_EMP = EST_PROD.CD_EMP AND EST_FECHA.CD_PROD = EST_PROD.CD_PROD ");
            SQL.Append(" JOIN EST_PROD_CPL ON EST_FECHA.CD_EMP = EST_PROD_CPL.CD_EMP AND EST_FECHA.CD_FILIAL = EST_PROD_CPL.CD_FILIAL AND EST_FECHA.CD_PROD = EST_PROD_CPL.CD_PROD ");
            SQL.Append(" JOIN EST_PROD_CPL_TRIB_EST ON EST_PROD_CPL.CD_EMP = EST_PROD_CPL_TRIB_EST.CD_EMP AND EST_PROD_CPL.CD_FILIAL = EST_PROD_CPL_TRIB_EST.CD_FILIAL ");
            SQL.Append(" AND EST_PROD_CPL.CD_PROD = EST_PROD_CPL_TRIB_EST.CD_PROD ");
            // Only the taxation row whose CD_TRIB is the product's sale taxation, with TP_MOV 0,
            // is joined. A product without such a row drops out of the result.
            SQL.Append(" AND EST_PROD_CPL_TRIB_EST.CD_TRIB = (select CD_TRIB_VD from V_EST_PROD_CPL_PDV WHERE cd_filial = EST_PROD_CPL.CD_FILIAL and CD_PROD = EST_PROD_CPL.cd_prod) ");
            SQL.Append(" AND EST_PROD_CPL_TRIB_EST.TP_MOV = 0 ");
            SQL.Append(" JOIN EST_TRIB ON EST_PROD_CPL_TRIB_EST.CD_TRIB = EST_TRIB.CD_TRIB ");
            SQL.Append(" JOIN PRC_FILIAL ON EST_FECHA.CD_EMP = PRC_FILIAL.CD_EMP AND EST_FECHA.CD_FILIAL = PRC_FILIAL.CD_FILIAL ");
            SQL.Append(" LEFT JOIN EST_PROD_UN_MED ON EST_PROD.CD_UN_VD = EST_PROD_UN_MED.CD_CTR_UN ");
            SQL.Append(" WHERE EST_PROD_CPL.TP_PROD NOT IN(10, 11) AND EST_FECHA.QT_EST > 0 ");
            SQL.Append(" AND EST_FECHA.CD_EMP = " + codigoEmpresa);
            SQL.Append(" AND EST_FECHA.CD_FILIAL = " + codigoFilial);
            SQL.Append(" AND EST_FECHA.ANO_FECHA = " + dtEcf.ToDate().Year);
            SQL.Append(" AND EST_FECHA.MES_FECHA = " + dtEcf.ToDate().Month);

            DataSet ds = new DataSet();

            if (!ClsObjetos.CN.getReg(ref ds, SQL, eTpExecuteSql.SQLText))
            {
                //Tenta gerar a fechamento de estoque
                ClsObjetos.CN.ExecutaSQL("EXECUTE P_EST_FECHA_FILIAL_MES " + codigoEmpresa + "," + codigoFilial + "," + dtEcf.ToDate().Year + "," + dtEcf.ToDate().Month + ",1");

                // Replace rewrites every EST_FECHA in the text, so the FROM, the joins and the
                // filters all move to EST_FECHA_PARCIAL. The procedure's result is not checked;
                // the second query decides the outcome.
                SQL.Replace("EST_FECHA", "EST_FECHA_PARCIAL");

                if (!ClsObjetos.CN.getReg(ref ds, SQL, eTpExecuteSql.SQLText))
                {
                    throw new Exception("Não foi encontrado o fechamento de estoque para o envio do arquivo ao fisco.Solicite ao suporte a carga de dados desse fechamento.");
                }
            }

            return ds.Tables[0].Rows;
        }

        /// <summary>
        /// Builds the monthly stock file of a branch from the IE, the credential, a reference date
        /// and one ProdutoEstq per closed-stock row. Without dtReferenciaExportacao, the reference
        /// becomes the last day of the month of dtReferencia. With it, that text is used both as
        /// the file date and as the month to read. Errors null the result and are then shown or
        /// rethrown, as in the Z generator.
        /// </summary>
        public static FiscoEstoque GeraArquivoParaEnvioDoEstoque(string dtReferencia, long codigoEmpresa,
            long codigoFilial, bool msgCritica = true, string dtReferenciaExportacao="")
        {
            FiscoEstoque Estoque = new FiscoEstoque();
            try
            {
                Estoque.FiscoEstabelecimento.Ie = ObtemInscricaoEstadual(codigoEmpresa,  codigoFilial);
                Estoque.FiscoPafEcf.NumeroCredenciamento = ObtemNumeroCredenciamento(codigoEmpresa,  codigoFilial);

                if (dtReferenciaExportacao=="")
                    Estoque.FiscoDadosEstoque.DataReferencia = ClsFuncoes.ObtemUltimoDiaDoMes(dtReferencia.ToDate()).FormatarData("dd/MM/yyyy");
                else
                    Estoque.FiscoDadosEstoque.DataReferencia = dtReferenciaExportacao;

                ProdutoEstq Estq;

                string dt = dtReferencia;
                if (dtReferenciaExportacao!="")
                {
                    dt = dtReferenciaExportacao;
                }
                // dt is the export date when one is given, so an export reads the month of that
                // date rather than that of dtReferencia.
                foreach (DataRow dr in RetornaItensEstoqueFisco(codigoEmpresa, codigoFilial, dt))
                {
                    Estq = new ProdutoEstq()
                    {
                        Descricao = ClsFuncoes.RetiraCaracteresEspeciais(dr["DS_PROD"].ToString(), false),
                        CodigoGTIN = dr["CD_BARRA"].ToString().Formatar("0000000000000"),
                        CodigoProprio = dr["CD_PROD"].ToString().Formatar("0000000000"),
                        CodigoCEST = dr["NR_CEST"].ToString(),
                        CodigoNCMSH = dr["NR_NCM"].ToString(),
                        Quantidade = Math.Abs(dr["QT_EST"].ToDouble()),    //Tem produtos que sai mais qtd do que tem (qtd) somente no banco
                        QuantidadeTotalAquisicao = Math.Abs(dr["QT_ENT"].ToDouble()),
                        Unidade = dr["DS_UN"].ToString(),
                        ValorUnitario = dr["VLR_VD"].ToDouble()
                    };

                    //Para o PAF-ECF, emitirá as seguintes mensagens de erro para essa situação:
                    //Erro 3005: Código de tributação informado para o produto %1 (Código Plataforma) inválido: %2.
                    //Erro 3006: Código de tributação informado para o produto %1 (Código Plataforma) incompatível: %2.
                    //Onde %1 refere-se ao código plataforma do produto informado e %2 abreviatura do tributo.
                    if (Estq.Descricao.Length < 3)
                    {
                        // Descriptions shorter than three characters after cleaning are replaced
                        // by the cleaned DS_USUAL.
                        Estq.Descricao = ClsFuncoes.RetiraCaracteresEspeciais(dr["DS_USUAL"].ToString(), false);
                    }

                    // Taxation is decided by the first test that matches: service, then own ICMS,
                    // then substitution (current or earlier), then exempt or other. A row matching
                    // none keeps whatever ProdutoEstq sets by default.
                    if (dr["TP_PROD"].ToInt32() == enumTpProd.TpProdServico.GetHashCode())
                    {
                        Estq.SituacaoTributaria = BriraVan.Basicos.enumSituacaoTributaria.SubstituicaoTributaria;
                    }
                    else if (dr["ICMS"].ToInt32() == 1)
                    {
                        Estq.SituacaoTributaria = BriraVan.Basicos.enumSituacaoTributaria.IncidenciaPropria;
                        // Own ICMS uses the product's rate from the taxation row. Substitution
                        // below uses the branch rate ALIQ_ICMS instead.
                        Estq.Aliquota = dr["ALIQ_ICMS_TRIB"].ToDouble();
                    }
                    else if (dr["SUBS_TRIB"].ToInt32() == 1 ||
                        dr["SUBS_TRIB_ANT"].ToInt32() == 1)
                    {
                        Estq.SituacaoTributaria = BriraVan.Basicos.enumSituacaoTributaria.Presumido;
                        Estq.Aliquota = dr["ALIQ_ICMS"].ToDouble();
                    }
                    else if (dr["ISENTO"].ToInt32() == 1 ||
                        dr["FLAG_OUTROS"].ToInt32() == 1)
                    {
                        // For exempt or other, a fiscal code whose last two characters are 40 maps
                        // to Isento and any other code to NaoIncidencia. Both get rate 0.
                        if (dr["CD_TRIB_FC"].ToString().Right(2) == "40")
                        {
                            Estq.SituacaoTributaria = BriraVan.Basicos.enumSituacaoTributaria.Isento;
                        }
                        else
                        {
                            Estq.SituacaoTributaria = BriraVan.Basicos.enumSituacaoTributaria.NaoIncidencia;
                        }

                        Estq.Aliquota = 0;
                    }
                    Estq.IsArredondado = false;
                    Estq.Ippt = BriraVan.Basicos.enumIppt.Indefinido;

                    // The stock situation follows the sign of QT_EST, while Quantidade already
                    // holds its absolute value.
                    if (dr["QT_EST"].ToDouble() < 0)
                    {
                        Estq.SituacaoEstoque = BriraVan.Basicos.enumSituacaoEstoque.Negativa;
                    }
                    else
                    {
                        Estq.SituacaoEstoque = BriraVan.Basicos.enumSituacaoEstoque.Normal;
                    }
                    // The product is appended to FiscoDadosEstoque in the query's row order.
                    Estoque.FiscoDadosEstoque.addProdutoEstq(Estq);

                }
            }
            catch (Exception ex)
            {
                Estoque = null;

                if (msgCritica)
                    ClsFuncoes.Critica(ex.Message);
                else
                    throw ex;
            }

            return Estoque;
        }

        /// <summary>
        /// Asks the fisco to reprocess a receipt. eTpAmb is cast by number to the library's
        /// environment enum, so the local enumTpAmb values must line up with it.
        /// </summary>
        public static BriraVan.XML.FiscoResposta ReprocessarReducaoZ(
            string nrRecibo, string Motivo, int cUF, int eTpAmb)
        {
            return fisco.Reprocessar(nrRecibo, Motivo, cUF, (BriraVan.Basicos.enumTpAmb)eTpAmb);
        }

        /// <summary>
        /// One entry point serves two operations. A file with an empty receipt sends, and a null
        /// file with a receipt consults, as EnviosAoFisco uses it. The log line is chosen only by
        /// whether nrRecibo is empty.
        /// </summary>
        public static BriraVan.XML.FiscoResposta EnviarConsultarReducaoZ(BriraVan.XML.FiscoReducaoZ ReducaoZ, string nrRecibo, int cUF, int eTpAmb)
        {
            if (!string.IsNullOrEmpty(nrRecibo))
            {
                ClsFuncoes.LogSistema("Enviando Dados Fisco ReduçãoZ...", false);
            }
            else
            {
                ClsFuncoes.LogSistema("Consultando Dados Fisco ReduçãoZ...", false);

            }
            return fisco.EnviarConsultarReducaoZ(ReducaoZ, nrRecibo, cUF, (BriraVan.Basicos.enumTpAmb)eTpAmb);
        }

        /// <summary>
        /// Stock counterpart of EnviarConsultarReducaoZ, with the same file-or-receipt convention
        /// and the same way of choosing the log line.
        /// </summary>
        public static BriraVan.XML.FiscoResposta EnviarConsultarEstoque(FiscoEstoque Estoque, string nrRecibo, int cUF, int eTpAmb)
        {
            if (!string.IsNullOrEmpty(nrRecibo))
            {
                ClsFuncoes.LogSistema("Enviando Dados Fisco Estoque...", false);

            }
            else
            {
                ClsFuncoes.LogSistema("Consultando Dados Fisco Estoque...", false);

            }
            return fisco.EnviarConsultarEstoque(Estoque, nrRecibo, cUF, (BriraVan.Basicos.enumTpAmb)eTpAmb);
        }

        /// <summary>
        /// The export wrappers are used by GeraGravaArquivosBlocoX. They forward to the fisco
        /// client and return its result.
        /// </summary>
        public static bool GerarExportarArquivoEstoque(BriraVan.XML.FiscoEstoque Estoque, string CaminhoExportar, long codigoFilial, string DataMovimento)
        {
            return fisco.GerarExportarArquivoEstoque(Estoque, CaminhoExportar, codigoFilial, DataMovimento);
        }

        public static bool GerarExportarArquivoReducaoZ(BriraVan.XML.FiscoReducaoZ ReducaoZ, string CaminhoExportar, long codigoFilial, long codigoCaixa, string DataMovimento)
        {
            return fisco.GerarExportarArquivoReducaoZ(ReducaoZ, CaminhoExportar, codigoFilial, codigoCaixa, DataMovimento);
        }

        /// <summary>
        /// Queries the fisco for the taxpayer's pending items using the branch IE. It parses the
        /// reply's Mensagem as RespostaConsultarPendenciasContribuinte XML and returns its
        /// DataInicioObrigacao as text. A missing IE throws before any request is made.
        /// </summary>
        public static string ObtemDataInicialObrigatoriedade(long codigoEmpresa, long codigoFilial, int cUF, int eTpAmb)
        {
            string inscricaoEstadual = ObtemInscricaoEstadual(codigoEmpresa, codigoFilial);

            return
                BriraVan.Basicos.clsFuncoes.ParseXmlToObject<BriraVan.XML.RespostaConsultarPendenciasContribuinte>(
                    fisco.ConsultarPendenciasContribuinte(inscricaoEstadual, cUF, (BriraVan.Basicos.enumTpAmb)eTpAmb).Mensagem).DataInicioObrigacao.ToString();
        }

        /// <summary>
        /// Every cancellation in this class goes through here. The callers check the result for
        /// null before reading Codigo.
        /// </summary>
        public static BriraVan.XML.FiscoResposta CancelarArquivo(string Recibo, string Motivo, int cUF, int eTpAmb)
        {
            ClsFuncoes.LogSistema("Cancelando Dados Fisco...", false);
            return fisco.CancelarArquivo(Recibo, Motivo, cUF, (BriraVan.Basicos.enumTpAmb)eTpAmb);
        }

        /// <summary>
        /// Maps a fisco reply onto the EST_FISCO_ENV row and saves it. The reply code selects
        /// status and receipt, the reply description becomes ultima_msg, and the XML file at
        /// CaminhoXML is read into xml_fisco. A null msgRetorno shows dialogs for some outcomes;
        /// otherwise texts are appended to it, and all calls in this class pass a builder. Returns
        /// false for a null reply or a rejected save, and true after a caught exception.
        /// </summary>
        public static bool AlteraDadosFisco(BriraVan.XML.FiscoResposta fiscoResposta, Model.EST_FISCO_ENV fiscoEnv,
            TipoArquivo tipoArquivo, ref StringBuilder msgRetorno, bool colocaCanceladoPendente = false, bool TemErro = false)
        {
            string strRetorno = string.Empty;

            // This test decides, for the whole call, whether messages go to a dialog or to the
            // builder.
            bool mostraDialogo = msgRetorno == null;

            ClsFuncoes.LogSistema("Atualizando Dados Fisco...", false);

            if (fiscoResposta == null) return false;

            bool ArqReducaoZ = tipoArquivo == TipoArquivo.ArqReducaoZ;

            try
            {
                string descricaoTipoArquivo = "da Redução Z";

                if (!ArqReducaoZ)
                    descricaoTipoArquivo = "do Estoque Mensal";

                // colocaCanceladoPendente takes precedence over the reply code. The row becomes
                // pending with an empty receipt and the cancellation description, ready to be sent
                // again.
                if (colocaCanceladoPendente)
                {
                    fiscoEnv.sts_env = StatusBlocoX.PendenteTransmissão.GetHashCode().ToString();
                    fiscoEnv.sts_ultimo = StatusBlocoX.Cancelado.GetHashCode();
                    fiscoEnv.nr_recibo = "";
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                    fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                }
                else if (fiscoResposta.Codigo == StatusBlocoX.ProcessadoComSucesso.GetHashCode())
                {
                    // Success with a receipt stores status, receipt and XML, then moves the XML to
                    // "Recibos – Bloco X/Recibo_Nr_<receipt>.xml" under the current directory. A
                    // failed move only adds a note to the builder. Success without a receipt is
                    // treated below as pending with errors.
                    if (!string.IsNullOrEmpty(fiscoResposta.Recibo))
                    {
                        strRetorno =
                            string.Format("Arquivo com Informações do Arquivo {0} PAF_ECF transmitido com sucesso. \nMensagem: {1}. \n\n Recibo:{2}",
                            descricaoTipoArquivo, fiscoResposta.Mensagem, fiscoResposta.Recibo);

                        if (mostraDialogo)
                        {
                            ClsFuncoes.Informacao(strRetorno);
                        }
                        else
                        {
                            msgRetorno.AppendLine(strRetorno);
                        }

                        fiscoEnv.sts_env = StatusBlocoX.ProcessadoComSucesso.GetHashCode().ToString();
                        fiscoEnv.nr_recibo = fiscoResposta.Recibo;
                        fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                        fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));

                        try
                        {
                            string fileName = Environment.CurrentDirectory + "/Recibos – Bloco X/Recibo_Nr_" + fiscoResposta.Recibo + ".xml";

                            ClsFuncoes.MoverArquivo(fiscoResposta.CaminhoXML, fileName, mostraDialogo);

                            if (!mostraDialogo)
                            {
                                msgRetorno.AppendLine("Arquivo armazenado em: ");

                                msgRetorno.AppendLine(fileName);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (!mostraDialogo)
                            {
                                msgRetorno.AppendLine("Ocorreu um erro gravar xml de retorno: ");
                                msgRetorno.AppendLine("Erro...:" + ex.Message);
                            }
                        }

                    }
                    else
                    {
                        strRetorno =
                            string.Format("O arquivo do estoque foi transmitido, porém, contém erros. \nMensagem Retorno: {0}. \nMensagem erro: {1}.",
                            fiscoResposta.Mensagem, fiscoResposta.CodigoDescricao);

                        if (mostraDialogo)
                        {
                            ClsFuncoes.Critica(strRetorno);
                        }
                        else
                        {
                            msgRetorno.AppendLine(strRetorno);
                        }

                        // Without a receipt the row goes back to pending, so the next run sends it
                        // again instead of consulting.
                        fiscoEnv.sts_env = StatusBlocoX.PendenteTransmissão.GetHashCode().ToString();
                        fiscoEnv.nr_recibo = string.Empty;
                        fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                        fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                    }

                }
                else if (fiscoResposta.Codigo == StatusBlocoX.AguardandoReProcessamento.GetHashCode())
                {
                    // Awaiting reprocessing keeps the reply receipt so that the next run can
                    // consult it. With TemErro, the last-send status is set to processing error.
                    strRetorno =
                        string.Format("O arquivo foi transmitido, porém, está aguardando processamento. \nMensagem retorno: {0} \nMensagem:{1} \n\n Recibo: {2}",
                            fiscoResposta.CodigoDescricao, fiscoResposta.Mensagem, fiscoResposta.Recibo);

                    if (mostraDialogo)
                    {
                        ClsFuncoes.Advertencia(strRetorno);
                    }
                    else
                    {
                        msgRetorno.AppendLine(strRetorno);
                    }

                    //Seta outro erro no status.
                    if (TemErro)
                    {
                        fiscoEnv.sts_ultimo_env = StatusBlocoX.ErroProcessamento.GetHashCode();
                    }

                    fiscoEnv.sts_env = StatusBlocoX.AguardandoReProcessamento.GetHashCode().ToString();
                    fiscoEnv.nr_recibo = fiscoResposta.Recibo;
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;

                    // Only this branch accepts an empty CaminhoXML. It then stores an empty XML
                    // instead of reading a file.
                    if (fiscoResposta.CaminhoXML != "")
                    {
                        fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                    }
                    else
                    {
                        fiscoEnv.xml_fisco = "";
                    }
                }
                else if (fiscoResposta.Codigo == StatusBlocoX.PendenteTransmissão.GetHashCode())
                {
                    strRetorno =
                        string.Format("O arquivo foi transmitido, porém, contém erros. \nMensagem erro: {0} \nMensagem: {1}",
                            fiscoResposta.CodigoDescricao, fiscoResposta.Mensagem);

                    if (mostraDialogo)
                    {
                        ClsFuncoes.Critica(strRetorno);
                    }
                    else
                    {
                        msgRetorno.AppendLine(strRetorno);

                    }
                    // Pending reply: the receipt is cleared so that the next run sends the file
                    // again rather than consulting.
                    fiscoEnv.sts_env = StatusBlocoX.PendenteTransmissão.GetHashCode().ToString();
                    fiscoEnv.nr_recibo = string.Empty;
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                    fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                }
                else if (fiscoResposta.Codigo == StatusBlocoX.Cancelado.GetHashCode())
                {
                    strRetorno =
                        string.Format("Arquivo com Informações {0} PAF_ECF cancelado com sucesso. \nMensagem retorno: {1} \nMensagem: {2} \nRecibo: {3}",
                            descricaoTipoArquivo, fiscoResposta.CodigoDescricao, fiscoResposta.Mensagem, fiscoResposta.Recibo);

                    // Cancellation and processing error never open a dialog; only the builder
                    // receives their text.
                    if (!mostraDialogo)
                    {
                        msgRetorno.AppendLine(strRetorno);

                    }

                    fiscoEnv.sts_env = StatusBlocoX.Cancelado.GetHashCode().ToString();
                    fiscoEnv.nr_recibo = fiscoResposta.Recibo;
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                    fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                }
                else if (fiscoResposta.Codigo == StatusBlocoX.ErroProcessamento.GetHashCode())
                {
                    strRetorno =
                        string.Format("Ocorreu um erro interno ao transmitir o arquivo {0}. \nMensagem retorno: {1} \nMensagem: {2}",
                            descricaoTipoArquivo, fiscoResposta.CodigoDescricao, fiscoResposta.Mensagem);

                    if (!mostraDialogo)
                        msgRetorno.AppendLine(strRetorno);

                    fiscoEnv.sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString();
                    fiscoEnv.nr_recibo = string.Empty;
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                    fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));

                    // A processing error is refined by the error number found in the text. An
                    // identical-file error, looked for in Mensagem, becomes awaiting reprocessing
                    // with the reply receipt. CRZ-too-high, looked for in CodigoDescricao, stays a
                    // processing error. Stock already processed becomes awaiting reprocessing with
                    // the receipt taken from the description by ObtemNrReciboMensagem.
                    if (Strings.InStr(1, fiscoResposta.Mensagem, "Erro " + ErrosFisco.ArquivoIdenticoRecebido.GetHashCode(), CompareMethod.Binary) > 0)
                    {
                        fiscoEnv.sts_env = StatusBlocoX.AguardandoReProcessamento.GetHashCode().ToString();
                        fiscoEnv.nr_recibo = fiscoResposta.Recibo;

                    }
                    else if (Strings.InStr(1, fiscoResposta.CodigoDescricao, "Erro " + ErrosFisco.ErroCRZMaiorQueEsperado.GetHashCode(), CompareMethod.Binary) > 0)
                    {
                        fiscoEnv.sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString();

                    }
                    else if (Strings.InStr(1, fiscoResposta.CodigoDescricao, "Erro " + ErrosFisco.ArquivoEstoqueProcessadoAnteriormenteComSucesso.GetHashCode(), CompareMethod.Binary) > 0)
                    {
                        fiscoEnv.sts_env = StatusBlocoX.AguardandoReProcessamento.GetHashCode().ToString();
                        fiscoEnv.nr_recibo = ObtemNrReciboMensagem(fiscoResposta.CodigoDescricao, ErrosFisco.ArquivoEstoqueProcessadoAnteriormenteComSucesso);
                    }
                }
                else
                {
                    // Any other code, such as 999, is stored as a processing error without a
                    // receipt, and the reply's Mensagem goes into the text.
                    strRetorno =
                       string.Format("Ocorreu um erro interno ao transmitir o arquivo de Informações {0}. \nMensagem: {1}",
                           descricaoTipoArquivo, fiscoResposta.Mensagem);

                    if (!mostraDialogo)
                        msgRetorno.AppendLine(strRetorno);

                    fiscoEnv.sts_env = StatusBlocoX.ErroProcessamento.GetHashCode().ToString();
                    fiscoEnv.nr_recibo = string.Empty;
                    fiscoEnv.ultima_msg = fiscoResposta.CodigoDescricao;
                    fiscoEnv.xml_fisco = Encoding.UTF8.GetString(ClsFuncoes.GetArquivo(fiscoResposta.CaminhoXML));
                }

                //Verificando se a mensagem esta maior que capaz do banco de dados.
                if (fiscoEnv.ultima_msg.Length > 250)
                {
                    // Only the first 250 characters are kept. A 300-character description, for
                    // example, keeps characters 0 to 249.
                    fiscoEnv.ultima_msg = fiscoEnv.ultima_msg.Substring(0, 250);
                }

                // The last argument is true only for Z files. A false result from the save is the
                // only way a non-null reply returns false.
                if (!ClsObjetos.CN.UpdateOrInsertClass<Model.EST_FISCO_ENV>(fiscoEnv, true, false, ArqReducaoZ))
                {
                    strRetorno = "Não foi possivel atualizar os dados de envio ao fisco.";

                    if (!mostraDialogo)
                        msgRetorno.AppendLine(strRetorno);

                    return false;
                }

            }
            catch (Exception ex)
            {
                // An exception is reported in the dialog or the builder, then execution falls
                // through to return true.
                strRetorno = "Não foi possivel atualizar os dados de envio ao fisco.";

                if (mostraDialogo)
                {
                    ClsFuncoes.Critica(strRetorno);
                }
                else
                {
                    msgRetorno.AppendLine(strRetorno);
                    msgRetorno.AppendLine("Erro...:" + ex.Message);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the 36 characters after "Recibo (b):" using the 1-based Strings.Mid. The
        /// position plus the marker length is the first character after the marker. For example,
        /// the marker at 5 with length 11 starts the receipt at 16.
        /// </summary>
        private static string ObtemNrReciboErro3010Mensagem(string Mensagem)
        {
            string strRetorno = "Recibo (b):";

            int posRecibo = Strings.InStr(1, Mensagem, strRetorno, CompareMethod.Binary) + strRetorno.Length;


            return Strings.Mid(Mensagem, posRecibo, 36);
        }

        /// <summary>
        /// Uses the same 36-character extraction, with the marker chosen by error type. Any other
        /// error leaves the marker empty. InStr returns the start position 1 for an empty search
        /// string, so the first 36 characters of the message are returned.
        /// </summary>
        private static string ObtemNrReciboMensagem(string msgFisco, ErrosFisco erro)
        {
            string auxRecibo = "";
            if (erro == ErrosFisco.ArquivoProcessadoAnteriormenteComSucesso)
            {
                auxRecibo = "O número do recibo da Redução Z já processada com sucesso é ";
            }
            else if (erro == ErrosFisco.ErroCRZMaiorQueEsperado)
            {
                auxRecibo = "Existe uma Redução Z de recibo ";
            }
            else if (erro == ErrosFisco.ArquivoEstoqueProcessadoAnteriormenteComSucesso)
            {
                auxRecibo = "O número do recibo que foi incluido anteriormente é ";
            }

            int posRecibo = Strings.InStr(1, msgFisco, auxRecibo, CompareMethod.Binary) + auxRecibo.Length;
            return Strings.Mid(msgFisco, posRecibo, 36);
        }

        /// <summary>
        /// Entry point that prepares the shared fisco client. It lists the consolidator branches of
        /// the UF in the literal and hands them to BuscaCertificadoBD. When no branch is found it
        /// returns and leaves fisco as it was.
        /// </summary>
        public static void BuscaDadosCertificadoDigital()
        {
            StringBuilder SQLSelect = new StringBuilder();

            DataSet dataSet = new DataSet();

            SQLSelect.Clear();
            SQLSelect.Append("SELECT INSC_EST, P.CD_CID, P.CD_FILIAL  FROM PRC_FILIAL AS P INNER JOIN GLB_CID AS GLB on P.CD_CID = GLB.CD_CID AND GLB.UF = 'SC' AND P.FLAG_CONSOLIDADOR_ATIVO = 1");

            if (!ClsObjetos.CN.getReg(ref dataSet, SQLSelect, eTpExecuteSql.SQLText))
            {
                dataSet.Dispose();

                return;
            }

            BuscaCertificadoBD(dataSet);
        }

        /// <summary>
        /// Loads an EST_FISCO_ENV row through getReg, using an object that carries company, branch,
        /// register, control code, type and status. Returns the filled object, or null when getReg
        /// reports nothing.
        /// </summary>
        public static EST_FISCO_ENV ConsultaDadosFisco(long codigoEmpresa, long codigoFilial, long codigoCaixa, long codigoControle, TipoArquivo tipoArquivo, StatusBlocoX status)
        {
            EST_FISCO_ENV existe = new EST_FISCO_ENV()
            {
                cd_emp = codigoEmpresa,
                cd_filial = codigoFilial,
                cd_ctr = codigoControle,
                cd_cx = codigoCaixa,
                tp_arq = tipoArquivo.GetHashCode().ToString(),
                sts_env = status.GetHashCode().ToString()
            };

            if (!ClsObjetos.CN.getReg<EST_FISCO_ENV>(ref existe))
            {
                return null;
            }

            return existe;
        }

        /// <summary>
        /// Picks the first branch with a stored certificate, using its highest cd_ctr in
        /// PDV_CX_NFCE_CERTIFICADO. It writes the certificate bytes to certificadodigital.pfx in
        /// the current directory and makes sure the EnviosFiscos folder exists. It then builds the
        /// fisco client with that file, the decrypted PIN and the folder. fisco is set to a plain
        /// Enviar at the start, so with no certificate it stays without certificate data and a
        /// warning is shown.
        /// </summary>
        private static void BuscaCertificadoBD(DataSet dataSet)
        {
            PDV_CX_NFCE_CERTIFICADO cert = null;
            fisco = new Enviar();
            double auxIdCtr = 0;
            string auxWhere = string.Empty;
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                auxWhere = "cd_filial = " + dr["cd_filial"].ToLong();
                // getMaxID fills auxIdCtr with the largest control code for the branch, and the
                // same variable is reused across branches.
                ClsObjetos.CN.getMaxID(ref auxIdCtr, "PDV_CX_NFCE_CERTIFICADO", "cd_ctr", auxWhere);

                cert = new PDV_CX_NFCE_CERTIFICADO()
                {
                    cd_filial = dr["CD_FILIAL"].ToLong(),
                    cd_ctr = auxIdCtr.ToLong()
                };

                // The loop stops at the first branch whose record loads; later branches are not
                // tried.
                if (ClsObjetos.CN.getReg<PDV_CX_NFCE_CERTIFICADO>(ref cert))
                {
                    break;
                }
                else
                {
                    cert = null;
                }
            }

            if (cert != null)
            {
                string path = Environment.CurrentDirectory + "/certificadodigital.pfx";

                byte[] arquivoCertificadoBD = cert.arq_certificado;

                try
                {
                    ClsFuncoes.LogSistema("Processamento do certificado digital: Verificando a existência do arquivo certificadodigital.pfx.\r\n", false);

                    // The file is written when it is missing. It is rewritten only when its bytes
                    // differ from the database copy, so equal content leaves the file untouched.
                    if (!System.IO.File.Exists(path))
                    {
                        System.IO.File.WriteAllBytes(path, arquivoCertificadoBD);

                        ClsFuncoes.LogSistema("Processamento do certificado digital: Arquivo certificadodigital.pfx criado com sucesso.\r\n", false);
                    }
                    else
                    {
                        System.IO.FileStream certificadoTemp = System.IO.File.OpenRead(path);
                        byte[] arquivoCertificadoTemp = new byte[certificadoTemp.Length];

                        certificadoTemp.Read(arquivoCertificadoTemp, 0, arquivoCertificadoTemp.Length);
                        certificadoTemp.Close();
                        certificadoTemp.Dispose();

                        if (!arquivoCertificadoBD.SequenceEqual(arquivoCertificadoTemp))
                        {
                            System.IO.File.WriteAllBytes(path, arquivoCertificadoBD);
                        }

                        ClsFuncoes.LogSistema("Processamento do certificado digital: Arquivo certificadodigital.pfx atualizado com sucesso.\r\n", false);
                    }
                }
                catch (Exception ex)
                {
                    // A file error is only logged. The client is still built below and points at
                    // the same path.
                    ClsFuncoes.LogSistema("Processamento do certificado digital: Falha ao acessar certificado digital.\n " + ex.Message, false);
                }

                // The EnviosFiscos folder is created before the client is given it as
                // PastaDestinoXml.
                string pathPastaEnv = Environment.CurrentDirectory + "/EnviosFiscos";
                if (!(System.IO.Directory.Exists(pathPastaEnv)))
                {
                    System.IO.Directory.CreateDirectory(pathPastaEnv);
                }

                // The client is replaced by a new instance with certificate path, decrypted PIN
                // and XML folder. Its validity dates are checked right after, and that check only
                // shows messages; the client stays in place either way.
                fisco = new Enviar()
                {
                    CaminhoCertificado = Environment.CurrentDirectory + "/certificadodigital.pfx",
                    CertificadoPIN = ClsFuncoes.DeCrypt2(cert.pin_token),
                    PastaDestinoXml = pathPastaEnv
                };

                //Valida validade do certificado.
                ValidaDataCertificado(new clsCertificado().ObtemCertificadoLocal(fisco.CaminhoCertificado, fisco.CertificadoPIN));
            }
            else
            {
                ClsFuncoes.Advertencia("Falha ao acessar certificado digital no Banco de dados.\n veja se o mesmo foi configurado, gravado ou existe no Banco de dados.!");
            }
        }

        /// <summary>
        /// Returns true when the current local time lies between NotBefore and NotAfter. A
        /// certificate that is not yet valid, or one that has expired, shows a critique naming the
        /// relevant date and makes the result false.
        /// </summary>
        private static bool ValidaDataCertificado(X509Certificate2 certificado)
        {
            var ret = true;

            if (certificado.NotBefore > DateTime.Now)
            {
                ClsFuncoes.Critica("Certificado só é valido após " + certificado.NotBefore.Date);
                ret = false;
            }

            if (certificado.NotAfter < DateTime.Now)
            {
                ClsFuncoes.Critica("Certificado digital vencido desde " + certificado.NotAfter);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Fills the register combo with "Todas" at index 0, selected, followed by the active
        /// registers (STS_PDV 0) of the branch. ClsFuncoes.cdCxAnt is captured at entry and written
        /// back at the end, with 0 stored as -1. When the query returns nothing, the method exits
        /// early, after the combo was cleared if it held more than one item, and cdCxAnt is not
        /// written back.
        /// </summary>
        public static void BuscaCaixas(long cdFilial, ref ComboBox cbCaixa)
        {
            StringBuilder SQLSelect = new StringBuilder();

            DataSet dataSet = new DataSet();

            long auxCdCx = -1;

            if (!ClsFuncoes.cdCxAnt.Equals(-1) && !ClsFuncoes.cdCxAnt.Equals(0))
            {
                auxCdCx = ClsFuncoes.cdCxAnt;
            }

            if (cbCaixa.Items.Count > 1)
            {
                cbCaixa.Items.Clear();
            }

            SQLSelect.Clear();
            SQLSelect.Append("SELECT CD_CX FROM PDV_CX WHERE STS_PDV = 0 AND CD_FILIAL =" + cdFilial);

            if (!ClsObjetos.CN.getReg(ref dataSet, SQLSelect, eTpExecuteSql.SQLText))
            {
                dataSet.Dispose();

                return;
            }

            cbCaixa.Items.Clear();

            // Count is 0 right after Clear, so "Todas" goes to index 0 and the register codes
            // follow from index 1.
            int line = cbCaixa.Items.Count;

            cbCaixa.Items.Insert(line, "Todas");

            cbCaixa.SelectedIndex = 0;

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                cbCaixa.Items.Add(dr["CD_CX"].ToLong());
            }

            ClsFuncoes.cdCxAnt = auxCdCx;
        }

        /// <summary>
        /// Fills the branch combo with "Todas" and the consolidator branches of the UF in the
        /// literal, in code order, and leaves no item selected. With no rows, the combo keeps its
        /// previous items.
        /// </summary>
        public static void PreencheComboBuscaFilial(ref ComboBox cbFilial)
        {
            StringBuilder SQLSelect = new StringBuilder();

            DataSet dataSet = new DataSet();

            SQLSelect.Clear();
            SQLSelect.Append("SELECT P.CD_FILIAL FROM PRC_FILIAL AS P "
            + " INNER JOIN GLB_CID AS GLB on P.CD_CID = GLB.CD_CID AND GLB.UF = 'SC' "
            + " AND P.FLAG_CONSOLIDADOR_ATIVO = 1 ORDER BY P.CD_FILIAL");

            if (!ClsObjetos.CN.getReg(ref dataSet, SQLSelect, eTpExecuteSql.SQLText))
            {
                dataSet.Dispose();

                return;
            }

            cbFilial.Items.Clear();

            int line = cbFilial.Items.Count;

            cbFilial.Items.Insert(line, "Todas");

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                cbFilial.Items.Add(dr["CD_FILIAL"].ToLong());
            }

            // An index of -1 leaves nothing selected, unlike the register combo, which selects
            // "Todas".
            cbFilial.SelectedIndex = -1;
        }

        /// <summary>
        /// Método que obtém todos os estoques do intervalo solicitado
        /// </summary>
        /// <param name="dtInicial">Data Inicial</param>
        /// <param name="dtFinal">Data Final</param>
        /// <param name="cdFilial">Filial desejada(Obrigatória)</param>
        /// <returns>Lista com os dados de Estoque</returns>
        public static List<Model.EST_FISCO_ENV> ObtemListaDeEstoquesNoIntervalo(string dtInicial, string dtFinal, long cdFilial)
        {
            StringBuilder SQLSelect = new StringBuilder();

            DataSet dataSet = new DataSet();

            var retorno = new List<Model.EST_FISCO_ENV>();

            // Both bounds go through PreparaDataConsulta and BETWEEN includes them, so rows dated
            // on either end are returned. Only stock rows of the given branch are read.
            try
            {
                // Filtro busca os dados pela Data
                SQLSelect
                    .Clear()
                    .AppendLine("SELECT cd_emp,cd_ctr,cd_filial,cd_cx,dt_ref,tp_arq,sts_env,sts_ultimo_env,xml_fisco,nr_recibo,ultima_msg ")
                    .AppendLine("FROM est_fisco_env")
                    .AppendFormat("WHERE tp_arq = {0}", (int)TipoArquivo.ArqEstoque).AppendLine()
                    .AppendFormat("AND CD_FILIAL = {0}", cdFilial).AppendLine()
                    .AppendFormat("AND dt_ref BETWEEN {0} AND {1}", dtInicial.PreparaDataConsulta(), dtFinal.PreparaDataConsulta());

                // Verifica se o select retornou algo
                if (ClsObjetos.CN.getReg(ref dataSet, SQLSelect, eTpExecuteSql.SQLText))
                {
                    foreach (DataRow dr in dataSet.Tables[0].Rows)
                    {
                        // As in ObtemListaDePendencias, status and type hold enum descriptions
                        // rather than numbers, and dt_ref goes through dd/MM/yyyy formatting
                        // before it becomes a date.
                        EST_FISCO_ENV myRow = new EST_FISCO_ENV()
                        {
                            cd_emp = dr["cd_emp"].ToLong(),
                            cd_filial = dr["cd_filial"].ToLong(),
                            cd_ctr = dr["cd_ctr"].ToLong(),
                            cd_cx = dr["cd_cx"].ToLong(),
                            dt_ref = dr["dt_ref"].ToString().FormatarData("dd/MM/yyyy").ToDate(),
                            nr_recibo = dr["nr_recibo"].ToString(),
                            sts_ultimo_env = dr["sts_ultimo_env"].ToInt32(),
                            xml_fisco = dr["xml_fisco"].ToString(),
                            ultima_msg = dr["ultima_msg"].ToString(),
                            sts_env = ((StatusBlocoX)dr["sts_env"].ToInt32()).GetDescription(),
                            tp_arq = ((TipoArquivo)dr["tp_arq"].ToInt32()).GetDescription()
                        };
                        retorno.Add(myRow);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // When no row matches, an empty list is returned, not null.
            return retorno;
        }
    }
}
