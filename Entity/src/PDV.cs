using System;

namespace Entity
{
    /// <summary>
    /// Classe de ponto de venda
    /// </summary>
    [Serializable]
    public class PDV
    {
        /// <summary>
        /// Identificador
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Nome da máquina
        /// </summary>
        public string Machine_Name { get; set; }

        /// <summary>
        /// Bloqueado por
        /// </summary>
        public Int32 Bloqueado_Por { get; set; }

        /// <summary>
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Guid counterpart of Bloqueado_Por. Guid.Empty together with 0 means the terminal is not
        /// locked.
        /// </summary>
        public Guid Bloqueado_Por__Ide { get; set; }

        /// <summary>
        /// Classe zero
        /// </summary>
        public PDV()
        {
            Ide = Guid.Empty;
            Machine_Name = string.Empty;
            Bloqueado_Por = 0;
            Data_Alteracao = new DateTime(1900, 01, 01);

            // A new terminal starts unlocked in both the numeric and the Guid form.
            Bloqueado_Por__Ide = Guid.Empty;
        }



    }
}
