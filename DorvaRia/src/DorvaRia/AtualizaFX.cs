/*
 * Checks installed programs against version thresholds, reports machine and clinic identity to a
 * remote portal, and downloads updates through Baixador. registrarLog is the main path: it gathers
 * clinic names from ini files, a server drive serial and the registered company name, posts them
 * with machine identifiers, acts on an update command in the reply, and then runs the one-shot
 * threshold checks in atualizarCondicao. The web applications under c:/inetpub are updated by
 * atualizarApp through atualizarWebSite, which keeps its state in servico.ini: the ForceUpdate
 * flag, update and check times, and the SMS schedule. Machine identity strings come from WMI:
 * baseboard serial, product UUID and volume serials. Many network and file steps sit in empty
 * catch blocks, so a failure leaves a value empty or skips that step.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace DorvaRia
{
    public class AtualizaFX
    {
        public static string versaoToString(FileVersionInfo versionInfo)
        {
            return (versionInfo.FileMajorPart.ToString("0000") + "." + versionInfo.FileMinorPart.ToString("0000")
                    + "." + versionInfo.FileBuildPart.ToString("0000") + "." + versionInfo.FilePrivatePart.ToString("00000"));
        }
        public static string versaoToStringSF(FileVersionInfo versionInfo)
        {
            return versionInfo.FileMajorPart.ToString() + "." + versionInfo.FileMinorPart.ToString()
            + "." + versionInfo.FileBuildPart.ToString() + "." + versionInfo.FilePrivatePart.ToString();
        }

        /// <summary>
        /// Returns true only when versao is strictly lower than fversao; equal or higher gives
        /// false. System.Version compares part by part as numbers, so "1.2" against "1.10" gives
        /// true. Both strings must parse as a Version or the constructor throws.
        /// </summary>
        public static bool checaVersao(string versao, string fversao)
        {
            Version versaoA = new Version(versao);
            Version versaoB = new Version(fversao);

            int resultado = versaoA.CompareTo(versaoB);
            if (resultado > 0)
            {
                return false;
            }
            else if (resultado < 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public static void registrarLog(int sistema, Version versao)
        {
            registrarLog(sistema, versao, "");
        }

        public static void registrarLog(int sistema, Version versao, string msg)
        {
            var v = versao.Major + "." + versao.Minor + "." + versao.Build;
            registrarLog(sistema, v, msg);
        }

        public static void registrarLog(int sistema, string versao)
        {
            registrarLog(sistema, versao, "");
        }

        /// <summary>
        /// Builds an identity report for this machine, posts it to the portal, and then runs the
        /// update steps; each report piece is gathered in its own try, so a failure drops only that
        /// piece.
        /// </summary>
        public static void registrarLog(int sistema, string versao, string msg)
        {
            // A version without a dash gets this assembly's own version appended after a dash, so
            // the report carries both the caller's version and the updater's.
            if (!versao.Contains("-"))
            {
                versao = versao + "-" + typeof(AtualizaFX).Assembly.GetName().Version.ToString();
            }
            String clinica = "";
            string ret;

            try
            {
                // Clinic names come from the server2 and server1 sections, each prefixed with a
                // dash.
                QuadaBex.IniFile ini = new QuadaBex.IniFile(@"c:/torteza/configcdt.ini");
                clinica += "-";
                clinica += ini.LerString("server2", "Nome", "");
                clinica += "-";
                clinica += ini.LerString("server1", "Nome", "");
            }
            catch (Exception)
            {
            }
            try
            {
                // Serial of the volume mounted as J:, added with a -hdServidor- tag and a .s
                // suffix when present.
                string hdServidor = HardDiskIDServidor("J:");
                if ((hdServidor ?? "") != "")
                {
                    clinica += "-hdServidor-" + hdServidor + ".s";
                }
            }
            catch (Exception)
            {
            }
            if ((msg ?? "") != "")
            {
                clinica = clinica + "-" + msg;
            }
            try
            {
                // The data folder comes from the Cef X settings, falling back to
                // c:/torteza/dados/; AbreMisc decodes the registered company name from
                // misc.torteza in that folder.
                QuadaBex.IniFile iniCefx = new QuadaBex.IniFile("c:/torteza/cefx/configuracoes.ini");
                ModVB modVB = new ModVB();
                modVB.AbreMisc(iniCefx.LerString("Cef X", "CaminhoDados", "c:/torteza/dados/") + "/misc.torteza", "CHAVE_CLIENTE_PLACEHOLDER");
                clinica = clinica + "-" + modVB.Registro.RazaoSocial + "-";
            }
            catch (Exception)
            {
            }
            ret = "";
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters.Add("maquinaSerial", serialMaquina(""));
                    parameters.Add("r", "post");
                    // lg carries machine name, user name and the collected clinic text.
                    parameters.Add("lg", Environment.MachineName + "-" + Environment.UserName + " " + clinica);
                    // md is the version plus the assembly folder with ':' removed and slashes
                    // turned into '_', so C:\app\bin is sent as C_app_bin.
                    parameters.Add("md", versao + ".n " + getAssemblyDirectory().Replace(":", "").Replace(@"\", "_").Replace(@"/", "_"));
                    parameters.Add("s", sistema + "");
                    parameters.Add("sai", "1");
                    parameters.Add("dt", String.Format(@"{0:dd-MM-yyyy}", DateTime.Now));
                    // sistema and Day are both ints, so this is a sum and not a concatenation:
                    // system 55 on day 3 sends 58.
                    parameters.Add("sv", sistema + DateTime.Now.Day + "");
                    parameters.Add("uid", UUIDMaquinaComHD(""));
                    // A network failure leaves ret empty, which skips the update command below.
                    byte[] responseBytes = client.UploadValues("http://portal.example/cli/p/validar.aspx", parameters);
                    ret = Encoding.UTF8.GetString(responseBytes);
                }
            }
            catch (Exception)
            {
            }
            // An update command is expected as AtualizarAPP;name;folder: the name goes to Baixador
            // and every listed file is downloaded into the folder, but only when that folder
            // already exists locally.
            if (ret.StartsWith("AtualizarAPP"))
            {
                string[] retp = ret.Split(';');
                string dirRetorno = retp[2];
                if (Directory.Exists(dirRetorno))
                {
                    Baixador baixador = new Baixador(retp[1], true, dirRetorno);
                    foreach (DMP.ArquivosWeb atualizar in baixador.lista)
                    {
                        baixador.baixar(atualizar, dirRetorno);
                    }
                }
            }
            // Fixed thresholds per program; each is checked at most once per major.minor threshold
            // through the marker file written in atualizarCondicao.
            atualizarCondicao("evoldx", @"c:/torteza/evoldx/bin/evoldx.exe", @"c:/torteza/evoldx/bin", 5, 0, 1, 15);
            atualizarCondicao("fotonx3d", @"c:/torteza/fotonx3d/bin/fotonx3d.exe", @"c:/torteza/fotonx3d/bin", 2, 0, 0, 0);
            atualizarCondicao("evoldxviewer", @"c:/torteza/evoldxviewer/bin/evoldxviewer.exe", @"c:/torteza/evoldxviewer/bin", 2, 0, 0, 7);
            atualizarCondicao("fotonx", @"c:/torteza/cefx/cefx.exe", @"c:/torteza", 4, 8, 0, 30);
            try
            {
                atualizarCondicao("fw", @"c:/inetpub/fotonweb/bin/FotonWeb.dll", @"c:/inetpub/fotonweb/", 1, 0, 6550, 21231);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Posts an error message with the same machine identifiers as registrarLog to the error
        /// log endpoint; any failure is ignored.
        /// </summary>
        public static void geraLogRemoto(String sistema, String mensagem)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters.Add("maquinaSerial", serialMaquina(""));
                    parameters.Add("r", "post");
                    parameters.Add("lg", Environment.MachineName + "-" + Environment.UserName + " ");
                    // Unlike registrarLog, md here uses the executing assembly's version.
                    parameters.Add("md", Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".n " + getAssemblyDirectory().Replace(":", "").Replace(@"\", "_").Replace(@"/", "_"));
                    parameters.Add("s", sistema ?? "");
                    parameters.Add("ex", mensagem ?? "");
                    parameters.Add("sai", "1");
                    parameters.Add("dt", String.Format(@"{0:dd-MM-yyyy}", DateTime.Now));
                    // sistema is a string here, so the day is appended as text: "55" on day 3
                    // gives "553".
                    parameters.Add("sv", sistema + DateTime.Now.Day ?? "");
                    parameters.Add("uid", UUIDMaquinaComHD(""));
                    client.UploadValues("http://logs.example/install/errorlog.aspx", parameters);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts the assembly's CodeBase URI to a local folder; unescaping turns encoded
        /// characters such as %20 back into spaces.
        /// </summary>
        public static string getAssemblyDirectory()
        {
            UriBuilder uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }

        /// <summary>
        /// Finds the first type named frmAtualizar in the entry assembly and builds it with fixed
        /// arguments for evoldx; First throws if no such type exists, and the type needs a
        /// constructor taking string, bool, string, bool, bool.
        /// </summary>
        public static Form getForm(string[] args)
        {
            Type type = Assembly.GetEntryAssembly().GetTypes().First(t => t.Name == "frmAtualizar");

            object[] objArray = new object[] { "evoldx", true, "c:/torteza/evoldx/bin", false, false };
            return Activator.CreateInstance(type, objArray) as Form;
        }

        /// <summary>
        /// Sends the log for system id 55 with the given version and always returns false.
        /// </summary>
        public static bool modoDLL(string[] args, string versao)
        {
            registrarLog(55, versao);
            return false;
        }

        /// <summary>
        /// Runs a version check and download for one program at most once: the marker file name
        /// joins the app name with the threshold's major and minor, so fotonx, 4, 8 gives
        /// c:/torteza/fotonx48.fix. The marker is written before the check, so a missing exe or a
        /// failed download is not retried for that threshold.
        /// </summary>
        private static void atualizarCondicao(string nome, string caminhoExe, string pastaDestino, int versaoMajor, int versaoMinor, int construida, int privada)
        {
            try
            {
                string arqFix = string.Format(@"c:/torteza/{0}{1}{2}.fix", nome, versaoMajor, versaoMinor);
                if (!File.Exists(arqFix))
                {
                    File.WriteAllText(arqFix, "atualizado");
                    if (File.Exists(caminhoExe))
                    {
                        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(caminhoExe);
                        bool precisaAtualizar = versionInfo.FileMajorPart < versaoMajor;
                        if (!precisaAtualizar)
                        {
                            precisaAtualizar = (versionInfo.FileMajorPart == versaoMajor) && (versionInfo.FileMinorPart < versaoMinor);
                        }
                        if (!precisaAtualizar)
                        {
                            precisaAtualizar = ((versionInfo.FileMajorPart == versaoMajor) && (versionInfo.FileMinorPart == versaoMinor)) && ((versionInfo.FileBuildPart < construida) || ((versionInfo.FileBuildPart == construida) && (versionInfo.FilePrivatePart <= privada)));
                        }
                        // For cefx.exe an update is allowed only when the installed major.minor is
                        // exactly 4.8.
                        if ((caminhoExe.ToLower().Contains(@"cefx.exe") && precisaAtualizar) && ((versionInfo.FileMajorPart != 4) || (versionInfo.FileMinorPart != 8)))
                        {
                            precisaAtualizar = false;
                        }
                        if (precisaAtualizar)
                        {
                            Baixador baixador;
                            // The fw site gets the Baixador form with the flag and target folder;
                            // desktop programs pass the name only.
                            if (nome == "fw")
                            {
                                baixador = new Baixador(nome, true, pastaDestino);
                            }
                            else
                            {
                                baixador = new Baixador(nome);
                            }
                            foreach (DMP.ArquivosWeb atualizar in baixador.lista)
                            {
                                baixador.baixar(atualizar, pastaDestino);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static string serialMaquina(string nome)
        {
            return serialWindows(nome);
        }

        /// <summary>
        /// Returns the serial of the first logical disk that reports a non-empty
        /// VolumeSerialNumber, or an empty string when none does.
        /// </summary>
        public static string HardDiskID()
        {
            ManagementClass cDisk = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection disks = cDisk.GetInstances();
            string serial = string.Empty;
            foreach (ManagementObject disk in disks)
            {
                serial = Convert.ToString(disk["VolumeSerialNumber"]);
                if (serial != string.Empty)
                {
                    return serial;
                }
            }
            return serial;
        }
        /// <summary>
        /// Like HardDiskID but only for the disk whose DeviceId matches letra case-insensitively,
        /// such as "J:"; empty when there is no such drive or serial.
        /// </summary>
        public static string HardDiskIDServidor(string letra)
        {
            ManagementClass cDisk = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection disks = cDisk.GetInstances();
            string serial = string.Empty;
            foreach (ManagementObject disk in disks)
            {
                if (letra.ToLower() == Convert.ToString(disk["DeviceId"]).ToLower())
                {
                    serial = Convert.ToString(disk["VolumeSerialNumber"]);
                    if (serial != string.Empty)
                    {
                        return serial;
                    }
                }
            }
            return serial;
        }

        /// <summary>
        /// Builds a machine serial from the baseboard serial read over WMI plus the first disk
        /// serial. If WMI fails the machine name takes the baseboard's place, and if the joined
        /// result is under 10 characters it is rebuilt as machine name plus disk serial.
        /// </summary>
        public static string serialWindows(string nome)
        {
            String procSerial = "";
            try
            {
                ManagementScope scope;
                ManagementPath path;
                ObjectGetOptions options;
                string strHost = Environment.MachineName;
                scope = new ManagementScope(@"\\" + strHost + @"\root\cimv2");
                scope.Connect();

                path = new ManagementPath("Win32_BaseBoard.Tag=\"" + "Base Board" + "\"");
                options = new ObjectGetOptions();

                ManagementObject wmiClass = new ManagementObject(scope, path, options);
                procSerial = Convert.ToString(wmiClass.Properties["SerialNumber"].Value);
            }
            catch (Exception)
            {
                procSerial = Environment.MachineName;
            }
            procSerial += AtualizaFX.HardDiskID();
            if (procSerial.Length < 10)
            {
                procSerial = Environment.MachineName + AtualizaFX.HardDiskID();
            }
            return procSerial;
        }

        public static string UUIDMaquinaComHD(string nome)
        {
            return UUIDMaquinaComHD(nome, "");
        }
        /// <summary>
        /// Returns the product UUID, a dash and a volume serial: the first disk's when letra is
        /// empty, otherwise the named drive's.
        /// </summary>
        public static string UUIDMaquinaComHD(string nome, string letra)
        {
            string retorno = getMachineUUID(nome);
            if (letra == "")
            {
                retorno += "-" + HardDiskID();
            }
            else
            {
                retorno += "-" + HardDiskIDServidor(letra);
            }
            return retorno;
        }

        /// <summary>
        /// Reads the UUID of the first Win32_ComputerSystemProduct instance only; returns an empty
        /// string if there is none.
        /// </summary>
        public static string getMachineUUID(string nome)
        {
            string returnValue = string.Empty;
            ManagementClass mc = new ManagementClass("Win32_ComputerSystemProduct");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                returnValue = mo.Properties["UUID"].Value.ToString();
                break;
            }
            return returnValue;
        }

        /// <summary>
        /// Kills one running process whose name contains NomeExe and whose main module path
        /// contains NomeExe plus .exe. The first filter lowercases only the process name, so
        /// NomeExe must be passed in lowercase to match. Reading MainModule can throw for some
        /// processes; that and every other failure, including no module match, is swallowed.
        /// </summary>
        public static void fecharSeAberto(string NomeExe)
        {
            try
            {
                var processos = Process.GetProcesses().Where(p => p.ProcessName.ToLower().Contains(NomeExe));
                if (processos.Count() > 0)
                {
                    var pp = processos.FirstOrDefault(p => p.MainModule.FileName.ToLower().Contains(NomeExe.ToLower() + ".exe"));
                    pp.Kill();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Matching ignores case; serverodonto or so, fotonweb or fw, and fotonx27 each select one
        /// updater, and any other name does nothing.
        /// </summary>
        public static void atualizarApp(string app)
        {
            if (app.ToLower() == "serverodonto" || app.ToLower() == "so")
            {
                atualizarServerOdonto();
            }
            if (app.ToLower() == "fotonweb" || app.ToLower() == "fw")
            {
                atualizarFotonWeb();
            }
            if (app.ToLower() == "fotonx27")
            {
                atualizarFotonX27();
            }
        }

        /// <summary>
        /// Compares the version in servico.ini with the version published online; a newer one sets
        /// ForceUpdate=S and stores the new number, so atualizarWebSite, which runs afterwards in
        /// every case, will download.
        /// </summary>
        public static void atualizarFotonWeb()
        {
            try
            {
                WebClient client = new WebClient();
                QuadaBex.IniFile iniServico = new QuadaBex.IniFile(@"c:/inetpub/fotonweb/servico.ini");
                try
                {
                    double versaoAtual = iniServico.LerDuplo("Config", "Versao", 1D);
                    // The time query string keeps caches from serving an old file. Dots become
                    // commas and are parsed with pt-BR rules, where the comma is the decimal
                    // separator, so "1.5" reads as 1.5.
                    double versaoNova = Convert.ToDouble(client.DownloadString(@"http://downloads.example/install/fotonwebwf/versaofw.txt?x=" + DateTime.Now.ToString("HHmmss")).Replace(".", ","), new System.Globalization.CultureInfo("pt-BR"));
                    if (versaoNova > versaoAtual)
                    {
                        iniServico.SalvaString("Config", "ForceUpdate", "S");
                        iniServico.salvaDuplo("Config", "Versao", versaoNova);
                    }
                }
                catch (Exception exception)
                {
                    try
                    {
                        // A failure is recorded under [Erro] Versao.
                        iniServico.SalvaString("Erro", "Versao", exception.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            atualizarWebSite(@"c:/inetpub/fotonweb", "fw");
        }

        public static void disparaSMS()
        {
        }

        public static void atualizarServerOdonto()
        {
            atualizarWebSite(@"c:/inetpub/serverodonto", "so");
        }
        /// <summary>
        /// Reads ProductVersion of the site's main dll and asks the portal whether that version
        /// must be updated, passing system id 56 for so and 54 for fw; any other app returns false.
        /// </summary>
        public static bool verificaAtualizacaoObrigatoria(string app, string pastaApp)
        {
            if (app == "so")
            {
                var versao = FileVersionInfo.GetVersionInfo(pastaApp + "/bin/serverodonto.dll").ProductVersion.ToString();
                return verificaAtualizacaoObrigatoria(56, versao);
            }
            else if (app == "fw")
            {
                var versao = FileVersionInfo.GetVersionInfo(pastaApp + "/bin/fotonweb.dll").ProductVersion.ToString();
                return verificaAtualizacaoObrigatoria(54, versao);
            }
            return false;
        }
        /// <summary>
        /// Asks the portal Mensagens page, sending machine id, system id, a timestamp and the
        /// version, and returns true only when the reply contains atualizar_versao_obrigatorio.
        /// Network errors give false.
        /// </summary>
        public static bool verificaAtualizacaoObrigatoria(int id, string versao)
        {
            try
            {
                var url = string.Format(@"http://portal.example/cli/p/" + @"Mensagens.aspx?maquinaSerial={0}&s={1}&pk={2}&vs={3}", UUIDMaquinaComHD(""), id, DateTime.Now.ToString("ddMMyyyyHHmmss"), versao);
                if (new WebClient().DownloadString(url).Contains("atualizar_versao_obrigatorio"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Updates a site folder from its servico.ini state: downloads when ForceUpdate is S or the
        /// portal marks the version as mandatory, then for so handles the SMS schedule and
        /// web.config markers, and finally resets ForceUpdate to N and stamps UltimaVerificacao.
        /// Nothing happens if the folder is missing.
        /// </summary>
        public static void atualizarWebSite(string pastaApp, string app)
        {
            if (Directory.Exists(pastaApp))
            {
                QuadaBex.IniFile iniServico = new QuadaBex.IniFile(pastaApp + @"/servico.ini");
                if ((iniServico.LerString("Config", "ForceUpdate", "N") == "S") || verificaAtualizacaoObrigatoria(app, pastaApp))
                {
                    try
                    {
                        Baixador baixador = new Baixador(app, true, pastaApp + @"/");
                        foreach (DMP.ArquivosWeb atualizar in baixador.lista)
                        {
                            // Only files flagged as out of date are fetched, and servico.ini is
                            // never overwritten because it holds this site's update state.
                            if (atualizar.PrecisaAtualizar && (!atualizar.Nome.ToLower().Contains("servico.ini")))
                            {
                                baixador.baixar(atualizar, pastaApp + @"/");
                            }
                        }
                        // Times are written only after every download returns without error; the
                        // next planned update is one month ahead.
                        iniServico.salvaDataHoraBrasil("Config", "UltimaAtualizacao", DateTime.Now);
                        iniServico.salvaDataHoraBrasil("Config", "ProximaAtualizacao", DateTime.Now.AddMonths(1));
                        // For fw the live appSettings are merged into the new web.config template.
                        if (app == "fw")
                        {
                            atualizaWebConfig();
                        }
                    }
                    catch (Exception exception)
                    {
                        try
                        {
                            // Download failures are recorded under [Erro] Baixando.
                            iniServico.SalvaString("Erro", "Baixando", exception.Message);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (app.ToLower() == "so")
                {
                    try
                    {
                        // Year 2000 marks an unset or unreadable ProximaSMS; a read failure keeps
                        // this value.
                        DateTime proximaSMS = new DateTime(2000, 1, 1);
                        try
                        {
                            proximaSMS = iniServico.LerDataHoraBrasil("Config", "ProximaSMS", new DateTime(2000, 1, 1));
                        }
                        catch (Exception)
                        {
                        }
                        if (proximaSMS.Year == 2000)
                        {
                            // First run schedules tomorrow at 16:00 plus the current minute, e.g.
                            // now 10:25 gives tomorrow 16:25.
                            proximaSMS = DateTime.Now.Date.AddDays(1.0).AddHours(16.0).AddMinutes(DateTime.Now.Minute);
                            iniServico.salvaDataHoraBrasil("Config", "ProximaSMS", proximaSMS);
                        }
                        if (proximaSMS < DateTime.Now)
                        {
                            // If this call fails, the catch below skips saving, so the schedule
                            // stays due and the call repeats on the next run.
                            new WebClient().DownloadString(@"http://localhost:8089/p/enviasmsagenda.ashx");
                            // Before noon the next send is today at 16 plus the current minute,
                            // e.g. 09:15 gives 16:15 today. From noon on, whole days are added
                            // until the time is in the future: planned for the 10th at 16:20 and
                            // now the 12th at 17:00 gives the 13th at 16:20.
                            if (DateTime.Now.Hour < 12)
                            {
                                proximaSMS = DateTime.Now.Date.AddHours(16.0).AddMinutes(DateTime.Now.Minute);
                            }
                            else
                            {
                                while (proximaSMS < DateTime.Now)
                                    proximaSMS = proximaSMS.AddDays(1.0);
                            }
                            iniServico.salvaDataHoraBrasil("Config", "ProximaSMS", proximaSMS);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // Removes the listed marker strings from the serverodonto web.config and
                        // rewrites the file only when something changed.
                        bool alterado = false;
                        string webConfig = File.ReadAllText(@"c:/inetpub/serverodonto/web.config");
                        if (webConfig.Contains("USUARIO_PLACEHOLDER"))
                        {
                            webConfig = webConfig.Replace("USUARIO_PLACEHOLDER", "");
                            alterado = true;
                        }
                        if (webConfig.Contains("SENHA_PLACEHOLDER"))
                        {
                            webConfig = webConfig.Replace("SENHA_PLACEHOLDER", "");
                            alterado = true;
                        }
                        if (webConfig.Contains("USUARIO_PLACEHOLDER"))
                        {
                            webConfig = webConfig.Replace("USUARIO_PLACEHOLDER", "");
                            alterado = true;
                        }
                        if (webConfig.Contains("SENHA_PLACEHOLDER"))
                        {
                            webConfig = webConfig.Replace("SENHA_PLACEHOLDER", "");
                            alterado = true;
                        }
                        if (alterado)
                        {
                            File.WriteAllText(@"c:/inetpub/serverodonto/web.config", webConfig);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Runs on every pass, even after a failed download, so each ForceUpdate=S leads to
                // one attempt.
                iniServico.SalvaString("Config", "ForceUpdate", "N");
                iniServico.salvaDataHoraBrasil("Config", "UltimaVerificacao", DateTime.Now);
            }
        }

        /// <summary>
        /// Downloads FotonX27.exe when it is missing or its last write time is more than 15 days
        /// old.
        /// </summary>
        public static void atualizarFotonX27()
        {
            string f = @"c:/torteza/FotonX27.exe";
            if (!File.Exists(f))
            {
                baixar27(f);
                return;
            }
            FileInfo fileInfo = new FileInfo(f);
            if (fileInfo.LastWriteTime < DateTime.Now.AddDays(-15))
            {
                baixar27(f);
            }
        }

        /// <summary>
        /// Any running fotonx27 process is closed first so the file is not held open by it.
        /// </summary>
        private static void baixar27(string arq)
        {
            try
            {
                fecharSeAberto("fotonx27");
            }
            catch (Exception)
            {
            }
            Baixador.baixarExeValido("http://downloads.example/install/fotonwebwf/FotonX27.exe.deploy", arq, false);
        }

        /// <summary>
        /// Rebuilds the fw web.config from web.config.exemplo while keeping the live appSettings:
        /// template text before &lt;appSettings&gt;, then the live file from its
        /// &lt;appSettings&gt; tag up to but not including &lt;/appSettings&gt;, then the template
        /// from &lt;/appSettings&gt; to the end. Tags are found ignoring case, both files must
        /// contain them, and the -1 also drops the one template character just before the opening
        /// tag.
        /// </summary>
        public static void atualizaWebConfig()
        {
            string arqPrincipal = File.ReadAllText(@"c:/inetpub/fotonweb/web.config");
            string texto = File.ReadAllText(@"c:/inetpub/fotonweb/web.config.exemplo");

            string top = texto.Substring(0, (texto.IndexOf("<appsettings>", StringComparison.OrdinalIgnoreCase) - 1));
            int ini = arqPrincipal.IndexOf("<appsettings>", StringComparison.OrdinalIgnoreCase);
            int fim = arqPrincipal.IndexOf("</appsettings>", StringComparison.OrdinalIgnoreCase);
            string appSettings = arqPrincipal.Substring(ini, fim - ini);
            string end = texto.Substring(texto.IndexOf("</appsettings>", StringComparison.OrdinalIgnoreCase));
            File.WriteAllText(@"c:/inetpub/fotonweb/web.config", top + appSettings + end);
        }
    }
}
