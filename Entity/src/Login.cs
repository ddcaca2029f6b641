/*
 * Holds the state of the running session in one instance, created on the first read of Login.get;
 * Login.Get returns that same instance. It carries the Connection, User, Garcom, Filial, module
 * configs, bridge flags, cash balance and CaixaMov, default price table ids and SPED/Sintegra date
 * filters. The private constructor turns the bridge flags off, sets ModoSync to Pdv and TipoSerial
 * to MIBEVIO, and stamps DataLogin with the moment of that first read.
 */
using System;
using Util;
using Util.Exceptions;
using Util.Enumerators;
using Entity.Configs;
using Util.Extensions;
using System.Data.SqlClient;
using Util.CustomClasses;
using Generator;
using static Entity.Keys;
using static Entity.Movimento;

namespace Entity
{
    public class Login
    {

        public SqlConnectionStringBuilder Connection { get; set; }

        public bool ModoBridge { get; set; }

        public bool isNotModoBridge { get { return !ModoBridge; } }

        public bool IsSyncBridge { get; set; }

        public Bridge_Config.ModoSync ModoSync { get; set; }

        public bool BridgeServer { get; set; }

        /// <summary>
        /// True when ModoBridge or BridgeServer is set. isNotModoBridge looks only at ModoBridge,
        /// so it can be true while BridgeOn is true as well.
        /// </summary>
        public bool BridgeOn { get { return ModoBridge || BridgeServer; } }

        public Venda_Rapida_PDV_Config PDV { get; set; }

        public Funcionario User { get; set; }

        public Gourmet_Config Gourmet { get; set; }

        public Bridge_Config Bridge { get; set; }

        public Funcionario Garcom { get; set; }

        public Filial Filial { get; set; }

        public Fuel_Config Fuel { get; set; }

        public bool isWebService { get; set; } = false;

        public string AppVersion { get; set; }

        public string Machine_Name { get; set; }

        public string Machine_Mac { get; set; }

        public bool Executando_TEF { get; set; }

        public string Last_Search_Prod { get; set; }

        public DateTime DataLogin { get; set; }

        public Keys.TIPO_SERIAL TipoSerial { get; set; }

        public decimal SaldoDinheiroCaixa { get; set; }
        public Financeiro_Caixa_Mov CaixaMov { get; set; }

        public bool DebugMode { get; set; }

        /// <summary>
        /// The field is readonly, so every caller that locks on it locks the one object of the
        /// single session.
        /// </summary>
        public readonly object mutex = new object();

        public Guid TokenBridge { get; set; }

        public Guid TabelaPrecoCustoPadrao__Ide { get; set; }

        public Guid TabelaPrecoCustoMedioPadrao__Ide { get; set; }

        public bool FaturamentoPendente { get; set; }

        public bool AtivarContingenciaNFe { get; set; }

        public ClasseImpostoOperacao ClasseImpostoOperacaoForClone { get; set; }

        public FiltroDataSpedSintegra FiltroEntradasSpedSintegra { get; set; }
        public FiltroDataSpedSintegra FiltroSaidasSpedSintegra { get; set; }

        private static Login lu_instance;
        public static Login get
        {
            get
            {
                if (lu_instance == null)
                {
                    lu_instance = new Login();
                }
                return lu_instance;
            }
        }

        public static Login Get => get;

        /// <summary>
        /// Reads Login.get.Filial rather than this instance's own, which is the same object because
        /// only one Login exists, and passes it through Converter.deepClone.
        /// </summary>
        public Filial copyFilial
        {
            get
            {
                Filial copy = Converter.deepClone<Filial>(Login.get.Filial);
                return copy;
            }
        }

        private Login()
        {
            ModoBridge = false;
            IsSyncBridge = false;
            BridgeServer = false;
            ModoSync = Bridge_Config.ModoSync.Pdv;
            Last_Search_Prod = string.Empty;
            DataLogin = DateTime.Now;
            TipoSerial = Keys.TIPO_SERIAL.MIBEVIO;
            TabelaPrecoCustoPadrao__Ide = Guid.Empty;
            CaixaMov = new Financeiro_Caixa_Mov();
            TabelaPrecoCustoMedioPadrao__Ide = Guid.Empty;
            FaturamentoPendente = false;
            AtivarContingenciaNFe = false;
        }

        public bool isNotSyncBridge()
        {
            return !IsSyncBridge;
        }
        /// <summary>
        /// Like copyFilial, this is built from the singleton's User, here through
        /// DeepCopyByExpressionTrees.
        /// </summary>
        public Funcionario copyUser
        {
            get
            {
                Funcionario copy = DeepCopyByExpressionTrees.deepCloneByExpressionTree<Funcionario>(Login.get.User);
                return copy;
            }
        }

        public int MarcaBuscaPreco { get; set; }

        public decimal getValorTaxaEntrega()
        {

            // Takes the first non-null of Gourmet's fee, PDV's fee and zero. No Gourmet config
            // with a PDV fee of 7.50 gives 7.50, and neither config gives 0. A Gourmet fee that is
            // zero but not null hides the PDV fee.
            return Gourmet?.Valor_Taxa_Entrega ?? PDV?.ValorTaxaEntrega ?? Decimal.Zero;
        }
    }
}
