/*
 * One fuel dispensing record: date, channel, nozzle (Bico), volume, value, branch, status and
 * whether it was made effective. Channel and branch are nested objects with flattened Ide/Codigo
 * accessors that create the object when it is null, so reading or writing them never fails on a
 * missing reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Util;

namespace Entity
{
    [Serializable]
    public class Fuel_Abastecimento
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }

        //DATA
        public DateTime Data { get; set; }

        // CANAL DE ABASTECIMENTO
        public Canal_Abastecimento Canal_Abastecimento { get; set; }
        /// <summary>
        /// Canal is a separate stored integer, not linked to Canal_Abastecimento, so writing one
        /// does not change the other.
        /// </summary>
        public int Canal { get; set; }
        public Guid Canal__Ide
        {
            get
            {
                if (Canal_Abastecimento == null)
                    Canal_Abastecimento = new Canal_Abastecimento();
                return Canal_Abastecimento.Ide;
            }
            set
            {
                if (Canal_Abastecimento == null)
                    Canal_Abastecimento = new Canal_Abastecimento();
                Canal_Abastecimento.Ide = value;
            }
        }

        //BICO
        public string Bico { get; set; }

        //VOLUME
        public decimal Volume { get; set; }

        //VALOR
        public decimal Valor { get; set; }

        // FILIAL
        public Filial Filial { get; set; }
        public int Filial__Codigo
        {
            get
            {
                if (Filial == null)
                    Filial = new Filial();
                return Filial.Codigo;
            }
            set
            {
                if (Filial == null)
                    Filial = new Filial();
                Filial.Codigo = value;
            }
        }

        // DATA DE SEGURANÇA
        public DateTime Data_Alteracao { get; set; }

        //STATUS
        public int Status { get; set; }

        //EFETIVADO
        public bool Efetivado { get; set; }

        public Fuel_Abastecimento()
        {
            Ide = Guid.Empty;
            Id = default(int);

            //DATA
            Data = new DateTime(1900, 01, 01);

            // Canal__Ide and Filial__Codigo would create these objects on demand, but the
            // constructor assigns them up front.
            Canal_Abastecimento = new Canal_Abastecimento();
            Canal = default(int);

            Bico = string.Empty;
            Volume = default(decimal);
            Valor = default(decimal);

            Filial = new Filial();
            // 1900-01-01 serves as the unset date for both Data and Data_Alteracao.
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = default(int);
            Efetivado = default(bool);
        }
    }
}
