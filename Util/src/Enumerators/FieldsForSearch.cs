using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Product fields that the product search looks in. The product search config stores the
    /// chosen values as numbers; nothing fixed them before, so they run from 1 in the order the
    /// search tests them.
    /// </summary>
    public enum FieldsForSearch
    {
        [Description("Código")]
        Codigo = 1,
        [Description("Código fabricante 1")]
        Codigo_Fabricante1 = 2,
        [Description("Código fabricante 2")]
        Codigo_Fabricante2 = 3,
        [Description("Código EAN")]
        Codigo_Ean = 4,
        [Description("Nome")]
        Nome = 5,
        [Description("Princípio ativo")]
        Principio_Ativo = 6,
        [Description("Apelido")]
        NomeApelido = 7,
        [Description("Nome na NF")]
        NomeNF = 8,
        [Description("Classe")]
        Classe = 9,
        [Description("Subclasse")]
        Subclasse = 10,
        [Description("Grupo")]
        Grupo = 11,
        [Description("Família")]
        Familia = 12,
        [Description("Marca")]
        Marca = 13,
        [Description("Observação")]
        Obs = 14,
        [Description("Código adicional")]
        CodigoAdicional = 15
    }
}
