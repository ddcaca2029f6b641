/*
 * Indefinido and N share value 0 with NaoInformado, so all three compare equal and carry 'Não
 * informado'.
 */
using System.ComponentModel;

namespace Util.Enumerators
{
    public enum Sexo
    {
        [Description("Não informado")]
        NaoInformado = 0,
        [Description("Masculino")]
        Masculino = 1,
        [Description("Feminino")]
        Feminino = 2,
        [Description("Não informado")]
        Indefinido = NaoInformado,
        [Description("Não informado")]
        N = NaoInformado
    }
}
