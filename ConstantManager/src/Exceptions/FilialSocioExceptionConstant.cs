/*
 * Holds the messages for linking partners to a branch: a partner must be set and must be a
 * partner, needs a type, and the exit date cannot precede the entry date.
 */
namespace ConstantManager.Exceptions
{
    public class FilialSocioExceptionConstant
    {
		public const string SemSocioAssociado = "Favor associar um sócio";
		public const string NaoESocio = "A pessoa que está associando não é um sócio, favor associar um sócio";
		public const string SemTipoDefinido = "Favor selecionar um tipo para o sócio";
		public const string EntradaMaiorQueExclusao = "Data de exclusão não pode ser anterior a data de entrada";
	}
}
