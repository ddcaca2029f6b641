/*
 * Sales total per payment method: method Guid and description, card administrator code and value,
 * starting at Guid.Empty, empty text and zero.
 */
using System;

namespace Entity.Reports {
    public class RelVendasPorFormaPagamento {
        public RelVendasPorFormaPagamento() {
            this.FormaPagamento__Ide = Guid.Empty;
            this.FormaPagamento__Descricao = string.Empty;
            this.Administradora__Codigo = 0;
            this.Valor = 0.0M;
        }

        public Guid FormaPagamento__Ide { get; set; }
        public string FormaPagamento__Descricao { get; set; }
        public int Administradora__Codigo { get; set; }        
        public decimal Valor { get; set; }

    }
}
