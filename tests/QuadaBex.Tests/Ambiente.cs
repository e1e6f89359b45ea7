using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaBex.Tests
{
    // Cada teste roda numa pasta nova (os caminhos c:/torteza/... são relativos a ela) com o stand-in
    // do servidor de atualização servindo a pasta "dados" dela.
    public abstract class Ambiente
    {
        /// <summary>
        /// Compiled assemblies keyed by version string, shared by every test in the process so that
        /// each version is compiled only once.
        /// </summary>
        static readonly Dictionary<string, string> exes = new Dictionary<string, string>();
        protected readonly string pasta;
        protected readonly string dados;

        protected Ambiente()
        {
            pasta = Path.Combine(Path.GetTempPath(), "quadabex_" + Guid.NewGuid().ToString("N"));
            dados = Path.Combine(pasta, "dados");
            Directory.CreateDirectory(dados);
            // The current directory and the default proxy belong to the whole process, which is
            // why the assembly turns off parallel test runs.
            Directory.SetCurrentDirectory(pasta);
            UpdateServer.Servidor.Iniciar(dados, Path.Combine(pasta, "servidor.log"));
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8089");
        }

        protected string Log()
        {
            // Returns an empty string before the first request, so Contains and DoesNotContain
            // assertions work in either case.
            return File.Exists(Path.Combine(pasta, "servidor.log")) ? File.ReadAllText(Path.Combine(pasta, "servidor.log")) : "";
        }

        protected static string Escrever(string arquivo, string conteudo)
        {
            // Parent folders are created first so that deep paths such as c:/torteza/... take one
            // call; returning the path lets a caller nest this call.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(arquivo)));
            File.WriteAllText(arquivo, conteudo);
            return arquivo;
        }

        // um assembly com a versão de arquivo pedida, para as regras de versão
        protected static string Exe(string arquivo, string versao)
        {
            lock (exes)
            {
                // The lock makes the check, compile and store steps one unit; the output name
                // holds the version, so two versions never share a file.
                if (!exes.ContainsKey(versao))
                {
                    string saida = Path.Combine(Path.GetTempPath(), "quadabex_v" + versao + ".dll");
                    CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = saida },
                        "[assembly: System.Reflection.AssemblyFileVersion(\"" + versao + "\")] class V {}");
                    Assert.False(r.Errors.HasErrors);
                    exes[versao] = saida;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(arquivo)));
            // Overwrites any existing file, so a test can turn a text file into a real assembly in
            // place.
            File.Copy(exes[versao], arquivo, true);
            return arquivo;
        }

        protected static string Versao(string arquivo)
        {
            return DorvaRia.AtualizaFX.versaoToStringSF(FileVersionInfo.GetVersionInfo(arquivo));
        }

        protected static object Campo(object objeto, string nome)
        {
            return objeto.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
        }

        // fecha as janelas modais (MessageBox, ShowDialog) que a ação abrir e devolve o tipo e o título de cada uma
        protected static List<string> FecharJanelas(Action acao)
        {
            List<string> janelas = new List<string>();
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // A WinForms timer only ticks while a message loop runs on this thread, and
                // MessageBox and ShowDialog supply one. Every 300 ms the open modal forms are
                // recorded and closed, which lets the blocked action return.
                foreach (Form janela in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    janelas.Add(janela.GetType().Name + ": " + janela.Text);
                    janela.Close();
                }
            };
            timer.Start();
            acao();
            timer.Stop();
            return janelas;
        }

        // roda a ação com a cultura pedida na thread do teste, que é a da interface
        protected static void NaCultura(string cultura, Action acao)
        {
            CultureInfo anterior = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try
            {
                acao();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = anterior;
            }
        }

        protected static void Clicar(object objeto, string metodo)
        {
            // Handlers get a null sender and empty EventArgs, which matches the (object,
            // EventArgs) signature of a click handler.
            objeto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objeto, new object[] { null, EventArgs.Empty });
        }
    }
}
