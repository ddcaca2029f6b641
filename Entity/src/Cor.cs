/*
 * Color record with code, name, change date and status. The constructor creates an active, unnamed
 * color with code zero and Tool's default date.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Cor
    {      
        public Int32 Codigo { get; set; }
        public String Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }

        public Cor()
        {
            Codigo = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            Nome = string.Empty;
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
        }    
    }
}
