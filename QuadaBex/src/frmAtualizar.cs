/*
 * Updates an installed application from a remote update server. The constructor picks a version
 * tag for the app key, tries to load a logo, applies theme and language, calls a helper with the
 * app key, and may start the update at once. The update button optionally fetches a data folder,
 * then runs baixar: it reads the server's file list as XML, decides per file from versions and
 * timestamps, downloads to a timestamped temporary folder, backs up old copies, then copies files
 * into place and extracts zips. Some keys also pull a runtime folder through baixarPastaDados, and
 * dentroDaPasta keeps every server path inside its target folder.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Ionic.Utils.Zip;

namespace QuadaBex
{
    public partial class frmAtualizar : Form
    {
        /// <summary>
        /// Lower-cased app key, assigned in the constructor after the logo step; every handler
        /// compares it to pick URLs, folders and special cases.
        /// </summary>
        string appName;
        /// <summary>
        /// Folder holding the application's executable; the update writes here, and the constructor
        /// fills a default when it is passed empty.
        /// </summary>
        string pastaExe;

        /// <summary>
        /// Version tag sent as the "v" query parameter; when it is non-empty, baixar also keeps
        /// server paths whole instead of stripping their first segment.
        /// </summary>
        string novaVersao;
        /// <summary>
        /// Overwritten for each row in baixar's download loop from column 4, and inserted into the
        /// static download URL.
        /// </summary>
        string subpasta;
        /// <summary>
        /// Mouse offset inside the grabbed control, recorded on mouse down and subtracted on move
        /// so the grab point stays under the cursor.
        /// </summary>
        int cx, cy;
        /// <summary>
        /// When true, the update runs from the constructor and the prompts after it are skipped.
        /// </summary>
        bool silencio;
        /// <summary>
        /// beta unchecks the stable box, which sends downloads to the beta site; quieto starts the
        /// update inside the constructor, before the form is shown.
        /// </summary>
        public frmAtualizar(string app, bool beta, string pastaExe, bool quieto = false, bool alfa = false)
        {
            // Set when an existing executable reports major version 5 or lower, which forces an
            // immediate update at the end of the constructor.
            bool mudarEvol = false;
            silencio = quieto;
            InitializeComponent();
            novaVersao = "";
            if(alfa)
            {
                // Shows and checks the alpha box, which makes baixar request server folder "6".
                setAlfa(alfa);
            }
            
            // Maps an alias key to the key the server uses.
            if (app.ToLower() == "cdtfichas")
            {
                app = "fichas";
            }
            if (app == "evoldx")
            {
                BackColor = System.Drawing.ColorTranslator.FromHtml("#323232");
                ForeColor = System.Drawing.Color.White;
                novaVersao = "6.0";
                try
                {
                    // Reads the installed executable's file version; a missing file throws, the
                    // empty catch swallows it, and the tag set above stays.
                    FileVersionInfo exeV = FileVersionInfo.GetVersionInfo(pastaExe + "/evoldx.exe");
                    if(exeV.FileMajorPart == 6)
                    {
                        novaVersao = "6.0";
                    }
                    // Example: major version 5 sets the flag, so the update starts even without
                    // quieto.
                    if (exeV.FileMajorPart <= 5)
                    {
                        mudarEvol = true;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            if (app == "diagx")
            {
                novaVersao = "3.1";
            }
            if (app == "laudofx")
            {
                novaVersao = "2.0";
            }
            if (app == "fichas")
            {
                novaVersao = "2.0";
            }
            if (app == "digitals")
            {
                novaVersao = "8.0";
            }

            // The logo comes from the server by app key; any download or image error keeps the
            // designer image.
            try
            {
                WebClient wc = new WebClient();
                System.Drawing.Image img = System.Drawing.Image.FromStream(new MemoryStream(wc.DownloadData("http://www.updates.example/install/diversos/"+app+".png")));
                lblLogo.Image = img;
            }
            catch (Exception)
            {
             
            }
            // Only from here on is the key lower-cased; the checks above compare the key as it was
            // passed.
            appName = app.ToLower();

            this.pastaExe = pastaExe;
            // An empty folder falls back to a fixed path built from the key.
            if(this.pastaExe=="") 
                this.pastaExe = "c:/torteza/" + app + "/bin";
            // The stable box drives getSite, so beta=true switches downloads to the second site.
            chkStableVersion.Checked = !beta;
            lblMensagem.Text = "Click update to start!";
            lblTitulo.Text = app.ToUpper() + (beta ? " Beta" : "" )+ " Update "+novaVersao;
            if(appName == "dsd")
            {
                BackColor = System.Drawing.Color.FromArgb(241, 90, 49);
                btnAtualizar.BackColor = System.Drawing.Color.White;
                lblMensagem.ForeColor = System.Drawing.Color.White;
                lblFechar.BackColor = System.Drawing.Color.White;
                lblFechar.ForeColor = System.Drawing.Color.Black;
                lblTitulo.BackColor = System.Drawing.Color.White;
                lblTitulo.ForeColor = System.Drawing.Color.Black;
            }
            // Runs after the English texts are set, so pt-BR overrides them and every other
            // culture keeps English.
            if(System.Globalization.CultureInfo.CurrentCulture.Name == "pt-BR")
            {
                lblTitulo.Text = app.ToUpper() + (beta ? " Beta" : "") + " - Atualização " + novaVersao;
                lblMensagem.Text = "Clique em 'Atualizar' para iniciar!";
                btnAtualizar.Text = "Atualizar";
                chkDados.Text = "Baixar dados";
                chkSobrepor.Text = "Sobrepor";
                chkStableVersion.Text = "Versão estável";
                btnRestaurar.Text = "Voltar versão";
            }
            // Called with the app key before any update starts, so it runs ahead of any file
            // replacement.
            DorvaRia.AtualizaFX.fecharSeAberto(appName);
            if (appName.ToLower().Contains("fotonx3d"))
            {
                DorvaRia.AtualizaFX.fecharSeAberto("evoldxviewer");
            }
            // The handler runs synchronously here with null arguments, which it never reads.
            if (quieto || mudarEvol)
                btnAtualizar_Click(null, null);

            try
            {
                // When that copy exists it is overwritten from the current executable; copy errors
                // are ignored.
                if(File.Exists(pastaExe+"/eVolDx45.exe"))
                {
                    File.Copy(pastaExe + "/eVolDx.exe", pastaExe + "/eVolDx45.exe", true);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shows the hidden alpha box; when checked, baixar asks the server for folder "6" instead
        /// of "1".
        /// </summary>
        public void setAlfa(bool alfa)
        {
            if(appName == "evoldx")
            {
                novaVersao = "6.0";
            }
            chkAlfa.Visible = true;
            chkAlfa.Checked = alfa;
        }

        /// <summary>
        /// Disables the button for the run. Order: optional data folder, then baixar, then the
        /// runtime folder for some keys. An error in the data step is swallowed so the main update
        /// still runs.
        /// </summary>
        void btnAtualizar_Click(object sender, EventArgs e)
        {
            btnAtualizar.Enabled = false;
            if(appName == "evol3d")
            {
                // For this key the handler only opens the installer page and returns, leaving the
                // button disabled.
                MessageBox.Show("O Sistema precisa ser instalado novamente!\nVocê será direcionado para o Download do arquivo.");
                Process.Start("http://www.updates.example/install/evoldx");
                return;
            }
            try
            {
                if (chkDados.Checked)
                {
                    string sitePastaApp = appName;
                    string app = appName;
                    // Several keys share one data set and folder name; for example "3dvd" fetches
                    // the "proseg" data into the shared "3d" folder.
                    if (appName == "evoldxpro" || appName == "3dvd" || appName == "evol3d")
                    {
                        app = "proseg";
                        sitePastaApp = "3d";
                    }
                    if (appName == "evoldx")
                    {
                        app = "evoldx";
                        sitePastaApp = "3d";
                    }
                    if (appName == "evoldxviewer")
                    {
                        app = "evoldxviewer";
                        sitePastaApp = "3d";
                    }
                    if (appName == "evoldxtech")
                    {
                        app = "evoldx";
                        sitePastaApp = "3d";
                    }

                    baixarPastaDados(app, "c:/torteza/" + sitePastaApp, lblMensagem,false);
                }
            }
            catch (Exception)
            {
                
            }

            try
            {
                // baixar reports its own download failures in the label and returns; exceptions
                // that escape it, such as an empty file list, land in the catch below.
                baixar();
                // Runtime libraries for these keys go into the executable folder.
                if (appName == "evoldxpro" || appName == "3dvd" || appName == "evoldx" || appName == "evoldxviewer" || appName == "evoldxtech" || appName == "evolcloud")
                {
                   
                    baixarPastaRuntime(pastaExe, lblMensagem);
                }
            }
            catch (Exception ex)
            {
                lblMensagem.Text = ex.Message;
            }
            btnAtualizar.Enabled = true;
            // The else below belongs to the inner key test, so in quiet mode neither prompt
            // appears, and keys outside those three get the launch prompt.
            if(!silencio)
            if (appName.ToLower()=="so" || appName.ToLower() == "fw" || appName.ToLower() == "serverodonto")
            {
                // Yes runs the helper, starts the service executable with "/register" and exits
                // the application.
                if (MessageBox.Show("Registrar o serviço de atualização automática?\n é importante registrar", appName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DorvaRia.AtualizaFX.atualizarFotonX27();
                    Process.Start(@"c:/torteza/FotonX27.exe", "/register");
                    Application.Exit();
                }
            }
            else if (MessageBox.Show("Open " + appName + "?", appName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Launches the updated executable from the install folder, then exits.
                Process.Start(pastaExe + "/" + appName + ".exe");
                Application.Exit();
            }
        }

        /// <summary>
        /// Chooses the stable server when estavel is true, the beta server otherwise.
        /// </summary>
        string getSite(bool estavel)
        {
            if (estavel)
                return "http://www.updates.example/install/";
            else
                return "http://min.updates.example/install/";
        }

        /// <summary>
        /// Runs in three phases: count pending files, download them to the temporary folder, then
        /// install them. Nothing is installed until every download has passed its size check, so an
        /// early return leaves the installed files untouched.
        /// </summary>
        public void baixar()
        {
            // Stays 0 when the lookup below is skipped or the server answers "none".
            int codigo = 0;// para serverodonto - código de instalação
            string site = getSite(chkStableVersion.Checked);
            string pasta = pastaExe;
            if (appName == "suporte")
                pasta = "c:/torteza/Downloads/suporte";
            // Timestamped names keep each run's backup and temporary folders apart.
            string backup = pasta + "/BK_" + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
            string downloadTemp = pasta + "/Download_" + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
            var ltDownload = new System.Collections.Generic.List<string>();
            DataTable dtArquivos = null;
            
            WebClient wc = new WebClient();
            try
            {
                string retornoCodigo = "none";
                // The lookup runs only when isMacOS returns false; otherwise the "none" default
                // stands.
                if (!Funcoes.isMacOS())
                {
                    retornoCodigo = wc.DownloadString("http://gd.updates.example/cli/p/getData.aspx?maquina=" +  DorvaRia.AtualizaFX.serialMaquina("") + "&diamante=1");
                    // Keeps the text after the last ';', or the whole reply when there is none.
                    retornoCodigo = retornoCodigo.Substring(retornoCodigo.LastIndexOf(';') + 1);
                }
                if (retornoCodigo != "none")
                {
                    // Example: a reply of "9123" gives codigo 123; a non-numeric reply throws into
                    // the catch below.
                    codigo = Convert.ToInt32(retornoCodigo) - 9000;
                }
                string pastaApp ="1";
                if (chkAlfa.Checked)
                    pastaApp = "6";
                string urlApp = site + "/getDados.aspx?app=" + appName + "&pasta="+pastaApp+"&cli=" + codigo + (novaVersao != "" ? "&v=" + novaVersao : "") + "&maq=" +  DorvaRia.AtualizaFX.UUIDMaquinaComHD("");
                string xmlApp = wc.DownloadString(urlApp);
                DataSet ds = new DataSet("arqs");
                // Columns are read by position: 0 path, 1 size in bytes, 2 date as dd/MM/yyyy
                // HH:mm, 3 version, 4 subfolder.
                ds.ReadXml(XmlReader.Create(new StringReader(xmlApp)));
                dtArquivos = ds.Tables[0];
                // Sorting needs a "Name" column; the first row after the descending sort sets
                // raiz.
                dtArquivos.DefaultView.Sort = "Name desc";
                dtArquivos = dtArquivos.DefaultView.ToTable();
            }
            catch (Exception ex)
            {
                lblMensagem.Text = "Baixar() : " + ex.Message;
                return;
            }
            // An empty file list throws here, which baixar does not catch.
            string raiz = dtArquivos.Rows[0][0]?.ToString() ?? "";
            if(appName == "fw" || appName=="so"|| appName == "suporte")
            {
                raiz = "/";
            }
            else if(novaVersao!="")
            {
                // A root of "/" lets every row through and keeps paths whole.
                raiz = "/";
            }
            else
                raiz = raiz.Substring(0, raiz.IndexOf('/', 1));
            //escopo para pegar o rows total ..
            int totalRows = 0;
            // This pass only totals counts and bytes for the progress text; its decision must
            // match the download loop below.
            int totalTamanho = 0;
            foreach (DataRow dr in dtArquivos.Rows)
            {
                String fName = dr[0]?.ToString() ?? "";
                if (fName.StartsWith(raiz))
                {
                    bool downloadArq = true;
                    string caminho = "";
                    if (appName == "fw" || appName == "so" || appName == "suporte")
                    {
                        caminho = fName;
                    }
                    else if (novaVersao != "")
                    {
                        caminho = fName;
                    }
                    else
                        caminho = fName.Substring(fName.IndexOf('/', 1));
                    // A ".deploy" suffix is dropped from the local name.
                    string dest = pasta + caminho.Replace(".deploy", "");
                    // Rows resolving outside the folder, such as "/../x", are skipped.
                    if (!dentroDaPasta(pasta, dest))
                        continue;
                    // In this pass a malformed date is not caught and ends baixar.
                    DateTime dtCriado = DateTime.ParseExact(dr[2]?.ToString() ?? "", "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        if (File.Exists(dest))
                        {
                            FileVersionInfo fVersionInfo = FileVersionInfo.GetVersionInfo(dest);
                            try
                            {
                                // Both strings must parse as Version; on failure downloadArq stays
                                // true and the file is fetched.
                                downloadArq = checaVersao(versaoToString(fVersionInfo), dr[3]?.ToString() ?? "");
                            }
                            catch (Exception)
                            {

                            }
                            // An equal or newer local version is still fetched when its write time
                            // is older than the server date.
                            if (downloadArq == false)
                            {
                                if (File.GetLastWriteTime(dest) < dtCriado)
                                    downloadArq = true;
                            }

                        }
                    }
                    catch (Exception)
                    {

                    }
                    if (downloadArq == true)
                    {
                        totalRows = totalRows + 1;
                        try
                        {
                            // Non-numeric sizes are left out of the total.
                            totalTamanho = totalTamanho + Convert.ToInt32(dr[1]);
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }
            }
            int i = 1;
            int downloadedTotal = 0;
            //download 
            foreach (DataRow dr in dtArquivos.Rows)
            {
                try
                {
                    String fName = dr[0]?.ToString() ?? "";
                    subpasta = dr[4]?.ToString() ?? "";
                    if (!fName.StartsWith(raiz))
                        continue;

                    bool downloadArq = true;
                    string caminho = "";
                    if (appName == "fw" || appName == "so" || appName == "suporte")
                    {
                        caminho = fName;
                    }
                    else if(novaVersao!="")
                    {
                        caminho = fName;
                    }
                    else
                        caminho = fName.Substring(fName.IndexOf('/', 1));
                    string dest = pasta + caminho.Replace(".deploy", "");
                    string destTemp = downloadTemp + caminho.Replace(".deploy", "");
                    // Both the real and the temporary destination must stay inside their folders.
                    if (!dentroDaPasta(pasta, dest) || !dentroDaPasta(downloadTemp, destTemp))
                        continue;
                    // The target directory is created even when the file is then skipped.
                    Directory.CreateDirectory(pasta + Path.GetDirectoryName(caminho));
                    DateTime dtCriado = DateTime.ParseExact(dr[2]?.ToString() ?? "", "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        if (File.Exists(dest))
                        {
                            FileVersionInfo fVersionInfo = FileVersionInfo.GetVersionInfo(dest);
                            try
                            {
                                downloadArq = checaVersao(versaoToString(fVersionInfo), dr[3]?.ToString() ?? "");

                            }
                            catch (Exception)
                            {

                            }
                            if (downloadArq == false)
                            {


                                if (File.GetLastWriteTime(dest) < dtCriado)
                                    downloadArq = true;
                            }

                        }
                    }
                    catch (Exception)
                    {

                    }

                    // Overwrite forces the download whatever the version says.
                    if (downloadArq == true || chkSobrepor.Checked)
                    {
                        // Progress uses integer division: 1536 bytes shows as 1 kb.
                        lblMensagem.Text = string.Format("Downloading file {0} of {1}\n{2}\nSize : {3} / {4} kb", i++, totalRows, dr[0], downloadedTotal / 1024, totalTamanho / 1024);
                        Application.DoEvents();
                        try
                        {
                            if (File.Exists(dest))
                            {
                                // Backups are kept flat by file name; a failed copy, such as one
                                // whose name is already in the backup folder, is ignored.
                                Directory.CreateDirectory(Path.GetDirectoryName(backup + "/" + Path.GetFileName(dest)));
                                File.Copy(dest, backup + "/" + Path.GetFileName(dest));
                            }
                        }
                        catch (Exception)
                        {

                        }

                        Directory.CreateDirectory(Path.GetDirectoryName(destTemp));
                        if (appName == "fw" || appName == "so"|| appName== "suporte")
                        {
                            // These keys go through the server page with the client code; others
                            // fetch a static path of site, key, subfolder and name.
                            wc.DownloadFile(site + "/getFile.aspx?f=" + fName + "&app=" + appName + "&cli=" + codigo, destTemp);
                        }
                        else
                        {
                            wc.DownloadFile(site + appName + subpasta+ fName, destTemp);
                        }
                        downloadedTotal = downloadedTotal + Convert.ToInt32( dr[1]);
                        // Stored as "temp;dest" and split on ';' when installing, so paths must
                        // not contain ';'.
                        ltDownload.Add(destTemp + ";" + dest);
                        // Stamps the server date, the value the next run compares the local write
                        // time against.
                        File.SetLastWriteTime(destTemp, dtCriado);
                        File.SetLastAccessTime(destTemp, dtCriado);

                        try
                        {
                            File.SetCreationTime(destTemp, dtCriado);
                        }
                        catch (Exception)
                        {

                        }
                        FileInfo fi = new System.IO.FileInfo(destTemp);
                        // A size mismatch aborts before the install phase, so nothing is replaced.
                        if (fi.Length != Convert.ToInt32(dr[1]))
                        {
                            MessageBox.Show("Erro! Arquivo corrompindo!");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error in a row ends baixar before the install phase.
                    lblMensagem.Text = ex.StackTrace;
                    return;
                }
            }
            //copiar os downloads
            foreach (string arquivoTemp in ltDownload)
            {
                // Install phase: runs only after every download succeeded.
                lblMensagem.Text = string.Format("Installing file {0}", arquivoTemp.Split(';')[1]);
                Application.DoEvents();
                string[] caminhos = arquivoTemp.Split(';');
                // Overwrites the installed file, then removes the temporary copy.
                File.Copy(caminhos[0], caminhos[1], true);
                File.Delete(caminhos[0]);
                // The zip stays in place after extraction; entries that would land outside the
                // folder are skipped.
                if (caminhos[1].EndsWith(".zip"))
                {

                    using (ZipFile zip = ZipFile.Read(caminhos[1]))
                    {
                        foreach (ZipEntry ze in zip)
                        {
                            //pode ser usado o 3:false para identificar se ja tem o aquivo extraído
                            if (!dentroDaPasta(pasta, Path.Combine(pasta, ze.FileName)))
                                continue;
                            ze.Extract(pasta, true);
                        }


                    }
                }
            }

            // The temporary folder is removed; failures are ignored.
            try
            {
                if (Directory.Exists(downloadTemp))
                {
                    Directory.Delete(downloadTemp, true);
                }
            }
            catch (Exception)
            {
                
            }
            btnAtualizar.Enabled = true;
            // downloadedTotal is a byte sum, so only zero-byte downloads also report nothing to
            // update.
            if (downloadedTotal == 0)
                lblMensagem.Text = "There is nothing to update!";
            else
                lblMensagem.Text = "Finished!";
        }

        /// <summary>
        /// Reuses baixarPastaDados with the fixed runtime key, which selects server folder "3" and
        /// a URL without "/dados".
        /// </summary>
        public void baixarPastaRuntime(string destino, Label lblMensagem=null,bool mudo=false)
        {
            baixarPastaDados("evol-runtime", destino, lblMensagem,mudo);
        }

        /// <summary>
        /// Always uses the stable site. A file is fetched only when missing locally or Overwrite is
        /// checked; there is no version check. Row errors skip the row, and any other error ends
        /// the method silently.
        /// </summary>
        public void baixarPastaDados(string app, string destino, Label lblMensagem=null,bool mudo=false)
        {
            try
            {
                string site = getSite(true);
                WebClient wc = new WebClient();


                wc.Encoding = Encoding.UTF8;
                string pasta = "2";
                if (app == "evol-runtime")
                    pasta = "3";
                string xmlRuntime = wc.DownloadString(site + "/getDados.aspx?app=" + app + "&pasta="+pasta);
                DataSet ds = new DataSet("arqs");
                ds.ReadXml(XmlReader.Create(new StringReader(xmlRuntime)));
                string nomeLocal;
                string nomeSite;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    try
                    {
                        nomeSite = dr[0]?.ToString() ?? "";
                        // Names are appended to destino directly, so they must start with a
                        // separator.
                        nomeLocal = nomeSite.Replace("/", Path.DirectorySeparatorChar.ToString());

                        // Rows whose path resolves outside destino are skipped.
                        if (!dentroDaPasta(destino, destino + nomeLocal.Replace(".deploy", "")))
                            continue;
                        Directory.CreateDirectory(Path.GetDirectoryName(destino + nomeLocal));
                        if (File.Exists(destino + nomeLocal.Replace(".deploy", "")) == false || chkSobrepor.Checked == true)
                        {
                            if (lblMensagem != null)
                            {
                                lblMensagem.Width = 400;
                                if (mudo)
                                {
                                    lblMensagem.Text = "Baixando bibliotecas de link dinâmico... aguarde...";
                                }
                                else
                                {
                                    lblMensagem.Text = "Downloading " + nomeSite + "...";
                                }
                                Application.DoEvents();
                            }

                            string dest = destino + nomeLocal.Replace(".deploy", "");
                            // Data files sit under "/dados"; runtime files sit directly under the
                            // key.
                            string url = site + "/" + app + "/dados" + nomeSite;
                            if (app == "evol-runtime")
                            {
                                url = site + "/" + app + "/" + nomeSite;
                            }
                            // Zips are extracted into destino itself, not the zip's own subfolder.
                            wc.DownloadFile(url, dest);
                            if (dest.EndsWith(".zip"))
                            {

                                using (ZipFile zip = ZipFile.Read(dest))
                                {
                                    foreach (ZipEntry ze in zip)
                                    {
                                        //pode ser usado o 3:false para identificar se ja tem o aquivo extraído
                                        if (!dentroDaPasta(destino, Path.Combine(destino, ze.FileName)))
                                            continue;
                                        ze.Extract(destino, true);
                                    }


                                }

                            }

                        }
                    }
                    catch (Exception)
                    {

                    }

                }

            //gravar data download
            File.WriteAllText(destino + Path.DirectorySeparatorChar + "dataDownload.txt", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            }
            catch
            {

            }
            
        }


        /// <summary>
        /// Resolves both paths and needs the target to start with the base plus a separator.
        /// Example: base "c:/a" accepts "c:/a/x", rejects "c:/ab/x" and "c:/a/../b". Unresolvable
        /// paths count as outside.
        /// </summary>
        private static bool dentroDaPasta(string baseDir, string caminho)
        {
            try
            {
                string raizCompleta = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string alvo = Path.GetFullPath(caminho);
                return alvo.StartsWith(raizCompleta, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// checa a versão atual com a informada retorna true caso seja necessário atualizar ou false caso não seja
        /// </summary>
        public static bool checaVersao(string versao, string fversao)
        {
            // Each string needs two to four numeric parts, or Version throws to the caller.
            Version v1 = new Version(versao);
            Version v2 = new Version(fversao);
            int resultado = v1.CompareTo(v2);

            // Only a strictly older local version returns true; equal versions return false.
            if (resultado > 0)
            {
                // v1 é maior que v2
                return false;
            }
            if (resultado < 0)
            {
                //v2 é maior que v1
                return true;
            }
            return false;
        }

        public string versaoToString(FileVersionInfo versionInfo)
        {
            // Padding has no effect on Version comparison since each part parses as an integer;
            // "0006.0001.0000.00002" compares as 6.1.0.2.
            return versionInfo.FileMajorPart.ToString("0000") + "." + versionInfo.FileMinorPart.ToString("0000") + "." + versionInfo.FileBuildPart.ToString("0000") + "." + versionInfo.FilePrivatePart.ToString("00000");
        }
        //fecha o form
        private void lblFechar_Click(object sender, EventArgs e)
        {
            Close();
        }
        // cria a borda 
        private void frmAtualizar_Paint(object sender, PaintEventArgs e)
        {
            // The form has no border style, so this draws a one-pixel frame.
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, 0, 0, Width - 1, Height - 1);
        }
        // promove arrastar form
        private void lblTitulo_MouseDown(object sender, MouseEventArgs e)
        {
            // The title label and the form share these handlers; the label sits at 0,0, so offsets
            // agree.
            cx = e.X;
            cy = e.Y;
        }
        //promove arrastar form
        private void lblTitulo_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the form by the cursor's drift from the grab point while the left button is
            // held.
            if (e.Button == MouseButtons.Left)
                Location = new System.Drawing.Point(Left + e.X - cx, Top + e.Y - cy);
        }

        private void lblFechar_MouseEnter(object sender, EventArgs e)
        {
            lblFechar.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
        }

        /// <summary>
        /// Restores the color set for the theme chosen in the constructor.
        /// </summary>
        private void lblFechar_MouseLeave(object sender, EventArgs e)
        {
            if (appName == "dsd")
            {
                lblFechar.BackColor = System.Drawing.Color.White;
                return;
            }
            lblFechar.BackColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// For one key, warnings and a confirmation come first. The dialog returns a folder whose
        /// top-level files are copied over the install folder; subfolders are not restored.
        /// </summary>
        private void btnRestaurar_Click(object sender, EventArgs e)
        {
            try
            {
                if (appName == "evoldx")
                {
                    MessageBox.Show("Antes de voltar versão, experimente com um outro dicom, \no problema pode estar no dicom e nao sistema","Observação");
                    MessageBox.Show("Muito importante:\n\nA caixa de texto 'motivo' solicitada é usada para resolver o problema,\nDescreva o ocorrido com detalhes, coloque onde você clicou para acontecer e o que estava fazendo no momento\nescrever apenas 'nao esta funcionando' ou 'esta com problema' nao ajuda","Importante");
                    if (MessageBox.Show("Tem certeza que quer voltar versão?", "Voltar versao", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                }
                frmRestaurar fr = new frmRestaurar(pastaExe, appName);
                if (fr.ShowDialog() == DialogResult.OK)
                {
                    foreach (string f in Directory.GetFiles(fr.pasta, "*.*"))
                    {
                        string nomeArq = System.IO.Path.GetFileName(f);
                        File.Copy(f, pastaExe + "/" + nomeArq, true);
                    }
                    MessageBox.Show("Version of folder " + fr.pasta + " restored");

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao voltar versao!\n" + ex.Message);
            }
        }

        /// <summary>
        /// Double-clicking the logo reveals and checks the alpha option.
        /// </summary>
        private void lblLogo_DoubleClick(object sender, EventArgs e)
        {
            setAlfa(true);
        }
    }
}
