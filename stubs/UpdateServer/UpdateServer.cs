// Stand-in for the vendor's update web servers (all the http://*.example addresses the
// program uses) and for the serverodonto site's SMS endpoint (http://localhost:8089/p/enviasmsagenda.ashx).
// Used only for runs and tests here, where the real servers cannot be reached: the program is
// pointed at it with http_proxy=http://127.0.0.1:8089. It listens on 127.0.0.1:8089 and serves:
//   getDados.aspx  - the XML file list built from the real files under pastaDados/<app>;
//   getFile.aspx   - the file pastaDados/<app>/<f>;
//   validar.aspx, Fale.aspx, errorlog.aspx, Mensagens.aspx, getData.aspx, enviasmsagenda.ashx -
//                    logs one line per request (time, method, URL, decoded body) to arquivoLog and
//                    answers with the file pastaDados/<name> if there is one, else an empty answer;
//   anything else  - the static file pastaDados/<path without the leading /install>, or 404.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace UpdateServer
{
    public static class Servidor
    {
        public const int Porta = 8089;
        static readonly string[] gravados = { "validar.aspx", "Fale.aspx", "errorlog.aspx", "Mensagens.aspx", "getData.aspx", "enviasmsagenda.ashx" };
        static readonly object trava = new object();
        static TcpListener ouvinte;
        static volatile string pastaDados;
        static volatile string arquivoLog;

        static void Main(string[] args)
        {
            Iniciar(args[0], args.Length > 1 ? args[1] : "UpdateServer.log");
            Console.WriteLine("UpdateServer listening on 127.0.0.1:" + Porta + ", data " + pastaDados + ", log " + arquivoLog);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Iniciar(string pastaDados, string arquivoLog)
        {
            lock (trava)
            {
                Servidor.pastaDados = Path.GetFullPath(pastaDados);
                Servidor.arquivoLog = Path.GetFullPath(arquivoLog);
                if (ouvinte != null)
                    return;
                ouvinte = new TcpListener(IPAddress.Loopback, Porta);
                ouvinte.Start();
            }
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente = ouvinte.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Atender(cliente));
                }
            }) { IsBackground = true, Name = "UpdateServer" }.Start();
        }

        static void Atender(TcpClient cliente)
        {
            try
            {
                using (cliente)
                using (NetworkStream rede = cliente.GetStream())
                {
                    string linha = LerLinha(rede);
                    if (string.IsNullOrEmpty(linha))
                        return;
                    string[] partes = linha.Split(' ');
                    string metodo = partes[0], alvo = partes.Length > 1 ? partes[1] : "/";
                    var cabecalhos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string h = LerLinha(rede); !string.IsNullOrEmpty(h); h = LerLinha(rede))
                    {
                        int p = h.IndexOf(':');
                        if (p > 0)
                            cabecalhos[h.Substring(0, p).Trim()] = h.Substring(p + 1).Trim();
                    }
                    if (cabecalhos.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Escrever(rede, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    byte[] corpo = new byte[cabecalhos.TryGetValue("Content-Length", out string cl) ? int.Parse(cl) : 0];
                    for (int lidos = 0, n; lidos < corpo.Length; lidos += n)
                        if ((n = rede.Read(corpo, lidos, corpo.Length - lidos)) <= 0)
                            break;

                    // "http://host/a//b?x=1" (proxy form) or "/a//b?x=1" (origin form): same path and query
                    string url = alvo;
                    if (alvo.StartsWith("/"))
                        url = "http://" + (cabecalhos.TryGetValue("Host", out string host) ? host : "127.0.0.1:" + Porta) + alvo;
                    else if (alvo.Contains("://"))
                    {
                        int barra = alvo.IndexOf('/', alvo.IndexOf("://") + 3);
                        alvo = barra < 0 ? "/" : alvo.Substring(barra);
                    }
                    int q = alvo.IndexOf('?');
                    string caminho = Regex.Replace(Uri.UnescapeDataString(q < 0 ? alvo : alvo.Substring(0, q)), "/+", "/");
                    Dictionary<string, string> consulta = LerConsulta(q < 0 ? "" : alvo.Substring(q + 1));
                    Responder(rede, metodo, url, caminho, consulta, corpo);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("UpdateServer: " + ex.Message);
            }
        }

        static void Responder(Stream rede, string metodo, string url, string caminho, Dictionary<string, string> consulta, byte[] corpo)
        {
            string pasta = pastaDados;
            string nome = caminho.Substring(caminho.LastIndexOf('/') + 1);
            string gravado = gravados.FirstOrDefault(g => g.Equals(nome, StringComparison.OrdinalIgnoreCase));
            if (nome.Equals("getDados.aspx", StringComparison.OrdinalIgnoreCase))
                Enviar(rede, ListaArquivos(pasta, Valor(consulta, "app"), Valor(consulta, "pasta"), Valor(consulta, "v")), "text/xml; charset=utf-8");
            else if (nome.Equals("getFile.aspx", StringComparison.OrdinalIgnoreCase))
                Enviar(rede, LerArquivo(pasta, Valor(consulta, "app") + "/" + Valor(consulta, "f")));
            else if (gravado != null)
            {
                string texto = Decodificar(Encoding.UTF8.GetString(corpo)).Replace("\r", "\\r").Replace("\n", "\\n");
                lock (trava)
                    File.AppendAllText(arquivoLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                        + "\t" + metodo + "\t" + url + "\t" + texto + "\n");
                Enviar(rede, LerArquivo(pasta, gravado) ?? new byte[0]);
            }
            else
            {
                string relativo = Regex.Replace(caminho, "^/install(?=/|$)", "", RegexOptions.IgnoreCase);
                Enviar(rede, LerArquivo(pasta, relativo));
            }
        }

        // The file list read by frmAtualizar / Baixador: DataSet "arqs", rows Name, Size, Date, Version, Subpasta
        static byte[] ListaArquivos(string pasta, string app, string tipo, string versao)
        {
            var raiz = new XElement("arqs");
            if (app != "" && app.IndexOfAny(new[] { '/', '\\' }) < 0 && app != "..")
            {
                string pastaApp = Path.Combine(pasta, app), baseLista = pastaApp, subpasta = "";
                string pastaDadosApp = Path.Combine(pastaApp, "dados");
                if (tipo == "2")
                    baseLista = pastaDadosApp;
                else if (versao != "" && !versao.Contains("..") && Directory.Exists(Path.Combine(pastaApp, versao)))
                {
                    baseLista = Path.Combine(pastaApp, versao);
                    subpasta = "/" + versao;
                }
                if (Directory.Exists(baseLista))
                {
                    var arquivos = Directory.GetFiles(baseLista, "*", SearchOption.AllDirectories)
                        .Where(a => tipo == "2" || !a.StartsWith(pastaDadosApp + Path.DirectorySeparatorChar))
                        .Select(a => new { caminho = a, nome = "/" + a.Substring(baseLista.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/') })
                        .OrderBy(a => a.nome, StringComparer.Ordinal);
                    foreach (var a in arquivos)
                        raiz.Add(new XElement("arq",
                            new XElement("Name", a.nome),
                            new XElement("Size", new FileInfo(a.caminho).Length),
                            new XElement("Date", File.GetLastWriteTime(a.caminho).ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture)),
                            new XElement("Version", Versao(a.caminho)),
                            new XElement("Subpasta", subpasta)));
                }
            }
            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + raiz);
        }

        static string Versao(string arquivo)
        {
            try
            {
                FileVersionInfo v = FileVersionInfo.GetVersionInfo(arquivo);
                return v.FileMajorPart + "." + v.FileMinorPart + "." + v.FileBuildPart + "." + v.FilePrivatePart;
            }
            catch (Exception)
            {
                return "0.0.0.0";
            }
        }

        // The file pastaDados/<relativo>, or null when missing or outside pastaDados
        static byte[] LerArquivo(string pasta, string relativo)
        {
            string arquivo = Path.GetFullPath(pasta + "/" + relativo);
            return arquivo.StartsWith(pasta + Path.DirectorySeparatorChar) && File.Exists(arquivo) ? File.ReadAllBytes(arquivo) : null;
        }

        static void Enviar(Stream rede, byte[] conteudo, string tipo = "application/octet-stream")
        {
            string estado = conteudo == null ? "404 Not Found" : "200 OK";
            conteudo = conteudo ?? Encoding.ASCII.GetBytes("Not Found");
            Escrever(rede, Encoding.ASCII.GetBytes("HTTP/1.1 " + estado + "\r\nContent-Type: " + tipo + "\r\nContent-Length: "
                + conteudo.Length + "\r\nConnection: close\r\n\r\n"));
            Escrever(rede, conteudo);
        }

        static void Escrever(Stream rede, byte[] dados)
        {
            rede.Write(dados, 0, dados.Length);
            rede.Flush();
        }

        static string LerLinha(Stream rede)
        {
            var linha = new List<byte>();
            for (int b = rede.ReadByte(); b >= 0 && b != '\n'; b = rede.ReadByte())
                if (b != '\r')
                    linha.Add((byte)b);
            return Encoding.UTF8.GetString(linha.ToArray());
        }

        static Dictionary<string, string> LerConsulta(string consulta)
        {
            var valores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string par in consulta.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int p = par.IndexOf('=');
                valores[Decodificar(p < 0 ? par : par.Substring(0, p))] = p < 0 ? "" : Decodificar(par.Substring(p + 1));
            }
            return valores;
        }

        static string Valor(Dictionary<string, string> consulta, string nome) => consulta.TryGetValue(nome, out string v) ? v : "";

        static string Decodificar(string texto) => Uri.UnescapeDataString(texto.Replace('+', ' '));
    }
}
