/*
 * Holds the message refusing changes to the system's default permission groups.
 */
namespace ConstantManager.Exceptions
{
    public class PermissaoGrupoExceptionConstant
    {
        public const string NaoAlterarGruposPadrao = "Não é possível alterar os grupos de permissões padrão do sistema.";
    }
}
