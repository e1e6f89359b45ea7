using System;
using System.Windows.Forms;
using System.IO;
using Ionic.Utils.Zip;
using System.Net;
using System.Diagnostics;

namespace QuadaBex
{
    static class Program
    {
       

        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                string sarq = Path.GetDirectoryName(Application.ExecutablePath) + "/DorvaRia.dll";
                {
                    string sargq = Path.GetDirectoryName(Application.ExecutablePath) + "/Ionic.Utils.Zip.dll";


                  

                    if (!Funcoes.isMacOS())
                    {
                        System.IO.Directory.CreateDirectory("c:/torteza"); // se nao existir cria
                    }

                    WebClient wc = new WebClient();
                    string sVersaoU = "0";
                    string sVersaoLocal = "0";

                    try
                    {
                        sVersaoU = wc.DownloadString("http://www.vendor.example/install/diversos/versaoU.txt?f=" + DateTime.Now.ToString("dd-MM-yyyy HHmmss")); 
                    }
                    catch (Exception e1) { }
                    try
                    {
                        sVersaoLocal =  File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "/versaoU.txt");

                    }
                    catch (Exception er) { }

              

                    if ((!System.IO.File.Exists(sarq))||(Convert.ToInt32(sVersaoLocal) < Convert.ToInt32(sVersaoU)))
                    {
                        
                        wc.DownloadFile("http://www.vendor.example/install/diversos/DorvaRia.dll.deploy", sarq + ".bk");
                        FileVersionInfo fVersaoInstalada = FileVersionInfo.GetVersionInfo(sarq + ".bk");
                        if (fVersaoInstalada.FileMajorPart > 0)
                        {
                            System.IO.File.Copy(sarq + ".bk", sarq, true);
                            System.IO.File.WriteAllText(Path.GetDirectoryName(Application.ExecutablePath) + "/versaoU.txt", sVersaoU);
                        }
                    }

                    if (!System.IO.File.Exists(sargq))
                    {
                        
                        wc.DownloadFile("http://www.vendor.example/install/diversos/Ionic.Utils.Zip.dll.deploy", sargq);

                    }
                    
                     

                    
                }
            }
            catch (Exception er3)
            {
                try
                {
                    WebClient wc1 = new WebClient();
                    wc1.DownloadString("http://min.vendor.example/install/errorlog.aspx?s=" + (55).ToString() + "&ex=" + Uri.EscapeDataString(er3.ToString() + "\r\n" + Environment.MachineName));
                                        
                }
                catch (Exception er311) { }
                
            }

            Verifica.InicializarAplicacao();
        }
    }
}
