using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace DorvaRia
{
    /// <summary>
    /// Lê a lista de arquivos de um app no site de atualização e baixa os arquivos para uma pasta.
    /// </summary>
    public class Baixador
    {
        public List<DMP.ArquivosWeb> lista = new List<DMP.ArquivosWeb>();
        string app;
        string site = "http://www.updates.example/install/";

        public Baixador(string app) : this(app, false, "")
        {
        }

        /// <summary>
        /// verificar: marca em PrecisaAtualizar só os arquivos que faltam na pasta, têm versão menor ou data anterior à do site
        /// </summary>
        public Baixador(string app, bool verificar, string pasta)
        {
            this.app = app;
            WebClient wc = new WebClient();
            string xmlApp = wc.DownloadString(site + "getDados.aspx?app=" + app + "&pasta=1");
            DataSet ds = new DataSet("arqs");
            ds.ReadXml(XmlReader.Create(new StringReader(xmlApp)));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DMP.ArquivosWeb arquivo = new DMP.ArquivosWeb();
                arquivo.Nome = dr[0]?.ToString() ?? "";
                string dest = destino(pasta, arquivo.Nome);
                if (dest == null)
                    continue;
                arquivo.Data = DateTime.ParseExact(dr[2]?.ToString() ?? "", "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                arquivo.Subpasta = dr[4]?.ToString() ?? "";
                arquivo.PrecisaAtualizar = true;
                if (verificar && File.Exists(dest))
                {
                    try
                    {
                        arquivo.PrecisaAtualizar = AtualizaFX.checaVersao(AtualizaFX.versaoToString(FileVersionInfo.GetVersionInfo(dest)), dr[3]?.ToString() ?? "");
                    }
                    catch (Exception)
                    {
                    }
                    if (!arquivo.PrecisaAtualizar && File.GetLastWriteTime(dest) < arquivo.Data)
                        arquivo.PrecisaAtualizar = true;
                }
                lista.Add(arquivo);
            }
        }

        public void baixar(DMP.ArquivosWeb arquivo, string pasta)
        {
            string dest = destino(pasta, arquivo.Nome);
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            WebClient wc = new WebClient();
            if (app == "fw" || app == "so")
            {
                wc.DownloadFile(site + "getFile.aspx?f=" + arquivo.Nome + "&app=" + app + "&cli=0", dest);
            }
            else
            {
                wc.DownloadFile(site + app + arquivo.Subpasta + arquivo.Nome, dest);
            }
            File.SetLastWriteTime(dest, arquivo.Data);
        }

        /// <summary>
        /// destino do arquivo na pasta, como o frmAtualizar lê a lista: fw e so o nome inteiro, os outros apps
        /// o nome sem a primeira pasta (/raiz/caminho); null para um nome fora de uma pasta
        /// </summary>
        string destino(string pasta, string nome)
        {
            int barra = (app == "fw" || app == "so") ? 0 : nome.IndexOf('/', 1);
            return barra < 0 ? null : pasta + nome.Substring(barra).Replace(".deploy", "");
        }

        /// <summary>
        /// baixa o exe para arquivo.bk e só o coloca no lugar se tiver versão (FileMajorPart > 0)
        /// </summary>
        public static void baixarExeValido(string url, string arquivo, bool executar)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.DownloadFile(url, arquivo + ".bk");
                FileVersionInfo fVersaoBaixada = FileVersionInfo.GetVersionInfo(arquivo + ".bk");
                if (fVersaoBaixada.FileMajorPart > 0)
                {
                    File.Copy(arquivo + ".bk", arquivo, true);
                }
                if (executar)
                {
                    Process.Start(arquivo);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
