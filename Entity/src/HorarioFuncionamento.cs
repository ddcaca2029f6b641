/*
 * Holds one opening and closing time for a Filial, with DiaSemana and Modulo each exposed as an
 * int but stored as a collection of parts. Writing either int replaces its collection with the
 * parts decomposeBitwise returns for that value. Reading it adds the collection back up, so code
 * that edits a collection directly changes the int that the next read reports.
 */
using System;
using System.Collections.ObjectModel;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class HorarioFuncionamento
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Private and created in the constructor; Filial__Codigo reads and writes its Codigo, so
        /// that property relies on this object being in place.
        /// </summary>
        Filial Filial { get; set; }
        public int Filial__Codigo
        {
            get
            {
                return Filial.Codigo;
            }
            set
            {
                Filial.Codigo = value;
            }
        }
        public int DiaSemana
        {
            get
            {
                // Adds the parts rather than ORing them: a collection holding 1, 4 and 8 reads as
                // 13, and a part added twice is counted twice.
                int action = 0;
                foreach (var item in DiaSemanaSelecionado)
                    action += item;

                return action;
            }
            set
            {
                DiaSemanaSelecionado = new System.Collections.ObjectModel.ObservableCollection<int>(value.decomposeBitwise());
            }
        }
        public DateTime HorarioAbertura { get; set; }
        public DateTime HorarioFechamento { get; set; }

        public int Modulo
        {
            get
            {
                int action = 0;
                foreach(var item in ModuloSelecionado)
                    action += item;

                return action;
            }
            set
            {
                ModuloSelecionado = new System.Collections.ObjectModel.ObservableCollection<int>(value.decomposeBitwise());
            }
        }
        public int Status { get; set; }
        public DateTime DataAlteracao { get; set; }
        public HorarioFuncionamento()
        {
            Ide = Guid.Empty;
            Id = 0;

            HorarioAbertura = Tool.getDefaultDateTime();
            HorarioFechamento = Tool.getDefaultDateTime();

            Status = 0;
            DataAlteracao = Tool.getDefaultDateTime();

            this.Filial = new Filial();

            DiaSemanaSelecionado = new ObservableCollection<int>();
            ModuloSelecionado = new ObservableCollection<int>();


        }

        public ObservableCollection<int> DiaSemanaSelecionado { get; set; }
        public ObservableCollection<int> ModuloSelecionado { get; set; }

    }
}
