/*
 * Picks the window or job to run at startup from the command-line arguments and from files found
 * beside the executable. AtualizaFX gets the first chance to take over through modoDLL. Otherwise
 * a mode string is built, either by probing a fixed list of file names in a folder or from the
 * first argument. That mode then selects the selection form, a Backup job (backup, restore,
 * mirror), an install through frmAtualizar, the email form, or a default frmAtualizar run carrying
 * the beta and alfa flags.
 */
using System;
using System.Windows.Forms;
using DorvaRia;
using System.IO;

namespace QuadaBex
{
    class Verifica
    {
        public static void InicializarAplicacao()
        {
            string[] args = System.Environment.GetCommandLineArgs();
            try
            {
                if (AtualizaFX.modoDLL(args, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "-" + typeof(AtualizaFX).Assembly.GetName().Version.ToString()))
                {
                    Application.Run(AtualizaFX.getForm(args));
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }

            string modo = "/?";
            // Defaults to the executable's folder, and a directory given as the first argument
            // replaces it.
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            bool isBeta = false;
            bool isAlfa = false;
            bool primParIsDir = false;
            // args[0] is the executable itself, so args[1] is the first user argument. It counts
            // as a folder only if it has a slash or backslash, exists on disk and is not
            // "/install".
            if ((args.Length > 1) && (args[1].Replace("\\", "/").Contains("/")))
                if (Directory.Exists(args[1]) && (args[1].ToLower() != "/install"))
                {
                    path = args[1];
                    primParIsDir = true;
                }

            if ((args.Length == 1) || (primParIsDir))
            {
                string arqEncontrado = "";
                // The loop stops at the first name found, so a name earlier in this list wins over
                // a later one.
                string[] ArqsProcurar = "evoldx.exe,evol3d.exe,dsd.exe,3dvd.exe,proseg4.exe,suzuki.exe,fotonx3d.exe,digitals.exe,diagx.exe,planimp5.exe,fotonx01.exe,evoldxviewer.exe,evoldxs.exe,evoldxtech.exe,evolcloud.exe,/bin/fotonweb.dll,/bin/serverodonto.dll".Split(',');
                foreach (string arqProcurado in ArqsProcurar)
                {
                    if (File.Exists(path + @"/" + arqProcurado))
                    {
                        // Example: "proseg4.exe" becomes "proseg", and the two dll paths become
                        // "fw" and "so".
                        modo = arqProcurado.Replace(".exe", "");
                        modo = modo.Replace("proseg4", "proseg");
                        modo = modo.Replace("/bin/fotonweb.dll", "fw");
                        modo = modo.Replace("/bin/serverodonto.dll", "so");
                        arqEncontrado = arqProcurado;
                        break;
                    }
                }
                // This overrides whatever the loop chose, even when a file earlier in the list was
                // also present.
                if (File.Exists(path + @"/fotonx01.exe"))
                {
                    modo = "/fotonx";
                }

                //execucao como gerenciador 
                if (File.Exists(path + @"/QuadaBex.cdf-ms"))
                {
                    Application.Run(new frmSelecionar());
                    return;
                }
                else if (File.Exists(path + @"/" + arqEncontrado))
                {
                    // Reached only when the loop found a file, since arqEncontrado stays empty
                    // otherwise.
                    frmSelecionar.inicializar();
                }
            }
            else if (args.Length > 1)
                modo = args[1].ToLower().Replace(".exe", "");

            // The mode is still "/?" when a folder was probed and no listed file matched.
            if ((modo == "/?") || (modo == "/downloads"))
            {
                Application.Run(new frmSelecionar());
                return;
            }

            // "beta" and "alfa" may appear at any position and match case-insensitively. "alfa"
            // sets both flags.
            foreach (string str in args)
            {
                if (str.ToLower() == "beta")
                {
                    isBeta = true;
                }
                if (str.ToLower() == "alfa")
                {
                    isBeta = true;
                    isAlfa = true;
                }
            }

            if ((modo == "fw") || (modo == "so"))
                isBeta = true;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if ((modo.ToLower() == "/wait") || (modo.ToLower() == "/fotonx"))
            {
                // When autoUpdate returns false, the form is created but not passed to
                // Application.Run, so the message loop has no main form and keeps running until
                // something calls Application.Exit.
                if (frmSelecionar.autoUpdate())
                    return;
                new frmSelecionar();
                Application.Run();
            }
            else if (modo.ToLower() == "backup")
            {
                // Needs the database and backup file as args[2] and args[3]. With fewer arguments,
                // executar(false) runs instead.
                if (args.Length >= 4)
                {
                    new QuadaBex.Backup().backup(args[2], args[3]);
                }
                else
                {
                    new QuadaBex.Backup().executar(false);
                }
            }
            else if (modo.ToLower() == "restore")
            {
                if (args.Length < 4)
                    MessageBox.Show("Use:\r\nQuadaBex restore server:caminhobanco c:\\usr\\backup\\nomeBKP.fbk [pausa]\r\nou:\r\nQuadaBex backup server:caminhobanco c:\\usr\\backup\\nomeBKP.fbk [pausa]\r\nou:\r\nQuadaBex espelhar server:caminhobancoOrigem server:caminhobancoDestino");
                else
                    new QuadaBex.Backup().restore(args[2], args[3]);
            }
            else if (modo.ToLower() == "espelhar")
            {
                if (args.Length < 4)
                    MessageBox.Show("Use:\r\nQuadaBex restore server:caminhobanco c:\\usr\\backup\\nomeBKP.fbk [pausa]\r\nou:\r\nQuadaBex backup server:caminhobanco c:\\usr\\backup\\nomeBKP.fbk [pausa]\r\nou:\r\nQuadaBex espelhar serverOrigem:caminhobancoOrigem serverDestino:caminhobancoDestino");
                else
                    new QuadaBex.Backup().espelhar(args[2], args[3]);

            }
            else if (modo.ToLower() == "/install")
            {
                // The counts include the executable, so 2 means "/install" alone and only shows
                // usage. With 5 arguments the form is constructed without Application.Run. With
                // more than 5 arguments nothing runs.
                if (args.Length == 2)
                    MessageBox.Show("Exemplo : QuadaBex.exe /install evoldx c:/torteza/evoldx/bin\nOu - QuadaBex.exe /install evoldx c:/torteza/evoldx/bin [quiet]");
                        
                if (args.Length == 3)
                    Application.Run(new frmAtualizar(args[2], true, "", false, false));
                if (args.Length == 4)
                    Application.Run(new frmAtualizar(args[2], true, args[3], false, false));
                if (args.Length == 5)
                    new frmAtualizar(args[2], true, args[3], args[4].ToLower() == "quiet", false);
            }
            else if (modo.ToLower() == "dispara")
            {
                Application.Run(new frmEnviaEmail());
            }
            else
                Application.Run(new frmAtualizar(modo, isBeta, path, false, isAlfa));
        }
    }
}
