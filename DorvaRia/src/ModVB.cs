/*
 * Reads the registered company names from a binary misc file and decodes them with a reversible
 * character-shift scheme. AbreMisc reads the first two 100-character fields and passes each
 * through Desencripta to fill Registro; Encripta is the matching encoder.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public class ModVB
{
    /// <summary>
    /// Layout of the stored record with fixed widths in characters; AbreMisc reads only the first
    /// two fields, Fantasia and RazaoSocial, at 100 each.
    /// </summary>
    private struct MiscTORTEZA
    {
        [VBFixedString(100)]
        public string Fantasia;
        [VBFixedString(100)]
        public string RazaoSocial;
        [VBFixedString(100)]
        public string Endereco;
        [VBFixedString(50)]
        public string Bairro;
        [VBFixedString(20)]
        public string CEP;
        [VBFixedString(50)]
        public string Cidade;
        [VBFixedString(10)]
        public string Estado;
        [VBFixedString(40)]
        public string CGC;
        [VBFixedString(40)]
        public string Inscricao;
        [VBFixedString(30)]
        public string Telefone;
        [VBFixedString(30)]
        public string Fax;
        [VBFixedString(30)]
        public string Contato;
        [VBFixedString(100)]
        public string HomePage;
        [VBFixedString(100)]
        public string eMail;
        [VBFixedString(50)]
        public string NumeroSerie;
        [VBFixedString(10)]
        public string DataExpiracao;
        [VBFixedString(500)]
        public string Cefalometrias;
        [VBFixedString(200)]
        public string Reservado;
    }

    /// <summary>
    /// Decoded values for callers; AbreMisc fills only Fantasia and RazaoSocial and leaves the rest
    /// null.
    /// </summary>
    public struct tpDadosRegistro
    {
        public string Fantasia;
        public string RazaoSocial;
        public string Endereco;
        public string Bairro;
        public string CEP;
        public string Cidade;
        public string Estado;
        public string CGC;
        public string Inscricao;
        public string Telefone;
        public string Fax;
        public string Contato;
        public string HomePage;
        public string eMail;
        public string NumeroSerie;
        public string DataExpiracao;
        public string Cefalometrias;
        public string Reservado;
    }

    private MiscTORTEZA tmpRegistro;
    public tpDadosRegistro Registro;

    /// <summary>
    /// Encodes, then pads with spaces and cuts to exactly tamanho characters.
    /// </summary>
    private string Encripta(string strFrase, int tamanho)
    {
        string preenchimento = "                                                                                                                                                                                                           ";
        string resultado = null;
        resultado = this.Encripta(strFrase);
        while (resultado.Length < tamanho)
        {
            resultado = resultado + preenchimento;
        }
        return resultado.Substring(0, tamanho);
    }

    /// <summary>
    /// Picks a random key code from 65 to 91, then writes the key, each character shifted by its
    /// 1-based position plus key plus 1, and a last character holding the length plus 64; the whole
    /// string is then reversed. A character whose shifted code Chr rejects is stored literally as
    /// [c/ and adds 2 to the length. Example: "A" (65) with key 70 gives F, Chr(137) and A, stored
    /// reversed.
    /// </summary>
    private string Encripta(string strFrase)
    {
        int posicao = 0;
        int chave = 0;
        string resultado = null;
        int codigo = 0;
        int tamanho = 0;
        VBMath.Randomize(DateAndTime.Timer);
        tamanho = Strings.Len(strFrase);
        chave = Convert.ToInt32(VBMath.Rnd() * 26f) + 65;
        resultado = Strings.Chr(chave) + "";
        for (posicao = 1; posicao <= Strings.Len(strFrase); posicao++)
        {
            codigo = Strings.Asc(Strings.Mid(strFrase, posicao, 1));
            try
            {
                resultado = resultado + Strings.Chr(((codigo + posicao) + chave) + 1);
            }
            catch (Exception)
            {
                resultado = resultado + "[" + Conversions.ToString(Strings.Chr(codigo)) + "/";
                tamanho += 2;
            }
        }
        resultado = resultado + Strings.Chr(tamanho + 0x40);
        return Strings.StrReverse(resultado);
    }

    /// <summary>
    /// Undoes Encripta: after reversing, the first character is the key and the last is the length
    /// plus 64. Each character at position p from 2 loses p plus the key, less 2 for each [c/ group
    /// already copied literally. In the example, 137 minus (2 + 70) is 65, giving "A"; the result
    /// is cut to the stored length.
    /// </summary>
    private string Desencripta(string strFrase)
    {
        int posicao = 0;
        int chave = 0;
        string invertida = null;
        string resultado = null;
        int codigo = 0;
        int tamanho = 0;
        int deslocamento = 0;
        if (string.IsNullOrEmpty(strFrase))
        {
            return "";
        }
        invertida = Strings.StrReverse(strFrase);
        chave = Strings.Asc(Strings.Left(invertida, 1));
        tamanho = Strings.Asc(Strings.Right(invertida, 1)) - 0x40;
        resultado = "";
        deslocamento = 0;
        for (posicao = 2; posicao <= (Strings.Len(invertida) - 1); posicao++)
        {
            codigo = Strings.Asc(Strings.Mid(invertida, posicao, 1));
            if ((Strings.Chr(codigo) == '[') && (Strings.Mid(invertida, posicao + 2, 1) == "/"))
            {
                resultado = resultado + Strings.Mid(invertida, posicao + 1, 1);
                posicao += 2;
                deslocamento += 2;
            }
            else
            {
                resultado = resultado + Strings.Chr(codigo - (posicao + chave - deslocamento));
            }
        }
        return Strings.Left(resultado, tamanho);
    }

    /// <summary>
    /// Opens arquivo in binary mode, reads two 100-character fields starting at position 4 (VB file
    /// positions start at 1), closes it, then trims and decodes them into Registro. Read errors
    /// propagate to the caller, which in registrarLog are caught.
    /// </summary>
    public void AbreMisc(string arquivo, string clienteTORTEZA)
    {
        int numeroArquivo = 0;
        this.Registro = new tpDadosRegistro();
        MiscTORTEZA dados = new MiscTORTEZA();
        numeroArquivo = FileSystem.FreeFile();
        FileSystem.FileOpen(numeroArquivo, arquivo, OpenMode.Binary, OpenAccess.Default, OpenShare.Default, -1);
        FileSystem.Seek(numeroArquivo, 4L);
        dados.Fantasia = FileSystem.InputString(numeroArquivo, 100);
        dados.RazaoSocial = FileSystem.InputString(numeroArquivo, 100);
        FileSystem.FileClose(new int[] { numeroArquivo });
        this.Registro.Fantasia = this.Desencripta(Strings.Trim(dados.Fantasia));
        this.Registro.RazaoSocial = this.Desencripta(Strings.Trim(dados.RazaoSocial));
    }
}
