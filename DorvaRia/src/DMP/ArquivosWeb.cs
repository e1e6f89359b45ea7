using System;

namespace DMP
{
    /// <summary>
    /// Um arquivo da lista do site de atualização (getDados.aspx), como o Baixador o lê.
    /// </summary>
    public class ArquivosWeb
    {
        public string Nome;
        public DateTime Data;
        public string Subpasta;
        public bool PrecisaAtualizar;
    }
}
