/*
 * Describes a kind of work schedule, which JornadaTrabalho links through objTipoJornadaTrabalho.
 * The constructor sets empty identifiers and description, the default date, ATIVO status and Tipo
 * at HoraTrabalhada.
 */
using System;
using Entity.Enumerators.ConfiguracaoEnumerators;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;
using TipoJornadaTrabalhoEnumerators = Entity.Enumerators.ConfiguracaoEnumerators.TipoJornadaTrabalhoEnumerators;

namespace Entity
{
    /// <summary>
    /// Work-schedule type; Tipo stores a TipoHora value as int and defaults to hours worked.
    /// </summary>
    [Serializable]
    public class TipoJornadaTrabalho
    {
        public Guid Ide { get; set; }

        public int Id { get; set; }

        public int Codigo { get; set; }

        /// <summary>
        /// Stored as int, so a value outside TipoHora is accepted without any check.
        /// </summary>
        public int Tipo { get; set; }

        public string Descricao { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        public TipoJornadaTrabalho()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = 0;
            // HoraTrabalhada is the starting type for every new record until a caller assigns
            // another value.
            Tipo = TipoJornadaTrabalhoEnumerators.TipoHora.HoraTrabalhada.toInt();
            Descricao = string.Empty;
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }
    }
}
