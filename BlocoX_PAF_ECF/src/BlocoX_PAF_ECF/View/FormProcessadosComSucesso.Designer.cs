namespace BlocoX_PAF_ECF.View
{
    partial class FormProcessadosComSucesso
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Button btnReprocessar;
        private System.Windows.Forms.Label lblCaixa;
        private System.Windows.Forms.ComboBox cbCaixa;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbFilial;
        private System.Windows.Forms.DataGridView ProcessadoComSucessoGrid;
        private System.Windows.Forms.Label lblMarcar;
        private System.Windows.Forms.Label lblTotalSelecionado;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selecao;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_emp;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_filial;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_ctr;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_cx;
        private System.Windows.Forms.DataGridViewTextBoxColumn dt_ref;
        private System.Windows.Forms.DataGridViewTextBoxColumn sts_env;
        private System.Windows.Forms.DataGridViewTextBoxColumn sts_ultimo_env;
        private System.Windows.Forms.DataGridViewTextBoxColumn tp_arq;
        private System.Windows.Forms.DataGridViewTextBoxColumn xml_fisco;
        private System.Windows.Forms.DataGridViewTextBoxColumn nr_recibo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ultima_msg;
        protected System.Windows.Forms.Button btnCopiar;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnReprocessar = new System.Windows.Forms.Button();
            this.lblCaixa = new System.Windows.Forms.Label();
            this.cbCaixa = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbFilial = new System.Windows.Forms.ComboBox();
            this.ProcessadoComSucessoGrid = new System.Windows.Forms.DataGridView();
            this.Selecao = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cd_emp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_filial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_ctr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_cx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dt_ref = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sts_env = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sts_ultimo_env = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tp_arq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xml_fisco = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nr_recibo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ultima_msg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMarcar = new System.Windows.Forms.Label();
            this.lblTotalSelecionado = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCopiar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessadoComSucessoGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnReprocessar
            // 
            this.btnReprocessar.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReprocessar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnReprocessar.Location = new System.Drawing.Point(872, 621);
            this.btnReprocessar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnReprocessar.Name = "btnReprocessar";
            this.btnReprocessar.Size = new System.Drawing.Size(176, 69);
            this.btnReprocessar.TabIndex = 13;
            this.btnReprocessar.Text = "Cancelar &Recibo";
            this.btnReprocessar.UseVisualStyleBackColor = true;
            this.btnReprocessar.Click += new System.EventHandler(this.btnReprocessar_Click);
            // 
            // lblCaixa
            // 
            this.lblCaixa.AutoSize = true;
            this.lblCaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaixa.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCaixa.Location = new System.Drawing.Point(513, 25);
            this.lblCaixa.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCaixa.Name = "lblCaixa";
            this.lblCaixa.Size = new System.Drawing.Size(95, 33);
            this.lblCaixa.TabIndex = 12;
            this.lblCaixa.Text = "Caixa";
            this.lblCaixa.Visible = false;
            // 
            // cbCaixa
            // 
            this.cbCaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCaixa.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.cbCaixa.FormattingEnabled = true;
            this.cbCaixa.Location = new System.Drawing.Point(615, 21);
            this.cbCaixa.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbCaixa.Name = "cbCaixa";
            this.cbCaixa.Size = new System.Drawing.Size(86, 37);
            this.cbCaixa.TabIndex = 11;
            this.cbCaixa.Visible = false;
            this.cbCaixa.SelectedIndexChanged += new System.EventHandler(this.cbCaixa_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label1.Location = new System.Drawing.Point(242, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 33);
            this.label1.TabIndex = 10;
            this.label1.Text = "Filial";
            // 
            // cbFilial
            // 
            this.cbFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbFilial.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.cbFilial.FormattingEnabled = true;
            this.cbFilial.Location = new System.Drawing.Point(324, 21);
            this.cbFilial.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbFilial.Name = "cbFilial";
            this.cbFilial.Size = new System.Drawing.Size(103, 37);
            this.cbFilial.TabIndex = 9;
            this.cbFilial.SelectedIndexChanged += new System.EventHandler(this.cbFilial_SelectedIndexChanged);
            // 
            // ProcessadoComSucessoGrid
            // 
            this.ProcessadoComSucessoGrid.AllowUserToAddRows = false;
            this.ProcessadoComSucessoGrid.AllowUserToDeleteRows = false;
            this.ProcessadoComSucessoGrid.AllowUserToOrderColumns = true;
            this.ProcessadoComSucessoGrid.AllowUserToResizeColumns = false;
            this.ProcessadoComSucessoGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ProcessadoComSucessoGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle28;
            this.ProcessadoComSucessoGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProcessadoComSucessoGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.ProcessadoComSucessoGrid.BackgroundColor = System.Drawing.Color.White;
            this.ProcessadoComSucessoGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.ProcessadoComSucessoGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProcessadoComSucessoGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle29;
            this.ProcessadoComSucessoGrid.ColumnHeadersHeight = 34;
            this.ProcessadoComSucessoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ProcessadoComSucessoGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selecao,
            this.cd_emp,
            this.cd_filial,
            this.cd_ctr,
            this.cd_cx,
            this.dt_ref,
            this.sts_env,
            this.sts_ultimo_env,
            this.tp_arq,
            this.xml_fisco,
            this.nr_recibo,
            this.ultima_msg});
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            dataGridViewCellStyle30.NullValue = null;
            dataGridViewCellStyle30.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle30.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ProcessadoComSucessoGrid.DefaultCellStyle = dataGridViewCellStyle30;
            this.ProcessadoComSucessoGrid.EnableHeadersVisualStyles = false;
            this.ProcessadoComSucessoGrid.GridColor = System.Drawing.Color.Gray;
            this.ProcessadoComSucessoGrid.Location = new System.Drawing.Point(6, 89);
            this.ProcessadoComSucessoGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ProcessadoComSucessoGrid.Name = "ProcessadoComSucessoGrid";
            this.ProcessadoComSucessoGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProcessadoComSucessoGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle31;
            this.ProcessadoComSucessoGrid.RowHeadersVisible = false;
            this.ProcessadoComSucessoGrid.RowHeadersWidth = 62;
            this.ProcessadoComSucessoGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.ProcessadoComSucessoGrid.RowsDefaultCellStyle = dataGridViewCellStyle32;
            this.ProcessadoComSucessoGrid.RowTemplate.Height = 24;
            this.ProcessadoComSucessoGrid.ShowCellToolTips = false;
            this.ProcessadoComSucessoGrid.ShowEditingIcon = false;
            this.ProcessadoComSucessoGrid.Size = new System.Drawing.Size(1042, 466);
            this.ProcessadoComSucessoGrid.TabIndex = 8;
            this.ProcessadoComSucessoGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProcessadoComSucessoGrid_CellContentClick);
            this.ProcessadoComSucessoGrid.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProcessadoComSucessoGrid_CellContentDoubleClick);
            // 
            // Selecao
            // 
            this.Selecao.DataPropertyName = "Selecao";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.NullValue = false;
            dataGridViewCellStyle33.SelectionBackColor = System.Drawing.Color.Gray;
            this.Selecao.DefaultCellStyle = dataGridViewCellStyle33;
            this.Selecao.HeaderText = "Selecao";
            this.Selecao.MinimumWidth = 8;
            this.Selecao.Name = "Selecao";
            this.Selecao.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Selecao.Width = 60;
            // 
            // cd_emp
            // 
            this.cd_emp.DataPropertyName = "cd_emp";
            dataGridViewCellStyle34.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_emp.DefaultCellStyle = dataGridViewCellStyle34;
            this.cd_emp.HeaderText = "Empresa";
            this.cd_emp.MinimumWidth = 8;
            this.cd_emp.Name = "cd_emp";
            this.cd_emp.ReadOnly = true;
            this.cd_emp.Width = 80;
            // 
            // cd_filial
            // 
            this.cd_filial.DataPropertyName = "cd_filial";
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_filial.DefaultCellStyle = dataGridViewCellStyle35;
            this.cd_filial.HeaderText = "Filial";
            this.cd_filial.MinimumWidth = 8;
            this.cd_filial.Name = "cd_filial";
            this.cd_filial.ReadOnly = true;
            this.cd_filial.Width = 80;
            // 
            // cd_ctr
            // 
            this.cd_ctr.DataPropertyName = "cd_ctr";
            dataGridViewCellStyle36.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_ctr.DefaultCellStyle = dataGridViewCellStyle36;
            this.cd_ctr.HeaderText = "Código Controle";
            this.cd_ctr.MinimumWidth = 8;
            this.cd_ctr.Name = "cd_ctr";
            this.cd_ctr.ReadOnly = true;
            this.cd_ctr.Width = 148;
            // 
            // cd_cx
            // 
            this.cd_cx.DataPropertyName = "cd_cx";
            dataGridViewCellStyle37.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_cx.DefaultCellStyle = dataGridViewCellStyle37;
            this.cd_cx.HeaderText = "Caixa";
            this.cd_cx.MinimumWidth = 8;
            this.cd_cx.Name = "cd_cx";
            this.cd_cx.ReadOnly = true;
            this.cd_cx.Width = 80;
            // 
            // dt_ref
            // 
            this.dt_ref.DataPropertyName = "dt_ref";
            dataGridViewCellStyle38.SelectionBackColor = System.Drawing.Color.Gray;
            this.dt_ref.DefaultCellStyle = dataGridViewCellStyle38;
            this.dt_ref.HeaderText = "Data de Referência";
            this.dt_ref.MinimumWidth = 8;
            this.dt_ref.Name = "dt_ref";
            this.dt_ref.ReadOnly = true;
            this.dt_ref.Width = 170;
            // 
            // sts_env
            // 
            this.sts_env.DataPropertyName = "sts_env";
            dataGridViewCellStyle39.SelectionBackColor = System.Drawing.Color.Gray;
            this.sts_env.DefaultCellStyle = dataGridViewCellStyle39;
            this.sts_env.HeaderText = "Status de Envio";
            this.sts_env.MinimumWidth = 8;
            this.sts_env.Name = "sts_env";
            this.sts_env.ReadOnly = true;
            this.sts_env.Width = 200;
            // 
            // sts_ultimo_env
            // 
            this.sts_ultimo_env.DataPropertyName = "sts_ultimo_env";
            dataGridViewCellStyle40.SelectionBackColor = System.Drawing.Color.Gray;
            this.sts_ultimo_env.DefaultCellStyle = dataGridViewCellStyle40;
            this.sts_ultimo_env.HeaderText = "Status Ultimo Envio";
            this.sts_ultimo_env.MinimumWidth = 8;
            this.sts_ultimo_env.Name = "sts_ultimo_env";
            this.sts_ultimo_env.Visible = false;
            this.sts_ultimo_env.Width = 150;
            // 
            // tp_arq
            // 
            this.tp_arq.DataPropertyName = "tp_arq";
            dataGridViewCellStyle41.SelectionBackColor = System.Drawing.Color.Gray;
            this.tp_arq.DefaultCellStyle = dataGridViewCellStyle41;
            this.tp_arq.HeaderText = "Tipo Arquivo";
            this.tp_arq.MinimumWidth = 8;
            this.tp_arq.Name = "tp_arq";
            this.tp_arq.ReadOnly = true;
            this.tp_arq.Width = 140;
            // 
            // xml_fisco
            // 
            this.xml_fisco.DataPropertyName = "xml_fisco";
            this.xml_fisco.HeaderText = "Xml Fisco";
            this.xml_fisco.MinimumWidth = 8;
            this.xml_fisco.Name = "xml_fisco";
            this.xml_fisco.Visible = false;
            this.xml_fisco.Width = 150;
            // 
            // nr_recibo
            // 
            this.nr_recibo.DataPropertyName = "nr_recibo";
            dataGridViewCellStyle42.SelectionBackColor = System.Drawing.Color.Gray;
            this.nr_recibo.DefaultCellStyle = dataGridViewCellStyle42;
            this.nr_recibo.HeaderText = "Numero Recibo";
            this.nr_recibo.MinimumWidth = 8;
            this.nr_recibo.Name = "nr_recibo";
            this.nr_recibo.ReadOnly = true;
            this.nr_recibo.Width = 140;
            // 
            // ultima_msg
            // 
            this.ultima_msg.DataPropertyName = "ultima_msg";
            dataGridViewCellStyle43.SelectionBackColor = System.Drawing.Color.Gray;
            this.ultima_msg.DefaultCellStyle = dataGridViewCellStyle43;
            this.ultima_msg.HeaderText = "Mensagem";
            this.ultima_msg.MinimumWidth = 8;
            this.ultima_msg.Name = "ultima_msg";
            this.ultima_msg.ReadOnly = true;
            this.ultima_msg.Width = 150;
            // 
            // lblMarcar
            // 
            this.lblMarcar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMarcar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblMarcar.Location = new System.Drawing.Point(224, 640);
            this.lblMarcar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMarcar.Name = "lblMarcar";
            this.lblMarcar.Size = new System.Drawing.Size(616, 43);
            this.lblMarcar.TabIndex = 19;
            this.lblMarcar.Text = "F5 - Atualizar            F10 - Marcar/Desmarcar Todos";
            this.lblMarcar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotalSelecionado
            // 
            this.lblTotalSelecionado.AutoSize = true;
            this.lblTotalSelecionado.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblTotalSelecionado.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalSelecionado.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblTotalSelecionado.Location = new System.Drawing.Point(243, 592);
            this.lblTotalSelecionado.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTotalSelecionado.Name = "lblTotalSelecionado";
            this.lblTotalSelecionado.Size = new System.Drawing.Size(256, 33);
            this.lblTotalSelecionado.TabIndex = 21;
            this.lblTotalSelecionado.Text = "000";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label2.Location = new System.Drawing.Point(18, 592);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(215, 33);
            this.label2.TabIndex = 20;
            this.label2.Text = "Total Seleção:";
            // 
            // btnCopiar
            // 
            this.btnCopiar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopiar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnCopiar.Location = new System.Drawing.Point(872, 14);
            this.btnCopiar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCopiar.Name = "btnCopiar";
            this.btnCopiar.Size = new System.Drawing.Size(176, 62);
            this.btnCopiar.TabIndex = 22;
            this.btnCopiar.Text = "&Copiar";
            this.btnCopiar.UseVisualStyleBackColor = true;
            this.btnCopiar.Click += new System.EventHandler(this.btnCopiar_Click);
            // 
            // FormProcessadosComSucesso
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(1061, 729);
            this.Controls.Add(this.btnCopiar);
            this.Controls.Add(this.lblTotalSelecionado);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblMarcar);
            this.Controls.Add(this.btnReprocessar);
            this.Controls.Add(this.lblCaixa);
            this.Controls.Add(this.cbCaixa);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbFilial);
            this.Controls.Add(this.ProcessadoComSucessoGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProcessadosComSucesso";
            this.Text = "FormProcessadosComSucesso";
            this.Activated += new System.EventHandler(this.FormProcessadosComSucesso_Activated);
            this.Load += new System.EventHandler(this.FormProcessadosComSucesso_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProcessadosComSucesso_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ProcessadoComSucessoGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
