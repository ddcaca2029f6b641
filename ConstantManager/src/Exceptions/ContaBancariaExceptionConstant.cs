/*
 * Holds required-field messages for bank-account entries: the account, a value above zero, an
 * entry date, the wallet (carteira) and the CNAB file type.
 */
namespace ConstantManager.Exceptions
{
    public class ContaBancariaExceptionConstant
    {
        public const string CONTA_OBRIGATORIA = "Informe a conta bancária.";
        public const string VALOR_OBRIGATORIO = "Valor de conta bancária deve ser maior que zero";
        public const string DATA_OBRIGATORIA = "Informe uma data para o lançamento bancario";
        public const string CarteiraObrigatoria = "A carteira é obrigatória.";
        public const string TipoArquivoCnabObrigatorio = "O tipo do arqivo cnab é obrigatório.";


    }
}
