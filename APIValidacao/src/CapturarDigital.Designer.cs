/*
 * Designer part of CapturarDigital: builds the controls the other parts use. Each hand panel holds
 * five fingers; every finger has a plain clickable box and, on top of it, the three quality marks
 * (_Bom, _Medio, _Ruim), hidden until a capture grades it. Each of the four carries the finger as
 * a boxed EnumINFO.Biometrias in Tag for pnlSinalCapDigital_Click.
 */
using APIValidacao.INFO;

namespace APIValidacao
{
    partial class CapturarDigital
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imgLogoCliente = new System.Windows.Forms.PictureBox();
            this.imgLogoValid = new System.Windows.Forms.PictureBox();
            this.lblTituloSistema = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTipoCaptura = new System.Windows.Forms.Label();
            this.lblNomeusuario = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblPosicione = new System.Windows.Forms.Label();
            this.lblDigitalCapturada = new System.Windows.Forms.Label();
            this.lblSobreDedo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picDigital = new System.Windows.Forms.PictureBox();
            this.pnlMaoEsquerda = new System.Windows.Forms.Panel();
            this.pnlMaoDireita = new System.Windows.Forms.Panel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRecapturarDigital = new System.Windows.Forms.Button();
            this.btnResetarDispositivo = new System.Windows.Forms.Button();
            this.btnFecharProcesso = new System.Windows.Forms.Button();
            this.btnConfiguracao = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.pnlErroDigital = new System.Windows.Forms.Panel();
            this.lblErroCaptura = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SinalCapDigitalMinEsq = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinEsq_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinEsq_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinEsq_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneEsq = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneEsq_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneEsq_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneEsq_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedEsq = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedEsq_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedEsq_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedEsq_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndEsq = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndEsq_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndEsq_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndEsq_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolEsq = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolEsq_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolEsq_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolEsq_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolDir = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolDir_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolDir_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalPolDir_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndDir = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndDir_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndDir_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalIndDir_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedDir = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedDir_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedDir_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMedDir_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneDir = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneDir_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneDir_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalAneDir_Ruim = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinDir = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinDir_Bom = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinDir_Medio = new System.Windows.Forms.PictureBox();
            this.SinalCapDigitalMinDir_Ruim = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::APIValidacao.Properties.Resources.Fundo_Sistema_Validacao;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabStop = false;
            // 
            // imgLogoCliente, imgLogoValid
            // 
            this.imgLogoCliente.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoCliente.Location = new System.Drawing.Point(2, 2);
            this.imgLogoCliente.Name = "imgLogoCliente";
            this.imgLogoCliente.Size = new System.Drawing.Size(122, 74);
            this.imgLogoValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.imgLogoValid.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoValid.Location = new System.Drawing.Point(625, 523);
            this.imgLogoValid.Name = "imgLogoValid";
            this.imgLogoValid.Size = new System.Drawing.Size(122, 47);
            // 
            // lblTituloSistema, label2, lblTipoCaptura
            // 
            this.InicializarTitulo(this.lblTituloSistema, "SISTEMA DE VALIDAÇÃO", 20F, 20);
            this.InicializarTitulo(this.lblTipoCaptura, "VALIDAÇÃO DO {0}", 14F, 55);
            this.InicializarTitulo(this.label2, "CAPTURA DE DIGITAL", 28F, 85);
            // 
            // lblNomeusuario, lblVersao
            // 
            this.lblNomeusuario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNomeusuario.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeusuario.Font = new System.Drawing.Font("Fira Sans", 12F);
            this.lblNomeusuario.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeusuario.Location = new System.Drawing.Point(280, 12);
            this.lblNomeusuario.Name = "lblNomeusuario";
            this.lblNomeusuario.Size = new System.Drawing.Size(434, 19);
            this.lblNomeusuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblVersao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Fira Sans", 8F);
            this.lblVersao.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersao.Location = new System.Drawing.Point(747, 575);
            this.lblVersao.Name = "lblVersao";
            // 
            // flowLayoutPanel2: "Posicione o dedo <finger> sobre o leitor"
            // 
            this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.lblPosicione);
            this.flowLayoutPanel2.Controls.Add(this.lblDigitalCapturada);
            this.flowLayoutPanel2.Controls.Add(this.lblSobreDedo);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(150, 145);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(500, 30);
            this.InicializarTextoCaptura(this.lblPosicione, "Posicione o dedo");
            this.InicializarTextoCaptura(this.lblDigitalCapturada, "");
            this.lblDigitalCapturada.Font = new System.Drawing.Font("Fira Sans", 14F, System.Drawing.FontStyle.Bold);
            this.InicializarTextoCaptura(this.lblSobreDedo, "sobre o leitor");
            // 
            // panel1, picDigital: the reader's preview
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.picDigital);
            this.panel1.Location = new System.Drawing.Point(300, 185);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 240);
            this.picDigital.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDigital.Name = "picDigital";
            this.picDigital.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDigital.TabStop = false;
            // 
            // pnlMaoEsquerda, pnlMaoDireita and the fingers
            // 
            this.pnlMaoEsquerda.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlMaoEsquerda.BackColor = System.Drawing.Color.Transparent;
            this.pnlMaoEsquerda.Location = new System.Drawing.Point(60, 280);
            this.pnlMaoEsquerda.Name = "pnlMaoEsquerda";
            this.pnlMaoEsquerda.Size = new System.Drawing.Size(200, 40);
            this.pnlMaoDireita.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlMaoDireita.BackColor = System.Drawing.Color.Transparent;
            this.pnlMaoDireita.Location = new System.Drawing.Point(540, 280);
            this.pnlMaoDireita.Name = "pnlMaoDireita";
            this.pnlMaoDireita.Size = new System.Drawing.Size(200, 40);
            this.InicializarSinalDigital(this.pnlMaoEsquerda, 0, EnumINFO.Biometrias.MínimoEsquerdo, this.SinalCapDigitalMinEsq, this.SinalCapDigitalMinEsq_Bom, this.SinalCapDigitalMinEsq_Medio, this.SinalCapDigitalMinEsq_Ruim);
            this.InicializarSinalDigital(this.pnlMaoEsquerda, 1, EnumINFO.Biometrias.AnelarEsquerdo, this.SinalCapDigitalAneEsq, this.SinalCapDigitalAneEsq_Bom, this.SinalCapDigitalAneEsq_Medio, this.SinalCapDigitalAneEsq_Ruim);
            this.InicializarSinalDigital(this.pnlMaoEsquerda, 2, EnumINFO.Biometrias.MédioEsquerdo, this.SinalCapDigitalMedEsq, this.SinalCapDigitalMedEsq_Bom, this.SinalCapDigitalMedEsq_Medio, this.SinalCapDigitalMedEsq_Ruim);
            this.InicializarSinalDigital(this.pnlMaoEsquerda, 3, EnumINFO.Biometrias.IndicadorEsquerdo, this.SinalCapDigitalIndEsq, this.SinalCapDigitalIndEsq_Bom, this.SinalCapDigitalIndEsq_Medio, this.SinalCapDigitalIndEsq_Ruim);
            this.InicializarSinalDigital(this.pnlMaoEsquerda, 4, EnumINFO.Biometrias.PolegarEsquerdo, this.SinalCapDigitalPolEsq, this.SinalCapDigitalPolEsq_Bom, this.SinalCapDigitalPolEsq_Medio, this.SinalCapDigitalPolEsq_Ruim);
            this.InicializarSinalDigital(this.pnlMaoDireita, 0, EnumINFO.Biometrias.PolegarDireito, this.SinalCapDigitalPolDir, this.SinalCapDigitalPolDir_Bom, this.SinalCapDigitalPolDir_Medio, this.SinalCapDigitalPolDir_Ruim);
            this.InicializarSinalDigital(this.pnlMaoDireita, 1, EnumINFO.Biometrias.IndicadorDireito, this.SinalCapDigitalIndDir, this.SinalCapDigitalIndDir_Bom, this.SinalCapDigitalIndDir_Medio, this.SinalCapDigitalIndDir_Ruim);
            this.InicializarSinalDigital(this.pnlMaoDireita, 2, EnumINFO.Biometrias.MédioDireito, this.SinalCapDigitalMedDir, this.SinalCapDigitalMedDir_Bom, this.SinalCapDigitalMedDir_Medio, this.SinalCapDigitalMedDir_Ruim);
            this.InicializarSinalDigital(this.pnlMaoDireita, 3, EnumINFO.Biometrias.AnelarDireito, this.SinalCapDigitalAneDir, this.SinalCapDigitalAneDir_Bom, this.SinalCapDigitalAneDir_Medio, this.SinalCapDigitalAneDir_Ruim);
            this.InicializarSinalDigital(this.pnlMaoDireita, 4, EnumINFO.Biometrias.MínimoDireito, this.SinalCapDigitalMinDir, this.SinalCapDigitalMinDir_Bom, this.SinalCapDigitalMinDir_Medio, this.SinalCapDigitalMinDir_Ruim);
            // 
            // flowLayoutPanel3 and the capture buttons
            // 
            this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(0, 0);
            this.InicializarBotao(this.btnRecapturarDigital, "RECAPTURAR", 160, this.btnRecapturarDigital_Click);
            this.InicializarBotao(this.btnResetarDispositivo, "REINICIAR LEITOR", 325, this.btnResetarDispositivo_Click);
            this.InicializarBotao(this.btnFecharProcesso, "FINALIZAR", 490, this.btnFecharProcesso_Click);
            // 
            // btnConfiguracao, btnFechar
            // 
            this.InicializarBotaoTopo(this.btnConfiguracao, global::APIValidacao.Properties.Resources.Topo_Botao_Config, 720, this.btnConfiguracao_Click);
            this.InicializarBotaoTopo(this.btnFechar, global::APIValidacao.Properties.Resources.Topo_Botao_Fechar, 754, this.btnFechar_Click);
            // 
            // pnlErroDigital, lblErroCaptura
            // 
            this.pnlErroDigital.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlErroDigital.BackColor = System.Drawing.Color.FromArgb(139, 30, 30);
            this.pnlErroDigital.Controls.Add(this.lblErroCaptura);
            this.pnlErroDigital.Location = new System.Drawing.Point(135, 495);
            this.pnlErroDigital.Name = "pnlErroDigital";
            this.pnlErroDigital.Size = new System.Drawing.Size(530, 50);
            this.pnlErroDigital.Visible = false;
            this.lblErroCaptura.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblErroCaptura.Font = new System.Drawing.Font("Fira Sans", 11.25F);
            this.lblErroCaptura.ForeColor = System.Drawing.SystemColors.Window;
            this.lblErroCaptura.Name = "lblErroCaptura";
            this.lblErroCaptura.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CapturarDigital
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTituloSistema);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblTipoCaptura);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlMaoEsquerda);
            this.Controls.Add(this.pnlMaoDireita);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.btnRecapturarDigital);
            this.Controls.Add(this.btnResetarDispositivo);
            this.Controls.Add(this.btnFecharProcesso);
            this.Controls.Add(this.pnlErroDigital);
            this.Controls.Add(this.btnConfiguracao);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.lblNomeusuario);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.imgLogoValid);
            this.Controls.Add(this.imgLogoCliente);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CapturarDigital";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CapturarDigital";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CapturarDigital_FormClosing);
            this.Load += new System.EventHandler(this.CapturarDigital_Load);
            this.ResumeLayout(false);
        }

        private void InicializarTitulo(System.Windows.Forms.Label pLabel, string pTexto, float pTamanho, int pTopo)
        {
            pLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            pLabel.BackColor = System.Drawing.Color.Transparent;
            pLabel.Font = new System.Drawing.Font("Fira Sans", pTamanho, System.Drawing.FontStyle.Bold);
            pLabel.ForeColor = System.Drawing.SystemColors.Window;
            pLabel.Location = new System.Drawing.Point(100, pTopo);
            pLabel.Size = new System.Drawing.Size(600, (int)(pTamanho * 2));
            pLabel.Text = pTexto;
            pLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        private void InicializarTextoCaptura(System.Windows.Forms.Label pLabel, string pTexto)
        {
            pLabel.AutoSize = true;
            pLabel.BackColor = System.Drawing.Color.Transparent;
            pLabel.Font = new System.Drawing.Font("Fira Sans", 14F);
            pLabel.ForeColor = System.Drawing.SystemColors.Window;
            pLabel.Text = pTexto;
        }

        private void InicializarBotao(System.Windows.Forms.Button pBotao, string pTexto, int pEsquerda, System.EventHandler pClick)
        {
            pBotao.Anchor = System.Windows.Forms.AnchorStyles.None;
            pBotao.Location = new System.Drawing.Point(pEsquerda, 440);
            pBotao.BackColor = System.Drawing.Color.FromArgb(232, 238, 245);
            pBotao.Cursor = System.Windows.Forms.Cursors.Hand;
            pBotao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            pBotao.Font = new System.Drawing.Font("Fira Sans", 11F, System.Drawing.FontStyle.Bold);
            pBotao.ForeColor = System.Drawing.Color.FromArgb(29, 53, 87);
            pBotao.Size = new System.Drawing.Size(150, 40);
            pBotao.Text = pTexto;
            pBotao.UseVisualStyleBackColor = false;
            pBotao.Click += pClick;
        }

        private void InicializarBotaoTopo(System.Windows.Forms.Button pBotao, System.Drawing.Image pImagem, int pEsquerda, System.EventHandler pClick)
        {
            pBotao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pBotao.BackColor = System.Drawing.Color.Transparent;
            pBotao.BackgroundImage = pImagem;
            pBotao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pBotao.FlatAppearance.BorderSize = 0;
            pBotao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            pBotao.Location = new System.Drawing.Point(pEsquerda, 5);
            pBotao.Size = new System.Drawing.Size(28, 29);
            pBotao.TabStop = false;
            pBotao.UseVisualStyleBackColor = false;
            pBotao.Click += pClick;
        }

        /// <summary>
        /// One finger in column pColuna of its hand: the plain box and its three hidden marks.
        /// </summary>
        private void InicializarSinalDigital(System.Windows.Forms.Panel pMao, int pColuna, EnumINFO.Biometrias pDedo, params System.Windows.Forms.PictureBox[] pSinais)
        {
            for (int i = 0; i < pSinais.Length; i++)
            {
                pSinais[i].BackColor = i == 0 ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(29, 53, 87);
                pSinais[i].BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                pSinais[i].BorderStyle = i == 0 ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
                pSinais[i].Cursor = System.Windows.Forms.Cursors.Hand;
                pSinais[i].Location = new System.Drawing.Point(8 + pColuna * 38, 5);
                pSinais[i].Size = new System.Drawing.Size(30, 30);
                pSinais[i].Tag = pDedo;
                pSinais[i].Visible = i == 0;
                pSinais[i].Click += new System.EventHandler(this.pnlSinalCapDigital_Click);
                pMao.Controls.Add(pSinais[i]);
            }
        }

        #endregion
    }
}
