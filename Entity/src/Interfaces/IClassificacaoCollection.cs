
/*
 * A five-level classification (class, subclass, group, family, brand), each level readable and
 * settable.
 */
namespace Entity.Interfaces {
    public interface IClassificacaoCollection {
        Classe Classe { get; set; }
        Subclasse Subclasse { get; set; }
        Grupo Grupo { get; set; }
        Familia Familia { get; set; }
        Marca Marca { get; set; }
    }
}
