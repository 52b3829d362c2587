/*
 * Builds a modal-style message box from a message kind, a text and an optional caption. The
 * constructor shows exactly one icon panel and either Ok alone or Sim/Não, then shows or hides the
 * "don't show again" check box. The caller reads DialogResult and NaoExibirNovamenteExtaMensagem
 * after the form closes. On the first Paint, the form measures the text and, if it overflows the
 * label, enlarges the label and the form and moves the check box and the buttons down. Activated
 * gives the default focus to Ok or to Não.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace APIUtilidades
{
    /// <summary>
    /// Classe para tratar mensagens do sistema
    /// </summary>
    public class frmMensagem : Form
    {
        /// <summary>
        /// Set on the first Paint so that the resizing in FrmMensagem_Paint runs only once and
        /// later repaints skip it.
        /// </summary>
        private bool lBolCarregou;
        /// <summary>
        /// Kept in step with the check box by its CheckedChanged handler and exposed through
        /// NaoExibirNovamenteExtaMensagem.
        /// </summary>
        private bool lbolNaoExibirNovamenteEstaMensagem;

        private IContainer components;
        private Button btnOk;
        private Button btnSim;
        private Button btnNao;
        private Label lblMensagem;
        private Panel ImgInformation;
        private Panel ImgCritical;
        private Panel ImgErro;
        private Panel ImgQuestion;
        private CheckBox chkNaoExibirNovamenteEstaMensagem;

        #region Atributos públicos
        /// <summary>
        /// Ptopriedade que expõe se deve mostrar novamente a mensagem
        /// </summary>
        public bool NaoExibirNovamenteExtaMensagem
        {
            // Stays false unless the user ticks the box, which is visible only when the
            // constructor was asked to show it.
            get { return lbolNaoExibirNovamenteEstaMensagem; }
        }
        #endregion

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="pTpMensagem">Tipo da mensagem</param>
        /// <param name="pstrMensagem">Corpo da mensagem</param>
        /// <param name="pstrNomeProjeto">Nome do projeto</param>
        /// <param name="pExibirCheckNaoMostrarMsgNovamente">Indica se deve exibir o check de não mais exibir a mesma mensagem</param>
        public frmMensagem(TipoImagemMensagem pTpMensagem, string pstrMensagem, string pstrNomeProjeto = null, bool pExibirCheckNaoMostrarMsgNovamente = false)
        {
            InitializeComponent();

            // A null name falls back to the fixed caption, while an empty string is kept, trimmed,
            // as an empty caption.
            if (pstrNomeProjeto != null)
                Text = pstrNomeProjeto.Trim();
            else
                Text = "Sistema de Validação";

            // pstrMensagem must not be null, since Trim is called on it directly.
            lblMensagem.Text = pstrMensagem.Trim();

            // Only Pergunta offers Sim/Não, and every other kind shows Ok. A value outside the
            // enum matches no case, so every designer panel and button stays visible.
            switch (pTpMensagem)
            {
                case TipoImagemMensagem.Critica:
                    fnControlaImagens(true, false, false, false);
                    fnControlaBotoes(true, false, false);
                    break;
                case TipoImagemMensagem.Pergunta:
                    fnControlaImagens(false, true, false, false);
                    fnControlaBotoes(false, true, true);
                    break;
                case TipoImagemMensagem.Informacao:
                    fnControlaImagens(false, false, true, false);
                    fnControlaBotoes(true, false, false);
                    break;
                case TipoImagemMensagem.Erro:
                    fnControlaImagens(false, false, false, true);
                    fnControlaBotoes(true, false, false);
                    break;
            }

            chkNaoExibirNovamenteEstaMensagem.Visible = pExibirCheckNaoMostrarMsgNovamente;
            // The box always starts unchecked, so the flag stays false unless the user changes it.
            chkNaoExibirNovamenteEstaMensagem.Checked = false;

            TopMost = true;
            BringToFront();
            Focus();
        }

        #region Métodos privados
        /// <summary>
        /// Método para controlar a exibição da imagem conforme o TipoImagemMensagem
        /// </summary>
        /// <param name="blnCritical">Indica se tem que exibir a imagem crítica</param>
        /// <param name="blnQuestion">Indica se tem que exibir a imagem questao</param>
        /// <param name="blnInformation">Indica se tem que exibir a imagem informação</param>
        /// <param name="blnErro">Indica se tem que exibir a imagem de erro</param>
        private void fnControlaImagens(bool blnCritical, bool blnQuestion, bool blnInformation, bool blnErro)
        {
            ImgCritical.Visible = blnCritical;
            ImgQuestion.Visible = blnQuestion;
            ImgInformation.Visible = blnInformation;
            ImgErro.Visible = blnErro;
        }

        /// <summary>
        /// Método para controlar os botões conforme o TipoImagemMensagem
        /// </summary>
        /// <param name="blnOk">Indica se tem que exibir o botão OK</param>
        /// <param name="blnSim">Indica se tem que exibir o botão Sim</param>
        /// <param name="blnNao">Indica se tem que exibir o botão Não></param>
        private void fnControlaBotoes(bool blnOk, bool blnSim, bool blnNao)
        {
            btnOk.Visible = blnOk;
            btnSim.Visible = blnSim;
            btnNao.Visible = blnNao;
        }
        #endregion

        #region Eventos da classe
        /// <summary>
        /// Each button handler tells the caller which choice was made through DialogResult: OK
        /// here, and Yes and No in the two handlers below.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.OK;
        }

        private void btnSim_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Yes;
        }

        private void btnNao_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.No;
        }

        private void FrmMensagem_Activated(object sender, EventArgs e)
        {
            // For Pergunta, Ok is hidden, so focus lands on Não and pressing Enter answers No.
            if (btnOk.Visible)
                btnOk.Focus();
            else if (btnNao.Visible)
                btnNao.Focus();
        }

        private void chkNaoExibirNovamenteEstaMensagem_CheckedChanged(object sender, EventArgs e)
        {
            lbolNaoExibirNovamenteEstaMensagem = chkNaoExibirNovamenteEstaMensagem.Checked;
        }

        private void FrmMensagem_Paint(object sender, PaintEventArgs e)
        {
            if (lBolCarregou == false)
            {
                lBolCarregou = true;

                // The paint Graphics belongs to the framework, which goes on using it after this
                // handler, so it is not disposed here.
                Graphics lobjGraphics = e.Graphics;

                // Measures the text wrapped at 308, the width the label gets below, to get the
                // height it needs. The auto-sized label is as wide as its text, so its own
                // width would never wrap a long line.
                SizeF lobjSize = lobjGraphics.MeasureString(lblMensagem.Text, lblMensagem.Font, 308);//Tamanho da mensagem

                // Counts carriage returns. For example, "a\r\nb\r\nc" splits into 3 pieces,
                // which gives 2, and one font line height is added per break.
                int lintEnters = lblMensagem.Text.Split('\r').Length - 1;//Quantidade de enters na mensagem

                lobjSize.Height = lobjSize.Height + (lintEnters * lblMensagem.Font.GetHeight(lobjGraphics));

                // The label grows only when the text needs more height than it has now.
                // Otherwise AutoSize is turned back on.
                if (lobjSize.Height > lblMensagem.Size.Height)
                {
                    // The width is fixed at 308 so the text wraps, and the new height is the
                    // measured height plus one extra line.
                    lblMensagem.AutoSize = false;
                    lblMensagem.Width = 308;
                    int lintFontHeight = (int)(lobjSize.Height + lblMensagem.Font.GetHeight(lobjGraphics));

                    lblMensagem.Size = new Size(lblMensagem.Width, lintFontHeight);

                    // The form height follows the label. For example, a label 60 high gives a
                    // form 180 high.
                    Size = new Size(Width, lblMensagem.Size.Height + 120);

                    // Buttons keep their designer top of 80, and the check box its top of 63,
                    // when the label is 51 high and move down by any excess. For example, a
                    // label 91 high puts the buttons at 120.
                    btnOk.Top = 80 + (lblMensagem.Size.Height - 51);
                    btnSim.Top = 80 + (lblMensagem.Size.Height - 51);
                    btnNao.Top = 80 + (lblMensagem.Size.Height - 51);
                    chkNaoExibirNovamenteEstaMensagem.Top = 63 + (lblMensagem.Size.Height - 51);
                }
                else
                {
                    lblMensagem.AutoSize = true;
                }
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check is what keeps
        /// this call from failing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The four icon panels share the location (12,13) and the size 50x51, so they overlap, and
        /// only their visibility decides which icon shows. The Ok button sits between Sim and Não
        /// at the same top.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.btnSim = new Button();
            this.btnNao = new Button();
            this.lblMensagem = new Label();
            this.ImgInformation = new Panel();
            this.ImgCritical = new Panel();
            this.ImgErro = new Panel();
            this.chkNaoExibirNovamenteEstaMensagem = new CheckBox();
            this.ImgQuestion = new Panel();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(189, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(88, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnSim
            // 
            this.btnSim.Location = new Point(95, 80);
            this.btnSim.Name = "btnSim";
            this.btnSim.Size = new Size(88, 23);
            this.btnSim.TabIndex = 1;
            this.btnSim.Text = "&Sim";
            this.btnSim.UseVisualStyleBackColor = true;
            this.btnSim.Click += new EventHandler(this.btnSim_Click);
            // 
            // btnNao
            // 
            this.btnNao.Location = new Point(283, 80);
            this.btnNao.Name = "btnNao";
            this.btnNao.Size = new Size(88, 23);
            this.btnNao.TabIndex = 2;
            this.btnNao.Text = "&Não";
            this.btnNao.UseVisualStyleBackColor = true;
            this.btnNao.Click += new EventHandler(this.btnNao_Click);
            // 
            // lblMensagem
            // 
            this.lblMensagem.AutoSize = true;
            this.lblMensagem.Location = new Point(78, 10);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new Size(65, 13);
            this.lblMensagem.TabIndex = 3;
            this.lblMensagem.Text = "[Mensagem]";
            // 
            // ImgInformation
            // 
            this.ImgInformation.BackColor = Color.Transparent;
            this.ImgInformation.BackgroundImage = Properties.Resources.ImgInformation_BackgroundImage;
            this.ImgInformation.BackgroundImageLayout = ImageLayout.Stretch;
            this.ImgInformation.Location = new Point(12, 13);
            this.ImgInformation.Name = "ImgInformation";
            this.ImgInformation.Size = new Size(50, 51);
            this.ImgInformation.TabIndex = 4;
            // 
            // ImgCritical
            // 
            this.ImgCritical.BackColor = Color.Transparent;
            this.ImgCritical.BackgroundImage = Properties.Resources.ImgCritical_BackgroundImage;
            this.ImgCritical.BackgroundImageLayout = ImageLayout.Stretch;
            this.ImgCritical.Location = new Point(12, 13);
            this.ImgCritical.Name = "ImgCritical";
            this.ImgCritical.Size = new Size(50, 51);
            this.ImgCritical.TabIndex = 5;
            // 
            // ImgErro
            // 
            this.ImgErro.BackColor = Color.Transparent;
            this.ImgErro.BackgroundImage = Properties.Resources.ImgErro_BackgroundImage;
            this.ImgErro.BackgroundImageLayout = ImageLayout.Stretch;
            this.ImgErro.Location = new Point(12, 13);
            this.ImgErro.Name = "ImgErro";
            this.ImgErro.Size = new Size(50, 51);
            this.ImgErro.TabIndex = 6;
            // 
            // chkNaoExibirNovamenteEstaMensagem
            // 
            this.chkNaoExibirNovamenteEstaMensagem.AutoSize = true;
            this.chkNaoExibirNovamenteEstaMensagem.BackColor = Color.Transparent;
            this.chkNaoExibirNovamenteEstaMensagem.ForeColor = SystemColors.ActiveCaptionText;
            this.chkNaoExibirNovamenteEstaMensagem.Location = new Point(81, 63);
            this.chkNaoExibirNovamenteEstaMensagem.Name = "chkNaoExibirNovamenteEstaMensagem";
            this.chkNaoExibirNovamenteEstaMensagem.Size = new Size(206, 17);
            this.chkNaoExibirNovamenteEstaMensagem.TabIndex = 7;
            this.chkNaoExibirNovamenteEstaMensagem.Text = "Não exibir novamente esta mensagem";
            this.chkNaoExibirNovamenteEstaMensagem.UseVisualStyleBackColor = false;
            this.chkNaoExibirNovamenteEstaMensagem.CheckedChanged += new EventHandler(this.chkNaoExibirNovamenteEstaMensagem_CheckedChanged);
            // 
            // ImgQuestion
            // 
            this.ImgQuestion.BackgroundImage = Properties.Resources.ImgQuestion_BackgroundImage;
            this.ImgQuestion.BackgroundImageLayout = ImageLayout.Stretch;
            this.ImgQuestion.Location = new Point(12, 13);
            this.ImgQuestion.Name = "ImgQuestion";
            this.ImgQuestion.Size = new Size(50, 51);
            this.ImgQuestion.TabIndex = 6;
            // 
            // frmMensagem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(422, 119);
            this.Controls.Add(this.chkNaoExibirNovamenteEstaMensagem);
            this.Controls.Add(this.ImgQuestion);
            this.Controls.Add(this.ImgErro);
            this.Controls.Add(this.ImgCritical);
            this.Controls.Add(this.ImgInformation);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.btnNao);
            this.Controls.Add(this.btnSim);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "frmMensagem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "[Nome do Sistema]";
            this.Activated += new EventHandler(this.FrmMensagem_Activated);
            this.Paint += new PaintEventHandler(this.FrmMensagem_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Enumerador

        /// <summary>
        /// Picks the icon and button set in the constructor.
        /// </summary>
        public enum TipoImagemMensagem
        {
            Critica = 0,
            Pergunta = 1,
            Informacao = 2,
            Erro = 3
        }
        #endregion
    }
}
