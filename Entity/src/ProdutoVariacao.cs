/*
 * Ties a variant product to a child product and up to three Variacao values. Every Ide accessor
 * reads or writes straight through the nested object with no null check, so all five objects must
 * stay non-null. The constructor creates them.
 */
using System;
using Util;
using Util.Extensions;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    public class ProdutoVariacao
    {
        public int Id { get; set; }
        public Guid Ide { get; set; }
        public Produto ProdutoVariante { get; set; }
        public Guid ProdutoVariante__Ide { get => ProdutoVariante.Ide; set => ProdutoVariante.Ide = value; }
        public Produto ProdutoFilho { get; set; }        
        /// <summary>
        /// Variacao1, 2 and 3 are independent slots; an unused one keeps the constructor's empty
        /// Variacao, whose Ide is Guid.Empty.
        /// </summary>
        public Variacao Variacao1 { get; set; }
        public Guid ProdutoFilho__Ide { get => ProdutoFilho.Ide; set => ProdutoFilho.Ide = value; }
        public Guid Variacao1__Ide { get => Variacao1.Ide; set => Variacao1.Ide = value; }
        public Variacao Variacao2 { get; set; }
        public Guid Variacao2__Ide { get => Variacao2.Ide; set => Variacao2.Ide = value; }
        public Variacao Variacao3 { get; set; }
        public Guid Variacao3__Ide { get => Variacao3.Ide; set => Variacao3.Ide = value; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public ProdutoVariacao()
        {
            Id = default(int);
            Ide = Guid.Empty;
            ProdutoVariante = new Produto();            
            ProdutoFilho = new Produto();            
            Variacao1 = new Variacao();            
            Variacao2 = new Variacao();            
            Variacao3 = new Variacao();            
            DataAlteracao = Tool.getDefaultDateTime();
            // New rows start Ativo, with the Util default date as the change time.
            Status = (int)Registro.Status.Ativo.toInt();
        }
    }
}
