/*
 * Tests the DorvaRia update library through AtualizaFX's static helpers, ModVB and IniFile. Each
 * test puts local files in place, plus files under dados for the server to hand out. It then calls
 * one entry point and checks file versions, INI values and the request log written by the local
 * server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using DorvaRia;
using Xunit;

namespace QuadaBex.Tests
{
    public class DorvaRiaTests : Ambiente
    {
        [Fact]
        public void ChecaVersaoPedeAtualizarSoQuandoOSiteTemVersaoMaior()
        {
            Assert.True(AtualizaFX.checaVersao("0001.0002.0003.00004", "1.2.3.5"));
            Assert.False(AtualizaFX.checaVersao("0001.0002.0004.00000", "1.2.3.5"));
            Assert.False(AtualizaFX.checaVersao("0001.0002.0003.00005", "1.2.3.5"));
            Assert.Equal("0002.0001.0000.00007", AtualizaFX.versaoToString(FileVersionInfo.GetVersionInfo(Exe("a.dll", "2.1.0.7"))));
        }

        [Fact]
        public void AbreMiscLeFantasiaERazaoSocialDoArquivoDeRegistro()
        {
            ModVB misc = new ModVB();
            MethodInfo encripta = typeof(ModVB).GetMethod("Encripta", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(int) }, null);
            // The record is three leading spaces followed by the trade name and then the company
            // name. Each name goes through the private Encripta with 100 as its second argument,
            // and AbreMisc must parse this layout.
            string campos = "   " + encripta.Invoke(misc, new object[] { "Clinica Sorriso", 100 }) + encripta.Invoke(misc, new object[] { "Sorriso Odontologia Ltda", 100 });
            File.WriteAllBytes("misc.torteza", Encoding.GetEncoding(1252).GetBytes(campos));

            misc.AbreMisc("misc.torteza", "");

            Assert.Equal("Clinica Sorriso", misc.Registro.Fantasia);
            Assert.Equal("Sorriso Odontologia Ltda", misc.Registro.RazaoSocial);
        }

        [Fact]
        public void IniFileGravaELeStringsEDatasSemMexerNasOutrasSecoes()
        {
            Escrever("c:/torteza/configcdt.ini", "[server1]\r\nNome = Clinica Centro\r\n");
            IniFile ini = new IniFile(@"c:\torteza\configcdt.ini");
            DateTime data = new DateTime(2026, 12, 14, 9, 30, 15);

            ini.SalvaString("Config", "Porta", "3050");
            ini.salvaDataHoraBrasil("Config", "UltimaAtualizacao", data);

            // Section and key are read in a different case from the one used to write them, so the
            // lookup must ignore case.
            Assert.Equal("3050", ini.LerString("CONFIG", "porta", ""));
            // The time includes seconds, so the saved date-time must round-trip to the exact
            // second.
            Assert.Equal(data, ini.LerDataHoraBrasil("Config", "UltimaAtualizacao", DateTime.MinValue));
            Assert.Equal("N", ini.LerString("Config", "ForceUpdate", "N"));
            Assert.Equal("Clinica Centro", ini.LerString("server1", "Nome", ""));
        }

        [Fact]
        public void UUIDMaquinaComHDJuntaOUUIDDaMaquinaEOSerialDoDisco()
        {
            string dmi = "/sys/class/dmi/id/product_uuid";
            // The expected machine UUID comes from DMI product_uuid when that file exists,
            // otherwise from machine-id, and is joined to the disk serial by a hyphen.
            string uuid = File.ReadAllText(File.Exists(dmi) ? dmi : "/etc/machine-id").Trim();

            Assert.Equal(uuid + "-" + AtualizaFX.HardDiskID(), AtualizaFX.UUIDMaquinaComHD(""));
        }

        [Fact]
        public void RegistrarLogEnviaOUsoEBaixaOAppPedidoPeloServidor()
        {
            Escrever("c:/torteza/configcdt.ini", "[server1]\r\nNome=Clinica Centro\r\n");
            Exe(Path.Combine(dados, "dsd/bin/dsd.exe"), "3.0.0.0");
            // The server answers validar.aspx with an AtualizarAPP command that names dsd and a
            // local destination folder, and registrarLog must carry it out.
            Escrever(Path.Combine(dados, "validar.aspx"), "AtualizarAPP;dsd;" + Path.Combine(pasta, "destino"));
            Directory.CreateDirectory("destino");
            // The local evoldx and FotonWeb are older than their copies under dados, so the same
            // call must upgrade both.
            Exe("c:/torteza/evoldx/bin/evoldx.exe", "5.0.1.2");
            Exe(Path.Combine(dados, "evoldx/bin/evoldx.exe"), "6.0.1.3");
            Exe("c:/inetpub/fotonweb/bin/FotonWeb.dll", "1.0.6549.30000");
            Exe(Path.Combine(dados, "fw/bin/FotonWeb.dll"), "1.0.6550.21300");

            // ar-SA defaults to the Um Al-Qura calendar, so any date formatting inside
            // registrarLog runs under a non-Gregorian culture.
            NaCultura("ar-SA", () => AtualizaFX.registrarLog(55, "1.0.0.0-1.0.0.0"));

            Assert.Contains("validar.aspx", Log());
            Assert.Contains("Clinica Centro", Log());
            Assert.Equal("3.0.0.0", Versao("destino/dsd.exe"));
            Assert.Equal("6.0.1.3", Versao("c:/torteza/evoldx/bin/evoldx.exe"));
            Assert.True(File.Exists("c:/torteza/evoldx50.fix"));
            Assert.Equal("1.0.6550.21300", Versao("c:/inetpub/fotonweb/bin/FotonWeb.dll"));

            // sem servidor o registro não derruba quem chama e as verificações seguem
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            // With the proxy on port 1 every request fails. The call must still not throw, and the
            // local evoldx check must still recreate the marker.
            File.Delete("c:/torteza/evoldx50.fix");
            AtualizaFX.registrarLog(55, "1.0.0.0-1.0.0.0");
            Assert.True(File.Exists("c:/torteza/evoldx50.fix"));
        }

        [Fact]
        public void AtualizarAppSoBaixaOQueMudouMenosOServicoIniEDisparaOsSMS()
        {
            // ForceUpdate=S and a ProximaSMS in the past make both the forced update and the SMS
            // trigger due.
            Escrever("c:/inetpub/serverodonto/servico.ini", "[Config]\r\nForceUpdate=S\r\nProximaSMS=01/01/2020 16:00:00\r\n");
            Exe("c:/inetpub/serverodonto/bin/serverodonto.dll", "1.0.0.0");
            Exe("c:/inetpub/serverodonto/bin/igual.dll", "2.0.0.0");
            // igual.dll has the same version here and on the server. Its far-future write time
            // would change if the file were copied again, and the assertion below rules that out.
            File.SetLastWriteTime("c:/inetpub/serverodonto/bin/igual.dll", new DateTime(2030, 1, 1));
            Exe(Path.Combine(dados, "so/bin/serverodonto.dll"), "2.0.0.0");
            Exe(Path.Combine(dados, "so/bin/igual.dll"), "2.0.0.0");
            // The server's servico.ini has a different ForceUpdate. The local file must be kept,
            // and it should end with the N that the update writes itself.
            Escrever(Path.Combine(dados, "so/servico.ini"), "[Config]\r\nForceUpdate=X\r\n");

            AtualizaFX.atualizarApp("so");

            IniFile ini = new IniFile("c:/inetpub/serverodonto/servico.ini");
            Assert.Equal("2.0.0.0", Versao("c:/inetpub/serverodonto/bin/serverodonto.dll"));
            Assert.Equal(new DateTime(2030, 1, 1), File.GetLastWriteTime("c:/inetpub/serverodonto/bin/igual.dll"));
            Assert.Equal("N", ini.LerString("Config", "ForceUpdate", ""));
            Assert.True(ini.LerDataHoraBrasil("Config", "UltimaAtualizacao", DateTime.MinValue) > DateTime.Now.AddMinutes(-5));
            Assert.Contains("enviasmsagenda.ashx", Log());
            // Calling enviasmsagenda.ashx must also move the next SMS time into the future.
            Assert.True(ini.LerDataHoraBrasil("Config", "ProximaSMS", DateTime.MinValue) > DateTime.Now);
        }

        [Fact]
        public void AtualizarAppFwSobeAVersaoBaixaEJuntaOWebConfig()
        {
            Escrever("c:/inetpub/fotonweb/servico.ini", "[Config]\r\nVersao=1\r\n");
            Escrever("c:/inetpub/fotonweb/web.config", "<configuration>\n <appSettings><add key=\"banco\" value=\"local\" /></appSettings>\n</configuration>");
            Escrever(Path.Combine(dados, "fotonwebwf/versaofw.txt"), "2");
            // The sample web.config adds a new element and a different value for an existing key.
            // The merge must take the new element but keep the local value.
            Escrever(Path.Combine(dados, "fw/web.config.exemplo"), "<configuration>\n <novo />\n <appSettings><add key=\"banco\" value=\"exemplo\" /></appSettings>\n</configuration>");
            Exe(Path.Combine(dados, "fw/bin/fotonweb.dll"), "1.0.6550.21300");

            AtualizaFX.atualizarApp("fw");

            string webConfig = File.ReadAllText("c:/inetpub/fotonweb/web.config");
            Assert.Equal("2", new IniFile("c:/inetpub/fotonweb/servico.ini").LerString("Config", "Versao", ""));
            Assert.Equal("1.0.6550.21300", Versao("c:/inetpub/fotonweb/bin/fotonweb.dll"));
            Assert.Contains("<novo />", webConfig);
            Assert.Contains("value=\"local\"", webConfig);
            Assert.DoesNotContain("value=\"exemplo\"", webConfig);
        }

        [Fact]
        public void AtualizarFotonX27SoTrocaOExeQuandoOBaixadoTemVersao()
        {
            Exe("c:/torteza/FotonX27.exe", "1.0.0.0");
            // The exe is backdated and the deploy file is plain text rather than an assembly, so
            // only the missing version can stop the first run from replacing the exe.
            File.SetLastWriteTime("c:/torteza/FotonX27.exe", DateTime.Now.AddDays(-30));
            string deploy = Escrever(Path.Combine(dados, "fotonwebwf/FotonX27.exe.deploy"), "pagina de erro");

            AtualizaFX.atualizarApp("fotonx27");
            Assert.Equal("1.0.0.0", Versao("c:/torteza/FotonX27.exe"));

            Exe(deploy, "2.7.0.0");
            AtualizaFX.atualizarApp("fotonx27");
            Assert.Equal("2.7.0.0", Versao("c:/torteza/FotonX27.exe"));
        }

        [Fact]
        public void GeraLogRemotoEnviaAMensagem()
        {
            AtualizaFX.geraLogRemoto("55", "falha ao abrir o exame");

            Assert.Contains("errorlog.aspx", Log());
            Assert.Contains("ex=falha ao abrir o exame", Log());
        }

        [Fact]
        public void FecharSeAbertoEncerraOProcessoDoExe()
        {
            // A copy of /bin/sleep named fx27q.exe keeps a process under that name alive for 60
            // seconds, so it can only end within five seconds if fecharSeAberto kills it.
            File.Copy("/bin/sleep", "fx27q.exe");
            Process p = Process.Start(Path.Combine(pasta, "fx27q.exe"), "60");

            AtualizaFX.fecharSeAberto("fx27q");

            Assert.True(p.WaitForExit(5000));
        }
    }
}
