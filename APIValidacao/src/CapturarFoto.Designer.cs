/*
 * Designer part of CapturarFoto: the background with titles, logos and labels, the camera preview,
 * the capture button, the close button and the error panel.
 */
namespace APIValidacao
{
    partial class CapturarFoto
    {
        #region Componentes

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox imgLogoCliente;
        private System.Windows.Forms.PictureBox imgLogoValid;
        private System.Windows.Forms.Label lblTituloSistema;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTipoCaptura;
        private System.Windows.Forms.Label lblNomeusuario;
        private System.Windows.Forms.Label lblVersao;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The camera preview, refreshed by tmrPreview, and then the photo taken.
        /// </summary>
        public System.Windows.Forms.PictureBox picFoto;
        private System.Windows.Forms.Button btnCapturarFoto;
        private System.Windows.Forms.Button btnFechar;
        private System.Windows.Forms.Panel pnlErroFoto;
        public System.Windows.Forms.Label lblErroCaptura;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer tmrPreview;

        #endregion Componentes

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.picFoto = new System.Windows.Forms.PictureBox();
            this.btnCapturarFoto = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.pnlErroFoto = new System.Windows.Forms.Panel();
            this.lblErroCaptura = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmrPreview = new System.Windows.Forms.Timer(this.components);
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
            this.imgLogoValid.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.imgLogoValid.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoValid.Location = new System.Drawing.Point(625, 523);
            this.imgLogoValid.Name = "imgLogoValid";
            this.imgLogoValid.Size = new System.Drawing.Size(122, 47);
            // 
            // lblTituloSistema, label2, lblTipoCaptura: white centred titles
            // 
            foreach (var titulo in new[] { this.lblTituloSistema, this.label2, this.lblTipoCaptura })
            {
                titulo.Anchor = System.Windows.Forms.AnchorStyles.Top;
                titulo.BackColor = System.Drawing.Color.Transparent;
                titulo.ForeColor = System.Drawing.SystemColors.Window;
                titulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            this.lblTituloSistema.Font = new System.Drawing.Font("Fira Sans", 20F, System.Drawing.FontStyle.Bold);
            this.lblTituloSistema.Location = new System.Drawing.Point(100, 32);
            this.lblTituloSistema.Size = new System.Drawing.Size(600, 40);
            this.lblTituloSistema.Text = "SISTEMA DE VALIDAÇÃO";
            this.label2.Font = new System.Drawing.Font("Fira Sans", 28F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(100, 97);
            this.label2.Size = new System.Drawing.Size(600, 56);
            this.label2.Text = "CAPTURA DE FOTO";
            this.lblTipoCaptura.Font = new System.Drawing.Font("Fira Sans", 14F, System.Drawing.FontStyle.Bold);
            this.lblTipoCaptura.Location = new System.Drawing.Point(100, 67);
            this.lblTipoCaptura.Size = new System.Drawing.Size(600, 28);
            this.lblTipoCaptura.Text = "VALIDAÇÃO DO {0}";
            // 
            // lblNomeusuario, lblVersao
            // 
            this.lblNomeusuario.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblNomeusuario.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeusuario.Font = new System.Drawing.Font("Fira Sans", 12F);
            this.lblNomeusuario.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeusuario.Location = new System.Drawing.Point(280, 12);
            this.lblNomeusuario.Size = new System.Drawing.Size(434, 19);
            this.lblNomeusuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblVersao.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Fira Sans", 8F);
            this.lblVersao.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersao.Location = new System.Drawing.Point(747, 575);
            // 
            // panel1, picFoto: the camera
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.picFoto);
            this.panel1.Location = new System.Drawing.Point(240, 155);
            this.panel1.Size = new System.Drawing.Size(320, 270);
            this.picFoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picFoto.Name = "picFoto";
            this.picFoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFoto.TabStop = false;
            // 
            // btnCapturarFoto
            // 
            this.btnCapturarFoto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCapturarFoto.BackColor = System.Drawing.Color.FromArgb(232, 238, 245);
            this.btnCapturarFoto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCapturarFoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCapturarFoto.Font = new System.Drawing.Font("Fira Sans", 11F, System.Drawing.FontStyle.Bold);
            this.btnCapturarFoto.ForeColor = System.Drawing.Color.FromArgb(29, 53, 87);
            this.btnCapturarFoto.Location = new System.Drawing.Point(325, 440);
            this.btnCapturarFoto.Size = new System.Drawing.Size(150, 40);
            this.btnCapturarFoto.Text = "CAPTURAR";
            this.btnCapturarFoto.UseVisualStyleBackColor = false;
            this.btnCapturarFoto.Click += new System.EventHandler(this.btnCapturarFoto_Click);
            // 
            // btnFechar
            // 
            this.btnFechar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFechar.BackColor = System.Drawing.Color.Transparent;
            this.btnFechar.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Fechar;
            this.btnFechar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFechar.FlatAppearance.BorderSize = 0;
            this.btnFechar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFechar.Location = new System.Drawing.Point(754, 5);
            this.btnFechar.Size = new System.Drawing.Size(28, 29);
            this.btnFechar.TabStop = false;
            this.btnFechar.UseVisualStyleBackColor = false;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // pnlErroFoto, lblErroCaptura
            // 
            this.pnlErroFoto.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlErroFoto.BackColor = System.Drawing.Color.FromArgb(139, 30, 30);
            this.pnlErroFoto.Controls.Add(this.lblErroCaptura);
            this.pnlErroFoto.Location = new System.Drawing.Point(135, 495);
            this.pnlErroFoto.Size = new System.Drawing.Size(530, 50);
            this.pnlErroFoto.Visible = false;
            this.lblErroCaptura.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblErroCaptura.Font = new System.Drawing.Font("Fira Sans", 11.25F);
            this.lblErroCaptura.ForeColor = System.Drawing.SystemColors.Window;
            this.lblErroCaptura.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrPreview
            // 
            this.tmrPreview.Interval = 200;
            this.tmrPreview.Tick += new System.EventHandler(this.tmrPreview_Tick);
            // 
            // CapturarFoto
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTituloSistema, this.label2, this.lblTipoCaptura, this.panel1, this.btnCapturarFoto, this.pnlErroFoto, this.btnFechar, this.lblNomeusuario, this.lblVersao, this.imgLogoValid, this.imgLogoCliente, this.pictureBox1 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CapturarFoto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CapturarFoto";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CapturarFoto_FormClosing);
            this.Load += new System.EventHandler(this.CapturarFoto_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
