/*
 * Holds a reservation's data with no behaviour of its own. The constructor gives Guid fields
 * Guid.Empty, counts zero, Obs an empty string and Status the NORMAL value, so a new instance
 * carries no null string.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Reservation record; the constructor sets every date to the default date, so an unused one
    /// reads as "not reserved".
    /// </summary>
    [Serializable]
    public class MesaReserva
    {
        public int QtdePessoa { get; set; }
        public string Obs { get; set; }

        public DateTime Data { get; set; }
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid Mesa__Ide { get; set; }
        public Guid UsuarioBloqueou__Ide { get; set; }
        public DateTime DataBloqueio { get; set; }
        public Guid UsuarioDesbloqueou__Ide { get; set; }

        public DateTime DataDesbloqueou { get; set; }

        public int PreBloqueio { get; set; }


        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Id and Mesa__Ide are not assigned here and keep the language defaults, 0 and Guid.Empty.
        /// </summary>
        public MesaReserva(){
            Ide = Guid.Empty;
            QtdePessoa = 0;
            Obs = string.Empty;
            Data = Tool.getDefaultDateTime();
            UsuarioBloqueou__Ide = Guid.Empty;
            DataBloqueio = Tool.getDefaultDateTime();
            UsuarioDesbloqueou__Ide = Guid.Empty;
            DataDesbloqueou = Tool.getDefaultDateTime();
            PreBloqueio = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            // Status is stored as a plain int, so it is set and compared through toInt on
            // Registro.Status values, as Mesa does.
            Status = Registro.Status.NORMAL.toInt();
        }
    }
}
