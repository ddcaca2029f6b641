/*
 * Tracks one product's exchange with an external service: the product link, the send, inclusion
 * and return dates, the service's id, the meal flag and a return reason. The constructor sets
 * empty values and the shared default dates and marks the record active. createNewObjectForClone
 * builds a fresh record for a copied product, and habilitadoParaSalvar decides whether the record
 * has enough data to be saved.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Util;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class ProdutoImendes
    {
        #region :: Properties ::

        public Guid Ide { get; set; }

        public int Id { get; set; }

        public Guid Produto__Ide { get; set; }

        public DateTime DataEnvio { get; set; }

        public DateTime DataInclusao { get; set; }

        public DateTime DataDevolucao { get; set; }

        public int IdImendes { get; set; }

        public bool TipoRefeicao { get; set; }

        public string MotivoDevolucao { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        #endregion

        public ProdutoImendes()
        {
            Ide = Guid.Empty;
            Id = 0;
            Produto__Ide = Guid.Empty;
            DataEnvio = getDefaultDateTime();
            DataInclusao = getDefaultDateTime();
            DataDevolucao = getDefaultDateTime();
            IdImendes = 0;
            TipoRefeicao = false;
            MotivoDevolucao = string.Empty;
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }

        /// <summary>
        /// Sincronizados, NaoSincronizados and Desabilitado are aliases with the same values and
        /// descriptions as the upper-case names, so either set of names converts to the same
        /// numbers and letters.
        /// </summary>
        public enum StatusSinconizacaoImendes
        {
            [Description("T")]
            TODOS = 84,
            [Description("S")]
            SINCRONIZADOS = 83,
            [Description("P")]
            PENDENTES = 80,
            [Description("S")] Sincronizados = SINCRONIZADOS,
            [Description("P")] NaoSincronizados = PENDENTES,
            // The super search's filter off: TODOS, its default.
            [Description("T")] Desabilitado = TODOS
        }

        /// <summary>
        /// Only TipoRefeicao is carried over from the old record; IdImendes, the dates and the
        /// return reason start again at their defaults, the record gets its own new Ide, and
        /// Produto__Ide points at the product passed in.
        /// </summary>
        public static ProdutoImendes createNewObjectForClone(Produto produtoQueContemImendesAntigo)
        {
            bool tipoRefeicao = produtoQueContemImendesAntigo.ProdutoImendes.TipoRefeicao;

            var novoImendes = new ProdutoImendes();
            novoImendes.Ide = Guid.NewGuid();
            novoImendes.Produto__Ide = produtoQueContemImendesAntigo.Ide;
            novoImendes.TipoRefeicao = tipoRefeicao;

            return novoImendes;
        }

        public bool habilitadoParaSalvar()
        {
            // Saveable when the meal flag is set or the service id is positive: TipoRefeicao false
            // with IdImendes 0 gives false, and IdImendes 15 gives true.
            return TipoRefeicao || IdImendes.isGreaterThanZero();
        }
    }
}
