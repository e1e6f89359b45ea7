/*
 * Startup routine that makes sure DorvaRia.dll and Ionic.Utils.Zip.dll sit beside the executable
 * and then hands control to Verifica.InicializarAplicacao. DorvaRia.dll is downloaded again when
 * it is absent or when the remote number in versaoU.txt is greater than the local copy's number.
 * The zip library is fetched only when it is absent. Any exception in this step is sent to a
 * remote error log and swallowed, so startup still goes on to the initialization call.
 */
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
                string arqDorvaRia = Path.GetDirectoryName(Application.ExecutablePath) + "/DorvaRia.dll";
                {
                    string arqZip = Path.GetDirectoryName(Application.ExecutablePath) + "/Ionic.Utils.Zip.dll";


                  

                    if (!Funcoes.isMacOS())
                    {
                        // Done only on non-Mac platforms; CreateDirectory does nothing when the
                        // folder already exists.
                        System.IO.Directory.CreateDirectory("c:/torteza"); // se nao existir cria
                    }

                    WebClient wc = new WebClient();
                    // Both default to "0", so a failed download or a missing local file gives 0 <
                    // 0, and no update happens unless the DLL itself is missing.
                    string sVersaoU = "0";
                    string sVersaoLocal = "0";

                    try
                    {
                        // The timestamp in the query string changes every second, so each request
                        // URL differs from the last and a cached copy is not reused.
                        sVersaoU = wc.DownloadString("http://www.vendor.example/install/diversos/versaoU.txt?f=" + DateTime.Now.ToString("dd-MM-yyyy HHmmss")); 
                    }
                    catch (Exception e1) { }
                    try
                    {
                        sVersaoLocal =  File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "/versaoU.txt");

                    }
                    catch (Exception er) { }

              

                    // Example: local "3" and remote "5" gives 3 < 5, so the DLL is updated. Text
                    // that is not numeric makes Convert.ToInt32 throw, which ends in the outer
                    // catch.
                    if ((!System.IO.File.Exists(arqDorvaRia))||(Convert.ToInt32(sVersaoLocal) < Convert.ToInt32(sVersaoU)))
                    {
                        
                        // Downloads to a .bk file first. The live DLL and versaoU.txt are replaced
                        // only when the download carries a major version above 0, so a bad
                        // download leaves both untouched and is retried on the next start.
                        wc.DownloadFile("http://www.vendor.example/install/diversos/DorvaRia.dll.deploy", arqDorvaRia + ".bk");
                        FileVersionInfo fVersaoBaixada = FileVersionInfo.GetVersionInfo(arqDorvaRia + ".bk");
                        if (fVersaoBaixada.FileMajorPart > 0)
                        {
                            System.IO.File.Copy(arqDorvaRia + ".bk", arqDorvaRia, true);
                            System.IO.File.WriteAllText(Path.GetDirectoryName(Application.ExecutablePath) + "/versaoU.txt", sVersaoU);
                        }
                    }

                    if (!System.IO.File.Exists(arqZip))
                    {
                        
                        wc.DownloadFile("http://www.vendor.example/install/diversos/Ionic.Utils.Zip.dll.deploy", arqZip);

                    }
                    
                     

                    
                }
            }
            catch (Exception er3)
            {
                try
                {
                    WebClient wc1 = new WebClient();
                    // Sends the exception text plus the machine name, URL-escaped. Any failure of
                    // this report is ignored.
                    wc1.DownloadString("http://min.vendor.example/install/errorlog.aspx?s=55&ex=" + Uri.EscapeDataString(er3.ToString() + "\r\n" + Environment.MachineName));
                                        
                }
                catch (Exception er311) { }
                
            }

            Verifica.InicializarAplicacao();
        }
    }
}
