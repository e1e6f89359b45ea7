/*
 * Backs up, restores and copies Firebird databases through the FirebirdSql service classes. Every
 * connection string comes from the [Backup] section of backup.ini, found next to the executable.
 * backup, restore and espelhar catch any exception, show it in a message box and return false, so
 * callers only get a success flag. executar feeds the ini's Banco and Pasta values into backup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

namespace QuadaBex
{
    /// <summary>
    /// Backup, restore e espelhamento de bancos Firebird (server:caminho), com usuário e senha do backup.ini
    /// </summary>
    public class Backup
    {
        IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "/backup.ini");

        string conexao(string banco)
        {
            // Only the database, user and password are set, with the third argument of each
            // LerString call as the default for a missing key.
            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.Database = banco;
            cs.UserID = ini.LerString("Backup", "Usuario", "SYSDBA");
            cs.Password = ini.LerString("Backup", "Senha", "masterkey");
            return cs.ToString();
        }

        public bool backup(string banco, string arquivo)
        {
            try
            {
                FbBackup bk = new FbBackup(conexao(banco));
                // The whole backup goes into the one file passed in, and a file already at that
                // path is handed to the Firebird service as is.
                bk.BackupFiles.Add(new FbBackupFile(arquivo));
                bk.Verbose = true;
                bk.Execute();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro no backup de " + banco + "\r\n" + ex.Message);
                return false;
            }
        }

        public bool restore(string banco, string arquivo)
        {
            try
            {
                FbRestore rs = new FbRestore(conexao(banco));
                rs.BackupFiles.Add(new FbBackupFile(arquivo));
                // Create together with Replace lets the restore build a new database at banco or
                // overwrite one that already exists there.
                rs.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
                rs.Verbose = true;
                rs.Execute();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro no restore de " + banco + "\r\n" + ex.Message);
                return false;
            }
        }

        // o .fbk temporário fica nesta máquina, então origem e destino podem estar em servidores diferentes
        public bool espelhar(string origem, string destino)
        {
            // The name carries day-month-year and hour-minute-second, so only the seconds separate
            // one mirror's temporary file from the next.
            string temp = Path.Combine(Path.GetTempPath(), "espelho_" + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".fbk");
            try
            {
                // The first using block closes the file, so the whole backup is written before the
                // second block opens it for the restore.
                using (FileStream fs = File.Create(temp))
                {
                    FbStreamingBackup bk = new FbStreamingBackup(conexao(origem));
                    bk.OutputStream = fs;
                    bk.Execute();
                }
                using (FileStream fs = File.OpenRead(temp))
                {
                    FbStreamingRestore rs = new FbStreamingRestore(conexao(destino));
                    rs.InputStream = fs;
                    rs.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
                    rs.Verbose = true;
                    rs.Execute();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao espelhar " + origem + " em " + destino + "\r\n" + ex.Message);
                return false;
            }
            finally
            {
                // This runs on success and on failure alike, and a failed delete is swallowed so
                // it cannot change the value already chosen for return.
                try
                {
                    File.Delete(temp);
                }
                catch (Exception)
                {
                }
            }
        }

        // backup do banco do backup.ini na pasta do backup.ini, com data e hora no nome
        public void executar(bool pausa)
        {
            string banco = ini.LerString("Backup", "Banco", "");
            // With Pasta missing, Path.Combine of an empty string and the name gives just the
            // name, so the file lands in the current directory.
            string arquivo = Path.Combine(ini.LerString("Backup", "Pasta", ""), "backup_" + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".fbk");
            // pausa only controls the success message, because backup has already shown any error.
            if (backup(banco, arquivo) && pausa)
            {
                MessageBox.Show("Backup de " + banco + " concluído em " + arquivo);
            }
        }
    }
}
