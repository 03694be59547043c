using System;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF
{
    public partial class FormMenu : Form
    {
        //================================================================================
        // Variáveis
        //--------------------------------------------------------------------------------
        private System.ComponentModel.IContainer components = null;
        //--------------------------------------------------------------------------------

        //#################################################################################
        //--------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpAmbiente =    new System.Windows.Forms.GroupBox();
            this.rbHomologacao =  new System.Windows.Forms.RadioButton();
            this.rbProducao =     new System.Windows.Forms.RadioButton();
            this.pnlTelas =       new System.Windows.Forms.Panel();
            this.btnPendentes =   new System.Windows.Forms.Button();
            this.btnProcessados = new System.Windows.Forms.Button();
            this.btnEstoque =     new System.Windows.Forms.Button();
            this.btnExportar =    new System.Windows.Forms.Button();

            this.grpAmbiente.SuspendLayout();
            this.pnlTelas.SuspendLayout();
            this.SuspendLayout();

            //--------------------------------------------------------------------------------
            // GrpAmbiente
            //--------------------------------------------------------------------------------
            this.grpAmbiente.Controls.Add(this.rbHomologacao);
            this.grpAmbiente.Controls.Add(this.rbProducao);
            this.grpAmbiente.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpAmbiente.Location = new System.Drawing.Point(15, 12);
            this.grpAmbiente.Name = "grpAmbiente";
            this.grpAmbiente.Size = new System.Drawing.Size(360, 70);
            this.grpAmbiente.TabIndex = 1;
            this.grpAmbiente.TabStop = false;
            this.grpAmbiente.Text = "Ambiente";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // RbHomologacao
            //--------------------------------------------------------------------------------
            this.rbHomologacao.AutoSize = true;
            this.rbHomologacao.Checked = true;
            this.rbHomologacao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHomologacao.Location = new System.Drawing.Point(15, 30);
            this.rbHomologacao.Name = "rbHomologacao";
            this.rbHomologacao.TabIndex = 2;
            this.rbHomologacao.Text = "Homologação";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // RbProducao
            //--------------------------------------------------------------------------------
            this.rbProducao.AutoSize = true;
            this.rbProducao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbProducao.Location = new System.Drawing.Point(190, 30);
            this.rbProducao.Name = "rbProducao";
            this.rbProducao.TabIndex = 3;
            this.rbProducao.Text = "Produção";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // PnlTelas
            //--------------------------------------------------------------------------------
            this.pnlTelas.Controls.Add(this.btnPendentes);
            this.pnlTelas.Controls.Add(this.btnProcessados);
            this.pnlTelas.Controls.Add(this.btnEstoque);
            this.pnlTelas.Controls.Add(this.btnExportar);
            this.pnlTelas.Enabled = false;
            this.pnlTelas.Location = new System.Drawing.Point(15, 95);
            this.pnlTelas.Name = "pnlTelas";
            this.pnlTelas.Size = new System.Drawing.Size(360, 265);
            this.pnlTelas.TabIndex = 4;
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnPendentes
            //--------------------------------------------------------------------------------
            this.btnPendentes.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnPendentes.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPendentes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnPendentes.Location = new System.Drawing.Point(0, 0);
            this.btnPendentes.Name = "btnPendentes";
            this.btnPendentes.Size = new System.Drawing.Size(360, 55);
            this.btnPendentes.TabIndex = 5;
            this.btnPendentes.Text = "Pendentes de &Transmissão";
            this.btnPendentes.UseVisualStyleBackColor = false;
            this.btnPendentes.Click += new System.EventHandler(this.btnPendentes_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnProcessados
            //--------------------------------------------------------------------------------
            this.btnProcessados.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnProcessados.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProcessados.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnProcessados.Location = new System.Drawing.Point(0, 70);
            this.btnProcessados.Name = "btnProcessados";
            this.btnProcessados.Size = new System.Drawing.Size(360, 55);
            this.btnProcessados.TabIndex = 6;
            this.btnProcessados.Text = "&Processados com Sucesso";
            this.btnProcessados.UseVisualStyleBackColor = false;
            this.btnProcessados.Click += new System.EventHandler(this.btnProcessados_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnEstoque
            //--------------------------------------------------------------------------------
            this.btnEstoque.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnEstoque.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEstoque.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnEstoque.Location = new System.Drawing.Point(0, 140);
            this.btnEstoque.Name = "btnEstoque";
            this.btnEstoque.Size = new System.Drawing.Size(360, 55);
            this.btnEstoque.TabIndex = 7;
            this.btnEstoque.Text = "Envio de &Estoque";
            this.btnEstoque.UseVisualStyleBackColor = false;
            this.btnEstoque.Click += new System.EventHandler(this.btnEstoque_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnExportar
            //--------------------------------------------------------------------------------
            this.btnExportar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnExportar.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnExportar.Location = new System.Drawing.Point(0, 210);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Size = new System.Drawing.Size(360, 55);
            this.btnExportar.TabIndex = 8;
            this.btnExportar.Text = "E&xportar arquivos";
            this.btnExportar.UseVisualStyleBackColor = false;
            this.btnExportar.Click += new System.EventHandler(this.btnExportar_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // Self
            //--------------------------------------------------------------------------------
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 375);
            this.Controls.Add(this.grpAmbiente);
            this.Controls.Add(this.pnlTelas);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Painel Bloco X";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.grpAmbiente.ResumeLayout(false);
            this.grpAmbiente.PerformLayout();
            this.pnlTelas.ResumeLayout(false);
            this.ResumeLayout(false);
            //--------------------------------------------------------------------------------
        }

        //--------------------------------------------------------------------------------
        // Variáveis
        //--------------------------------------------------------------------------------
        private GroupBox grpAmbiente;
        private RadioButton rbHomologacao;
        private RadioButton rbProducao;
        private Panel pnlTelas;
        private Button btnPendentes;
        private Button btnProcessados;
        private Button btnEstoque;
        private Button btnExportar;
        //--------------------------------------------------------------------------------
    }
}
