/*
 * Sends one plain-text message built from the To, Subject and Body boxes and reports the result in
 * lblStatus instead of a dialog.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;

namespace QuadaBex
{
    /// <summary>
    /// Envia um e-mail pelo SMTP do QuadaBex.exe.config (system.net/mailSettings: servidor, porta e remetente)
    /// </summary>
    public partial class frmEnviaEmail : Form
    {
        public frmEnviaEmail()
        {
            InitializeComponent();
        }

        private void btnEnviar_Click(object sender, EventArgs e)
        {
            // A blank recipient stops here before any SMTP work, and a malformed address makes
            // To.Add throw, which puts its message in lblStatus.
            if (txtPara.Text.Trim() == "")
            {
                lblStatus.Text = "Informe o destinatário!";
                return;
            }
            try
            {
                // Built with no arguments, the client and message take server, port and sender
                // from the configuration, and both are disposed before the status changes.
                using (SmtpClient smtp = new SmtpClient())
                using (MailMessage mensagem = new MailMessage())
                {
                    mensagem.To.Add(txtPara.Text.Trim());
                    mensagem.Subject = txtAssunto.Text;
                    mensagem.Body = txtMensagem.Text;
                    smtp.Send(mensagem);
                }
                lblStatus.Text = "E-mail enviado!";
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }
    }
}
