/*
 * Holds up to six price-table Guids for price adjustment, each Guid.Empty until chosen, and hands
 * them out as lists.
 */
using System;
using System.Collections.Generic;

namespace Entity.Configs {
    public class ReajustePrecoConfig {
        public string TELA = "REAJUSTEPRECOCONFIG";
        public Guid Tabela1 { get; set; }
        public Guid Tabela2 { get; set; }
        public Guid Tabela3 { get; set; }
        public Guid Tabela4 { get; set; }
        public Guid Tabela5 { get; set; }
        public Guid Tabela6 { get; set; }

        public ReajustePrecoConfig() {
            this.Tabela1 = Guid.Empty;
            this.Tabela2 = Guid.Empty;
            this.Tabela3 = Guid.Empty;
            this.Tabela4 = Guid.Empty;
            this.Tabela5 = Guid.Empty;
            this.Tabela6 = Guid.Empty;
        }

        /// <summary>
        /// Always six entries in slot order, with unset slots as Guid.Empty and repeated Guids
        /// kept.
        /// </summary>
        public List<Guid> listTabelasReajustar()
            => new List<Guid> {
                this.Tabela1,
                this.Tabela2,
                this.Tabela3,
                this.Tabela4,
                this.Tabela5,
                this.Tabela6,
            };

        /// <summary>
        /// The same six entries plus the global Login.get.TabelaPrecoCustoPadrao__Ide as a seventh,
        /// which may repeat one of the six.
        /// </summary>
        public List<Guid> listTabelasReajustarWithCusto()
            => new List<Guid> {
                this.Tabela1,
                this.Tabela2,
                this.Tabela3,
                this.Tabela4,
                this.Tabela5,
                this.Tabela6,
                Login.get.TabelaPrecoCustoPadrao__Ide
            };
    }
}
