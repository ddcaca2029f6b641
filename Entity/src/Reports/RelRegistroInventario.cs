/*
 * Holds one row of the inventory log report: a product with its quantity, two unit prices, branch
 * and unit. Most auxiliary properties read and write straight through to the Produto instance and
 * its SelectedGrade, so the flat names a report binds to stay in step with the nested object. The
 * constructor must create Produto before it writes through those properties. The formatting
 * getters use the product's own masks for quantity and value.
 */
using System;

namespace Entity.Reports 
{
    /// <summary>
    /// Classe para relatorio de log de inventario
    /// </summary>
    public class RelRegistroInventario
    {
        #region Propriedades

        /// <summary>
        /// Backing object for most auxiliary properties below. Replacing it also changes what those
        /// properties return.
        /// </summary>
        public Produto Produto { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal Valor_Unit { get; set; }
        /// <summary>
        /// Second unit price, shown by getStrValorUnit2 with the same value mask as Valor_Unit.
        /// </summary>
        public Decimal Valor_Unit2 { get; set; }
        public Int32 Filial { get; set; }
        public Unidades Unidade { get; set; }
        #endregion

        #region Propriedade Auxiliares

        /// <summary>
        /// Flat alias over Produto.Codigo. Reading or writing it throws if Produto has been set to
        /// null.
        /// </summary>
        public String Produto__Codigo
        {
            get { return Produto.Codigo; }
            set { Produto.Codigo = value; }
        }

        public String Produto__Codigo_Ordenacao
        {
            get { return Produto.Codigo_Ordenacao; }
            set { Produto.Codigo_Ordenacao = value; }
        }

        public String Produto__Nome
        {
            get { return Produto.Nome; }
            set { Produto.Nome = value; }
        }

        /// <summary>
        /// Exposes the product's classification object under the report's own name. The same
        /// pattern repeats for SubClasse, Grupo, Familia and Marca.
        /// </summary>
        public Classe Classe
        {
            get { return Produto.objClasse; }
            set { Produto.objClasse = value; }
        }

        public Subclasse SubClasse
        {
            get { return Produto.objSubclasse; }
            set { Produto.objSubclasse = value; }
        }

        public Grupo Grupo
        {
            get { return Produto.objGrupo; }
            set { Produto.objGrupo = value; }
        }

        public Familia Familia
        {
            get { return Produto.objFamilia; }
            set { Produto.objFamilia = value; }
        }

        public Entity.Marca Marca
        {
            get { return Produto.objMarca; }
            set { Produto.objMarca = value; }
        }

        /// <summary>
        /// Tamanho do produto
        /// </summary>
        public Entity.Tamanho SelectedGrade__Tamanho
        {
            // Goes two levels deep, through Produto and then SelectedGrade, so both must be
            // non-null.
            get { return Produto.SelectedGrade.Tamanho; }
            set { Produto.SelectedGrade.Tamanho = value; }
        }

        /// <summary>
        /// Cor do produto
        /// </summary>
        public Entity.Cor SelectedGrade__Cor
        {
            get { return Produto.SelectedGrade.Cor; }
            set { Produto.SelectedGrade.Cor = value; }
        }

        /// <summary>
        /// Codigo do produto na grade
        /// </summary>
        public String Produto__Codigo_Grade
        {
            // Grade-level code, distinct from Produto__Codigo, which is the product-level code.
            get { return Produto.SelectedGrade.Codigo; }
            set { Produto.SelectedGrade.Codigo = value; }
        }

        /// <summary>
        /// Plain backing field. Tabela__Ide has no logic of its own and the constructor sets it to
        /// Guid.Empty.
        /// </summary>
        private Guid tabela__Ide;
        public Guid Tabela__Ide
        {
            get
            {
                return tabela__Ide;
            }
            set
            {
                tabela__Ide = value;
            }
        }

        /// <summary>
        /// Backing field for PrecoTabela, set to 0 by the constructor alongside the other prices.
        /// </summary>
        private decimal precoTabela;
        public decimal PrecoTabela
        {
            get
            {
                return precoTabela;
            }
            set
            {
                precoTabela = value;
            }
        }

        #endregion

        #region Construtores

        public RelRegistroInventario()
        {
            this.Produto = new Produto();
            this.Unidade = new Unidades();
            Tabela__Ide = Guid.Empty;
            // Chained right to left, so Qtde, Valor_Unit, Valor_Unit2 and PrecoTabela all become
            // 0.
            PrecoTabela = Valor_Unit2 = Valor_Unit = Qtde = 0;
            this.Filial = 0;
            // Writes go through the aliases into Produto.Codigo, Codigo_Ordenacao,
            // SelectedGrade.Codigo and Nome, so these are the product's values after construction.
            Produto__Nome = Produto__Codigo_Grade = Produto__Codigo_Ordenacao = Produto__Codigo = String.Empty;
        }

        #endregion

        /// <summary>
        /// Preco Total
        /// </summary>
        public decimal getValorTotal { get { return Qtde * Valor_Unit; } }

        /// <summary>
        /// Qtde formatada
        /// </summary>
        public string getStrQtde { get { return Qtde.ToString(Produto.getMaskQtde); } }

        /// <summary>
        /// Valor Unitario
        /// </summary>
        public string getStrValorUnit { get { return Valor_Unit.ToString(Produto.getMaskValor); } }

        /// <summary>
        /// Valor Unitario (2º Tabela)
        /// </summary>
        public string getStrValorUnit2 { get { return Valor_Unit2.ToString(Produto.getMaskValor); } }
    }
}
