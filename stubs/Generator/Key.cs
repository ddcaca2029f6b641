// Stand-in for the maker's Generator.Key: the serial algorithm isn't here, so every serial is refused and none is made.
using System;

namespace Generator
{
    public static class Key
    {
        /// <summary>Cipher key that Entity.Crypto derives its TripleDES key from.</summary>
        public const string KeyCrypto = "Entity.Crypto.Key";

        public static short getTipoSerial(string serial) => throw refused();

        public static void validSerial(string serial) => throw refused();

        public static string gerarSerial(string parte1, int parte2) => throw new NotSupportedException("Geração de serial indisponível.");

        public static string gerarContraSenha(int senha) => throw new NotSupportedException("Geração de contra-senha indisponível.");

        /// <summary>
        /// Check digit of a number (modulo 11, weights 2 to 9 from the right; 10 gives "X", 11 gives "0").
        /// </summary>
        public static string genDigitoVerificador(int numero)
        {
            string digitos = Math.Abs((long)numero).ToString();
            int soma = 0, peso = 2;
            for (int i = digitos.Length - 1; i >= 0; i--)
            {
                soma += (digitos[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int dv = 11 - soma % 11;
            return dv == 10 ? "X" : dv == 11 ? "0" : dv.ToString();
        }

        private static Exception refused() => new Exception("Serial inválido.\nEntre em contato com o setor comercial para regularizar a situação.");
    }
}
