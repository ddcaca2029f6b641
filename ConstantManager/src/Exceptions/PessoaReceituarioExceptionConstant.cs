/*
 * Holds the Portuguese messages for a person's prescription records: a required date and service
 * number, record selection, and a delivery date not before today.
 */
namespace ConstantManager.Exceptions
{
    public class PessoaReceituarioExceptionConstant
    {
        public const string DATA_OBRIGATORIA = "A data é um campo obrigatório.";
        public const string NUM_OBRIGATORIO = "O número do serviço é obrigatório.";
        public const string DEL_PESSOA = "Selecione o registro correspondente a esse receituário.";
        public const string DATA_ENTREGA_INCORRETA = "A data de entrega não pode ser anterior a data de hoje.";
    }
}
