/*
 * One variation value belonging to a TipoVariacao, with code, name, change time and status.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Variacao
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        /// <summary>
        /// Reads and writes the type's Ide with no null check, so TipoVariacao must be set; the
        /// constructor creates an empty one.
        /// </summary>
        public Guid TipoVariacao__Ide { get => TipoVariacao.Ide; set => TipoVariacao.Ide = value; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public TipoVariacao TipoVariacao { get; set; }

        public Variacao()
        {
            Ide = Guid.Empty;
            Id = default(int);
            Codigo = default(int);
            TipoVariacao = new TipoVariacao();
            Nome = string.Empty;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = (int)Registro.Status.Ativo.toInt();
        }

        /// <summary>
        /// Read-only shortcut to the type's name; it also needs TipoVariacao to be non-null.
        /// </summary>
        public string getNomeTipoVariacao => TipoVariacao.Nome;
    }
}
