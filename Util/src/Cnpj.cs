namespace Util
{
    /// <summary>
    /// Digit count of a CNPJ (legal entity document) without its punctuation.
    /// </summary>
    public class Cnpj
    {
        public const int LENGHT_CNPJ = 14;
    }

    /// <summary>
    /// Digit count of a CPF (natural person document) without its punctuation.
    /// </summary>
    public class Cpf
    {
        public const int LENGHT_CPF = 11;
    }
}
