// Stand-in: a biblioteca Ionic.Utils.Zip original não é servida por nenhum registro.
// Este assembly (Ionic.Utils.Zip.dll) tem só o que o QuadaBex chama: ZipFile.Read, a enumeração
// das entradas, ZipEntry.FileName e ZipEntry.Extract(pasta, sobrescrever), e repassa tudo ao
// pacote DotNetZip (namespace Ionic.Zip), que faz o trabalho de verdade.
using System;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zip;

namespace Ionic.Utils.Zip
{
    public class ZipFile : IEnumerable<ZipEntry>, IDisposable
    {
        private Ionic.Zip.ZipFile zip;

        public static ZipFile Read(string arquivo)
        {
            return new ZipFile { zip = Ionic.Zip.ZipFile.Read(arquivo) };
        }

        public IEnumerator<ZipEntry> GetEnumerator()
        {
            foreach (Ionic.Zip.ZipEntry entrada in zip)
                yield return new ZipEntry(entrada);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            zip.Dispose();
        }
    }

    public class ZipEntry
    {
        private readonly Ionic.Zip.ZipEntry entrada;

        internal ZipEntry(Ionic.Zip.ZipEntry entrada)
        {
            this.entrada = entrada;
        }

        public string FileName
        {
            get { return entrada.FileName; }
        }

        public void Extract(string pasta, bool sobrescrever)
        {
            entrada.Extract(pasta, sobrescrever ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.Throw);
        }
    }
}
