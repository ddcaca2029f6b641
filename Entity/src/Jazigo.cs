/*
 * Serializable plot record that belongs to one Jardim and carries a code, value, occupant count,
 * construction and sale flags. The construction date uses the year 1900 as an "unset" marker,
 * which DataTratada turns into an empty string.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class Jazigo
    {
        public const string EXCEPTION_JAZIGO_CODIGO = "Código do jazigo é obrigatório.";
        public const string EXCEPTION_JARDIM_IDE = "Código do Jardim é obrigatório";
        public const string EXCEPTION_DELET_JARDIM = "Não é possível apagar o Jardim, pois existem jazigos relacionados.";
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Codigo { get; set; }
        public DateTime Data_Construcao { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public decimal Valor { get; set; }
        public int Ocupantes { get; set; }
        public bool Construcao_Concluida { get; set; }
        public Boolean Liberado_Para_Venda { get; set; }        
        public int Status { get; set; }
        public Jardim Jardim { get; set; }
        /// <summary>
        /// Both accessors create a Jardim when it is null before touching it, so even reading this
        /// property can replace a null Jardim with a new one whose Ide is Guid.Empty.
        /// </summary>
        public Guid Jardim__Ide { 
            get { 
                if (Jardim == null) 
                    Jardim = new Jardim();

                return Jardim.Ide; 
            } 
            set { 
                if (Jardim == null) 
                    Jardim = new Jardim();

                Jardim.Ide = value; 
            } 
        }

        public Jazigo()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = string.Empty;
            // 1 January 1900 marks a date as not filled in; DataTratada checks the year against
            // it.
            Data_Alteracao = new DateTime(1900, 1, 1);
            Data_Construcao = new DateTime(1900, 1, 1);
            // No constructor loop arises here, because Jardim's constructor creates only an empty
            // list of Jazigo, never a Jazigo instance.
            Jardim = new Jardim();
            Valor = 0.00M;
            Ocupantes = 0;
            Construcao_Concluida = false;
            Liberado_Para_Venda = false;
            Status = 0;
        }

        public string DataTratada
        {
            get
            {
                // Only the year is compared, so any 1900 date, such as 15 June 1900, also gives an
                // empty string; any other date gives its short date text for the current culture.
                return !Data_Construcao.Year.Equals(1900) ? Data_Construcao.Date.ToString("d") : string.Empty;
            }
        }
    }
}
