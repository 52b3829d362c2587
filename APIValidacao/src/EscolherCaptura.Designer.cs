namespace APIValidacao
{
    partial class EscolherCaptura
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EscolherCaptura));
            this.btnFotoCandidato = new System.Windows.Forms.Button();
            this.btnFecharProcesso = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.btnConfiguracao = new System.Windows.Forms.Button();
            this.lblNomeusuario = new System.Windows.Forms.Label();
            this.lblTituloSistema = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.imgLogoValid = new System.Windows.Forms.PictureBox();
            this.imgLogoCliente = new System.Windows.Forms.PictureBox();
            this.btnDigitalCandidato = new System.Windows.Forms.Button();
            this.btnFotoProfissional = new System.Windows.Forms.Button();
            this.btnDigitalProfissional = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFotoCandidato
            // 
            this.btnFotoCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFotoCandidato.AutoSize = true;
            this.btnFotoCandidato.BackColor = System.Drawing.Color.Transparent;
            this.btnFotoCandidato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFotoCandidato.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFotoCandidato.FlatAppearance.BorderSize = 0;
            this.btnFotoCandidato.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFotoCandidato.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFotoCandidato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFotoCandidato.ForeColor = System.Drawing.Color.Transparent;
            this.btnFotoCandidato.Image = ((System.Drawing.Image)(resources.GetObject("btnFotoCandidato.Image")));
            this.btnFotoCandidato.Location = new System.Drawing.Point(193, 289);
            this.btnFotoCandidato.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFotoCandidato.Name = "btnFotoCandidato";
            this.btnFotoCandidato.Size = new System.Drawing.Size(344, 91);
            this.btnFotoCandidato.TabIndex = 1;
            this.btnFotoCandidato.UseVisualStyleBackColor = false;
            this.btnFotoCandidato.Click += new System.EventHandler(this.btnFotoCandidato_Click);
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
            this.btnFecharProcesso.Location = new System.Drawing.Point(367, 479);
            this.btnFecharProcesso.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFecharProcesso.Name = "btnFecharProcesso";
            this.btnFecharProcesso.Size = new System.Drawing.Size(344, 91);
            this.btnFecharProcesso.TabIndex = 5;
            this.btnFecharProcesso.UseVisualStyleBackColor = false;
            this.btnFecharProcesso.Click += new System.EventHandler(this.btnFecharProcesso_Click);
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
            this.lblTituloSistema.Location = new System.Drawing.Point(337, 159);
            this.lblTituloSistema.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTituloSistema.Name = "lblTituloSistema";
            this.lblTituloSistema.Size = new System.Drawing.Size(363, 41);
            this.lblTituloSistema.TabIndex = 52;
            this.lblTituloSistema.Text = "SISTEMA DE VALIDAÇÃO";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Fira Sans", 36F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(225, 186);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(585, 72);
            this.label2.TabIndex = 51;
            this.label2.Text = "ESCOLHA A CAPTURA";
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
            this.lblVersao.TabIndex = 50;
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
            this.imgLogoValid.TabIndex = 49;
            this.imgLogoValid.TabStop = false;
            // 
            // imgLogoCliente
            // 
            this.imgLogoCliente.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoCliente.Location = new System.Drawing.Point(3, 2);
            this.imgLogoCliente.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.imgLogoCliente.Name = "imgLogoCliente";
            this.imgLogoCliente.Size = new System.Drawing.Size(163, 91);
            this.imgLogoCliente.TabIndex = 48;
            this.imgLogoCliente.TabStop = false;
            // 
            // btnDigitalCandidato
            // 
            this.btnDigitalCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDigitalCandidato.AutoSize = true;
            this.btnDigitalCandidato.BackColor = System.Drawing.Color.Transparent;
            this.btnDigitalCandidato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDigitalCandidato.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDigitalCandidato.FlatAppearance.BorderSize = 0;
            this.btnDigitalCandidato.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDigitalCandidato.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDigitalCandidato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDigitalCandidato.ForeColor = System.Drawing.Color.Transparent;
            this.btnDigitalCandidato.Image = ((System.Drawing.Image)(resources.GetObject("btnDigitalCandidato.Image")));
            this.btnDigitalCandidato.Location = new System.Drawing.Point(535, 289);
            this.btnDigitalCandidato.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnDigitalCandidato.Name = "btnDigitalCandidato";
            this.btnDigitalCandidato.Size = new System.Drawing.Size(344, 91);
            this.btnDigitalCandidato.TabIndex = 2;
            this.btnDigitalCandidato.UseVisualStyleBackColor = false;
            this.btnDigitalCandidato.Click += new System.EventHandler(this.btnDigitalCandidato_Click);
            // 
            // btnFotoProfissional
            // 
            this.btnFotoProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFotoProfissional.AutoSize = true;
            this.btnFotoProfissional.BackColor = System.Drawing.Color.Transparent;
            this.btnFotoProfissional.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFotoProfissional.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFotoProfissional.FlatAppearance.BorderSize = 0;
            this.btnFotoProfissional.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFotoProfissional.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFotoProfissional.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFotoProfissional.ForeColor = System.Drawing.Color.Transparent;
            this.btnFotoProfissional.Image = ((System.Drawing.Image)(resources.GetObject("btnFotoProfissional.Image")));
            this.btnFotoProfissional.Location = new System.Drawing.Point(193, 380);
            this.btnFotoProfissional.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFotoProfissional.Name = "btnFotoProfissional";
            this.btnFotoProfissional.Size = new System.Drawing.Size(344, 91);
            this.btnFotoProfissional.TabIndex = 3;
            this.btnFotoProfissional.UseVisualStyleBackColor = false;
            this.btnFotoProfissional.Click += new System.EventHandler(this.btnFotoProfissional_Click);
            // 
            // btnDigitalProfissional
            // 
            this.btnDigitalProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDigitalProfissional.AutoSize = true;
            this.btnDigitalProfissional.BackColor = System.Drawing.Color.Transparent;
            this.btnDigitalProfissional.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDigitalProfissional.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDigitalProfissional.FlatAppearance.BorderSize = 0;
            this.btnDigitalProfissional.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDigitalProfissional.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDigitalProfissional.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDigitalProfissional.ForeColor = System.Drawing.Color.Transparent;
            this.btnDigitalProfissional.Image = ((System.Drawing.Image)(resources.GetObject("btnDigitalProfissional.Image")));
            this.btnDigitalProfissional.Location = new System.Drawing.Point(535, 380);
            this.btnDigitalProfissional.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnDigitalProfissional.Name = "btnDigitalProfissional";
            this.btnDigitalProfissional.Size = new System.Drawing.Size(344, 91);
            this.btnDigitalProfissional.TabIndex = 4;
            this.btnDigitalProfissional.UseVisualStyleBackColor = false;
            this.btnDigitalProfissional.Click += new System.EventHandler(this.btnDigitalProfissional_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::APIValidacao.Properties.Resources.Fundo_Sistema_Validacao;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1067, 738);
            this.pictureBox1.TabIndex = 37;
            this.pictureBox1.TabStop = false;
            // 
            // EscolherCaptura
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1067, 738);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.btnConfiguracao);
            this.Controls.Add(this.btnDigitalProfissional);
            this.Controls.Add(this.lblNomeusuario);
            this.Controls.Add(this.btnFotoProfissional);
            this.Controls.Add(this.btnDigitalCandidato);
            this.Controls.Add(this.btnFotoCandidato);
            this.Controls.Add(this.btnFecharProcesso);
            this.Controls.Add(this.lblTituloSistema);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.imgLogoValid);
            this.Controls.Add(this.imgLogoCliente);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "EscolherCaptura";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ",,,,,,,,,,";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.EscolhaCaptura_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnFotoCandidato;
        private System.Windows.Forms.Button btnFecharProcesso;
        private System.Windows.Forms.Label lblNomeusuario;
        private System.Windows.Forms.Label lblTituloSistema;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVersao;
        private System.Windows.Forms.PictureBox imgLogoValid;
        private System.Windows.Forms.PictureBox imgLogoCliente;
        private System.Windows.Forms.Button btnDigitalCandidato;
        private System.Windows.Forms.Button btnFotoProfissional;
        private System.Windows.Forms.Button btnDigitalProfissional;
        private System.Windows.Forms.Button btnFechar;
        private System.Windows.Forms.Button btnConfiguracao;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
