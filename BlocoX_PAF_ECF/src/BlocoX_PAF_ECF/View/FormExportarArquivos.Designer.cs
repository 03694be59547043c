using System;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormExportarArquivos : Form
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
            this.lblFilial =   new System.Windows.Forms.Label();
            this.cbFilial =    new System.Windows.Forms.ComboBox();
            this.lblCaixa =    new System.Windows.Forms.Label();
            this.cbCaixa =     new System.Windows.Forms.ComboBox();
            this.lblData =     new System.Windows.Forms.Label();
            this.mskData =     new System.Windows.Forms.MaskedTextBox();
            this.rbReducaoZ =  new System.Windows.Forms.RadioButton();
            this.rbEstoque =   new System.Windows.Forms.RadioButton();
            this.lblPasta =    new System.Windows.Forms.Label();
            this.txtPasta =    new System.Windows.Forms.TextBox();
            this.btnExportar = new System.Windows.Forms.Button();

            this.SuspendLayout();

            //--------------------------------------------------------------------------------
            // LblFilial
            //--------------------------------------------------------------------------------
            this.lblFilial.AutoSize = true;
            this.lblFilial.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilial.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblFilial.Location = new System.Drawing.Point(15, 18);
            this.lblFilial.Name = "lblFilial";
            this.lblFilial.Text = "Filial";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // LblCaixa
            //--------------------------------------------------------------------------------
            this.lblCaixa.AutoSize = true;
            this.lblCaixa.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaixa.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCaixa.Location = new System.Drawing.Point(15, 58);
            this.lblCaixa.Name = "lblCaixa";
            this.lblCaixa.Text = "Caixa";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // LblData
            //--------------------------------------------------------------------------------
            this.lblData.AutoSize = true;
            this.lblData.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblData.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblData.Location = new System.Drawing.Point(15, 98);
            this.lblData.Name = "lblData";
            this.lblData.Text = "Data";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // LblPasta
            //--------------------------------------------------------------------------------
            this.lblPasta.AutoSize = true;
            this.lblPasta.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasta.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblPasta.Location = new System.Drawing.Point(15, 178);
            this.lblPasta.Name = "lblPasta";
            this.lblPasta.Text = "Pasta";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // CbFilial
            //--------------------------------------------------------------------------------
            this.cbFilial.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbFilial.Location = new System.Drawing.Point(90, 15);
            this.cbFilial.Name = "cbFilial";
            this.cbFilial.Size = new System.Drawing.Size(150, 26);
            this.cbFilial.TabIndex = 1;
            this.cbFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilial.SelectedIndexChanged += new System.EventHandler(this.cbFilial_SelectedIndexChanged);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // CbCaixa
            //--------------------------------------------------------------------------------
            this.cbCaixa.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCaixa.Location = new System.Drawing.Point(90, 55);
            this.cbCaixa.Name = "cbCaixa";
            this.cbCaixa.Size = new System.Drawing.Size(150, 26);
            this.cbCaixa.TabIndex = 2;
            this.cbCaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // MskData
            //--------------------------------------------------------------------------------
            this.mskData.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskData.Location = new System.Drawing.Point(90, 95);
            this.mskData.Name = "mskData";
            this.mskData.Size = new System.Drawing.Size(150, 26);
            this.mskData.TabIndex = 3;
            this.mskData.Mask = "00/00/0000";
            this.mskData.ValidatingType = typeof(System.DateTime);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // RbReducaoZ
            //--------------------------------------------------------------------------------
            this.rbReducaoZ.AutoSize = true;
            this.rbReducaoZ.Checked = true;
            this.rbReducaoZ.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbReducaoZ.Location = new System.Drawing.Point(90, 138);
            this.rbReducaoZ.Name = "rbReducaoZ";
            this.rbReducaoZ.TabIndex = 4;
            this.rbReducaoZ.Text = "Redução Z";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // RbEstoque
            //--------------------------------------------------------------------------------
            this.rbEstoque.AutoSize = true;
            this.rbEstoque.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbEstoque.Location = new System.Drawing.Point(230, 138);
            this.rbEstoque.Name = "rbEstoque";
            this.rbEstoque.TabIndex = 5;
            this.rbEstoque.Text = "Estoque";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // TxtPasta
            //--------------------------------------------------------------------------------
            this.txtPasta.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPasta.Location = new System.Drawing.Point(90, 175);
            this.txtPasta.Name = "txtPasta";
            this.txtPasta.Size = new System.Drawing.Size(400, 26);
            this.txtPasta.TabIndex = 6;
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnExportar
            //--------------------------------------------------------------------------------
            this.btnExportar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnExportar.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnExportar.Location = new System.Drawing.Point(314, 220);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Size = new System.Drawing.Size(176, 55);
            this.btnExportar.TabIndex = 7;
            this.btnExportar.Text = "E&xportar";
            this.btnExportar.UseVisualStyleBackColor = false;
            this.btnExportar.Click += new System.EventHandler(this.btnExportar_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // Self
            //--------------------------------------------------------------------------------
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 290);
            this.Controls.Add(this.lblFilial);
            this.Controls.Add(this.cbFilial);
            this.Controls.Add(this.lblCaixa);
            this.Controls.Add(this.cbCaixa);
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.mskData);
            this.Controls.Add(this.rbReducaoZ);
            this.Controls.Add(this.rbEstoque);
            this.Controls.Add(this.lblPasta);
            this.Controls.Add(this.txtPasta);
            this.Controls.Add(this.btnExportar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormExportarArquivos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exportar arquivos";
            this.Load += new System.EventHandler(this.FormExportarArquivos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            //--------------------------------------------------------------------------------
        }

        //--------------------------------------------------------------------------------
        // Variáveis
        //--------------------------------------------------------------------------------
        private Label lblFilial;
        private ComboBox cbFilial;
        private Label lblCaixa;
        private ComboBox cbCaixa;
        private Label lblData;
        private MaskedTextBox mskData;
        private RadioButton rbReducaoZ;
        private RadioButton rbEstoque;
        private Label lblPasta;
        private TextBox txtPasta;
        private Button btnExportar;
        //--------------------------------------------------------------------------------
    }
}
