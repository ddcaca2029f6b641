/*
 * Code and description pair for an item action entry, with OpcaoItem listing three actions
 * numbered 1 to 3 and their dash-prefixed labels. Codigo starts at 0, which matches none of them,
 * and Descricao starts empty.
 */
using System.ComponentModel;

namespace EntityDroid
{
    public class OpcaoItemDroid
    {
        public enum OpcaoItem
        {
            [Description("- Cancelar")]
            Cancelar = 1,
            [Description("- Lançar Combinado")]
            EditarCombinado = 2,
            [Description("- Complemento")]
            ComplementoItem = 3
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public OpcaoItemDroid()
        {
            Codigo = 0;
            Descricao = string.Empty;
        }
    }
}
