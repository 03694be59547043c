namespace BlocoX_PAF_ECF.View
{
    partial class FormEnvioEstoque
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnReprocessar = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            cbFilial = new System.Windows.Forms.ComboBox();
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            mskDtRef = new System.Windows.Forms.MaskedTextBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // btnReprocessar
            // 
            btnReprocessar.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnReprocessar.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            btnReprocessar.Location = new System.Drawing.Point(905, 486);
            btnReprocessar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnReprocessar.Name = "btnReprocessar";
            btnReprocessar.Size = new System.Drawing.Size(176, 61);
            btnReprocessar.TabIndex = 13;
            btnReprocessar.Text = "&Enviar Estoque";
            btnReprocessar.UseVisualStyleBackColor = true;
            btnReprocessar.Click += btnReprocessar_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            label1.Location = new System.Drawing.Point(889, 23);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 37);
            label1.TabIndex = 10;
            label1.Text = "Filial";
            // 
            // cbFilial
            // 
            cbFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbFilial.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cbFilial.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            cbFilial.FormattingEnabled = true;
            cbFilial.Location = new System.Drawing.Point(991, 23);
            cbFilial.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            cbFilial.Name = "cbFilial";
            cbFilial.Size = new System.Drawing.Size(103, 39);
            cbFilial.TabIndex = 9;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(mskDtRef);
            panel1.Controls.Add(label2);
            panel1.Location = new System.Drawing.Point(79, 138);
            panel1.Margin = new System.Windows.Forms.Padding(9, 9, 9, 9);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(797, 322);
            panel1.TabIndex = 16;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            label2.Location = new System.Drawing.Point(256, 89);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(248, 37);
            label2.TabIndex = 22;
            label2.Text = "Data de Referência:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label3.ForeColor = System.Drawing.Color.Orange;
            label3.Location = new System.Drawing.Point(74, 82);
            label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(217, 37);
            label3.TabIndex = 23;
            label3.Text = "Envio de estoque";
            // 
            // mskDtRef
            // 
            mskDtRef.Location = new System.Drawing.Point(332, 147);
            mskDtRef.Mask = "00/00/0000";
            mskDtRef.Name = "mskDtRef";
            mskDtRef.Size = new System.Drawing.Size(130, 26);
            mskDtRef.TabIndex = 31;
            mskDtRef.ValidatingType = typeof(System.DateTime);
            // 
            // FormEnvioEstoque
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLight;
            ClientSize = new System.Drawing.Size(1164, 611);
            Controls.Add(label3);
            Controls.Add(panel1);
            Controls.Add(btnReprocessar);
            Controls.Add(label1);
            Controls.Add(cbFilial);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormEnvioEstoque";
            Text = "FormProcessadosComSucesso";
            Activated += FormEnvioEstoque_Activated;
            Load += FormEnvioEstoque_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        protected System.Windows.Forms.Button btnReprocessar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbFilial;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox mskDtRef;
    }
}
