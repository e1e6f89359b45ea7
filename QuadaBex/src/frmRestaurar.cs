/*
 * Dialog that lists the backup folders named BK* under a given folder. Each row shows the folder,
 * a timestamp parsed from the folder name and, when present, the file version of the app's
 * executable inside it. Before accepting, the user must pick a problem area and give a reason of
 * at least 20 characters, unless the opt-out box is ticked. Any non-empty reason is posted to a
 * feedback endpoint. On OK, the selected row's folder path is stored in pasta and the dialog
 * closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using DorvaRia;
using System.Collections.Specialized;
using System.Reflection;

namespace QuadaBex
{
    public partial class frmRestaurar : Form
    {
        /// <summary>
        /// Empty until OK is pressed; then holds the selected row's folder path, or an empty string
        /// when that cell is null.
        /// </summary>
        public string pasta;
        string pastaExe;

        public frmRestaurar(string qualPasta, string app)
        {
            InitializeComponent();
            pastaExe = qualPasta;
            pasta = "";
            foreach (string sDir in Directory.GetDirectories(qualPasta, "BK*"))
            {
                try
                {
                    object[] linha = new object[3];
                    linha[0] = sDir;
                    // The text after the last "BK" plus one separator character must match
                    // dd-MM-yyyy_HH-mm-ss, as in "BK_" followed by the timestamp. If parsing fails
                    // it throws, and the outer catch skips that folder.
                    int nInicio = sDir.LastIndexOf("BK");
                    DateTime data = DateTime.ParseExact(sDir.Substring(nInicio + 3), "dd-MM-yyyy_HH-mm-ss", null);
                    linha[1] = data;
                    string arqV = sDir + "/"+app + ".exe";

                    // When the executable is missing, the Version cell stays null but the row is
                    // still added.
                    if (File.Exists(arqV))
                    {
                       FileVersionInfo v1 = FileVersionInfo.GetVersionInfo(arqV);
                        linha[2] = v1.FileVersion;
                        try
                        {
                            if (app.ToLower() == "evoldx")
                            {



                                int[] versao = { 6, 0, 1, 3 }; // menores que isso nao vai para a tela de restauração
                              
                                if (v1.FileMajorPart < versao[0])
                                {
                                    continue;
                                }
                                else
                                {
                                    if (v1.FileMajorPart == versao[0])
                                    {
                                        if (v1.FileMinorPart < versao[1])
                                            continue;
                                        else
                                        {
                                            if (v1.FileMinorPart == versao[1])
                                            {
                                                if (v1.FileBuildPart < versao[2])
                                                    continue;
                                                else
                                                {
                                                    if (v1.FileBuildPart == versao[2])
                                                    {
                                                        if (v1.FilePrivatePart < versao[3])
                                                            continue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    dataGridView1.Rows.Add(linha);
                }
                catch(Exception e) { }
            }

            // The grid can hold only its blank new-entry row, so a first row that is the new row
            // means no backup was listed.
            if (dataGridView1.Rows.Count == 0 || dataGridView1.Rows[0].IsNewRow)
            {
                btnOk.Enabled = false;
            }

            // Sorts on the DateTime column, newest backup first.
            dataGridView1.Sort(dataGridView1.Columns[1],ListSortDirection.Descending);
            
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Index 0 is "Report Paginado". It shows a warning only and does not block the
            // restore.
            if (cmbLocal.SelectedIndex == 0)
            {
                MessageBox.Show("O paginado mudou bastante\ne é necessário arrastar as imagens\ne salvar o report novamente!\nConsulte o suporte!", "Voltar versão");
            } 

            if (chkNaoQuero.Checked)
            {
                MessageBox.Show("Aguardamos sua ajuda em outra oportunidade!\nObrigado!","Ajudar a resolver o problema");
                
            }
            if (!chkNaoQuero.Checked)
            {
                // The combo box is checked first, so a missing area turns the combo red and
                // returns before the reason label is changed.
                if (txtMotivo.Text.Length < 20 || cmbLocal.SelectedIndex < 0)
                {
                    if (cmbLocal.SelectedIndex < 0)
                    {
                        cmbLocal.ForeColor = Color.Red;
                        return;
                    }
                    label1.Text = "Digite um motivo:";
                    label1.ForeColor = Color.Red;
                    return;
                }
            }
            // The reason is sent whenever it is non-empty, even when the opt-out box is ticked.
            if (txtMotivo.Text.Length > 0)
            {
                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        var values = new NameValueCollection();
                        values["maqser"] = AtualizaFX.UUIDMaquinaComHD("");
                        values["r"] = "post";
                        values["lg"] = Environment.MachineName + "-" + Environment.UserName + " ";
                        values["md"] = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".n " + AtualizaFX.getAssemblyDirectory().Replace(":","").Replace("\\","_").Replace("/","_");
                        values["s"] = "64";
                        values["motivo"] = cmbLocal.Text + "\n" + txtMotivo.Text;
                        values["sai"] = "1";
                        values["dt"] = DateTime.Now.ToString("dd-MM-yyyy");

                        // Example: on day 15 of the month this sends "79".
                        values["sv"] = (64 + DateTime.Now.Day).ToString();
                        values["uid"] = AtualizaFX.UUIDMaquinaComHD("");


                        string response = Encoding.UTF8.GetString(wc.UploadValues("http://gd.vendor.example/cli/p/Fale.aspx", values));
                        // Only a response containing "error" produces a message. Network
                        // exceptions are swallowed by the catch, and the restore goes ahead either
                        // way.
                        if (response.Contains("error"))
                        {
                            MessageBox.Show("Não foi possível enviar o motivo agora.\nObrigado!", "Ajudar a resolver o problema");
                        }
                    }
                }
                catch (Exception er1)
                {
                }
            }
            
            pasta = dataGridView1.CurrentRow.Cells[0].Value?.ToString() ?? "";
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
    }
}
