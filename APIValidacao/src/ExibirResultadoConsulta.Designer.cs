namespace APIValidacao
{
    partial class ExibirResultadoConsulta
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblNomeusuario;
        private System.Windows.Forms.Label lblTituloSistema;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVersao;
        private System.Windows.Forms.PictureBox imgLogoValid;
        private System.Windows.Forms.PictureBox imgLogoCliente;
        private System.Windows.Forms.PictureBox pcFoto;
        private System.Windows.Forms.Label lblNomeCandidato;
        private System.Windows.Forms.Button btnFecharProcesso;
        private System.Windows.Forms.Button btnSeguirProcesso;
        private System.Windows.Forms.Button btnFechar;
        private System.Windows.Forms.Button btnConfiguracao;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlErroFoto;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.Label lblErroCaptura;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExibirResultadoConsulta));
            this.btnFechar = new System.Windows.Forms.Button();
            this.btnConfiguracao = new System.Windows.Forms.Button();
            this.lblNomeusuario = new System.Windows.Forms.Label();
            this.lblTituloSistema = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.imgLogoValid = new System.Windows.Forms.PictureBox();
            this.imgLogoCliente = new System.Windows.Forms.PictureBox();
            this.pcFoto = new System.Windows.Forms.PictureBox();
            this.lblNomeCandidato = new System.Windows.Forms.Label();
            this.btnFecharProcesso = new System.Windows.Forms.Button();
            this.btnSeguirProcesso = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlErroFoto = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblErroCaptura = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcFoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlErroFoto.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnFechar
            // 
            this.btnFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFechar.BackColor = System.Drawing.Color.Transparent;
            this.btnFechar.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Fechar;
            this.btnFechar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFechar.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnFechar.FlatAppearance.BorderSize = 0;
            this.btnFechar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFechar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFechar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFechar.ForeColor = System.Drawing.Color.Black;
            this.btnFechar.Location = new System.Drawing.Point(1005, 6);
            this.btnFechar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(37, 36);
            this.btnFechar.TabIndex = 6;
            this.btnFechar.UseVisualStyleBackColor = false;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // btnConfiguracao
            // 
            this.btnConfiguracao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfiguracao.BackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Config;
            this.btnConfiguracao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConfiguracao.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnConfiguracao.FlatAppearance.BorderSize = 0;
            this.btnConfiguracao.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfiguracao.ForeColor = System.Drawing.Color.Black;
            this.btnConfiguracao.Location = new System.Drawing.Point(960, 6);
            this.btnConfiguracao.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnConfiguracao.Name = "btnConfiguracao";
            this.btnConfiguracao.Size = new System.Drawing.Size(37, 36);
            this.btnConfiguracao.TabIndex = 5;
            this.btnConfiguracao.UseVisualStyleBackColor = false;
            this.btnConfiguracao.Click += new System.EventHandler(this.btnConfiguracao_Click);
            // 
            // lblNomeusuario
            // 
            this.lblNomeusuario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNomeusuario.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeusuario.Font = new System.Drawing.Font("Fira Sans Light", 12F);
            this.lblNomeusuario.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeusuario.Location = new System.Drawing.Point(373, 15);
            this.lblNomeusuario.Margin = new System.Windows.Forms.Padding(4, 12, 4, 0);
            this.lblNomeusuario.Name = "lblNomeusuario";
            this.lblNomeusuario.Size = new System.Drawing.Size(579, 23);
            this.lblNomeusuario.TabIndex = 65;
            this.lblNomeusuario.Text = "NomeUsuario";
            this.lblNomeusuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTituloSistema
            // 
            this.lblTituloSistema.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTituloSistema.AutoSize = true;
            this.lblTituloSistema.BackColor = System.Drawing.Color.Transparent;
            this.lblTituloSistema.Font = new System.Drawing.Font("Fira Sans Light", 20F);
            this.lblTituloSistema.ForeColor = System.Drawing.SystemColors.Window;
            this.lblTituloSistema.Location = new System.Drawing.Point(336, 71);
            this.lblTituloSistema.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTituloSistema.Name = "lblTituloSistema";
            this.lblTituloSistema.Size = new System.Drawing.Size(363, 41);
            this.lblTituloSistema.TabIndex = 39;
            this.lblTituloSistema.Text = "SISTEMA DE VALIDAÇÃO";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Fira Sans", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(153, 98);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(717, 72);
            this.label2.TabIndex = 38;
            this.label2.Text = "RESULTADO DA CONSULTA";
            // 
            // lblVersao
            // 
            this.lblVersao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Fira Sans Light", 8F);
            this.lblVersao.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersao.Location = new System.Drawing.Point(996, 668);
            this.lblVersao.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(47, 17);
            this.lblVersao.TabIndex = 37;
            this.lblVersao.Text = "label5";
            // 
            // imgLogoValid
            // 
            this.imgLogoValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.imgLogoValid.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoValid.Location = new System.Drawing.Point(833, 644);
            this.imgLogoValid.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.imgLogoValid.Name = "imgLogoValid";
            this.imgLogoValid.Size = new System.Drawing.Size(163, 58);
            this.imgLogoValid.TabIndex = 36;
            this.imgLogoValid.TabStop = false;
            // 
            // imgLogoCliente
            // 
            this.imgLogoCliente.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoCliente.Location = new System.Drawing.Point(3, 2);
            this.imgLogoCliente.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.imgLogoCliente.Name = "imgLogoCliente";
            this.imgLogoCliente.Size = new System.Drawing.Size(163, 91);
            this.imgLogoCliente.TabIndex = 35;
            this.imgLogoCliente.TabStop = false;
            // 
            // pcFoto
            // 
            this.pcFoto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pcFoto.BackColor = System.Drawing.Color.White;
            this.pcFoto.Location = new System.Drawing.Point(416, 174);
            this.pcFoto.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pcFoto.Name = "pcFoto";
            this.pcFoto.Size = new System.Drawing.Size(221, 272);
            this.pcFoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcFoto.TabIndex = 43;
            this.pcFoto.TabStop = false;
            // 
            // lblNomeCandidato
            // 
            this.lblNomeCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblNomeCandidato.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeCandidato.Font = new System.Drawing.Font("Fira Sans", 18F);
            this.lblNomeCandidato.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeCandidato.Location = new System.Drawing.Point(3, 449);
            this.lblNomeCandidato.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNomeCandidato.Name = "lblNomeCandidato";
            this.lblNomeCandidato.Size = new System.Drawing.Size(1064, 48);
            this.lblNomeCandidato.TabIndex = 44;
            this.lblNomeCandidato.Text = "lblNome";
            this.lblNomeCandidato.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFecharProcesso
            // 
            this.btnFecharProcesso.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFecharProcesso.AutoSize = true;
            this.btnFecharProcesso.BackColor = System.Drawing.Color.Transparent;
            this.btnFecharProcesso.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFecharProcesso.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFecharProcesso.FlatAppearance.BorderSize = 0;
            this.btnFecharProcesso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFecharProcesso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFecharProcesso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFecharProcesso.ForeColor = System.Drawing.Color.Transparent;
            this.btnFecharProcesso.Image = ((System.Drawing.Image)(resources.GetObject("btnFecharProcesso.Image")));
            this.btnFecharProcesso.Location = new System.Drawing.Point(192, 501);
            this.btnFecharProcesso.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFecharProcesso.Name = "btnFecharProcesso";
            this.btnFecharProcesso.Size = new System.Drawing.Size(344, 91);
            this.btnFecharProcesso.TabIndex = 1;
            this.btnFecharProcesso.UseVisualStyleBackColor = false;
            this.btnFecharProcesso.Click += new System.EventHandler(this.btnFecharProcesso_Click);
            // 
            // btnSeguirProcesso
            // 
            this.btnSeguirProcesso.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSeguirProcesso.AutoSize = true;
            this.btnSeguirProcesso.BackColor = System.Drawing.Color.Transparent;
            this.btnSeguirProcesso.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSeguirProcesso.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSeguirProcesso.FlatAppearance.BorderSize = 0;
            this.btnSeguirProcesso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSeguirProcesso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSeguirProcesso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSeguirProcesso.ForeColor = System.Drawing.Color.Transparent;
            this.btnSeguirProcesso.Image = ((System.Drawing.Image)(resources.GetObject("btnSeguirProcesso.Image")));
            this.btnSeguirProcesso.Location = new System.Drawing.Point(533, 501);
            this.btnSeguirProcesso.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSeguirProcesso.Name = "btnSeguirProcesso";
            this.btnSeguirProcesso.Size = new System.Drawing.Size(344, 91);
            this.btnSeguirProcesso.TabIndex = 2;
            this.btnSeguirProcesso.UseVisualStyleBackColor = false;
            this.btnSeguirProcesso.Click += new System.EventHandler(this.btnSeguirProcesso_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::APIValidacao.Properties.Resources.Fundo_Sistema_Validacao;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1067, 738);
            this.pictureBox1.TabIndex = 37;
            this.pictureBox1.TabStop = false;
            // 
            // pnlErroFoto
            // 
            this.pnlErroFoto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlErroFoto.BackColor = System.Drawing.Color.Transparent;
            this.pnlErroFoto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlErroFoto.BackgroundImage")));
            this.pnlErroFoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlErroFoto.Controls.Add(this.tableLayoutPanel1);
            this.pnlErroFoto.Location = new System.Drawing.Point(179, 628);
            this.pnlErroFoto.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlErroFoto.Name = "pnlErroFoto";
            this.pnlErroFoto.Size = new System.Drawing.Size(707, 74);
            this.pnlErroFoto.TabIndex = 66;
            this.pnlErroFoto.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Controls.Add(this.lblErroCaptura, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 4);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(699, 70);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblErroCaptura
            // 
            this.lblErroCaptura.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblErroCaptura.AutoSize = true;
            this.lblErroCaptura.BackColor = System.Drawing.Color.Transparent;
            this.lblErroCaptura.Font = new System.Drawing.Font("Fira Sans", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErroCaptura.ForeColor = System.Drawing.SystemColors.Window;
            this.lblErroCaptura.Location = new System.Drawing.Point(295, 23);
            this.lblErroCaptura.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErroCaptura.Name = "lblErroCaptura";
            this.lblErroCaptura.Size = new System.Drawing.Size(53, 23);
            this.lblErroCaptura.TabIndex = 34;
            this.lblErroCaptura.Text = "label";
            this.lblErroCaptura.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblErroCaptura.Visible = false;
            // 
            // ExibirResultadoConsulta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1067, 738);
            this.Controls.Add(this.pnlErroFoto);
            this.Controls.Add(this.lblNomeCandidato);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.btnConfiguracao);
            this.Controls.Add(this.lblNomeusuario);
            this.Controls.Add(this.btnSeguirProcesso);
            this.Controls.Add(this.btnFecharProcesso);
            this.Controls.Add(this.pcFoto);
            this.Controls.Add(this.lblTituloSistema);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.imgLogoValid);
            this.Controls.Add(this.imgLogoCliente);
            this.Controls.Add(this.pictureBox1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ExibirResultadoConsulta";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ResultadoConsulta";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.ResultadoConsulta_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcFoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlErroFoto.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
