/*
 * Holds a sales-by-classification report row: a product's sold quantity, value and current stock,
 * together with the code and name of the classification it is grouped under. AGRUPAMENTO lists the
 * groupings that can be chosen.
 */
namespace Entity.Reports
{
    public class RelVendaPorClassificacao
    {
        /// <summary>
        /// Armazena os tipos de Agrupamento do relatório de classificação
        /// </summary>
        public enum AGRUPAMENTO
        {
            /// <summary>
            /// Values run from 0 to 4, and each Description attribute holds the label. The row
            /// itself stores only the classification's code and name, not which grouping produced
            /// them.
            /// </summary>
            [System.ComponentModel.Description("Classe")]                                        CLASSE = 0,
            [System.ComponentModel.Description("SubClasse")]                                 SUBCLASSE = 1,
            [System.ComponentModel.Description("Grupo")]                                             GRUPO = 2,
            [System.ComponentModel.Description("Familia")]                                         FAMILIA = 3,
            [System.ComponentModel.Description("Marca")]                                             MARCA = 4
        }

        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }

        public string Produto__Codigo { get; set; }
        public string Produto__Nome { get; set; }
        public string Tipo_Grade { get; set; }
        public string NomeClassificacao { get; set; }
        public int CodigoClassificacao { get; set; }

        public decimal EstoqueAtual__Qtde { get; set; }

        /// <summary>
        /// Produto starts as an empty instance. The flat Produto__Codigo and Produto__Nome fields
        /// are set separately and are not read from it.
        /// </summary>
        public Produto Produto { get; set; }

        public RelVendaPorClassificacao()
        {
            this.Qtde = decimal.Zero;
            this.Valor = decimal.Zero;

            this.Produto__Codigo = string.Empty;
            this.Produto__Nome = string.Empty;
            this.Tipo_Grade = string.Empty;
            this.NomeClassificacao = string.Empty;
            this.CodigoClassificacao = 0;

            this.EstoqueAtual__Qtde = decimal.Zero;
            this.Produto = new Produto();
        }
    }
}
