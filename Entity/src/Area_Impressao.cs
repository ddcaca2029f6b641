/*
 * A named, coded print area with a change date and status.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Area_Impressao
    {
        public Guid Ide { get; set; }
        public Int32 Codigo { get; set; }
        public String Nome { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }


        public Area_Impressao()
        {
            Ide = Guid.Empty;
            Codigo = 0;
            Nome = String.Empty;
            // Status is not assigned here, so it keeps the Int32 default of 0.
            Data_Alteracao = new DateTime(1900, 1, 1);
        }

    }
}
