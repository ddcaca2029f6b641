/*
 * Holds the messages for a person's addresses: a required owner, city and state, no picking
 * inactive addresses, and no deleting addresses that movements use.
 */
namespace ConstantManager.Exceptions
{
    public class EnderecoPessoaExceptionConstant
    {
		public const string PESSOA_OBRIGATORIA = "Pessoa do endereço é obrigatória.";
		public const string DADOS_OBRIGATORIOS = "Cidade e UF são campos obrigatórios.";
		public const string ENDERECO_INATIVO = "Não é possível selecionar endereços inativos.";
		public const string ENDERECO_UTILIZADO = "Não é possível apagar o endereço pois há movimentos relacionados.";
	}
}
