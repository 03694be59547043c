/*
 * Lists up to 1000 EST_FISCO_ENV records with send status 1 and a non-zero cash register,
 * optionally narrowed by the branch and register chosen in the two combos, and lets the user tick
 * rows while a label keeps a running count. AtualizaGrid runs the query, turns each row into an
 * EST_FISCO_ENV with readable status and file-type text, converts the list back to a table and
 * binds it to the grid through a DataView and a BindingSource. The combo handlers store the
 * choices in the static ClsFuncoes.cdFilialAnt and cdCxAnt so Load can restore them on the next
 * opening. F5 reloads the grid and F10 ticks or clears every row; KeyPreview in the designer lets
 * the form see these keys before the grid does.
 */
using BlocoX_PAF_ECF.Controllers;
using BlocoX_PAF_ECF.Model;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormProcessadosComSucesso : Form
    {
        /// <summary>
        /// Wraps table 0 of the last load; replaced on each AtualizaGrid call.
        /// </summary>
        DataView view;
        /// <summary>
        /// Rebuilt on every load; the branch combo's "Todas" path clears its Filter.
        /// </summary>
        private System.Windows.Forms.BindingSource bdSource;
        private enumTpAmb tipoAmbiente;
        private Form formMenu;

        public FormProcessadosComSucesso()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the environment
        /// and calling form are stored.
        /// </summary>
        public FormProcessadosComSucesso(enumTpAmb tpAmbiente, Form form)
            : this()
        {
            this.tipoAmbiente = tpAmbiente;
            this.formMenu = form;
        }

        #region Métodos

        /// <summary>
        /// Função para marcar/desmarcar todos os registros da Grid de acordo com o estado atual da Grid.
        /// </summary>
        private void marcaDesmarcaTodos()
        {
            try
            {
                if (ProcessadoComSucessoGrid.RowCount > 0)
                {
                    // An unconfirmed checkbox edit is held in the editing value, not in Value;
                    // moving the current cell to the cd_emp column ends the edit and commits it,
                    // so the count below sees the user's last click.
                    if (ProcessadoComSucessoGrid.CurrentCell.IsInEditMode && ProcessadoComSucessoGrid.Columns[ProcessadoComSucessoGrid.CurrentCell.ColumnIndex].Name == Selecao.DataPropertyName)
                    {
                        ProcessadoComSucessoGrid.CurrentCell = ProcessadoComSucessoGrid.Rows[ProcessadoComSucessoGrid.CurrentCell.RowIndex].Cells[cd_emp.DataPropertyName];
                    }
                    // Lazy query over the committed Value of each checkbox; it is evaluated by
                    // Count() below.
                    var selecionados = from DataGridViewRow r in ProcessadoComSucessoGrid.Rows
                                       where (Convert.ToBoolean(((DataGridViewCheckBoxCell)r.Cells[Selecao.DataPropertyName]).Value) == true)
                                       select r;

                    bool estadoSelecao = true;
                    // Toggles as a block: with 3 of 5 rows ticked all 5 become ticked, and only
                    // when all 5 are ticked are they all cleared.
                    if (selecionados.Count() == ProcessadoComSucessoGrid.Rows.Count)
                    {
                        estadoSelecao = false;
                    }
                    foreach (DataGridViewRow row in ProcessadoComSucessoGrid.Rows)
                    {
                        // Writes 1 or 0, which Convert.ToBoolean reads back as true or false in
                        // the counting queries.
                        row.Cells[Selecao.DataPropertyName].Value = estadoSelecao ? 1 : 0;
                        MudaCorLinhaSelecionada(estadoSelecao, row.Index);
                        // Recounts the whole grid on each pass, so after the loop the label equals
                        // the final number of ticked rows.
                        AtualizaTotalSelecionados(row.Index);
                    }
                }
                ProcessadoComSucessoGrid.Refresh();
            }
            catch (Exception ex)
            {
                ClsFuncoes.LogSistema("GridPBM_KeyDown" + ex.Message, false);
            }
        }

        private void AtualizaGrid()
        {
            StringBuilder sb = new StringBuilder();
            DataSet retorno = new DataSet();
            List<EST_FISCO_ENV> listArqsProcessados = new List<EST_FISCO_ENV>();
            DataSet retornoEnvio = new DataSet();
            // The combo text is parsed to a code, and -1 means nothing is selected; only codes
            // above zero add a filter below.
            long cdFilial = cbFilial.SelectedItem == null ? -1 : cbFilial.SelectedItem.ToString().ToLong();
            long cdCx = cbCaixa.SelectedItem == null ? -1 : cbCaixa.SelectedItem.ToString().ToLong();

            sb.Clear();
            sb.Append("SELECT TOP 1000 ");
            sb.Append("     CD_EMP, ");
            sb.Append("     CD_FILIAL, ");
            sb.Append("     CD_CTR, ");
            sb.Append("     CD_CX,  ");
            sb.Append("     DT_REF, ");
            sb.Append("     TP_ARQ, ");
            sb.Append("     STS_ENV, ");
            sb.Append("     STS_ULTIMO_ENV, ");
            sb.Append("     XML_FISCO, ");
            sb.Append("     NR_RECIBO, ");
            sb.Append("     ULTIMA_MSG ");
            sb.Append(" FROM ");
            sb.Append("     EST_FISCO_ENV ");
            sb.Append(" WHERE ");
            sb.Append("     STS_ENV = 1 ");
            sb.Append("     AND CD_CX <> 0");
            sb.Append("     AND CD_CX <> 0");
            // The codes come from longs formatted into the SQL text, so only digits reach the
            // query.
            if (cdFilial > 0)
            {
                sb.AppendFormat("     AND CD_FILIAL = {0}", cdFilial);
            }
            if (cdCx > 0)
            {
                sb.AppendFormat("     AND CD_CX = {0}", cdCx);
            }

            // The grid is unbound before Rows.Clear, because clearing the rows of a data-bound
            // DataGridView throws.
            ProcessadoComSucessoGrid.DataSource = null;
            ProcessadoComSucessoGrid.Rows.Clear();
            ProcessadoComSucessoGrid.Refresh();

            // desabilita o auto generate columns para usar as colunas criadas manualmente
            ProcessadoComSucessoGrid.AutoGenerateColumns = false;

            // Caso nao existam registros encerra
            if (!ClsObjetos.CN.getReg(ref retorno, sb, 1))
            {
                retorno.Dispose();
                return;
            }

            // Each database row becomes one object; dt_ref is reformatted to dd/MM/yyyy and then
            // parsed back to a date.
            foreach (DataRow item in retorno.Tables[0].Rows)
            {
                // Adiciona os dados na lista
                EST_FISCO_ENV mEST_FISCO_ENV = new EST_FISCO_ENV()
                {
                    cd_emp = item["cd_emp"].ToLong(),
                    cd_filial = item["cd_filial"].ToLong(),
                    cd_ctr = item["cd_ctr"].ToLong(),
                    cd_cx = item["cd_cx"].ToLong(),
                    dt_ref = item["dt_ref"].ToString().FormatarData("dd/MM/yyyy").ToDate(),
                    nr_recibo = item["nr_recibo"].ToString(),
                    sts_ultimo_env = item["sts_ultimo_env"].ToInt32(),
                    xml_fisco = item["xml_fisco"].ToString(),
                    ultima_msg = item["ultima_msg"].ToString()
                };
                // For an int-based enum GetHashCode returns its numeric value, so this compares
                // the stored code with ProcessadoComSucesso; sts_env text is assigned only when
                // they match.
                if (item["sts_env"].ToInt32() == StatusBlocoX.ProcessadoComSucesso.GetHashCode())
                {
                    mEST_FISCO_ENV.sts_env = StatusBlocoX.ProcessadoComSucesso.GetDescription();
                }
                // Any file-type code other than the ArqReducaoZ value is shown with the ArqEstoque
                // description.
                if (item["tp_arq"].ToInt32() == TipoArquivo.ArqReducaoZ.GetHashCode())
                {
                    mEST_FISCO_ENV.tp_arq = TipoArquivo.ArqReducaoZ.GetDescription();
                }
                else
                {
                    mEST_FISCO_ENV.tp_arq = TipoArquivo.ArqEstoque.GetDescription();
                }

                listArqsProcessados.Add(mEST_FISCO_ENV);
            }

            // Faz o Mapeamento
            retornoEnvio = ClsObjetos.CN.ClassListToTable(listArqsProcessados);
            // ClassListToTable turns the list back into a DataSet; only its first table is bound.
            view = new DataView(retornoEnvio.Tables[0]);
            this.Controls.Add(ProcessadoComSucessoGrid);
            bdSource = new System.Windows.Forms.BindingSource() { DataSource = view };
            ProcessadoComSucessoGrid.DataSource = null;
            ProcessadoComSucessoGrid.DataSource = bdSource;
            ProcessadoComSucessoGrid.Refresh();
            ProcessadoComSucessoGrid.Update();

            // Focus goes to the grid so the keyboard works on it right after a reload.
            ProcessadoComSucessoGrid.Focus();
        }

        #endregion

        #region Eventos

        private void FormProcessadosComSucesso_Load(object sender, EventArgs e)
        {
            // Filling the combo comes first so the saved branch can be selected.
            BuscaDadosController.PreencheComboBuscaFilial(ref cbFilial);
            if ((!ClsFuncoes.cdFilialAnt.Equals(0)) && (!ClsFuncoes.cdFilialAnt.Equals(-1)))
            {
                // Setting SelectedItem raises cbFilial_SelectedIndexChanged, which loads and shows
                // the register combo; that is why the Visible test below can pass. The values 0
                // and -1 mean no saved choice.
                cbFilial.SelectedItem = ClsFuncoes.cdFilialAnt;
            }
            if ((cbCaixa.Visible) && (!ClsFuncoes.cdCxAnt.Equals(0) && !ClsFuncoes.cdCxAnt.Equals(-1)))
            {
                cbCaixa.SelectedItem = ClsFuncoes.cdCxAnt;
            }
            // Loads the grid with whatever the combos now hold.
            AtualizaGrid();
        }

        /// <summary>
        /// Evento chamado ao alterar o item selecionado do combo de Filial.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFilial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An item whose text contains "Todas" stands for every branch; any other item is
            // parsed as a branch code. The grid is not reloaded here; the new filter takes effect
            // on F5.
            if (!cbFilial.SelectedItem.ToString().Contains("Todas"))
            {
                long cdFilial = cbFilial.SelectedItem.ToString().ToLong();
                ClsFuncoes.cdFilialAnt = cbFilial.SelectedItem.ToString().ToLong();
                // Reloads the register combo for the chosen branch before showing it.
                BuscaDadosController.BuscaCaixas(cdFilial, ref cbCaixa);
                cbCaixa.Visible = true;
                lblCaixa.Visible = true;
            }
            else
            {
                // -1 records "no branch" for the next Load, and clearing the filter shows every
                // bound row again.
                ClsFuncoes.cdFilialAnt = -1;
                if (bdSource != null)
                    bdSource.Filter = string.Empty;
                cbCaixa.Visible = false;
                lblCaixa.Visible = false;
            }
        }

        /// <summary>
        /// Evento ao clicar no botão Cancelar Recibo, que apenas avisa que o cancelamento de arquivos está bloqueado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReprocessar_Click(object sender, EventArgs e)
        {
            ClsFuncoes.Critica("Cancelamento de arquivos bloqueado. Para geração dos arquivos é necessário acessar o menu 'Exportar arquivos'.");
        }

        private void ProcessadoComSucessoGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The running count is read back from the label text and changed by one, unlike the
            // full recount in AtualizaTotalSelecionados.
            int totalSelecionados = lblTotalSelecionado.Text.ToInt32();
            if (ProcessadoComSucessoGrid.RowCount > 0 && e.RowIndex >= 0 && ProcessadoComSucessoGrid.CurrentCell.OwningColumn.Name == Selecao.DataPropertyName)
            {

                // At click time the new checkbox state is not yet committed, so
                // EditingCellFormattedValue gives the state after the click: ticking a row with
                // the label at "004" gives "005", while unticking it gives "003".
                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)ProcessadoComSucessoGrid.Rows[e.RowIndex].Cells[Selecao.DataPropertyName]).EditingCellFormattedValue))
                {
                    // Ticked rows get the orange background, and unticked rows go back to white.
                    ProcessadoComSucessoGrid.CurrentRow.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 178, 0);
                    ProcessadoComSucessoGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
                    totalSelecionados++;
                }
                else
                {
                    ProcessadoComSucessoGrid.CurrentRow.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    ProcessadoComSucessoGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
                    totalSelecionados--;
                }
                lblTotalSelecionado.Text = totalSelecionados.ToString("D3");
                lblTotalSelecionado.Refresh();
            }
        }

        /// <summary>
        /// Uses the same logic as the single-click handler, so a fast second click on the checkbox
        /// also changes the colour and the count.
        /// </summary>
        private void ProcessadoComSucessoGrid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int totalSelecionados = lblTotalSelecionado.Text.ToInt32();
            if (ProcessadoComSucessoGrid.RowCount > 0 && e.RowIndex >= 0 && ProcessadoComSucessoGrid.CurrentCell.OwningColumn.Name == Selecao.DataPropertyName)
            {

                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)ProcessadoComSucessoGrid.Rows[e.RowIndex].Cells[Selecao.DataPropertyName]).EditingCellFormattedValue))
                {
                    ProcessadoComSucessoGrid.CurrentRow.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 178, 0);
                    ProcessadoComSucessoGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
                    totalSelecionados++;
                }
                else
                {
                    ProcessadoComSucessoGrid.CurrentRow.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    ProcessadoComSucessoGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
                    totalSelecionados--;
                }
                lblTotalSelecionado.Text = totalSelecionados.ToString("D3");
                lblTotalSelecionado.Refresh();
            }
        }

        private void FormProcessadosComSucesso_Activated(object sender, EventArgs e)
        {
            ClsFuncoes.LogSistema($"{Name}_Activated", false);
        }

        /// <summary>
        /// Função para atualizar a label com a informação da quantidade total de registros selecionados.
        /// </summary>
        /// <param name="linhaSelecionada"></param>
        private void AtualizaTotalSelecionados(int linhaSelecionada)
        {
            // Counts every row whose committed checkbox Value is true; 7 ticked rows show as "007"
            // through the D3 format.
            int totalSelecionados = (from DataGridViewRow r in ProcessadoComSucessoGrid.Rows
                                     where (Convert.ToBoolean(((DataGridViewCheckBoxCell)r.Cells[Selecao.DataPropertyName]).Value) == true)
                                     select r).Count();

            lblTotalSelecionado.Text = totalSelecionados.ToString("D3");
            lblTotalSelecionado.Refresh();
        }

        /// <summary>
        /// Função para mudar a cor da linha dos registros selecionados.
        /// </summary>
        /// <param name="estaSelecionada"></param>
        /// <param name="linhaSelecionada"></param>
        private void MudaCorLinhaSelecionada(bool estaSelecionada, int linhaSelecionada)
        {
            // Uses the same colours as the click handlers, so rows ticked with F10 look like rows
            // ticked by hand.
            if (estaSelecionada)
            {
                ProcessadoComSucessoGrid.Rows[linhaSelecionada].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 178, 0);
                ProcessadoComSucessoGrid.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            }
            else
            {
                ProcessadoComSucessoGrid.Rows[linhaSelecionada].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                ProcessadoComSucessoGrid.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            }
        }

        /// <summary>
        /// Função para tratar as teclas F5 (atualizar) e F10 (marcar/desmarcar todos).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormProcessadosComSucesso_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F10 and F5 are handled; every other key passes through untouched.
            if (e.KeyCode.Equals(Keys.F10))
            {
                marcaDesmarcaTodos();
            }
            else
            {
                if (e.KeyCode.Equals(Keys.F5))
                {
                    AtualizaGrid();
                }
            }
        }

        private void btnCopiar_Click(object sender, EventArgs e)
        {
            // Copying is handed to a shared helper; the designer disables the grid's own clipboard
            // copy.
            ClsFuncoes.copiaDataGridView(ProcessadoComSucessoGrid);
        }

        private void cbCaixa_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The register choice is only saved for Load to restore later; AtualizaGrid reads the
            // combo itself, so a new register applies after F5.
            if (!cbCaixa.SelectedItem.ToString().Contains("Todas"))
            {
                ClsFuncoes.cdCxAnt = cbCaixa.SelectedItem.ToString().ToLong();
            }
            else
            {
                ClsFuncoes.cdCxAnt = -1;
            }
        }
        #endregion
    }
}
