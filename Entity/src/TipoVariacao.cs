/*
 * Variation type record referenced by Variacao, holding identity, code, name, change time and
 * status.
 */
using System;
using Util;
using Util.Extensions;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    public class TipoVariacao
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public TipoVariacao()
        {
            Ide = Guid.Empty;
            Id = default(int);
            Codigo = default(int);
            Nome = string.Empty;
            DataAlteracao = Tool.getDefaultDateTime();
            // New types start Ativo, with the Util default date as the change time.
            Status = (int)Registro.Status.Ativo.toInt();
        }
    }
}
