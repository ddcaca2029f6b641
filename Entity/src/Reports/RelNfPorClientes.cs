using System;

namespace Entity.Reports
{
    /// <summary>
    /// Objeto usado relatório de NF x Clients que contém as notas emitidas no período, onde cada nota guarda o mesmo cliente
    /// </summary>
    public class RelNfPorClientes
    {
        public string Cliente__Nome { get; set; }
        public long Cliente__Codigo { get; set; }

        public DateTime Movimento__Data { get; set; }
        public int Movimento__Sequencia { get; set; }
        public decimal Movimento__Total { get; set; }
        
        public Movimento_NFe MovimentoNFe { get; set; }

        public RelNfPorClientes()
        {
            this.Cliente__Nome = string.Empty;
            this.Cliente__Codigo= 0;
            this.Movimento__Data = Util.Tool.getDefaultDateTime();
            this.Movimento__Sequencia = 0;
            this.Movimento__Total = decimal.Zero;
            this.MovimentoNFe = new Movimento_NFe();
        }

        /// <summary>
        /// Reads MovimentoNFe, which must not be null.
        /// </summary>
        public string getNFModelo => this.MovimentoNFe.getModelo.ToString();

        public string getNfStatus => this.MovimentoNFe.NFe_Situacao;

        /// <summary>
        /// Drops the time so notes group by day.
        /// </summary>
        public DateTime Movimento__OnlyData => this.Movimento__Data.Date;
    }
}
