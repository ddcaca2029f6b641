using Data.DAOV1;

namespace Entity.Interfaces {
    /// <summary>
    /// Groups the classification references a product carries, using the DAO entity types directly.
    /// </summary>
    public interface IClassificacaoCollection {
        ClasseDAOV1.Classe Classe { get; set; }
        SubclasseDAOV1.Subclasse Subclasse { get; set; }
        GrupoDAOV1.Grupo Grupo { get; set; }
        FamiliaDAOV1.Familia Familia { get; set; }
        MarcaDAOV1.Marca Marca { get; set; }
    }
}
