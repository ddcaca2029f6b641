/*
 * Links a product to a supplier (Cli_For), along with the supplier's own code and name for it, a
 * Caixa_Com quantity, and an optional grade size and color. The key properties don't store values;
 * they pass through to the linked Produto, Cli_For, TamanhoObj and CorObj objects. The getters for
 * the product code, the supplier keys, the size and the color create the linked object when it is
 * null, and so do the size and color setters. The other setters, along with Produto__Ide and
 * ProdutoGrade__Ide, expect the object to exist. The constructor creates all four objects.
 */
using System;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Produto_Fornecedores
    {
        #region Variaveis Propridades
        public System.Guid Ide { get; set; }
        public Produto Produto { get; set; }
        public string Produto__Codigo
        {
            get
            {
                if (this.Produto == null) this.Produto = new Produto();
                return this.Produto.Codigo;
            }
            set
            {
                this.Produto.Codigo = value;
            }
        }

        public Guid Produto__Ide
        {
            get { return this.Produto.Ide; }
            set { this.Produto.Ide = value; }
        }

        public Entity.Cli_For Cli_For { get; set; }
        public Guid Cli_For__Ide
        {
            get
            {
                if (this.Cli_For == null) this.Cli_For = new Entity.Cli_For();
                return this.Cli_For.Ide;
            }
            set
            {
                this.Cli_For.Ide = value;
            }
        }

        public long Cli_For__Codigo
        {
            get
            {
                if (this.Cli_For == null) this.Cli_For = new Entity.Cli_For();
                return this.Cli_For.Codigo;
            }
            set { this.Cli_For.Codigo = value; }
        }

        public string Codigo_Fornecedor { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        public Decimal Caixa_Com { get; set; }
        public string Produto__Codigo_Grade { get; set; }

        public Entity.Tamanho TamanhoObj { get; set; }
        public int Produto__Tamanho
        {
            get
            {
                if (TamanhoObj == null) TamanhoObj = new Tamanho();
                return TamanhoObj.Codigo;
            }
            set
            {
                if (TamanhoObj == null) TamanhoObj = new Tamanho();
                TamanhoObj.Codigo = value;
            }
        }

        public Entity.Cor CorObj { get; set; }
        public int Produto__Cor
        {
            get
            {
                if (CorObj == null) CorObj = new Cor();
                return CorObj.Codigo;
            }
            set
            {
                if (CorObj == null) CorObj = new Cor();
                CorObj.Codigo = value;
            }
        }

        public string NomeProdutoNoFornecedor { get; set; }
        /// <summary>
        /// Reads and writes the Ide of Produto.SelectedGrade, so Produto needs a selected grade
        /// before this is used.
        /// </summary>
        public Guid ProdutoGrade__Ide
        {
            get { return this.Produto.SelectedGrade.Ide; }
            set { this.Produto.SelectedGrade.Ide = value; }
        }
        #endregion

        #region Construtor
        public Produto_Fornecedores()
        {
            this.Ide = Guid.Empty;
            this.Produto = new Entity.Produto();
            this.Cli_For = new Entity.Cli_For();
            this.Codigo_Fornecedor = String.Empty;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Status = Registro.Status.ATIVO.toInt();
            this.Caixa_Com = 1.0M;
            this.Produto__Codigo_Grade = String.Empty;
            // Assigning through these two properties also creates TamanhoObj and CorObj, because
            // their setters create the object when it is null.
            this.Produto__Tamanho = 0;
            this.Produto__Cor = 0;
            this.NomeProdutoNoFornecedor = String.Empty;
        }
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Only SUSPENSO counts as inactive; every other status value, including values outside the
        /// enum, counts as active.
        /// </summary>
        public Boolean isAtivo()
        {
            return (!this.Status.Equals(Registro.Status.SUSPENSO.toInt()));
        }
        #endregion
    }
}
