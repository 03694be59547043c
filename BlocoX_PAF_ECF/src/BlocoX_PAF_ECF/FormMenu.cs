/*
 * Main menu of the panel. On load it opens the database connection kept in the shared
 * ClsObjetos.CN and loads the digital certificate, and only when that succeeds does it enable the
 * button panel, which the designer creates disabled. The first three buttons open non-modal
 * windows owned by the menu, passing the menu itself and the environment read from the radio
 * buttons at the moment of the click. The export button opens its window with no environment.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BlocoX_PAF_ECF.Controllers;
using BlocoX_PAF_ECF.View;
using Launcher;
using PDVNFCe.Objetos;

namespace BlocoX_PAF_ECF
{
    public partial class FormMenu : Form
    {
        //================================================================================
        // Construtores
        //--------------------------------------------------------------------------------
        public FormMenu()
        {
            this.InitializeComponent();
        }
        //--------------------------------------------------------------------------------

        //#################################################################################
        //--------------------------------------------------------------------------------
        private void FormMenu_Load(object sender, EventArgs e)
        {
            // The Load event runs only when the form is shown, so code that only constructs the
            // menu must call AbreSistema itself.
            this.pnlTelas.Enabled = this.AbreSistema();
        }

        /// <summary>
        /// Abre a conexão com a matriz (pgSQL quando o PDV.xml está na pasta de trabalho) e carrega
        /// o certificado digital do banco. Sem conexão, nenhuma tela é liberada.
        /// </summary>
        public bool AbreSistema()
        {
            // The current working directory, not the executable's folder, decides the database
            // type, so changing Environment.CurrentDirectory before this call switches between
            // pgSQL and SQLServer.
            TipoBD tipoConexao = File.Exists(Environment.CurrentDirectory + "/" + ClsObjetos.strPDVConfig) ? TipoBD.pgSQL : TipoBD.SQLServer;

            // On failure the certificate is not loaded and false is returned, so the caller keeps
            // the screens disabled.
            if (!DBInteracao.AbreConexao(ref ClsObjetos.CN, tipoConexao))
                return false;

            BuscaDadosController.BuscaDadosCertificadoDigital();
            return true;
        }

        private enumTpAmb Ambiente()
        {
            // Homologação starts checked, so windows use homologation unless Produção is picked
            // before the click.
            return this.rbProducao.Checked ? enumTpAmb.Producao : enumTpAmb.Homologacao;
        }

        private void btnPendentes_Click(object sender, EventArgs e)
        {
            // The environment is fixed when the window is built, so switching the radio afterwards
            // does not change windows that are already open.
            new FormPendenteTransmissao(this.Ambiente(), this).Show(this);
        }

        private void btnProcessados_Click(object sender, EventArgs e)
        {
            new FormProcessadosComSucesso(this.Ambiente(), this).Show(this);
        }

        private void btnEstoque_Click(object sender, EventArgs e)
        {
            new FormEnvioEstoque(this.Ambiente(), this).Show(this);
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            new FormExportarArquivos().Show(this);
        }
        //--------------------------------------------------------------------------------
    }
}
