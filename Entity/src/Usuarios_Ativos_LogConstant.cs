/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace Entity
{
    internal class Usuarios_Ativos_LogConstant
    {
    }
}
