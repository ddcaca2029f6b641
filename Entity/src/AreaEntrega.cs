/*
 * Delivery fee for one area, identified by state (UF), city and neighbourhood.
 */
using System;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class AreaEntrega
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public String UF { get; set; }
        public String Cidade { get; set; }
        public String Bairro { get; set; }
        public Decimal Valor { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }

        public AreaEntrega()
        {
            Ide = Guid.Empty;
            Id = 0;
            UF = String.Empty;
            Cidade = String.Empty;
            Bairro = String.Empty;
            Valor = 0;
            // A fixed 1900-01-01 default, set directly rather than through Tool.getDefaultDateTime
            // as Adicional does.
            DataAlteracao = new DateTime(1900,1,1);
            Status = 0;
        }
    }
}
