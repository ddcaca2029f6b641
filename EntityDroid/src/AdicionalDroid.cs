/*
 * Describes an add-on option for a product: the product it adds, whether to ask for a note or a
 * quantity, its sort order and an int kind. The constructor creates an empty ProdutoAdicional, so
 * a new instance never has it null.
 */
using System;
using System.ComponentModel;

namespace EntityDroid
{
    public class AdicionalDroid
    {
        public Guid Ide { get; set; }
        public ProdutoDroid ProdutoAdicional { get; set; }
        public bool SolicitarObservacao { get; set; }
        public bool SolicitarQtde { get; set; }
        public int Ordem { get; set; }
        public int Tipo { get; set; }

        public enum TIPO_ADICIONAL
        {
            [Description(("Com/Sem"))]
            COM_SEM = 0,
            [Description(("Com"))]
            COM = 1,
            [Description(("Sem"))]
            SEM = 2
        }

        public AdicionalDroid() => ProdutoAdicional = new ProdutoDroid();
    }
}
