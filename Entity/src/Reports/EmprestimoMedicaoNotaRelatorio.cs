/*
 * Builds one billing-note row for a loan measurement. It gathers the client, movement, product
 * line, loan, settlement, measurement item and branch, and exposes most loan fields straight from
 * MovimentoEmprestimo so the report can bind to them flatly.
 */
using System;

namespace Entity.Reports
{
    public class EmprestimoMedicaoNotaRelatorio
    {
        public Cli_For ClienteEmprestimo { get; set; }
        public Movimento Movimento { get; set; }
        public Movimento_Produto MovimentoProduto { get; set; }
        public MovimentoEmprestimo MovimentoEmprestimo { get; set; }
        public MovimentoEmprestimoAcerto MovimentoEmprestimoAcerto { get; set; }
        public MedicaoItem MedicaoItem { get; set; }
        public Filial Filial { get; set; }

        /// <summary>
        /// Every part gets an empty instance, so the pass-through getters below do not hit a null
        /// unless a caller later assigns null.
        /// </summary>
        public EmprestimoMedicaoNotaRelatorio()
        {
            ClienteEmprestimo = new Cli_For();
            Movimento = new Movimento();
            MovimentoProduto = new Movimento_Produto();
            MovimentoEmprestimo = new MovimentoEmprestimo();
            MovimentoEmprestimoAcerto = new MovimentoEmprestimoAcerto();
            MedicaoItem = new MedicaoItem();
            Filial = new Filial();
        }

        /// <summary>
        /// Comes from MovimentoProduto, so it changes whenever that object is replaced.
        /// </summary>
        public Produto Produto
        {
            get { return MovimentoProduto.Produto; }
        }

        public int Sequencia
        {
            get { return MovimentoEmprestimo.Sequencia; }
        }

        /// <summary>
        /// Date drops the time of day, so a start at 14:30 shows as midnight of that same day.
        /// </summary>
        public DateTime DataInicial
        {
            get { return MovimentoEmprestimo.DataInicial.Date; }
        }

        public DateTime DataFinal
        {
            get { return MovimentoEmprestimo.DataFinal.Date; }
        }

        public string Obra
        {
            get { return MovimentoEmprestimo.Obra; }
        }

        public string Observacao
        {
            get { return MovimentoEmprestimo.Observacao; }
        }

        public decimal TotalFinal
        {
            get { return MovimentoEmprestimo.TotalFinal; }
        }

        public decimal Desconto
        {
            get { return MovimentoEmprestimo.Desconto; }
        }

        public decimal OutroValor
        {
            get { return MovimentoEmprestimo.OutroValor; }
        }

        public bool AVista
        {
            get { return MovimentoEmprestimo.AVista; }
        }

        /// <summary>
        /// This is the only value read from the settlement. It is returned with its time of day
        /// intact.
        /// </summary>
        public DateTime DataAcerto
        {
            get { return MovimentoEmprestimoAcerto.DataAcerto; }
        }

        /// <summary>
        /// Unlike DataInicial and DataFinal, this date and DataEmissao keep their time component.
        /// </summary>
        public DateTime DataVencimento
        {
            get { return MovimentoEmprestimo.DataVencimento; }
        }

        public DateTime DataEmissao
        {
            get { return MovimentoEmprestimo.DataEmissao; }
        }
    }
}
