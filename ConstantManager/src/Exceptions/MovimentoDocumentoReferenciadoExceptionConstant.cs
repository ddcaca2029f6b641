/*
 * Holds the validation messages for documents referenced by a movement: model, key and target
 * movement must be given, a per-document limit applies, and the state, year/month, tax ID, state
 * registration, series, number, ECF order and coupon COO must be filled and valid.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoDocumentoReferenciadoExceptionConstant
    {
        public const string MODELO_NAO_INFORMADO = "O modelo da nota referenciada não foi informado.";
        public const string CHAVE_NAO_INFORMADA = "A chave da nota referenciada não foi informada.";
        public const string IDE_MOVIMENTO_NAO_INFORMADO = "O movimento à receber a nota referenciada não foi informado.";
        public const string LIMITE_NOTAS_REFERENCIADAS_ATINGIDO = "O limite de notas referenciadas por documento foi atingido";
        public const string UF_NAO_INFORMADA = "A UF não foi informada.";
        public const string ANO_MES_INVALIDO = "O Ano/Mês é inválido.";
        /// <summary>
        /// The text names both CPF and CNPJ, so this and the next constant serve either tax ID.
        /// </summary>
        public const string CNPJ_NAO_INFORMADO = "O CPF/CNPJ não foi informado.";
        public const string CNPJ_INVALIDO = "O CPF/CNPJ é inválido.";
        public const string INSCRICAO_NAO_INFORMADA = "A Inscrição Estadual não foi informada.";
        public const string SERIE_NAO_INFORMADA = "A Série não foi informada.";
        public const string NUMERO_NAO_INFORMADO = "O número da NF não foi informado.";
        public const string ORDEM_ECF_NAO_INFORMADA = "A ordem do ECF não foi informada.";
        public const string COO_NAO_INFORMADO = "O COO do cupom não foi informado.";
    }
}
