/*
 * Serializable size-and-colour variant of a product. It keeps the product's code and Ide, plus a
 * Tamanho and a Cor object whose codes are forwarded through Tamanho__Codigo and Cor__Codigo.
 * genCodigo builds the variant code from those three parts, and getTamanho and getCor give display
 * text.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ProdutoGrade
    {
        public int Linha { get; set; }
        public int Id { get; set; }
        public Guid Ide { get; set; }
        public string Produto__Codigo { get; set; }
        public Guid Produto__Ide { get; set; }
        /// <summary>
        /// Forwards to the Tamanho object, which the constructor creates; Cor__Codigo does the same
        /// with Cor.
        /// </summary>
        public int Tamanho__Codigo { get {  return Tamanho.Codigo; } set { Tamanho.Codigo = value; } }
        public Tamanho Tamanho { get; set; }
        public int Cor__Codigo { get { return Cor.Codigo; } set { Cor.Codigo = value; } }
        public Cor Cor { get; set; }
        public string Codigo { get; set; }
        public DateTime AlteracaoData { get; set; }
        public int AlteracaoFuncionario { get; set; }
        public Decimal EstoqueAtual { get; set; }        
        public Guid AlteracaoFuncionario__Ide { get; set; }
        public int Status { get; set; }
        public string CodigoEan { get; set; }

        public ProdutoGrade()
        {
            Linha = 0;
            Id = 0;
            Ide = Guid.Empty;
            Produto__Codigo = string.Empty;
            Produto__Ide = Guid.Empty;
            Tamanho = new Tamanho();
            Cor = new Cor();
            Codigo = string.Empty;
            AlteracaoData = Tool.getDefaultDateTime();
            AlteracaoFuncionario = 0;
            EstoqueAtual = 0;
            AlteracaoFuncionario__Ide = Guid.Empty;
            Status = Util.Enumerators.Registro.Status.Ativo.toInt();
            CodigoEan = string.Empty;
        }

        public void genCodigo()
        {
            // Pads each number to at least four digits; product "ABC", size 12 and colour 5 give
            // "ABC00120005". A code over 9999 keeps all its digits, so the length is not fixed.
            this.Codigo = this.Produto__Codigo + this.Tamanho.Codigo.ToString("0000") + this.Cor.Codigo.ToString("0000");
        }

        public string getTamanho { 
            get 
            {
                // Size 12 yields "12 - " followed by that size's Nome.
                return String.Format("{0} - {1}", this.Tamanho.Codigo, this.Tamanho.Nome);
            } 
        }

        public string getCor
        {
            get
            {
                return String.Format("{0} - {1}", this.Cor.Codigo, this.Cor.Nome);
            }
        }
        
    }
}
