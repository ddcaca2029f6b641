/*
 * Serializable row of a Simples Nacional table: an Anexo number, a revenue band between two
 * limits, a normal rate and an amount to subtract. The constructor zeroes every number through
 * chained assignments.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class TabelaSimplesNacional
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Anexo { get; set; }
        public decimal LimiteInferior { get; set; }
        public decimal LimiteSuperior { get; set; }
        public decimal AliquotaNormal { get; set; }
        public decimal ValorReduzir { get; set; }        
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public TabelaSimplesNacional()
        {
            Ide = Guid.Empty;
            Id = Anexo = Status = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            LimiteInferior = LimiteSuperior = AliquotaNormal = ValorReduzir = 0;
        }

        /// <summary>
        /// Values 1 to 5 are meant for the int Anexo property; Anexo1 is an alias with the same
        /// value as ANEXO_I.
        /// </summary>
        public enum ANEXO_SIMPLES_NACIONAL
        {
            /// <summary>
            /// Revenda de Mercadorias
            /// </summary>
            ANEXO_I = 1,
            /// <summary>
            /// Industria
            /// </summary>
            ANEXO_II = 2,
            /// <summary>
            /// Prestação de Serviço
            /// </summary>
            ANEXO_III = 3,
            ANEXO_IV = 4,
            ANEXO_V = 5,
            Anexo1 = ANEXO_I
        }
    }
}
