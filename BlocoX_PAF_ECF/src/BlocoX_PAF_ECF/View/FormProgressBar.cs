/*
 * Shows a progress window over an owner form while work runs on the UI thread. Callers call
 * PrepararBarraDeProgresso to set the range and lock the owner, then AddProgressBar and
 * AddLogProgresso per step, then ProcessamentoFinalizado. Each update calls Application.DoEvents
 * so the window repaints between steps. Fechar stays disabled until the end, and its click unlocks
 * the owner and closes the window.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormProgressBar : Form
    {
        //================================================================================
        // Variáveis
        //--------------------------------------------------------------------------------
        private Form formOwner;
        public bool erro403 = false;
        //--------------------------------------------------------------------------------

        //================================================================================
        // Construtores
        //--------------------------------------------------------------------------------
        public FormProgressBar(Form frmOwner)
        {
            // Must run before LimpaDados, which touches the controls created here.
            this.InitializeComponent();
            LimpaDados();
            this.formOwner = frmOwner;
        }
        //--------------------------------------------------------------------------------

        //#################################################################################
        //--------------------------------------------------------------------------------
        private void LimpaDados()
        {
            // Aqui é gambiarra.. nâo teve jeito de alinhar as propriedades onde da.
            this.BarraProgresso.Minimum =
            this.BarraProgresso.Value =
            this.BarraProgresso.Maximum = 0;

            this.txtVisualLog.Text = String.Empty;
            // Kept disabled so the window can't be closed, leaving the owner locked, until
            // ProcessamentoFinalizado.
            this.btnFechar.Enabled = false;
        }

        public void ProcessamentoFinalizado()
        {
            this.btnFechar.Enabled = true;
        }
        //--------------------------------------------------------------------------------

        //#################################################################################
        //--------------------------------------------------------------------------------
        public void PrepararBarraDeProgresso(int valorInicial, int valorAtual, int valorMaximo)
        {
            // Maximum is assigned before Value, so valorAtual is checked against the new range.
            this.BarraProgresso.Minimum = valorInicial;
            this.BarraProgresso.Maximum = valorMaximo;
            // A value outside Minimum..Maximum makes ProgressBar throw
            // ArgumentOutOfRangeException, e.g. valorAtual 11 with valorMaximo 10.
            this.BarraProgresso.Value = valorAtual;
            // The owner stays disabled until btnFechar_Click re-enables it.
            this.formOwner.Enabled = false;

            Application.DoEvents();
        }

        public void AddProgressBar(int valor = 1)
        {
            // Going past Maximum throws: with Maximum 10 and Value 10, AddProgressBar() asks for
            // 11.
            this.BarraProgresso.Value += valor;
            Application.DoEvents();
        }

        public void AddLogProgresso(string texto)
        {
            // Written to the system log first, so the text is recorded even if the UI update below
            // fails.
            ClsFuncoes.LogSistema(texto, false);
            // AppendText adds no line break; callers must include their own newlines.
            this.txtVisualLog.AppendText(texto);
            this.txtVisualLog.Refresh();
            this.txtVisualLog.Update();
            Application.DoEvents();
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            this.formOwner.Enabled = true;
            this.Close();
        }
        //--------------------------------------------------------------------------------
    }
}
