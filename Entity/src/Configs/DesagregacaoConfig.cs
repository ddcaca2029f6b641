/*
 * Holds three default operation codes and a Cliente and Fornecedor Guid; the constructor zeroes
 * the codes and sets both Guids to Guid.Empty through chained assignments.
 */
using System;

namespace Entity.Configs
{
    public class DesagregacaoConfig
    {
        #region Atributos

        public int OperacaoPadraoDesagregacao { get; set; }

        public int OperacaoPadraoProdutoFinal { get; set; }

        public int OperacaoPadraoPerdas { get; set; }

        public Guid Cliente { get; set; }

        public Guid Fornecedor { get; set; }

        public string TELA = "DESAGREGACAO_CONFIG";

        #endregion Atributos

        #region Construtores

        public DesagregacaoConfig()
        {
            OperacaoPadraoDesagregacao = OperacaoPadraoProdutoFinal = OperacaoPadraoPerdas = 0;

            Cliente = Fornecedor = Guid.Empty;
        }

        #endregion Construtores
    }
}
