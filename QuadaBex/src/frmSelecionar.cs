using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DorvaRia;

namespace QuadaBex
{
    public partial class frmSelecionar : Form
    {
        public frmSelecionar()
        {
            InitializeComponent();
        }

        // instala o gerenciador em c:/torteza/QuadaBex: copia o que falta ou está mais antigo lá
        public static void inicializar()
        {
            try
            {
                string origem = AppDomain.CurrentDomain.BaseDirectory;
                string destino = "c:/torteza/QuadaBex";
                Directory.CreateDirectory(destino);
                foreach (string arq in "QuadaBex.exe,DorvaRia.dll,Ionic.Utils.Zip.dll".Split(','))
                {
                    string dest = destino + "/" + arq;
                    if (!File.Exists(dest) || File.GetLastWriteTime(dest) < File.GetLastWriteTime(origem + "/" + arq))
                    {
                        File.Copy(origem + "/" + arq, dest, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // atualiza o FotonX em c:/torteza; com o FotonX (cefx) aberto não baixa nada e retorna false
        public static bool autoUpdate()
        {
            if (Process.GetProcessesByName("cefx").Length > 0)
                return false;
            try
            {
                Baixador baixador = new Baixador("fotonx", true, "c:/torteza");
                foreach (DMP.ArquivosWeb atualizar in baixador.lista)
                {
                    if (atualizar.PrecisaAtualizar)
                    {
                        baixador.baixar(atualizar, "c:/torteza");
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            if (lstProdutos.SelectedItem == null)
            {
                MessageBox.Show("Selecione um produto!");
                return;
            }
            new frmAtualizar(lstProdutos.SelectedItem.ToString(), false, "").ShowDialog();
        }

        // o gerenciador visível não espera o FotonX fechar
        private void frmSelecionar_Load(object sender, EventArgs e)
        {
            tmrAguardar.Enabled = false;
        }

        // criado sem ser mostrado (/wait com o FotonX aberto): tenta de novo até conseguir e encerra
        private void tmrAguardar_Tick(object sender, EventArgs e)
        {
            if (autoUpdate())
            {
                tmrAguardar.Enabled = false;
                Application.Exit();
            }
        }
    }
}
