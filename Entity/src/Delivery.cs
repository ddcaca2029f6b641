/*
 * Holds one delivery: its courier, two other employees, dates, a status and lists of movements and
 * products. Each employee is kept as a Funcionario object and also exposed through flat int and
 * Guid properties that read and write that object's Codigo and Ide. Those flat properties create
 * an empty Funcionario when the object is null, so reading them can change the entity. The
 * constructor sets every date to 1900-01-01 as a "not set" marker, which getDataSaida turns into
 * null.
 */
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Delivery
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Entregador__Codigo
        {
            // Creates Entregador on first access, so reading an id never throws, and once accessed
            // Entregador is never null.
            get
            {
                if (Entregador == null)
                    Entregador = new Funcionario();

                return Entregador.Codigo;
            }
            set
            {
                if (Entregador == null)
                    Entregador = new Funcionario();

                // Setting only the code on a newly created Funcionario leaves its Ide and other
                // members at that class's defaults.
                Entregador.Codigo = value;
            }
        }
        /// <summary>
        /// Works like Entregador__Codigo: the Guid and the code both live on the same Entregador
        /// instance, so they always describe one employee.
        /// </summary>
        public Guid Entregador__Ide
        {
            get
            {
                if (Entregador == null)
                    Entregador = new Funcionario();

                return Entregador.Ide;
            }
            set
            {
                if (Entregador == null)
                    Entregador = new Funcionario();

                Entregador.Ide = value;
            }
        }
        /// <summary>
        /// Entregador can still be set to null directly; the next access through a flat property
        /// then replaces it with a new, empty instance.
        /// </summary>
        public Funcionario Entregador { get; set; }
        public DateTime Data { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<Movimento_Produto> Movimento_Produtos { get; set; }
        public DateTime Retorno_Data { get; set; }
        /// <summary>
        /// Backs Retorno_Por and Retorno_Por__Ide with the same create-on-access pattern.
        /// </summary>
        public Funcionario Retorno_PorObj { get; set; }
        /// <summary>
        /// no SQL essa coluna é varchar
        /// </summary>
        public int Retorno_Por { 
            get
            {
                if (Retorno_PorObj == null)
                    Retorno_PorObj = new Funcionario();

                return Retorno_PorObj.Codigo;
            }
            set
            {
                if (Retorno_PorObj == null)
                    Retorno_PorObj = new Funcionario();

                Retorno_PorObj.Codigo = value;
            }
        }
        public Guid Retorno_Por__Ide
        {
            get
            {
                if (Retorno_PorObj == null)
                    Retorno_PorObj = new Funcionario();

                return Retorno_PorObj.Ide;
            }
            set
            {
                if (Retorno_PorObj == null)
                    Retorno_PorObj = new Funcionario();

                Retorno_PorObj.Ide = value;
            }
        }

        /// <summary>
        /// Backs Responsavel and Responsavel__Ide with the same create-on-access pattern.
        /// </summary>
        public Funcionario ResponsavelObj { get; set; }
        public int Responsavel
        {
            get
            {
                if (ResponsavelObj == null)
                    ResponsavelObj = new Funcionario();

                return ResponsavelObj.Codigo;
            }
            set
            {
                if (ResponsavelObj == null)
                    ResponsavelObj = new Funcionario();

                ResponsavelObj.Codigo = value;
            }
        }
        public Guid Responsavel__Ide
        {
            get
            {
                if (ResponsavelObj == null)
                    ResponsavelObj = new Funcionario();

                return ResponsavelObj.Ide;
            }
            set
            {
                if (ResponsavelObj == null)
                    ResponsavelObj = new Funcionario();

                ResponsavelObj.Ide = value;
            }
        }

        public Delivery()
        {
            Ide = Guid.Empty;
            // Sets Codigo on a temporary Funcionario that the next line replaces, so the code ends
            // at the new instance's default.
            Entregador__Codigo = 0;
            Entregador = new Funcionario();
            // getDataSaida checks for exactly this value; any other date, including 1900-01-01
            // with a time of day, counts as set.
            Data = new DateTime(1900, 1, 1);
            Data_Alteracao = new DateTime(1900, 1, 1);
            Status = 0;
            // Both lists start empty rather than null, so callers can iterate or add items without
            // a null check.
            Movimentos = new List<Movimento>();
            Movimento_Produtos = new List<Movimento_Produto>();
            Retorno_Data = new DateTime(1900, 1, 1);
            Retorno_PorObj = new Funcionario();
            ResponsavelObj = new Funcionario();
        }

        /// <summary>
        /// DateTime.Equals compares ticks, so only midnight on 1900-01-01 maps to null. For
        /// example, 1900-01-01 08:00 is still returned as a date.
        /// </summary>
        public DateTime? getDataSaida
        {
            get
            {
                // 1900-01-01 is the "not set" marker used throughout this class, so it is returned
                // as null instead of a real date.
                if (Data.Equals(new DateTime(1900, 1, 1)))
                    return null;
                else
                    return Data;
            }
        }

        /// <summary>
        /// Tipos de gerenciar entregas dentro da tela gerenciar delivery
        /// </summary>
        public enum TIPO_GERENCIAR
        {
            /// <summary>
            /// The aliases below reuse 1 and 2, so an int value passed in or stored cannot tell
            /// gerenciarDeliverys or VER apart from GERENCIAR_DELIVERY, or
            /// gerenciarDeliveryAssincrono apart from PEDIDOS.
            /// </summary>
            GERENCIAR_DELIVERY = 1,
            PEDIDOS = 2,
            // Gourmet's PedidosAndDeliverysUI: every delivery under the filters, or one courier's orders.
            gerenciarDeliverys = GERENCIAR_DELIVERY, VER = GERENCIAR_DELIVERY, gerenciarDeliveryAssincrono = PEDIDOS,
        }
    }
}
