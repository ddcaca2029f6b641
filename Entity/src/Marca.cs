using System;
using Util.Enumerators;
using Util.Extensions;
using EnumRegistro = Util.Enumerators.Registro;

namespace Entity {
    /// <summary>
    /// Entidade usada para configurar a criação de um objeto no banco de dados
    /// </summary>
    [Serializable()]
    public class Marca
    {
        /// <summary>
        /// Brand record. Its constructor differs from the other entities here by stamping
        /// Data_Alteracao with local DateTime.Now instead of the tool default date.
        /// </summary>
        public Guid Ide { get; set; }
        public Int32 Codigo { get; set; }
        public String Nome { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }

        public Marca()
        {
            this.Ide = Guid.Empty;
            this.Codigo = 0;
            this.Nome = String.Empty;
            this.Data_Alteracao = DateTime.Now;
            this.Status = EnumRegistro.Status.ATIVO.toInt();
        }
    }
}
