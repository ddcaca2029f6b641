/*
 * Links two cash records as parent and child through Ide_Pai and Ide_Filho; the constructor
 * empties every Guid, sets the shared default date and marks the link active.
 */
using System;
using static Util.Enumerators.Registro;
using static Util.Tool;

namespace Entity
{
    [Serializable]
    public class Financeiro_Caixa_Link
    {
        public Guid Ide { get; set; }

        public Guid Ide_Filho { get; set; }

        public Guid Ide_Pai { get; set; }

        public int Id { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        public Financeiro_Caixa_Link()
        {
            Ide = Guid.Empty;
            Ide_Filho = Guid.Empty;
            Ide_Pai = Guid.Empty;
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }
    }
}
