/*
 * Filter for the invalid-NCM product report, keyed by NcmFimVigencia. The base RelEstoqueParameter
 * gets a new Filial, an empty classification collection, a false inactive flag and a new
 * Classificacao_Mercadologica.
 */
using System;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelEstoqueNcmInvalidoParameter : RelEstoqueParameter
    {
        public enum ORDEM_REL_PRODUTO_NCM_INVALIDO
        {
            CODIGO = 1,
            NOME = 2,
            codigo = CODIGO
        }

        public DateTime NcmFimVigencia
        {
            get; set;
        }

        /// <summary>
        /// Not set by the constructor, so it holds 0, which names no member, until a caller assigns
        /// it.
        /// </summary>
        public ORDEM_REL_PRODUTO_NCM_INVALIDO OrderByNCMInvalido
        {
            get; set;
        }

        public RelEstoqueNcmInvalidoParameter(DateTime ncmFimVigencia)
            : base(new Filial(),
                   new ClassificacaoCollection(),
                   false,
                   new Classificacao_Mercadologica())
        {
            this.NcmFimVigencia = ncmFimVigencia;
        }
    }
}
