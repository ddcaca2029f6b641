/*
 * Holds one stock record for a product at a filial: quantity, minimum and ideal levels, size and
 * colour codes and status, plus a linked Produto object. The product code and identifiers are not
 * stored on the record itself. The Produto, Produto__Ide and ProdutoGrade__Ide properties read and
 * write through objProduto, so replacing objProduto changes what all three return.
 */
using System;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Estoque_Atual
    {
        #region Construtor

        public Estoque_Atual()
        {
            Ide = Guid.Empty;

            Id = 0;
            Filial = 0;
            Qtde = 0;
            Estoque_Minimo = 0;
            Estoque_Ideal = 0;
            // Data_Alteracao starts at a fixed date of 1 January 1900 rather than the current
            // time.
            Data_Alteracao = new DateTime(1900, 01, 01);
            Iniciado = false;
            Produto__Codigo_Grade = string.Empty;
            Tamanho = 0;
            Cor = 0;
            Status = (int)Registro.Status.Ativo.toInt();

            // A Produto is created up front so the pass-through properties below have an object to
            // read and write.
            objProduto = new Produto();

        }

        #endregion

        #region Propriedades

        public int Id { get; set; }
        public int Filial { get; set; }
        public decimal Qtde { get; set; }
        public decimal Estoque_Minimo { get; set; }
        public decimal Estoque_Ideal { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public bool Iniciado { get; set; }

        public string Produto__Codigo_Grade { get; set; }

        public int Tamanho { get; set; }
        public int Cor { get; set; }
        public Guid Ide { get; set; }
        public int Status { get; set; }

        private Produto _objProduto;
        public Produto objProduto
        {
                get
            {
                return _objProduto;
            }

            set
            {
                _objProduto = value;

            }
        }
        /// <summary>
        /// The code lives in objProduto.Codigo. If objProduto was set to null, the getter and
        /// setter each create a new Produto before use, so this property does not throw on a null
        /// product.
        /// </summary>
        public string Produto
        {
            get 
            {
                if (objProduto == null)
                    objProduto = new Produto();

                return objProduto.Codigo;
            }
            set   
            {
                if (objProduto == null)
                    objProduto = new Produto();

                objProduto.Codigo = value;
            }

        }

        public Guid Produto__Ide
        {
            get { return objProduto.Ide; }
            set { objProduto.Ide = value; }
        }

        public Guid ProdutoGrade__Ide
        {
            // Reads and writes the Ide of the grade currently held in objProduto.SelectedGrade,
            // not a value on this record.
            get { return objProduto.SelectedGrade.Ide; }
            set { objProduto.SelectedGrade.Ide = value; }
        }
        #endregion
    }
}
