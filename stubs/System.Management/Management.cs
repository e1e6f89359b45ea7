// Stand-in: o System.Management do Mono lança NotImplementedException, e o WMI não existe fora do Windows.
// Este assembly tem só os membros que o DorvaRia chama e responde a partir do Linux:
//   Win32_ComputerSystemProduct.UUID  <- /sys/class/dmi/id/product_uuid, senão /etc/machine-id
//   Win32_LogicalDisk (um por sistema de arquivos de dispositivo de bloco em /proc/mounts):
//       DeviceId <- ponto de montagem, VolumeSerialNumber <- UUID do sistema de arquivos (/dev/disk/by-uuid)
//   Win32_BaseBoard.SerialNumber      <- /sys/class/dmi/id/board_serial
// Um valor que não se consegue ler é uma string vazia. O DorvaRia o referencia quando não é compilado no Windows.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> valores = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propriedade]
        {
            // A property that this stub does not fill gives an empty string, whereas
            // System.Management throws a ManagementException for an unknown property name.
            get { return valores.TryGetValue(propriedade, out object valor) ? valor : ""; }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject()
        {
        }

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
            // Only the class name before the first dot is used, and the key in the path is
            // ignored. The values of every instance of that class are merged, with later instances
            // overwriting earlier ones, whereas System.Management binds to the single instance the
            // path names. scope and options are ignored.
            string classe = path.Path.Split('.')[0];
            foreach (ManagementObject instancia in Linux.Instancias(classe))
                foreach (KeyValuePair<string, object> valor in instancia.valores)
                    valores[valor.Key] = valor.Value;
        }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementBaseObject objeto;

        internal PropertyDataCollection(ManagementBaseObject objeto)
        {
            this.objeto = objeto;
        }

        public PropertyData this[string propriedade]
        {
            get { return new PropertyData(objeto[propriedade]); }
        }
    }

    public class PropertyData
    {
        internal PropertyData(object valor)
        {
            Value = valor;
        }

        public object Value { get; }
    }

    public class ManagementClass
    {
        private readonly string classe;

        public ManagementClass(string path)
        {
            classe = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Linux.Instancias(classe));
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instancias;

        internal ManagementObjectCollection(List<ManagementObject> instancias)
        {
            this.instancias = instancias;
        }

        public IEnumerator GetEnumerator()
        {
            return instancias.GetEnumerator();
        }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }

        /// <summary>
        /// This stub does nothing here, whereas System.Management connects to the WMI namespace of
        /// the scope.
        /// </summary>
        public void Connect()
        {
        }
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class ObjectGetOptions
    {
    }

    internal static class Linux
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string caminho, byte[] destino, int tamanho);

        internal static List<ManagementObject> Instancias(string classe)
        {
            List<ManagementObject> instancias = new List<ManagementObject>();
            if (classe.Equals("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                string uuid = Ler("/sys/class/dmi/id/product_uuid");
                instancias.Add(Objeto("UUID", uuid != "" ? uuid : Ler("/etc/machine-id")));
            }
            else if (classe.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                instancias.Add(Objeto("SerialNumber", Ler("/sys/class/dmi/id/board_serial")));
            }
            else if (classe.Equals("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string linha in Ler("/proc/mounts").Split('\n'))
                {
                    string[] campos = linha.Split(' ');
                    if (campos.Length < 2 || !campos[0].StartsWith("/dev/"))
                        continue;
                    ManagementObject disco = Objeto("DeviceId", campos[1].Replace("\\040", " "));
                    disco.valores["VolumeSerialNumber"] = UuidDoDispositivo(campos[0]);
                    instancias.Add(disco);
                }
            }
            return instancias;
        }

        private static ManagementObject Objeto(string propriedade, string valor)
        {
            ManagementObject objeto = new ManagementObject();
            objeto.valores[propriedade] = valor;
            return objeto;
        }

        private static string Ler(string arquivo)
        {
            try
            {
                return File.ReadAllText(arquivo).Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string UuidDoDispositivo(string dispositivo)
        {
            try
            {
                foreach (string link in Directory.GetFiles("/dev/disk/by-uuid"))
                {
                    byte[] destino = new byte[4096];
                    int tamanho = readlink(link, destino, destino.Length);
                    if (tamanho <= 0)
                        continue;
                    string alvo = Path.GetFullPath(Path.Combine("/dev/disk/by-uuid", Encoding.UTF8.GetString(destino, 0, tamanho)));
                    if (alvo == Path.GetFullPath(dispositivo))
                        return Path.GetFileName(link);
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
