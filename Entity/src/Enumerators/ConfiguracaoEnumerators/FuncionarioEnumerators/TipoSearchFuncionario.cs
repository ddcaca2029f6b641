/*
 * Three employee search kinds, with USU, TEC and VEN as same-valued aliases.
 */
namespace Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators {
    public enum TipoSearchFuncionario {
        UsuarioAbertura = 0,
        Tecnico = 1,
        Vendedor = 2,
        USU = UsuarioAbertura, TEC = Tecnico, VEN = Vendedor
    }
}
