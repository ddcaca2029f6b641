/*
 * Stores one delivery record keyed by Ide, with the external IdIfood and CorrelationId, an event
 * type and creation and change dates, all starting empty, default or active.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity
{
    public class MovimentoDeliveryIfoodConhecimento
    {        
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid IdIfood { get; set; }
        public string CorrelationId { get; set; }
        public int Tipo { get; set; }
        public int Status { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }

        public MovimentoDeliveryIfoodConhecimento()
        {
            this.Ide
                = this.IdIfood
                = Guid.Empty;

            this.CorrelationId
                = string.Empty;

            // Tipo holds the number of a TIPO_EVENTO member and starts at NONE, converted with
            // toInt rather than a cast.
            Tipo
                = TIPO_EVENTO.NONE
                .toInt();

            Status
                = Util.Enumerators
                .Registro
                .Status
                .ATIVO
                .toInt();

            DataCriacao
                = DataAlteracao
                = Tool.getDefaultDateTime();
        }
    }
}
