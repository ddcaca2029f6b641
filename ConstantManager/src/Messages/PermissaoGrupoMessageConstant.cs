/*
 * Notices for group permissions. The two removal texts remind the user that nothing is stored
 * until they save.
 */
namespace ConstantManager.Messages
{
    public class PermissaoGrupoMessageConstant
    {
        public const string FilialRemovida = "Filial removida. Clique em salvar para gravar as alterações";
        public const string OperacaoRemovida = "Operação removida. Clique em salvar para gravar as alterações";
        public const string FuncionarioAcessoOperacao = "O funcionário já possui o acesso à operação selecionada";
    }
}
