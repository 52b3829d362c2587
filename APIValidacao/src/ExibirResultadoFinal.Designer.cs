namespace APIValidacao
{
    partial class ExibirResultadoFinal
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExibirResultadoFinal));
            this.lblIdentBioCandidato = new System.Windows.Forms.Label();
            this.lblRecoFacialCandidato = new System.Windows.Forms.Label();
            this.lblRecoFacialProfissional = new System.Windows.Forms.Label();
            this.lblCandidato = new System.Windows.Forms.Label();
            this.lblProfissional = new System.Windows.Forms.Label();
            this.lblNomeusuario = new System.Windows.Forms.Label();
            this.lblTituloSistema = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.lblIdentBioProfissional = new System.Windows.Forms.Label();
            this.txtFacialProfissional = new System.Windows.Forms.Label();
            this.txtBioProfissional = new System.Windows.Forms.Label();
            this.txtFacialCandidato = new System.Windows.Forms.Label();
            this.txtBioCandidato = new System.Windows.Forms.Label();
            this.flowRecoFacialProfissional = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCopyFaceProfissional = new System.Windows.Forms.Button();
            this.flowIdentBioProfissional = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCopyBioProfissional = new System.Windows.Forms.Button();
            this.flowRecoFacialCandidato = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCopyFaceCandidato = new System.Windows.Forms.Button();
            this.flowIdentBioCandidato = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCopyBioCandidato = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnMensagem = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.btnFechar = new System.Windows.Forms.Button();
            this.btnConfiguracao = new System.Windows.Forms.Button();
            this.btnFecharProcesso = new System.Windows.Forms.Button();
            this.imgLogoValid = new System.Windows.Forms.PictureBox();
            this.imgLogoCliente = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnResultadoIHCandidato = new System.Windows.Forms.Panel();
            this.lblResultadoIHCandidato = new System.Windows.Forms.Label();
            this.pnResultadoIHProfissonal = new System.Windows.Forms.Panel();
            this.lblResultadoIHProfissonal = new System.Windows.Forms.Label();
            this.lblProfissonalIH = new System.Windows.Forms.Label();
            this.lblCandidatoIH = new System.Windows.Forms.Label();
            this.flowRecoFacialProfissional.SuspendLayout();
            this.flowIdentBioProfissional.SuspendLayout();
            this.flowRecoFacialCandidato.SuspendLayout();
            this.flowIdentBioCandidato.SuspendLayout();
            this.pnMensagem.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnResultadoIHCandidato.SuspendLayout();
            this.pnResultadoIHProfissonal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIdentBioCandidato
            // 
            this.lblIdentBioCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblIdentBioCandidato.AutoSize = true;
            this.lblIdentBioCandidato.BackColor = System.Drawing.Color.Transparent;
            this.lblIdentBioCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.25F);
            this.lblIdentBioCandidato.ForeColor = System.Drawing.SystemColors.Window;
            this.lblIdentBioCandidato.Location = new System.Drawing.Point(388, 330);
            this.lblIdentBioCandidato.Name = "lblIdentBioCandidato";
            this.lblIdentBioCandidato.Size = new System.Drawing.Size(199, 22);
            this.lblIdentBioCandidato.TabIndex = 90;
            this.lblIdentBioCandidato.Text = "Identificação Biometrica";
            // 
            // lblRecoFacialCandidato
            // 
            this.lblRecoFacialCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblRecoFacialCandidato.AutoSize = true;
            this.lblRecoFacialCandidato.BackColor = System.Drawing.Color.Transparent;
            this.lblRecoFacialCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.25F);
            this.lblRecoFacialCandidato.ForeColor = System.Drawing.SystemColors.Window;
            this.lblRecoFacialCandidato.Location = new System.Drawing.Point(388, 270);
            this.lblRecoFacialCandidato.Name = "lblRecoFacialCandidato";
            this.lblRecoFacialCandidato.Size = new System.Drawing.Size(197, 22);
            this.lblRecoFacialCandidato.TabIndex = 88;
            this.lblRecoFacialCandidato.Text = "Reconhecimento Facial";
            // 
            // lblRecoFacialProfissional
            // 
            this.lblRecoFacialProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblRecoFacialProfissional.AutoSize = true;
            this.lblRecoFacialProfissional.BackColor = System.Drawing.Color.Transparent;
            this.lblRecoFacialProfissional.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.25F);
            this.lblRecoFacialProfissional.ForeColor = System.Drawing.SystemColors.Window;
            this.lblRecoFacialProfissional.Location = new System.Drawing.Point(76, 270);
            this.lblRecoFacialProfissional.Name = "lblRecoFacialProfissional";
            this.lblRecoFacialProfissional.Size = new System.Drawing.Size(197, 22);
            this.lblRecoFacialProfissional.TabIndex = 87;
            this.lblRecoFacialProfissional.Text = "Reconhecimento Facial";
            // 
            // lblCandidato
            // 
            this.lblCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblCandidato.AutoSize = true;
            this.lblCandidato.BackColor = System.Drawing.Color.Transparent;
            this.lblCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.lblCandidato.ForeColor = System.Drawing.SystemColors.Window;
            this.lblCandidato.Location = new System.Drawing.Point(387, 233);
            this.lblCandidato.Name = "lblCandidato";
            this.lblCandidato.Size = new System.Drawing.Size(111, 25);
            this.lblCandidato.TabIndex = 86;
            this.lblCandidato.Text = "Candidato";
            // 
            // lblProfissional
            // 
            this.lblProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblProfissional.AutoSize = true;
            this.lblProfissional.BackColor = System.Drawing.Color.Transparent;
            this.lblProfissional.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.lblProfissional.ForeColor = System.Drawing.SystemColors.Window;
            this.lblProfissional.Location = new System.Drawing.Point(75, 233);
            this.lblProfissional.Name = "lblProfissional";
            this.lblProfissional.Size = new System.Drawing.Size(124, 25);
            this.lblProfissional.TabIndex = 85;
            this.lblProfissional.Text = "Profissional";
            // 
            // lblNomeusuario
            // 
            this.lblNomeusuario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNomeusuario.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeusuario.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblNomeusuario.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeusuario.Location = new System.Drawing.Point(280, 12);
            this.lblNomeusuario.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblNomeusuario.Name = "lblNomeusuario";
            this.lblNomeusuario.Size = new System.Drawing.Size(434, 19);
            this.lblNomeusuario.TabIndex = 65;
            this.lblNomeusuario.Text = "NomeUsuario";
            this.lblNomeusuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTituloSistema
            // 
            this.lblTituloSistema.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTituloSistema.AutoSize = true;
            this.lblTituloSistema.BackColor = System.Drawing.Color.Transparent;
            this.lblTituloSistema.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.lblTituloSistema.ForeColor = System.Drawing.SystemColors.Window;
            this.lblTituloSistema.Location = new System.Drawing.Point(252, 126);
            this.lblTituloSistema.Name = "lblTituloSistema";
            this.lblTituloSistema.Size = new System.Drawing.Size(341, 31);
            this.lblTituloSistema.TabIndex = 39;
            this.lblTituloSistema.Text = "SISTEMA DE VALIDAÇÃO";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(250, 151);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(360, 55);
            this.label2.TabIndex = 79;
            this.label2.Text = "RESULTADOS";
            // 
            // lblVersao
            // 
            this.lblVersao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblVersao.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersao.Location = new System.Drawing.Point(747, 543);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(35, 13);
            this.lblVersao.TabIndex = 78;
            this.lblVersao.Text = "label5";
            // 
            // lblIdentBioProfissional
            // 
            this.lblIdentBioProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblIdentBioProfissional.AutoSize = true;
            this.lblIdentBioProfissional.BackColor = System.Drawing.Color.Transparent;
            this.lblIdentBioProfissional.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.25F);
            this.lblIdentBioProfissional.ForeColor = System.Drawing.SystemColors.Window;
            this.lblIdentBioProfissional.Location = new System.Drawing.Point(76, 330);
            this.lblIdentBioProfissional.Name = "lblIdentBioProfissional";
            this.lblIdentBioProfissional.Size = new System.Drawing.Size(199, 22);
            this.lblIdentBioProfissional.TabIndex = 89;
            this.lblIdentBioProfissional.Text = "Identificação Biometrica";
            // 
            // txtFacialProfissional
            // 
            this.txtFacialProfissional.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtFacialProfissional.AutoSize = true;
            this.txtFacialProfissional.BackColor = System.Drawing.Color.Transparent;
            this.txtFacialProfissional.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.txtFacialProfissional.ForeColor = System.Drawing.Color.White;
            this.txtFacialProfissional.Location = new System.Drawing.Point(3, 8);
            this.txtFacialProfissional.Name = "txtFacialProfissional";
            this.txtFacialProfissional.Size = new System.Drawing.Size(46, 18);
            this.txtFacialProfissional.TabIndex = 98;
            this.txtFacialProfissional.Text = "label3";
            // 
            // txtBioProfissional
            // 
            this.txtBioProfissional.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBioProfissional.AutoSize = true;
            this.txtBioProfissional.BackColor = System.Drawing.Color.Transparent;
            this.txtBioProfissional.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.txtBioProfissional.ForeColor = System.Drawing.Color.White;
            this.txtBioProfissional.Location = new System.Drawing.Point(3, 8);
            this.txtBioProfissional.Name = "txtBioProfissional";
            this.txtBioProfissional.Size = new System.Drawing.Size(46, 18);
            this.txtBioProfissional.TabIndex = 98;
            this.txtBioProfissional.Text = "label3";
            // 
            // txtFacialCandidato
            // 
            this.txtFacialCandidato.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtFacialCandidato.AutoSize = true;
            this.txtFacialCandidato.BackColor = System.Drawing.Color.Transparent;
            this.txtFacialCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.txtFacialCandidato.ForeColor = System.Drawing.Color.White;
            this.txtFacialCandidato.Location = new System.Drawing.Point(3, 8);
            this.txtFacialCandidato.Name = "txtFacialCandidato";
            this.txtFacialCandidato.Size = new System.Drawing.Size(46, 18);
            this.txtFacialCandidato.TabIndex = 98;
            this.txtFacialCandidato.Text = "label3";
            // 
            // txtBioCandidato
            // 
            this.txtBioCandidato.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBioCandidato.AutoSize = true;
            this.txtBioCandidato.BackColor = System.Drawing.Color.Transparent;
            this.txtBioCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.txtBioCandidato.ForeColor = System.Drawing.Color.White;
            this.txtBioCandidato.Location = new System.Drawing.Point(3, 8);
            this.txtBioCandidato.Name = "txtBioCandidato";
            this.txtBioCandidato.Size = new System.Drawing.Size(46, 18);
            this.txtBioCandidato.TabIndex = 98;
            this.txtBioCandidato.Text = "label3";
            // 
            // flowRecoFacialProfissional
            // 
            this.flowRecoFacialProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowRecoFacialProfissional.AutoSize = true;
            this.flowRecoFacialProfissional.BackColor = System.Drawing.Color.Transparent;
            this.flowRecoFacialProfissional.Controls.Add(this.txtFacialProfissional);
            this.flowRecoFacialProfissional.Controls.Add(this.btnCopyFaceProfissional);
            this.flowRecoFacialProfissional.ForeColor = System.Drawing.Color.Transparent;
            this.flowRecoFacialProfissional.Location = new System.Drawing.Point(79, 291);
            this.flowRecoFacialProfissional.Name = "flowRecoFacialProfissional";
            this.flowRecoFacialProfissional.Size = new System.Drawing.Size(303, 36);
            this.flowRecoFacialProfissional.TabIndex = 103;
            // 
            // btnCopyFaceProfissional
            // 
            this.btnCopyFaceProfissional.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCopyFaceProfissional.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceProfissional.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Copiar;
            this.btnCopyFaceProfissional.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCopyFaceProfissional.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnCopyFaceProfissional.FlatAppearance.BorderSize = 0;
            this.btnCopyFaceProfissional.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceProfissional.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceProfissional.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyFaceProfissional.ForeColor = System.Drawing.Color.Black;
            this.btnCopyFaceProfissional.Location = new System.Drawing.Point(55, 3);
            this.btnCopyFaceProfissional.Name = "btnCopyFaceProfissional";
            this.btnCopyFaceProfissional.Size = new System.Drawing.Size(28, 29);
            this.btnCopyFaceProfissional.TabIndex = 1;
            this.btnCopyFaceProfissional.UseVisualStyleBackColor = false;
            this.btnCopyFaceProfissional.Click += new System.EventHandler(this.btnCopyFaceProfissional_Click);
            this.btnCopyFaceProfissional.MouseEnter += new System.EventHandler(this.btnCopyFaceProfissional_MouseEnter);
            // 
            // flowIdentBioProfissional
            // 
            this.flowIdentBioProfissional.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowIdentBioProfissional.AutoSize = true;
            this.flowIdentBioProfissional.BackColor = System.Drawing.Color.Transparent;
            this.flowIdentBioProfissional.Controls.Add(this.txtBioProfissional);
            this.flowIdentBioProfissional.Controls.Add(this.btnCopyBioProfissional);
            this.flowIdentBioProfissional.Location = new System.Drawing.Point(79, 358);
            this.flowIdentBioProfissional.Name = "flowIdentBioProfissional";
            this.flowIdentBioProfissional.Size = new System.Drawing.Size(303, 36);
            this.flowIdentBioProfissional.TabIndex = 104;
            // 
            // btnCopyBioProfissional
            // 
            this.btnCopyBioProfissional.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioProfissional.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Copiar;
            this.btnCopyBioProfissional.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCopyBioProfissional.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnCopyBioProfissional.FlatAppearance.BorderSize = 0;
            this.btnCopyBioProfissional.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioProfissional.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioProfissional.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyBioProfissional.ForeColor = System.Drawing.Color.Black;
            this.btnCopyBioProfissional.Location = new System.Drawing.Point(55, 3);
            this.btnCopyBioProfissional.Name = "btnCopyBioProfissional";
            this.btnCopyBioProfissional.Size = new System.Drawing.Size(28, 29);
            this.btnCopyBioProfissional.TabIndex = 3;
            this.btnCopyBioProfissional.UseVisualStyleBackColor = false;
            this.btnCopyBioProfissional.Click += new System.EventHandler(this.btnCopyBioProfissional_Click);
            this.btnCopyBioProfissional.MouseEnter += new System.EventHandler(this.btnCopyBioProfissional_MouseEnter);
            // 
            // flowRecoFacialCandidato
            // 
            this.flowRecoFacialCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowRecoFacialCandidato.AutoSize = true;
            this.flowRecoFacialCandidato.BackColor = System.Drawing.Color.Transparent;
            this.flowRecoFacialCandidato.Controls.Add(this.txtFacialCandidato);
            this.flowRecoFacialCandidato.Controls.Add(this.btnCopyFaceCandidato);
            this.flowRecoFacialCandidato.Location = new System.Drawing.Point(394, 292);
            this.flowRecoFacialCandidato.Name = "flowRecoFacialCandidato";
            this.flowRecoFacialCandidato.Size = new System.Drawing.Size(303, 36);
            this.flowRecoFacialCandidato.TabIndex = 105;
            // 
            // btnCopyFaceCandidato
            // 
            this.btnCopyFaceCandidato.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceCandidato.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Copiar;
            this.btnCopyFaceCandidato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCopyFaceCandidato.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnCopyFaceCandidato.FlatAppearance.BorderSize = 0;
            this.btnCopyFaceCandidato.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceCandidato.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopyFaceCandidato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyFaceCandidato.ForeColor = System.Drawing.Color.Black;
            this.btnCopyFaceCandidato.Location = new System.Drawing.Point(55, 3);
            this.btnCopyFaceCandidato.Name = "btnCopyFaceCandidato";
            this.btnCopyFaceCandidato.Size = new System.Drawing.Size(28, 29);
            this.btnCopyFaceCandidato.TabIndex = 2;
            this.btnCopyFaceCandidato.UseVisualStyleBackColor = false;
            this.btnCopyFaceCandidato.Click += new System.EventHandler(this.btnCopyFaceCandidato_Click);
            this.btnCopyFaceCandidato.MouseEnter += new System.EventHandler(this.btnCopyFaceCandidato_MouseEnter);
            // 
            // flowIdentBioCandidato
            // 
            this.flowIdentBioCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowIdentBioCandidato.AutoSize = true;
            this.flowIdentBioCandidato.BackColor = System.Drawing.Color.Transparent;
            this.flowIdentBioCandidato.Controls.Add(this.txtBioCandidato);
            this.flowIdentBioCandidato.Controls.Add(this.btnCopyBioCandidato);
            this.flowIdentBioCandidato.Location = new System.Drawing.Point(394, 358);
            this.flowIdentBioCandidato.Name = "flowIdentBioCandidato";
            this.flowIdentBioCandidato.Size = new System.Drawing.Size(303, 36);
            this.flowIdentBioCandidato.TabIndex = 106;
            // 
            // btnCopyBioCandidato
            // 
            this.btnCopyBioCandidato.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioCandidato.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Copiar;
            this.btnCopyBioCandidato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCopyBioCandidato.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnCopyBioCandidato.FlatAppearance.BorderSize = 0;
            this.btnCopyBioCandidato.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioCandidato.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopyBioCandidato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyBioCandidato.ForeColor = System.Drawing.Color.Black;
            this.btnCopyBioCandidato.Location = new System.Drawing.Point(55, 3);
            this.btnCopyBioCandidato.Name = "btnCopyBioCandidato";
            this.btnCopyBioCandidato.Size = new System.Drawing.Size(28, 29);
            this.btnCopyBioCandidato.TabIndex = 4;
            this.btnCopyBioCandidato.UseVisualStyleBackColor = false;
            this.btnCopyBioCandidato.Click += new System.EventHandler(this.btnCopyBioCandidato_Click);
            this.btnCopyBioCandidato.MouseEnter += new System.EventHandler(this.btnCopyBioCandidato_MouseEnter);
            // 
            // pnMensagem
            // 
            this.pnMensagem.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnMensagem.BackColor = System.Drawing.Color.Transparent;
            this.pnMensagem.BackgroundImage = global::APIValidacao.Properties.Resources.Mensagem_Sucesso;
            this.pnMensagem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnMensagem.Controls.Add(this.tableLayoutPanel2);
            this.pnMensagem.Location = new System.Drawing.Point(205, 466);
            this.pnMensagem.Margin = new System.Windows.Forms.Padding(2);
            this.pnMensagem.Name = "pnMensagem";
            this.pnMensagem.Size = new System.Drawing.Size(398, 49);
            this.pnMensagem.TabIndex = 108;
            this.pnMensagem.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.lblMensagem, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(393, 46);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblMensagem
            // 
            this.lblMensagem.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMensagem.AutoSize = true;
            this.lblMensagem.BackColor = System.Drawing.Color.Transparent;
            this.lblMensagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.lblMensagem.ForeColor = System.Drawing.Color.White;
            this.lblMensagem.Location = new System.Drawing.Point(177, 14);
            this.lblMensagem.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(38, 18);
            this.lblMensagem.TabIndex = 34;
            this.lblMensagem.Text = "label";
            this.lblMensagem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMensagem.Visible = false;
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
            this.btnFechar.Location = new System.Drawing.Point(754, 5);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(28, 29);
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
            this.btnConfiguracao.Location = new System.Drawing.Point(720, 5);
            this.btnConfiguracao.Name = "btnConfiguracao";
            this.btnConfiguracao.Size = new System.Drawing.Size(28, 29);
            this.btnConfiguracao.TabIndex = 5;
            this.btnConfiguracao.UseVisualStyleBackColor = false;
            this.btnConfiguracao.Click += new System.EventHandler(this.btnConfiguracao_Click);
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
            this.btnFecharProcesso.Location = new System.Drawing.Point(275, 389);
            this.btnFecharProcesso.Name = "btnFecharProcesso";
            this.btnFecharProcesso.Size = new System.Drawing.Size(258, 74);
            this.btnFecharProcesso.TabIndex = 5;
            this.btnFecharProcesso.UseVisualStyleBackColor = false;
            this.btnFecharProcesso.Click += new System.EventHandler(this.btnFecharProcesso_Click);
            // 
            // imgLogoValid
            // 
            this.imgLogoValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.imgLogoValid.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoValid.Location = new System.Drawing.Point(625, 523);
            this.imgLogoValid.Name = "imgLogoValid";
            this.imgLogoValid.Size = new System.Drawing.Size(122, 47);
            this.imgLogoValid.TabIndex = 77;
            this.imgLogoValid.TabStop = false;
            // 
            // imgLogoCliente
            // 
            this.imgLogoCliente.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoCliente.Location = new System.Drawing.Point(2, 2);
            this.imgLogoCliente.Name = "imgLogoCliente";
            this.imgLogoCliente.Size = new System.Drawing.Size(122, 74);
            this.imgLogoCliente.TabIndex = 76;
            this.imgLogoCliente.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::APIValidacao.Properties.Resources.Fundo_Sistema_Validacao;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(800, 600);
            this.pictureBox1.TabIndex = 37;
            this.pictureBox1.TabStop = false;
            // 
            // pnResultadoIHCandidato
            // 
            this.pnResultadoIHCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnResultadoIHCandidato.BackColor = System.Drawing.Color.Transparent;
            this.pnResultadoIHCandidato.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnResultadoIHCandidato.BackgroundImage")));
            this.pnResultadoIHCandidato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnResultadoIHCandidato.Controls.Add(this.lblResultadoIHCandidato);
            this.pnResultadoIHCandidato.Location = new System.Drawing.Point(73, 244);
            this.pnResultadoIHCandidato.Name = "pnResultadoIHCandidato";
            this.pnResultadoIHCandidato.Size = new System.Drawing.Size(624, 60);
            this.pnResultadoIHCandidato.TabIndex = 109;
            this.pnResultadoIHCandidato.Visible = false;
            // 
            // lblResultadoIHCandidato
            // 
            this.lblResultadoIHCandidato.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblResultadoIHCandidato.BackColor = System.Drawing.Color.Transparent;
            this.lblResultadoIHCandidato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultadoIHCandidato.ForeColor = System.Drawing.SystemColors.Window;
            this.lblResultadoIHCandidato.Location = new System.Drawing.Point(50, 0);
            this.lblResultadoIHCandidato.Name = "lblResultadoIHCandidato";
            this.lblResultadoIHCandidato.Size = new System.Drawing.Size(524, 60);
            this.lblResultadoIHCandidato.TabIndex = 34;
            this.lblResultadoIHCandidato.Text = "label";
            this.lblResultadoIHCandidato.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblResultadoIHCandidato.Visible = false;
            // 
            // pnResultadoIHProfissonal
            // 
            this.pnResultadoIHProfissonal.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnResultadoIHProfissonal.BackColor = System.Drawing.Color.Transparent;
            this.pnResultadoIHProfissonal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnResultadoIHProfissonal.BackgroundImage")));
            this.pnResultadoIHProfissonal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnResultadoIHProfissonal.Controls.Add(this.lblResultadoIHProfissonal);
            this.pnResultadoIHProfissonal.Location = new System.Drawing.Point(73, 336);
            this.pnResultadoIHProfissonal.Name = "pnResultadoIHProfissonal";
            this.pnResultadoIHProfissonal.Size = new System.Drawing.Size(624, 60);
            this.pnResultadoIHProfissonal.TabIndex = 110;
            this.pnResultadoIHProfissonal.Visible = false;
            // 
            // lblResultadoIHProfissonal
            // 
            this.lblResultadoIHProfissonal.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblResultadoIHProfissonal.BackColor = System.Drawing.Color.Transparent;
            this.lblResultadoIHProfissonal.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultadoIHProfissonal.ForeColor = System.Drawing.SystemColors.Window;
            this.lblResultadoIHProfissonal.Location = new System.Drawing.Point(50, 0);
            this.lblResultadoIHProfissonal.Name = "lblResultadoIHProfissonal";
            this.lblResultadoIHProfissonal.Size = new System.Drawing.Size(524, 60);
            this.lblResultadoIHProfissonal.TabIndex = 34;
            this.lblResultadoIHProfissonal.Text = "label";
            this.lblResultadoIHProfissonal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblResultadoIHProfissonal.Visible = false;
            // 
            // lblProfissonalIH
            // 
            this.lblProfissonalIH.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblProfissonalIH.AutoSize = true;
            this.lblProfissonalIH.BackColor = System.Drawing.Color.Transparent;
            this.lblProfissonalIH.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.lblProfissonalIH.ForeColor = System.Drawing.SystemColors.Window;
            this.lblProfissonalIH.Location = new System.Drawing.Point(74, 309);
            this.lblProfissonalIH.Name = "lblProfissonalIH";
            this.lblProfissonalIH.Size = new System.Drawing.Size(124, 25);
            this.lblProfissonalIH.TabIndex = 111;
            this.lblProfissonalIH.Text = "Profissional";
            // 
            // lblCandidatoIH
            // 
            this.lblCandidatoIH.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblCandidatoIH.AutoSize = true;
            this.lblCandidatoIH.BackColor = System.Drawing.Color.Transparent;
            this.lblCandidatoIH.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.lblCandidatoIH.ForeColor = System.Drawing.SystemColors.Window;
            this.lblCandidatoIH.Location = new System.Drawing.Point(74, 215);
            this.lblCandidatoIH.Name = "lblCandidatoIH";
            this.lblCandidatoIH.Size = new System.Drawing.Size(111, 25);
            this.lblCandidatoIH.TabIndex = 112;
            this.lblCandidatoIH.Text = "Candidato";
            // 
            // ExibirResultadoFinal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblCandidatoIH);
            this.Controls.Add(this.pnResultadoIHProfissonal);
            this.Controls.Add(this.lblProfissonalIH);
            this.Controls.Add(this.pnResultadoIHCandidato);
            this.Controls.Add(this.pnMensagem);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.btnConfiguracao);
            this.Controls.Add(this.flowRecoFacialProfissional);
            this.Controls.Add(this.lblNomeusuario);
            this.Controls.Add(this.flowIdentBioCandidato);
            this.Controls.Add(this.flowRecoFacialCandidato);
            this.Controls.Add(this.flowIdentBioProfissional);
            this.Controls.Add(this.lblProfissional);
            this.Controls.Add(this.lblCandidato);
            this.Controls.Add(this.lblRecoFacialCandidato);
            this.Controls.Add(this.lblRecoFacialProfissional);
            this.Controls.Add(this.lblIdentBioProfissional);
            this.Controls.Add(this.lblIdentBioCandidato);
            this.Controls.Add(this.btnFecharProcesso);
            this.Controls.Add(this.lblTituloSistema);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.imgLogoValid);
            this.Controls.Add(this.imgLogoCliente);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExibirResultadoFinal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "                 n              ";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.ExibirResultadoFinal_Load);
            this.flowRecoFacialProfissional.ResumeLayout(false);
            this.flowRecoFacialProfissional.PerformLayout();
            this.flowIdentBioProfissional.ResumeLayout(false);
            this.flowIdentBioProfissional.PerformLayout();
            this.flowRecoFacialCandidato.ResumeLayout(false);
            this.flowRecoFacialCandidato.PerformLayout();
            this.flowIdentBioCandidato.ResumeLayout(false);
            this.flowIdentBioCandidato.PerformLayout();
            this.pnMensagem.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnResultadoIHCandidato.ResumeLayout(false);
            this.pnResultadoIHProfissonal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIdentBioCandidato;
        private System.Windows.Forms.Label lblRecoFacialCandidato;
        private System.Windows.Forms.Label lblRecoFacialProfissional;
        private System.Windows.Forms.Label lblCandidato;
        private System.Windows.Forms.Label lblProfissional;
        private System.Windows.Forms.Button btnFecharProcesso;
        private System.Windows.Forms.Label lblNomeusuario;
        private System.Windows.Forms.Label lblTituloSistema;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVersao;
        private System.Windows.Forms.PictureBox imgLogoValid;
        private System.Windows.Forms.PictureBox imgLogoCliente;
        private System.Windows.Forms.Button btnCopyBioProfissional;
        private System.Windows.Forms.Label lblIdentBioProfissional;
        private System.Windows.Forms.Button btnConfiguracao;
        private System.Windows.Forms.Button btnFechar;
        private System.Windows.Forms.Label txtFacialProfissional;
        private System.Windows.Forms.Label txtBioProfissional;
        private System.Windows.Forms.Label txtFacialCandidato;
        private System.Windows.Forms.Label txtBioCandidato;
        private System.Windows.Forms.Button btnCopyFaceProfissional;
        private System.Windows.Forms.Button btnCopyFaceCandidato;
        private System.Windows.Forms.Button btnCopyBioCandidato;
        private System.Windows.Forms.FlowLayoutPanel flowRecoFacialProfissional;
        private System.Windows.Forms.FlowLayoutPanel flowIdentBioProfissional;
        private System.Windows.Forms.FlowLayoutPanel flowRecoFacialCandidato;
        private System.Windows.Forms.FlowLayoutPanel flowIdentBioCandidato;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnMensagem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        public System.Windows.Forms.Label lblMensagem;
        private System.Windows.Forms.Panel pnResultadoIHCandidato;
        public System.Windows.Forms.Label lblResultadoIHCandidato;
        private System.Windows.Forms.Panel pnResultadoIHProfissonal;
        public System.Windows.Forms.Label lblResultadoIHProfissonal;
        private System.Windows.Forms.Label lblProfissonalIH;
        private System.Windows.Forms.Label lblCandidatoIH;
    }
}
