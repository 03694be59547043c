namespace BlocoX_PAF_ECF.View
{
    partial class FormPendenteTransmissao
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cbFilial = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCaixa = new System.Windows.Forms.Label();
            this.cbCaixa = new System.Windows.Forms.ComboBox();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.ArquivoPendenteGrid = new System.Windows.Forms.DataGridView();
            this.Selecao = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cd_emp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_filial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_ctr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cd_cx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dt_ref = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sts_env = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sts_ultimo_env = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xml_fisco = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tp_arq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nr_recibo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ultima_msg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTotalSelecionado = new System.Windows.Forms.Label();
            this.lblMarcar = new System.Windows.Forms.Label();
            this.btnCopiar = new System.Windows.Forms.Button();
            this.chkAguardando = new System.Windows.Forms.CheckBox();
            this.lblTotalExibido = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkArquivosEstoque = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ArquivoPendenteGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cbFilial
            // 
            this.cbFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbFilial.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.cbFilial.FormattingEnabled = true;
            this.cbFilial.Location = new System.Drawing.Point(311, 28);
            this.cbFilial.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbFilial.Name = "cbFilial";
            this.cbFilial.Size = new System.Drawing.Size(103, 37);
            this.cbFilial.TabIndex = 3;
            this.cbFilial.SelectedIndexChanged += new System.EventHandler(this.cbFilial_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label1.Location = new System.Drawing.Point(220, 27);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 33);
            this.label1.TabIndex = 4;
            this.label1.Text = "Filial";
            // 
            // lblCaixa
            // 
            this.lblCaixa.AutoSize = true;
            this.lblCaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaixa.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.lblCaixa.Location = new System.Drawing.Point(445, 30);
            this.lblCaixa.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCaixa.Name = "lblCaixa";
            this.lblCaixa.Size = new System.Drawing.Size(95, 33);
            this.lblCaixa.TabIndex = 6;
            this.lblCaixa.Text = "Caixa";
            this.lblCaixa.Visible = false;
            // 
            // cbCaixa
            // 
            this.cbCaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCaixa.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.cbCaixa.FormattingEnabled = true;
            this.cbCaixa.Location = new System.Drawing.Point(548, 28);
            this.cbCaixa.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbCaixa.Name = "cbCaixa";
            this.cbCaixa.Size = new System.Drawing.Size(86, 37);
            this.cbCaixa.TabIndex = 5;
            this.cbCaixa.Visible = false;
            this.cbCaixa.SelectedIndexChanged += new System.EventHandler(this.cbCaixa_SelectedIndexChanged);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirma.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.btnConfirma.Location = new System.Drawing.Point(1030, 528);
            this.btnConfirma.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(176, 62);
            this.btnConfirma.TabIndex = 7;
            this.btnConfirma.Text = "&Reprocessar";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // ArquivoPendenteGrid
            // 
            this.ArquivoPendenteGrid.AllowUserToAddRows = false;
            this.ArquivoPendenteGrid.AllowUserToDeleteRows = false;
            this.ArquivoPendenteGrid.AllowUserToOrderColumns = true;
            this.ArquivoPendenteGrid.AllowUserToResizeColumns = false;
            this.ArquivoPendenteGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ArquivoPendenteGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.ArquivoPendenteGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ArquivoPendenteGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.ArquivoPendenteGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.ArquivoPendenteGrid.BackgroundColor = System.Drawing.Color.White;
            this.ArquivoPendenteGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ArquivoPendenteGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.ArquivoPendenteGrid.ColumnHeadersHeight = 29;
            this.ArquivoPendenteGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selecao,
            this.cd_emp,
            this.cd_filial,
            this.cd_ctr,
            this.cd_cx,
            this.dt_ref,
            this.sts_env,
            this.sts_ultimo_env,
            this.xml_fisco,
            this.tp_arq,
            this.nr_recibo,
            this.ultima_msg});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ArquivoPendenteGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.ArquivoPendenteGrid.EnableHeadersVisualStyles = false;
            this.ArquivoPendenteGrid.GridColor = System.Drawing.Color.Gray;
            this.ArquivoPendenteGrid.Location = new System.Drawing.Point(6, 89);
            this.ArquivoPendenteGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ArquivoPendenteGrid.Name = "ArquivoPendenteGrid";
            this.ArquivoPendenteGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ArquivoPendenteGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.ArquivoPendenteGrid.RowHeadersVisible = false;
            this.ArquivoPendenteGrid.RowHeadersWidth = 51;
            this.ArquivoPendenteGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.ArquivoPendenteGrid.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.ArquivoPendenteGrid.RowTemplate.Height = 24;
            this.ArquivoPendenteGrid.ShowCellToolTips = false;
            this.ArquivoPendenteGrid.ShowEditingIcon = false;
            this.ArquivoPendenteGrid.Size = new System.Drawing.Size(1214, 375);
            this.ArquivoPendenteGrid.TabIndex = 2;
            this.ArquivoPendenteGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ArquivoPendenteGrid_CellContentClick);
            // 
            // Selecao
            // 
            this.Selecao.DataPropertyName = "Selecao";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = false;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Gray;
            this.Selecao.DefaultCellStyle = dataGridViewCellStyle6;
            this.Selecao.HeaderText = "Selecao";
            this.Selecao.MinimumWidth = 6;
            this.Selecao.Name = "Selecao";
            this.Selecao.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Selecao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Selecao.Width = 144;
            // 
            // cd_emp
            // 
            this.cd_emp.DataPropertyName = "cd_emp";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_emp.DefaultCellStyle = dataGridViewCellStyle7;
            this.cd_emp.HeaderText = "Empresa";
            this.cd_emp.MinimumWidth = 6;
            this.cd_emp.Name = "cd_emp";
            this.cd_emp.ReadOnly = true;
            this.cd_emp.Width = 152;
            // 
            // cd_filial
            // 
            this.cd_filial.DataPropertyName = "cd_filial";
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_filial.DefaultCellStyle = dataGridViewCellStyle8;
            this.cd_filial.HeaderText = "Filial";
            this.cd_filial.MinimumWidth = 6;
            this.cd_filial.Name = "cd_filial";
            this.cd_filial.ReadOnly = true;
            this.cd_filial.Width = 106;
            // 
            // cd_ctr
            // 
            this.cd_ctr.DataPropertyName = "cd_ctr";
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_ctr.DefaultCellStyle = dataGridViewCellStyle9;
            this.cd_ctr.HeaderText = "Código Controle";
            this.cd_ctr.MinimumWidth = 6;
            this.cd_ctr.Name = "cd_ctr";
            this.cd_ctr.ReadOnly = true;
            this.cd_ctr.Width = 240;
            // 
            // cd_cx
            // 
            this.cd_cx.DataPropertyName = "cd_cx";
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Gray;
            this.cd_cx.DefaultCellStyle = dataGridViewCellStyle10;
            this.cd_cx.HeaderText = "Caixa";
            this.cd_cx.MinimumWidth = 6;
            this.cd_cx.Name = "cd_cx";
            this.cd_cx.ReadOnly = true;
            this.cd_cx.Width = 113;
            // 
            // dt_ref
            // 
            this.dt_ref.DataPropertyName = "dt_ref";
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Gray;
            this.dt_ref.DefaultCellStyle = dataGridViewCellStyle11;
            this.dt_ref.HeaderText = "Data de Referência";
            this.dt_ref.MinimumWidth = 6;
            this.dt_ref.Name = "dt_ref";
            this.dt_ref.ReadOnly = true;
            this.dt_ref.Width = 272;
            // 
            // sts_env
            // 
            this.sts_env.DataPropertyName = "sts_env";
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Gray;
            this.sts_env.DefaultCellStyle = dataGridViewCellStyle12;
            this.sts_env.HeaderText = "Status de Envio";
            this.sts_env.MinimumWidth = 6;
            this.sts_env.Name = "sts_env";
            this.sts_env.ReadOnly = true;
            this.sts_env.Width = 229;
            // 
            // sts_ultimo_env
            // 
            this.sts_ultimo_env.DataPropertyName = "sts_ultimo_env";
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Gray;
            this.sts_ultimo_env.DefaultCellStyle = dataGridViewCellStyle13;
            this.sts_ultimo_env.HeaderText = "Status Ultimo Envio";
            this.sts_ultimo_env.MinimumWidth = 6;
            this.sts_ultimo_env.Name = "sts_ultimo_env";
            this.sts_ultimo_env.Visible = false;
            this.sts_ultimo_env.Width = 275;
            // 
            // xml_fisco
            // 
            this.xml_fisco.DataPropertyName = "xml_fisco";
            this.xml_fisco.HeaderText = "Xml Fisco";
            this.xml_fisco.MinimumWidth = 6;
            this.xml_fisco.Name = "xml_fisco";
            this.xml_fisco.Visible = false;
            this.xml_fisco.Width = 166;
            // 
            // tp_arq
            // 
            this.tp_arq.DataPropertyName = "tp_arq";
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.Gray;
            this.tp_arq.DefaultCellStyle = dataGridViewCellStyle14;
            this.tp_arq.HeaderText = "Tipo Arquivo";
            this.tp_arq.MinimumWidth = 6;
            this.tp_arq.Name = "tp_arq";
            this.tp_arq.ReadOnly = true;
            this.tp_arq.Width = 197;
            // 
            // nr_recibo
            // 
            this.nr_recibo.DataPropertyName = "nr_recibo";
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.Gray;
            this.nr_recibo.DefaultCellStyle = dataGridViewCellStyle15;
            this.nr_recibo.HeaderText = "Numero Recibo";
            this.nr_recibo.MinimumWidth = 6;
            this.nr_recibo.Name = "nr_recibo";
            this.nr_recibo.ReadOnly = true;
            this.nr_recibo.Width = 231;
            // 
            // ultima_msg
            // 
            this.ultima_msg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ultima_msg.DataPropertyName = "ultima_msg";
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.Gray;
            this.ultima_msg.DefaultCellStyle = dataGridViewCellStyle16;
            this.ultima_msg.HeaderText = "Mensagem";
            this.ultima_msg.MinimumWidth = 6;
            this.ultima_msg.Name = "ultima_msg";
            this.ultima_msg.ReadOnly = true;
            this.ultima_msg.Width = 176;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label2.Location = new System.Drawing.Point(445, 480);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(215, 33);
            this.label2.TabIndex = 8;
            this.label2.Text = "Total Seleção:";
            // 
            // lblTotalSelecionado
            // 
            this.lblTotalSelecionado.AutoSize = true;
            this.lblTotalSelecionado.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblTotalSelecionado.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalSelecionado.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblTotalSelecionado.Location = new System.Drawing.Point(662, 480);
            this.lblTotalSelecionado.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTotalSelecionado.Name = "lblTotalSelecionado";
            this.lblTotalSelecionado.Size = new System.Drawing.Size(256, 33);
            this.lblTotalSelecionado.TabIndex = 9;
            this.lblTotalSelecionado.Text = "TotalSelecionado";
            // 
            // lblMarcar
            // 
            this.lblMarcar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMarcar.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.lblMarcar.Location = new System.Drawing.Point(221, 538);
            this.lblMarcar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMarcar.Name = "lblMarcar";
            this.lblMarcar.Size = new System.Drawing.Size(718, 43);
            this.lblMarcar.TabIndex = 18;
            this.lblMarcar.Text = "F5 - Atualizar             F10 - Marcar/Desmarcar Todos";
            this.lblMarcar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCopiar
            // 
            this.btnCopiar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopiar.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.btnCopiar.Location = new System.Drawing.Point(1041, 14);
            this.btnCopiar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCopiar.Name = "btnCopiar";
            this.btnCopiar.Size = new System.Drawing.Size(176, 62);
            this.btnCopiar.TabIndex = 21;
            this.btnCopiar.Text = "&Copiar";
            this.btnCopiar.UseVisualStyleBackColor = true;
            this.btnCopiar.Click += new System.EventHandler(this.btnCopiar_Click);
            // 
            // chkAguardando
            // 
            this.chkAguardando.AutoSize = true;
            this.chkAguardando.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAguardando.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.chkAguardando.Location = new System.Drawing.Point(658, 52);
            this.chkAguardando.Name = "chkAguardando";
            this.chkAguardando.Size = new System.Drawing.Size(317, 24);
            this.chkAguardando.TabIndex = 28;
            this.chkAguardando.Text = "Apenas Aguardando Reprocessamento";
            this.chkAguardando.UseVisualStyleBackColor = true;
            // 
            // lblTotalExibido
            // 
            this.lblTotalExibido.AutoSize = true;
            this.lblTotalExibido.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblTotalExibido.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalExibido.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblTotalExibido.Location = new System.Drawing.Point(201, 480);
            this.lblTotalExibido.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTotalExibido.Name = "lblTotalExibido";
            this.lblTotalExibido.Size = new System.Drawing.Size(188, 33);
            this.lblTotalExibido.TabIndex = 30;
            this.lblTotalExibido.Text = "TotalExibido";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label4.Location = new System.Drawing.Point(0, 480);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(206, 33);
            this.label4.TabIndex = 29;
            this.label4.Text = "Total Exibido:";
            // 
            // chkArquivosEstoque
            // 
            this.chkArquivosEstoque.AutoSize = true;
            this.chkArquivosEstoque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkArquivosEstoque.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.chkArquivosEstoque.Location = new System.Drawing.Point(658, 14);
            this.chkArquivosEstoque.Name = "chkArquivosEstoque";
            this.chkArquivosEstoque.Size = new System.Drawing.Size(160, 24);
            this.chkArquivosEstoque.TabIndex = 31;
            this.chkArquivosEstoque.Text = "Arquivos Estoque";
            this.chkArquivosEstoque.UseVisualStyleBackColor = true;
            // 
            // FormPendenteTransmissao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(1233, 638);
            this.Controls.Add(this.chkArquivosEstoque);
            this.Controls.Add(this.lblTotalExibido);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkAguardando);
            this.Controls.Add(this.btnCopiar);
            this.Controls.Add(this.lblMarcar);
            this.Controls.Add(this.lblTotalSelecionado);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnConfirma);
            this.Controls.Add(this.lblCaixa);
            this.Controls.Add(this.cbCaixa);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbFilial);
            this.Controls.Add(this.ArquivoPendenteGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormPendenteTransmissao";
            this.Text = "FormPendenteTransmissao";
            this.Activated += new System.EventHandler(this.FormPendenteTransmissao_Activated);
            this.Load += new System.EventHandler(this.FormPendenteTransmissao_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPendenteTransmissao_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ArquivoPendenteGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbFilial;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCaixa;
        private System.Windows.Forms.ComboBox cbCaixa;
        protected System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.DataGridView ArquivoPendenteGrid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTotalSelecionado;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selecao;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_emp;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_filial;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_ctr;
        private System.Windows.Forms.DataGridViewTextBoxColumn cd_cx;
        private System.Windows.Forms.DataGridViewTextBoxColumn dt_ref;
        private System.Windows.Forms.DataGridViewTextBoxColumn sts_env;
        private System.Windows.Forms.DataGridViewTextBoxColumn sts_ultimo_env;
        private System.Windows.Forms.DataGridViewTextBoxColumn xml_fisco;
        private System.Windows.Forms.DataGridViewTextBoxColumn tp_arq;
        private System.Windows.Forms.DataGridViewTextBoxColumn nr_recibo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ultima_msg;
        private System.Windows.Forms.Label lblMarcar;
        protected System.Windows.Forms.Button btnCopiar;
        private System.Windows.Forms.CheckBox chkAguardando;
        private System.Windows.Forms.Label lblTotalExibido;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkArquivosEstoque;
    }
}
