/*
 * Drives the QuadaBex forms and executable end to end. Form tests build a form, set private
 * controls and click private handlers by reflection, and close any modal dialogs with
 * FecharJanelas. Process tests copy the built program into the test folder and run it under mono
 * against the local server. The backup test needs a Firebird server on localhost, and the e-mail
 * test starts its own SMTP listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Ionic.Zip;
using Xunit;

namespace QuadaBex.Tests
{
    public class QuadaBexTests : Ambiente
    {
        /// <summary>
        /// The test output folder, which must hold the built QuadaBex.exe and its libraries.
        /// </summary>
        static string programa = AppDomain.CurrentDomain.BaseDirectory;

        Process Rodar(string argumentos)
        {
            // Running in the test folder makes the child's relative c:/torteza paths land in the
            // same place as this test's.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(pasta, "app/QuadaBex.exe") + "\" " + argumentos) { UseShellExecute = false, WorkingDirectory = pasta };
            // The child process cannot see this process's DefaultWebProxy, so the same proxy
            // address goes in its environment.
            psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:8089";
            return Process.Start(psi);
        }

        void CopiarPrograma()
        {
            Directory.CreateDirectory("app");
            foreach (string arq in Directory.GetFiles(programa))
                File.Copy(arq, Path.Combine(pasta, "app", Path.GetFileName(arq)));
        }

        [Fact]
        public void AtualizarInstalaOQueMudouGuardaOSubstituidoEmBKDescompactaEBaixaDadosERuntime()
        {
            Exe("evoldx/evoldx.exe", "6.0.0.0");
            Exe("evoldx/igual.dll", "6.0.0.0");
            // igual.dll matches the server's version and has a far-future write time, so a backup
            // or a second copy of it would show up in the assertions below.
            File.SetLastWriteTime("evoldx/igual.dll", new DateTime(2030, 1, 1));
            Exe(Path.Combine(dados, "evoldx/6.0/evoldx.exe"), "6.0.1.3");
            Exe(Path.Combine(dados, "evoldx/6.0/igual.dll"), "6.0.0.0");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("exames/modelo.txt", "modelo");
                zip.Save(Path.Combine(dados, "evoldx/6.0/modelos.zip"));
            }

            Escrever(Path.Combine(dados, "evoldx/dados/exemplo.dcm"), "exame");
            Escrever(Path.Combine(dados, "evol-runtime/runtime.txt"), "runtime");
            Exe(Path.Combine(dados, "evoldx/6.0/plugins/novo.dll"), "6.0.0.0");
            // A plain file named plugins sits where the new version has a folder, so the first
            // click must leave evoldx.exe at 6.0.0.0.
            Escrever("evoldx/plugins", "um arquivo onde a versão nova tem uma pasta");

            frmAtualizar form = new frmAtualizar("evoldx", false, Path.Combine(pasta, "evoldx"));
            FecharJanelas(() => Clicar(form, "btnAtualizar_Click"));
            Assert.Equal("6.0.0.0", Versao("evoldx/evoldx.exe"));

            // With that file removed and chkDados ticked, the second click must also fetch the
            // sample data and the runtime.
            File.Delete("evoldx/plugins");
            ((CheckBox)Campo(form, "chkDados")).Checked = true;
            // ar-SA: o calendário Um Al-Qura não tem o ano 2026 da data da lista
            NaCultura("ar-SA", () => Assert.Equal(new[] { "MessageBoxForm: evoldx" }, FecharJanelas(() => Clicar(form, "btnAtualizar_Click"))));

            Assert.Equal("6.0.1.3", Versao("evoldx/evoldx.exe"));
            // Single fails unless exactly one BK_ folder exists. That folder holds the replaced
            // evoldx.exe but not the unchanged igual.dll.
            string bk = Directory.GetDirectories("evoldx", "BK_*").Single();
            Assert.Equal("6.0.0.0", Versao(Path.Combine(bk, "evoldx.exe")));
            Assert.False(File.Exists(Path.Combine(bk, "igual.dll")));
            Assert.Equal("modelo", File.ReadAllText("evoldx/exames/modelo.txt"));
            Assert.Equal("exame", File.ReadAllText("c:/torteza/3d/exemplo.dcm"));
            Assert.Equal("runtime", File.ReadAllText("evoldx/runtime.txt"));
        }

        [Fact]
        public void RestaurarListaOBKPedeOMotivoEnviaEDevolveAPasta()
        {
            Exe("dsd/BK_10-12-2026_09-00-00/dsd.exe", "2.0.0.0");
            frmRestaurar form = new frmRestaurar(Path.Combine(pasta, "dsd"), "dsd");
            form.Show();
            ((ComboBox)Campo(form, "cmbLocal")).SelectedIndex = 1;
            TextBox motivo = (TextBox)Campo(form, "txtMotivo");

            motivo.Text = "nao abre";
            // A short reason is rejected: the returned folder stays empty and no Fale.aspx request
            // is sent.
            Clicar(form, "btnOk_Click");
            Assert.Equal("", form.pasta);
            Assert.DoesNotContain("Fale.aspx", Log());

            motivo.Text = "a panoramica abre sem imagem desde a ultima versao";
            // The longer reason is accepted and sent to Fale.aspx, and the dialog returns the BK_
            // folder.
            Clicar(form, "btnOk_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.EndsWith("BK_10-12-2026_09-00-00", form.pasta);
            Assert.Contains("Fale.aspx", Log());
            Assert.Contains("a panoramica abre sem imagem", Log());

            Directory.CreateDirectory("vazio");
            // A product folder with no BK_ subfolders leaves the OK button disabled.
            Assert.False(((Button)Campo(new frmRestaurar(Path.Combine(pasta, "vazio"), "dsd"), "btnOk")).Enabled);
        }

        [Fact]
        public void GerenciadorAbreOProdutoEscolhidoESemEscolhaAvisa()
        {
            frmSelecionar form = new frmSelecionar();
            ListBox produtos = (ListBox)Campo(form, "lstProdutos");

            // With nothing selected, the click shows one message box with an empty title.
            Assert.Equal(new[] { "MessageBoxForm: " }, FecharJanelas(() => Clicar(form, "btnAtualizar_Click")));
            produtos.SelectedItem = "dsd";
            // Once dsd is selected, the click opens frmAtualizar as a modal form with the caption
            // Update.
            Assert.Contains("frmAtualizar: Update", FecharJanelas(() => Clicar(form, "btnAtualizar_Click")));
        }

        [Fact]
        public void InicializarInstalaOGerenciadorEmTorteza()
        {
            // Paths are relative to the test folder, so the manager and both libraries must appear
            // under its c:/torteza/QuadaBex.
            frmSelecionar.inicializar();

            foreach (string arq in new[] { "QuadaBex.exe", "DorvaRia.dll", "Ionic.Utils.Zip.dll" })
                Assert.True(File.Exists("c:/torteza/QuadaBex/" + arq), arq);
        }

        [Fact]
        public void WaitEsperaOFotonXFecharAtualizaETermina()
        {
            CopiarPrograma();
            Exe(Path.Combine(dados, "fotonx/torteza/cefx/cefx.exe"), "4.9.0.0");
            // A copy of /bin/sleep named cefx keeps a process of that name running for 60 seconds.
            File.Copy("/bin/sleep", "cefx");
            Process cefx = Process.Start(Path.Combine(pasta, "cefx"), "60");
            Process quadabex = Rodar("/wait");

            Assert.False(quadabex.WaitForExit(8000));
            Assert.False(File.Exists("c:/torteza/cefx/cefx.exe"));
            cefx.Kill();
            Assert.True(quadabex.WaitForExit(30000));
            Assert.Equal("4.9.0.0", Versao("c:/torteza/cefx/cefx.exe"));
        }

        [Fact]
        public void InicioAtualizaADorvaRiaRegistraOUsoEInstalaEmSilencio()
        {
            CopiarPrograma();
            Escrever("app/versaoU.txt", "1");
            Escrever(Path.Combine(dados, "diversos/versaoU.txt"), "2");
            // The server offers versaoU 2 against the local 1, with the current DorvaRia.dll as
            // its deploy file. Startup must therefore update both the library and the version file
            // before it installs dsd quietly.
            File.Copy("app/DorvaRia.dll", Path.Combine(dados, "diversos/DorvaRia.dll.deploy"));
            Exe(Path.Combine(dados, "dsd/bin/dsd.exe"), "3.0.0.0");

            Process quadabex = Rodar("/install dsd \"" + Path.Combine(pasta, "dsd") + "\" quiet");

            Assert.True(quadabex.WaitForExit(60000));
            Assert.Equal("2", File.ReadAllText("app/versaoU.txt"));
            Assert.Contains("validar.aspx", Log());
            Assert.Equal("3.0.0.0", Versao("dsd/dsd.exe"));

            // versaoU now matches the server, yet the next run must still download the missing
            // DorvaRia.dll.
            File.Delete("app/DorvaRia.dll");
            Assert.True(Rodar("/install dsd \"" + Path.Combine(pasta, "dsd") + "\" quiet").WaitForExit(60000));
            Assert.True(File.Exists("app/DorvaRia.dll"));
        }

        [Fact]
        public void BackupRestoreEEspelharCopiamOsDados()
        {
            // A unique name under /tmp keeps each run's databases apart; the Firebird server on
            // localhost opens these paths.
            string id = "/tmp/quadabex_" + Guid.NewGuid().ToString("N");
            string origem = "localhost:" + id + "_a.fdb";
            string cs = "User=SYSDBA;Password=masterkey;Database=";
            FbConnection.CreateDatabase(cs + origem);
            using (FbConnection con = new FbConnection(cs + origem))
            {
                con.Open();
                new FbCommand("create table pacientes (nome varchar(40))", con).ExecuteNonQuery();
                new FbCommand("insert into pacientes values ('Ana')", con).ExecuteNonQuery();
            }
            // Closes the pooled connection left by the using block, so this test does not hold the
            // source database open.
            FbConnection.ClearAllPools();
            Backup backup = new Backup();

            // backup writes an .fbk, restore builds _b from it, and espelhar copies the source
            // straight to _c. Both copies must hold the inserted row.
            Assert.True(backup.backup(origem, id + ".fbk"));
            Assert.True(backup.restore("localhost:" + id + "_b.fdb", id + ".fbk"));
            Assert.True(backup.espelhar(origem, "localhost:" + id + "_c.fdb"));

            foreach (string banco in new[] { "_b.fdb", "_c.fdb" })
                using (FbConnection con = new FbConnection(cs + "localhost:" + id + banco))
                {
                    con.Open();
                    Assert.Equal("Ana", new FbCommand("select nome from pacientes", con).ExecuteScalar());
                }
        }

        [Fact]
        public void EnviaEmailEntregaAMensagemESemDestinatarioNaoEnvia()
        {
            // o par SMTP: aiosmtpd (Debian python3-aiosmtpd) em 127.0.0.1:2525, como no App.config dos testes
            Process smtp = Process.Start("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox \"" + Path.Combine(pasta, "caixa") + "\"");
            // Waits up to 50 × 200 ms, which is ten seconds, for the listener to create its
            // maildir.
            for (int i = 0; i < 50 && !Directory.Exists("caixa/new"); i++)
                System.Threading.Thread.Sleep(200);
            frmEnviaEmail form = new frmEnviaEmail();
            ((TextBox)Campo(form, "txtAssunto")).Text = "Backup concluido";
            ((TextBox)Campo(form, "txtMensagem")).Text = "O backup de hoje terminou.";
            try
            {
                Clicar(form, "btnEnviar_Click");
                // Without a recipient the form only reports the error; the single message in the
                // maildir later confirms that nothing was sent.
                Assert.Equal("Informe o destinatário!", ((Label)Campo(form, "lblStatus")).Text);

                ((TextBox)Campo(form, "txtPara")).Text = "suporte@clinica.example";
                Clicar(form, "btnEnviar_Click");
            }
            finally
            {
                // Killed in finally so that the listener does not outlive a failing test.
                smtp.Kill();
            }
            Assert.Equal("E-mail enviado!", ((Label)Campo(form, "lblStatus")).Text);
            string email = File.ReadAllText(Directory.GetFiles("caixa/new").Single());
            Assert.Contains("suporte@clinica.example", email);
            Assert.Contains("Backup concluido", email);
            Assert.Contains("O backup de hoje terminou.", email);
        }
    }
}
