/*
 * Holds one Sintegra inventory line: date, product, quantity, value, a possession code, and the
 * holder's CNPJ, registration and UF. The nested enum names the possession cases. The int
 * CodigoPosseMercadoria starts at 0, which matches none of them.
 */
using System;
using System.ComponentModel;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro74
    {
        public enum POSSE_MERCADORIAS_INVENTARIADAS
        {
            [Description("Mercadorias de propriedade do Informante e em seu poder")]
            INFORMANTE = 1, 
            [Description("Mercadorias de propriedade do Informante em poder de terceiros")]
            TERCEIROS = 2, 
            [Description("Mercadorias de propriedade de terceiros em poder do Informante")]
            DE_TERCEIROS_EM_PODER_DO_INFORMANTE = 3,
            /// <summary>
            /// This is an alias that shares INFORMANTE's value 1 and repeats its Description. The
            /// Description text for value 1 is therefore the same whichever of the two names the
            /// runtime resolves.
            /// </summary>
            [Description("Mercadorias de propriedade do Informante e em seu poder")]
            ESTOQUES_PROPRIA = INFORMANTE,
        }

        public Registro74()
        {
            this.Tipo = 0;
            this.DataInventario = Util.Tool.getDefaultDateTime();
            this.CodigoProduto = string.Empty;
            this.Quantidade = 0;
            this.ValorProduto = 0;
            this.CodigoPosseMercadoria = 0;
            this.Cnpj = string.Empty;
            this.Inscricao = string.Empty;
            this.Uf = string.Empty;
            this.Brancos = string.Empty;
        }

        public int Tipo { get; set; }
        public DateTime DataInventario { get; set; }
        public string CodigoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorProduto { get; set; }
        public int CodigoPosseMercadoria { get; set; }
        public string Cnpj { get; set; }
        public string Inscricao { get; set; }
        public string Uf { get; set; }
        public string Brancos { get; set; }

        /// <summary>
        /// Gives 1 unless Tipo passes isZero. Sintegra counts ListRegistro74 by Count instead.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
