/*
 * On load the branch combo is filled, and each branch change reloads the register combo for that
 * branch. Export creates the target folder and passes the branch, register, raw date text, folder
 * and the Redução Z flag to BuscaDadosController.GeraGravaArquivosBlocoX. Its boolean result
 * chooses between the success and failure messages. Any exception is shown in the failure message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BlocoX_PAF_ECF.Controllers;
using PDVNFCe.Basicos;

namespace BlocoX_PAF_ECF.View
{
    /// <summary>
    /// Exportar arquivos: grava numa pasta o arquivo assinado da Redução Z (filial, caixa e dia) ou do
    /// Estoque (filial e data) sem enviá-lo ao fisco.
    /// </summary>
    public partial class FormExportarArquivos : Form
    {
        //================================================================================
        // Construtores
        //--------------------------------------------------------------------------------
        public FormExportarArquivos()
        {
            this.InitializeComponent();
            // The default folder is relative to the working directory at construction time, so it
            // follows whatever Environment.CurrentDirectory is then.
            this.txtPasta.Text = Environment.CurrentDirectory + "/ArquivosExportados";
        }
        //--------------------------------------------------------------------------------

        //#################################################################################
        //--------------------------------------------------------------------------------
        private void FormExportarArquivos_Load(object sender, EventArgs e)
        {
            BuscaDadosController.PreencheComboBuscaFilial(ref this.cbFilial);
        }

        private void cbFilial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The register list depends on the branch, so it is rebuilt whenever the selected
            // branch changes.
            BuscaDadosController.BuscaCaixas(this.cbFilial.SelectedItem.ToLong(), ref this.cbCaixa);
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            // When no branch or register is selected, 0 is passed in its place, and the date goes
            // as the masked text without parsing.
            try
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder exists. An invalid path throws and ends up in the catch below.
                Directory.CreateDirectory(this.txtPasta.Text);

                // GeraGravaArquivosBlocoX monta o arquivo sem mensagem própria: a falha chega aqui.
                if (BuscaDadosController.GeraGravaArquivosBlocoX(1, (this.cbFilial.SelectedItem ?? 0).ToLong(), (this.cbCaixa.SelectedItem ?? 0).ToLong(),
                    this.mskData.Text, this.txtPasta.Text, this.rbReducaoZ.Checked))
                {
                    // The return skips the generic failure message that follows.
                    ClsFuncoes.Informacao(this, "Arquivo gerado em " + this.txtPasta.Text + ".");
                    return;
                }
                ClsFuncoes.Critica(this, "Não foi possível gerar o arquivo.");
            }
            catch (Exception ex)
            {
                ClsFuncoes.Critica(this, "Não foi possível gerar o arquivo.\n" + ex.Message);
            }
        }
        //--------------------------------------------------------------------------------
    }
}
