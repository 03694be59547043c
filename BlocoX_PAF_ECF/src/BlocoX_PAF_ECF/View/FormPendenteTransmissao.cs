/*
 * Lists pending fiscal file records in a grid and lets the user tick rows, but transmits nothing.
 * Load fills the branch combo and restores the branch and register last chosen, which live in
 * static fields of ClsFuncoes. It then calls AtualizaDadosGrid, which fetches the list from
 * BuscaDadosController for the chosen filters and binds it through a DataView and a BindingSource.
 * The combo handlers write each new choice back to those static fields so it carries over to the
 * next Load. Checkbox clicks and F10 recolour rows and update the selected-count label, and F5
 * reloads the data.
 */
using BlocoX_PAF_ECF.Controllers;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BlocoX_PAF_ECF.Model;
using System.Drawing.Imaging;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormPendenteTransmissao : Form
    {
        #region Atributos
        /// <summary>
        /// Rebuilt on every reload around a fresh DataView of the fetched list; the grid's
        /// DataSource points at it.
        /// </summary>
        private BindingSource bdSource;
        private enumTpAmb tipoAmbiente;
        private Form formMenu;
        #endregion
        #region Construtores
        public FormPendenteTransmissao()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the designer controls exist before the two
        /// values are stored.
        /// </summary>
        public FormPendenteTransmissao(enumTpAmb tpAmbiente, Form form) : this ()
        {
            tipoAmbiente = tpAmbiente;
            formMenu = form;
        }
        #endregion
        #region Métodos Eventos
        /// <summary>
        /// Filters are applied in order: branch first, then register, and only then is the grid
        /// loaded.
        /// </summary>
        private void FormPendenteTransmissao_Load(object sender, EventArgs e)
        {
            chkAguardando.Checked = false;
            BuscaDadosController.PreencheComboBuscaFilial(ref cbFilial);
            // 0 and -1 both mean there is no earlier branch to restore; the handler below stores
            // -1 when "Todas" is picked.
            if ((!ClsFuncoes.cdFilialAnt.Equals(0)) && (!ClsFuncoes.cdFilialAnt.Equals(-1)))
            {
                // Assigning SelectedItem raises cbFilial_SelectedIndexChanged, which fills and
                // shows the register combo, so the Visible test on the next condition can only
                // pass after this runs.
                cbFilial.SelectedItem = ClsFuncoes.cdFilialAnt;
            }

            if ((cbCaixa.Visible) && (!ClsFuncoes.cdCxAnt.Equals(0)) && (!ClsFuncoes.cdCxAnt.Equals(-1)))
            {
                cbCaixa.SelectedItem = ClsFuncoes.cdCxAnt;
            }

            AtualizaDadosGrid();
        }
        /// <summary>
        /// Reloads the grid from scratch. Both counters are reset to "000" first, because the click
        /// handlers adjust the selected count by stepping from the label's current number.
        /// </summary>
        private void AtualizaDadosGrid()
        {
            DataSet ds = new DataSet();
            List<EST_FISCO_ENV> lstFiscoEnv = new List<EST_FISCO_ENV>();
            lblTotalSelecionado.Text = "000";
            lblTotalExibido.Text = "000";
            // -1 is passed for a branch or register with no selection, and for the register while
            // its filter is hidden ("Todas" branches). The returned value is the text shown as the
            // displayed total.
            lblTotalExibido.Text = BuscaDadosController.ObtemListaDePendencias(TipoArquivo.ArqReducaoZ, ref lstFiscoEnv, (cbFilial.SelectedItem == null ? -1 : cbFilial.SelectedItem.ToString().ToLong()), (cbCaixa.SelectedItem == null || !cbCaixa.Visible ? -1 : cbCaixa.SelectedItem.ToString().ToLong()), chkAguardando.Checked, chkArquivosEstoque.Checked);
            ds.Dispose();
            // The DataSource must be detached first, because Rows.Clear throws on a data-bound
            // DataGridView.
            ArquivoPendenteGrid.DataSource = null;
            ArquivoPendenteGrid.Rows.Clear();
            ArquivoPendenteGrid.Refresh();

            // Only the designer columns are kept; each one maps to a table column through its
            // DataPropertyName.
            ArquivoPendenteGrid.AutoGenerateColumns = false;
            // Rows are sorted on dt_ref converted to a date, so the order is by calendar date
            // rather than by the characters of the text.
            DataView dv = new DataView(ClsObjetos.CN.ClassListToTable<EST_FISCO_ENV>(lstFiscoEnv.OrderBy(arq => arq.dt_ref.ToDate()).ToList()).Tables[0]);

            bdSource = new BindingSource();
            bdSource.DataSource = dv;
            ArquivoPendenteGrid.DataSource = bdSource;
            ArquivoPendenteGrid.Refresh();
            ArquivoPendenteGrid.Update();
            ArquivoPendenteGrid.Focus();
        }
        /// <summary>
        /// F10 toggle: if every row is ticked, all rows are cleared; otherwise all are ticked. For
        /// example, 3 of 5 ticked gives 5 ticked, and 5 of 5 gives none.
        /// </summary>
        private void atualizaLinhasGrid()
        {
            try
            {
                if (ArquivoPendenteGrid.RowCount > 0)
                {
                    // A checkbox still in edit mode has not yet committed its value. Moving the
                    // current cell to the cd_emp column ends the edit, so the count below sees the
                    // user's latest click.
                    if ((ArquivoPendenteGrid.CurrentCell.IsInEditMode) && (ArquivoPendenteGrid.Columns[ArquivoPendenteGrid.CurrentCell.ColumnIndex].Name == this.Selecao.DataPropertyName))
                    {
                        ArquivoPendenteGrid.CurrentCell = ArquivoPendenteGrid.Rows[ArquivoPendenteGrid.CurrentCell.RowIndex].Cells[this.cd_emp.DataPropertyName];
                    }

                    IEnumerable<DataGridViewRow> query = from r in ArquivoPendenteGrid.Rows.Cast<DataGridViewRow>()
                                                         where Convert.ToBoolean(((DataGridViewCheckBoxCell)r.Cells[this.Selecao.DataPropertyName]).Value) == true
                                                         select r;

                    bool selecaoTodos = true;
                    if (query.Count() == ArquivoPendenteGrid.Rows.Count)
                    {
                        selecaoTodos = false;
                    }

                    foreach (DataGridViewRow row in ArquivoPendenteGrid.Rows)
                    {
                        // 1 and 0 are written, and Convert.ToBoolean reads them back as true and
                        // false in the count.
                        row.Cells[this.Selecao.DataPropertyName].Value = selecaoTodos ? 1 : 0;
                        MudaCorLinhaSelecionada(selecaoTodos, (row.Index));
                        // The label is recounted over all rows on each pass, so it ends at the
                        // final total.
                        AtualizaTotalSelecionados(row.Index);
                    }
                }
                ArquivoPendenteGrid.Refresh();
            }
            catch (Exception ex)
            {
                // Errors are only logged and not rethrown, so the grid can be left partly toggled.
                ClsFuncoes.LogSistema("GridPBM_KeyDown" + ex.Message, false);
            }
        }
        /// <summary>
        /// An item containing "Todas" means all branches. The register filter is then hidden, which
        /// makes AtualizaDadosGrid pass -1 for the register.
        /// </summary>
        private void cbFilial_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cbFilial.SelectedItem.ToString().Contains("Todas"))
            {
                long cdFilial = cbFilial.SelectedItem.ToString().ToLong();
                ClsFuncoes.cdFilialAnt = cbFilial.SelectedItem.ToString().ToLong();
                // Loads the registers of the chosen branch before showing the combo.
                BuscaDadosController.BuscaCaixas(cdFilial, ref cbCaixa);
                cbCaixa.Visible = true;
                lblCaixa.Visible = true;
            }
            else
            {
                ClsFuncoes.cdFilialAnt = -1;
                cbCaixa.Visible = false;
                lblCaixa.Visible = false;
            }
        }
        /// <summary>
        /// Only shows a blocking message; nothing is sent or reprocessed.
        /// </summary>
        private void btnConfirma_Click(object sender, EventArgs e)
        {
            #region Envio/transmissão de arquivos bloqueado. Para geração dos arquivos é necessário acessar o menu 'Exportar arquivos'.
            ClsFuncoes.Critica("Envio/transmissão de arquivos bloqueado. Para geração dos arquivos é necessário acessar o menu 'Exportar arquivos'.");
            #endregion
        }
        
        private void ArquivoPendenteGrid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int totSelecionados = lblTotalSelecionado.Text.ToInt32();
            if ((ArquivoPendenteGrid.RowCount > 0) && (e.RowIndex >= 0) && (ArquivoPendenteGrid.CurrentCell.OwningColumn.Name == Selecao.DataPropertyName))
            {
                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)(ArquivoPendenteGrid.Rows[e.RowIndex].Cells[this.Selecao.DataPropertyName])).EditingCellFormattedValue))
                {
                    ArquivoPendenteGrid.CurrentRow.DefaultCellStyle.BackColor = Color.FromArgb(255, 178, 0);
                    ArquivoPendenteGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
                    totSelecionados++;
                }
                else
                {
                    ArquivoPendenteGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    ArquivoPendenteGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
                    totSelecionados--;
                }

                lblTotalSelecionado.Text = totSelecionados.ToString("D3");
                lblTotalSelecionado.Refresh();
            }

        }
        private void FormPendenteTransmissao_Activated(object sender, EventArgs e)
        {
            ClsFuncoes.LogSistema(this.Name + "_Activated", false);
        }
        /// <summary>
        /// Counts ticked rows across the whole grid and pads the result to three digits, so 7 is
        /// shown as "007".
        /// </summary>
        private void AtualizaTotalSelecionados(int linhaSelecionada)
        {
            int totSelecionados = (ArquivoPendenteGrid.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToBoolean(((DataGridViewCheckBoxCell)r.Cells[this.Selecao.DataPropertyName]).Value) == true)).Count();
            lblTotalSelecionado.Text = totSelecionados.ToString("D3");
            lblTotalSelecionado.Refresh();
        }
        /// <summary>
        /// Ticked rows get an orange background and others white; the text stays purple in both
        /// cases.
        /// </summary>
        private void MudaCorLinhaSelecionada(bool estaSelecionada, int linhaSelecionada)
        {
            if (estaSelecionada)
            {
                ArquivoPendenteGrid.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.FromArgb(255, 178, 0);
                ArquivoPendenteGrid.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
            }
            else
            {
                ArquivoPendenteGrid.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.White;
                ArquivoPendenteGrid.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
            }
        }
        /// <summary>
        /// KeyPreview is set on the form, so F5 and F10 reach this handler even while the grid has
        /// focus.
        /// </summary>
        private void FormPendenteTransmissao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F10)
            {
                atualizaLinhasGrid();
            }
            else if (e.KeyCode == Keys.F5)
            {
                AtualizaDadosGrid();
            }
        }

        /// <summary>
        /// Adjusts the selected count by one step instead of recounting. EditingCellFormattedValue
        /// holds the checkbox state the click has just produced, before it is committed to Value.
        /// For example, "004" becomes "005" when a row is ticked.
        /// </summary>
        private void ArquivoPendenteGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int totSelecionados = lblTotalSelecionado.Text.ToInt32();
            if ((ArquivoPendenteGrid.RowCount > 0) && (e.RowIndex >= 0) && (ArquivoPendenteGrid.CurrentCell.OwningColumn.Name == Selecao.DataPropertyName))
            {
                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)(ArquivoPendenteGrid.Rows[e.RowIndex].Cells[this.Selecao.DataPropertyName])).EditingCellFormattedValue))
                {
                    // The background is set on CurrentRow, which is the row just clicked, since
                    // the handler has already checked that the current cell is in the Selecao
                    // column.
                    ArquivoPendenteGrid.CurrentRow.DefaultCellStyle.BackColor = Color.FromArgb(255, 178, 0);
                    ArquivoPendenteGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
                    totSelecionados++;
                }
                else
                {
                    ArquivoPendenteGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    ArquivoPendenteGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.FromArgb(91, 46, 144);
                    totSelecionados--;
                }
                lblTotalSelecionado.Text = totSelecionados.ToString("D3");
                lblTotalSelecionado.Refresh();
            }
        }
        private void btnCopiar_Click(object sender, EventArgs e)
        {
            ClsFuncoes.copiaDataGridView(ArquivoPendenteGrid);
        }

        /// <summary>
        /// Remembers the register for the next Load; "Todas" is stored as -1, which Load treats as
        /// nothing to restore.
        /// </summary>
        private void cbCaixa_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cbCaixa.SelectedItem.ToString().Contains("Todas"))
            {
                ClsFuncoes.cdCxAnt = cbCaixa.SelectedItem.ToString().ToLong();
            }
            else
            {
                ClsFuncoes.cdCxAnt= -1;
            }
        }
        #endregion
    }
}
