/*
 * Sends year-end stock files for one branch or for every listed branch. On load, the branch list
 * is filled from the database and the date defaults to the last day of the previous year. The
 * click handler checks that date, builds the list of branch codes and calls the send controller
 * once per branch, showing progress in a window owned by the menu form. The parameterless
 * constructor leaves the environment and menu form unset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BlocoX_PAF_ECF.Controllers;
using BlocoX_PAF_ECF.View;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormEnvioEstoque : Form
    {
        enumTpAmb tipoAmbiente;
        private Form formMenu;
        private const string todas = "Todas";
        public FormEnvioEstoque()
        {
            InitializeComponent();

        }

        /// <summary>
        /// tipoAmbiente goes to every send call and formMenu owns the progress window, so this is
        /// the constructor to use for sending.
        /// </summary>
        public FormEnvioEstoque(enumTpAmb tpAmbiente, Form form) : this()
        {
            tipoAmbiente = tpAmbiente;
            formMenu = form;
        }

        private void FormEnvioEstoque_Load(object sender, EventArgs e)
        {
            BuscaFilial();
            // In 2025 this yields "31/12/2024", which already passes EhIntervaloValido.
            mskDtRef.Text = "31/12/" + (DateTime.Now.Year - 1);
        }

        private void BuscaFilial()
        {
            StringBuilder sQuery = new StringBuilder();
            DataSet ds = new DataSet();

            sQuery.Clear();
            // Lists only branches in cities of state SC that have the consolidator flag set, in
            // code order.
            sQuery.Append("SELECT P.CD_FILIAL FROM PRC_FILIAL AS P ");
            sQuery.Append(" INNER JOIN GLB_CID AS GLB on P.CD_CID = GLB.CD_CID AND GLB.UF = 'SC' ");
            sQuery.Append(" AND P.FLAG_CONSOLIDADOR_ATIVO = 1 ");
            sQuery.Append("ORDER BY P.CD_FILIAL ");

            if (!ClsObjetos.CN.getReg(ref ds, sQuery, 1))
            {
                ds.Dispose();
                return;
            }
            // "Todas" goes in first, so index 0 makes it the default choice; if the query fails
            // the list stays empty and nothing is selected.
            cbFilial.Items.Insert(cbFilial.Items.Count, todas);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                cbFilial.Items.Add(dr["CD_FILIAL"].ToLong());
            }

            cbFilial.SelectedIndex = 0;
        }

        private void FormEnvioEstoque_Activated(object sender, EventArgs e)
        {
            ClsFuncoes.LogSistema(Name + "_Activated");
        }

        private void btnReprocessar_Click(object sender, EventArgs e)
        {
            if (!EhIntervaloValido())
            {
                return;
            }

            // With no branch listed (failed or empty query) there is nothing to send.
            if (cbFilial.SelectedItem == null)
            {
                ClsFuncoes.Advertencia("Nenhuma filial disponível para o envio de estoque.");
                return;
            }

            btnReprocessar.Enabled = false;

            List<long> lstFilial = new List<long>();
            FormProgressBar frmProgress = new FormProgressBar(formMenu);
            int maximo = 0;
            DateTime dtPRC = mskDtRef.Text.ToDate();

            // "Todas" sends every listed code except the "Todas" entry itself.
            if (cbFilial.SelectedItem.Equals(todas))
            {
                foreach (var item in cbFilial.Items)
                {
                    if (!item.Equals(todas))
                        lstFilial.Add(item.ToLong());
                }

            }
            else
            {
                lstFilial.Add(cbFilial.SelectedItem.ToLong());
            }

            maximo = lstFilial.Count;

            Cursor = Cursors.WaitCursor;
            frmProgress.Show(formMenu);
            frmProgress.PrepararBarraDeProgresso(0, 0, maximo);

            // Branches are sent one after another on the UI thread, and the disabled button
            // prevents a second click until the loop ends.
            foreach (var filial in lstFilial)
            {
                BuscaDadosController.EnviosAoFisco(1, filial, 0, 0, dtPRC.ToString(), string.Empty,
                    TipoArquivo.ArqEstoque, StatusBlocoX.PendenteTransmissão, tipoAmbiente, ref frmProgress);
            }

            frmProgress.AddLogProgresso("***************Processamento Finalizado******************");

            frmProgress.ProcessamentoFinalizado();
            Application.DoEvents();
            Cursor = Cursors.Default;

            btnReprocessar.Enabled = true;
        }

        private bool EhIntervaloValido()
        {
            // Only day and month are checked, so any year passes: 31/12/2020 is accepted and
            // 30/12/2024 is refused.
            if (mskDtRef.Text.ToDate().Month != 12 || mskDtRef.Text.ToDate().Day != 31)
            {
                ClsFuncoes.Advertencia("Envio de estoque permitido apenas para datas 31/12/AAAA.");
                mskDtRef.Focus();
                return false;
            }

            return true;
        }
    }
}
