/*
 * Wraps one Financeiro_Conta, held in FC, and exposes its client, seller, card administrator,
 * first chart-of-accounts level and cost centre as direct properties; Movimento and chart levels 2
 * and 3 live only on the wrapper. When FC is set, the getters for the related objects store an
 * empty instance on FC if the related object is null, so they never return null. The setters
 * create FC itself if it is missing before assigning to it.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Financeiro_ContaWrapper
    {
        public Guid Ide { get; set; }

        public Financeiro_Conta FC { get; set; }

        public Cli_For Cliente
        {
            get
            {
                if (FC.Cliente == null)
                    FC.Cliente = new Cli_For();

                return FC.Cliente;
            }
            set
            {
                if (FC == null)
                    FC = new Financeiro_Conta();

                FC.Cliente = value;
            }
        }

        public Funcionario Vendedor
        {
            get
            {
                if (FC.Vendedor == null)
                    FC.Vendedor = new Funcionario();

                return FC.Vendedor;
            }
            set
            {
                if (FC == null)
                    FC = new Financeiro_Conta();

                FC.Vendedor = value;
            }
        }

        public AdministradoraCartao AdminCartao
        {
            get
            {
                if (FC.AdministradoraCartao == null)
                    FC.AdministradoraCartao = new AdministradoraCartao();

                return FC.AdministradoraCartao;
            }
            set
            {
                if (FC == null)
                    FC = new Financeiro_Conta();

                FC.AdministradoraCartao = value;
            }
        }

        public Movimento Movimento { get; set; }

        /// <summary>
        /// Passes straight through to FC.Plano_Conta with no empty instance created on either side,
        /// so it can return null.
        /// </summary>
        public PlanoConta1 Plano1
        {
            get { return FC.Plano_Conta; }
            set { FC.Plano_Conta = value; }
        }

        /// <summary>
        /// Plano2 and Plano3 are kept on the wrapper only and are never written to FC.
        /// </summary>
        public PlanoConta2 Plano2 { get; set; }

        public PlanoConta3 Plano3 { get; set; }

        public CentroCusto CentroCusto
        {
            get
            {
                if (FC.Centro_Custo == null)
                    FC.Centro_Custo = new CentroCusto();

                return FC.Centro_Custo;
            }
            set
            {
                if (FC == null)
                    FC = new Financeiro_Conta();

                FC.Centro_Custo = value;
            }
        }
    }
}
