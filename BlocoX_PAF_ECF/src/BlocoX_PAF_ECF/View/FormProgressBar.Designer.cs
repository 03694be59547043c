using System;
using System.Windows.Forms;
using System.ComponentModel;
using PDVNFCe.Basicos;

namespace BlocoX_PAF_ECF.View
{
    public partial class FormProgressBar : Form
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
            this.BarraProgresso =  new System.Windows.Forms.ProgressBar();
            this.txtVisualLog =    new System.Windows.Forms.RichTextBox();
            this.btnFechar =       new System.Windows.Forms.Button();

            this.SuspendLayout();

            //--------------------------------------------------------------------------------
            // BarraProgresso
            //--------------------------------------------------------------------------------
            this.BarraProgresso.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BarraProgresso.ForeColor = System.Drawing.Color.DarkOrchid;
            this.BarraProgresso.Location = new System.Drawing.Point(15, 17);
            this.BarraProgresso.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.BarraProgresso.Name = "BarraProgresso";
            this.BarraProgresso.Size = new System.Drawing.Size(795, 29);
            this.BarraProgresso.TabIndex = 1;
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // TxtVisualLog
            //--------------------------------------------------------------------------------
            this.txtVisualLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVisualLog.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVisualLog.Location = new System.Drawing.Point(14, 57);
            this.txtVisualLog.Name = "txtVisualLog";
            this.txtVisualLog.ReadOnly = true;
            this.txtVisualLog.Size = new System.Drawing.Size(796, 338);
            this.txtVisualLog.TabIndex = 2;
            this.txtVisualLog.Text = "";
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // BtnFechar
            //--------------------------------------------------------------------------------
            this.btnFechar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnFechar.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFechar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnFechar.Location = new System.Drawing.Point(634, 403);
            this.btnFechar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(176, 63);
            this.btnFechar.TabIndex = 8;
            this.btnFechar.Text = "&Fechar";
            this.btnFechar.UseVisualStyleBackColor = false;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            //--------------------------------------------------------------------------------

            //--------------------------------------------------------------------------------
            // Self
            //--------------------------------------------------------------------------------
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 488);
            this.ControlBox = false;
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.txtVisualLog);
            this.Controls.Add(this.BarraProgresso);
            this.ForeColor = System.Drawing.SystemColors.Highlight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgressBar";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            //--------------------------------------------------------------------------------
        }

        //--------------------------------------------------------------------------------
        // Variáveis
        //--------------------------------------------------------------------------------
        internal System.Windows.Forms.ProgressBar BarraProgresso;
        private System.Windows.Forms.RichTextBox txtVisualLog;
        protected Button btnFechar;
        //--------------------------------------------------------------------------------
    }
}
