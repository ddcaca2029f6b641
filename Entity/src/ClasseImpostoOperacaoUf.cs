/*
 * Holds one UF attached to a ClasseImpostoOperacao through ClasseImpostoOperacao__Ide. New rows
 * start with an empty key, an empty Uf, the default date and Novo status, and the parent reads
 * Status to tell live rows from deleted ones.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable()]
    public class ClasseImpostoOperacaoUf
    {
        public System.Guid Ide { get; set; }
        public int Id { get; set; }
        public System.Guid ClasseImpostoOperacao__Ide { get; set; }

        public string Uf { get; set; }
        public System.DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public ClasseImpostoOperacaoUf()
        {
            this.Ide = System.Guid.Empty;
            this.Id = 0;
            this.ClasseImpostoOperacao__Ide = System.Guid.Empty;

            this.Uf = string.Empty;

            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            this.Status = Util.Enumerators.Registro.Status.Novo.toInt();
        }
    }
}
