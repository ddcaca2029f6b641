/*
 * Maps each row of a register-closing report query into a CaixaFechamentoPagamentoRelatorio. Each
 * object combines a branch code, the register's per-payment-kind check settings, the register's
 * financial amounts per payment kind, and the checked amounts from the movement record. The class
 * has no table of its own; its four nested record helpers only hold column positions.
 * buildIndexJoin must run once on the reader before fillJoin is called for each row, because
 * fillJoin reads every value at the position that buildIndexJoin stored in the matching helper
 * member.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Entity.Reports;
using Util.Extensions;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    public class CaixaFechamentoPagamentoRelatorioDR : DataRecord<CaixaFechamentoPagamentoRelatorio>
    {
        /// <summary>
        /// After buildIndexJoin, the members of this helper hold column positions in the current
        /// reader, not data; the same holds for the three helpers below.
        /// </summary>
        public Financeiro_Caixa_MovCoreDR Financeiro_Caixa_MovDR = new Financeiro_Caixa_MovCoreDR();

        /// <summary>
        /// Only Codigo of this helper is used, as the position of the branch code column.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();

        /// <summary>
        /// Supplies positions for the register code, the name and the seven Confere_ flags.
        /// </summary>
        public CaixaCoreDR CaixaDR = new CaixaCoreDR();

        /// <summary>
        /// Supplies positions for the eight per-payment-kind amounts, which fillJoin reads as
        /// decimals.
        /// </summary>
        public Financeiro_CaixaCoreDR FinanceiroCaixaDR = new Financeiro_CaixaCoreDR();


        #region CoreLMDRIF - Propriedades (Override)

        /// <summary>
        /// All three table properties throw, so this record cannot produce table-level SQL such as
        /// inserts, updates or key filters.
        /// </summary>
        public override string TABLE_NAME { get { throw new NotImplementedException(); } }

        public override string TABLE_ALIAS { get { throw new NotImplementedException(); } }

        public override string PK { get { throw new NotImplementedException(); } }

        #endregion


        #region CoreLMDRIF - Metodos Abstratos models

        public override SqlParameter[] getParameters(CaixaFechamentoPagamentoRelatorio obj)
        {
            throw new NotImplementedException();
        }

        #endregion


        #region CoreLMDRIF - Metodos Abstratos SQL Table

        public override string allInsert()
        {
            throw new NotImplementedException();
        }
        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }
        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        #endregion


        #region CoreLMDRIF - Metodos Abstratos JoinC

        public override CaixaFechamentoPagamentoRelatorio fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates a new report object per row and assigns into its nested Filial, Caixa,
        /// FinanceiroCaixa and Caixa_Mov objects directly. The entity must therefore create those
        /// nested objects itself, or the first assignment throws NullReferenceException.
        /// </summary>
        public override CaixaFechamentoPagamentoRelatorio fillJoin(SqlDataReader dr)
        {
            CaixaFechamentoPagamentoRelatorio o = new CaixaFechamentoPagamentoRelatorio();
            o.Filial.Codigo = dr.toInt(this.FilialDR.Codigo);
            o.Caixa.Codigo = dr.toInt(this.CaixaDR.Codigo);
            o.Caixa.Nome = dr.toString(this.CaixaDR.Nome);
            // The register settings are read as booleans, with a single Confere_Cartao flag, while
            // the amounts below split card into credit and debit.
            o.Caixa.Confere_Dinheiro = dr.toBool(this.CaixaDR.Confere_Dinheiro);
            o.Caixa.Confere_Cheque = dr.toBool(this.CaixaDR.Confere_Cheque);
            o.Caixa.Confere_Cartao = dr.toBool(this.CaixaDR.Confere_Cartao);
            o.Caixa.Confere_Parcelamento_Boleto = dr.toBool(this.CaixaDR.Confere_Parcelamento_Boleto);
            o.Caixa.Confere_Parcelamento_Carne = dr.toBool(this.CaixaDR.Confere_Parcelamento_Carne);
            o.Caixa.Confere_Parcelamento_Carteira = dr.toBool(this.CaixaDR.Confere_Parcelamento_Carteira);
            o.Caixa.Confere_Outros = dr.toBool(this.CaixaDR.Confere_Outros);

            o.FinanceiroCaixa.Dinheiro = dr.toDecimal(this.FinanceiroCaixaDR.Dinheiro);
            o.FinanceiroCaixa.Cheque = dr.toDecimal(this.FinanceiroCaixaDR.Cheque);
            o.FinanceiroCaixa.Cartao_Credito = dr.toDecimal(this.FinanceiroCaixaDR.Cartao_Credito);
            o.FinanceiroCaixa.Cartao_Debito = dr.toDecimal(this.FinanceiroCaixaDR.Cartao_Debito);
            o.FinanceiroCaixa.Parcelamento_Boleto = dr.toDecimal(this.FinanceiroCaixaDR.Parcelamento_Boleto);
            o.FinanceiroCaixa.Parcelamento_Carne = dr.toDecimal(this.FinanceiroCaixaDR.Parcelamento_Carne);
            o.FinanceiroCaixa.Parcelamento_Carteira = dr.toDecimal(this.FinanceiroCaixaDR.Parcelamento_Carteira);
            o.FinanceiroCaixa.Outros = dr.toDecimal(this.FinanceiroCaixaDR.Outros);

            // These Caixa_Mov Confere_ members are read as decimals, unlike the same-named Caixa
            // flags above, so they are amounts rather than flags, with credit and debit card kept
            // apart.
            o.Caixa_Mov.Confere_Dinheiro = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Dinheiro);
            o.Caixa_Mov.Confere_Cheque = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Cheque);
            o.Caixa_Mov.Confere_Cartao_Credito = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Cartao_Credito);
            o.Caixa_Mov.Confere_Cartao_Debito = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Cartao_Debito);
            o.Caixa_Mov.Confere_Parcelamento_Boleto = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Boleto);
            o.Caixa_Mov.Confere_Parcelamento_Carne = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carne);
            o.Caixa_Mov.Confere_Parcelamento_Carteira = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carteira);
            o.Caixa_Mov.Confere_Outros = dr.toDecimal(this.Financeiro_Caixa_MovDR.Confere_Outros);

            return o;
        }
        /// <summary>
        /// Resolves each needed column once per reader with SqlFunction.getIndex, keyed by the
        /// member named in the lambda, and writes the resulting position back into that same
        /// member. The alias parameter is not passed on, so every lookup runs without an alias. Any
        /// member that fillJoin reads must be resolved here first; otherwise fillJoin reads
        /// whatever position the member held before.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.FilialDR.Codigo = SqlFunction.getIndex<int>(() => this.FilialDR.Codigo, dr);
            this.CaixaDR.Codigo = SqlFunction.getIndex<int>(() => this.CaixaDR.Codigo, dr);
            this.CaixaDR.Nome = SqlFunction.getIndex<int>(() => this.CaixaDR.Nome, dr);
            this.CaixaDR.Confere_Dinheiro = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Dinheiro, dr);
            this.CaixaDR.Confere_Cheque = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Cheque, dr);
            this.CaixaDR.Confere_Cartao = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Cartao, dr);
            this.CaixaDR.Confere_Parcelamento_Boleto = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Parcelamento_Boleto, dr);
            this.CaixaDR.Confere_Parcelamento_Carne = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Parcelamento_Carne, dr);
            this.CaixaDR.Confere_Parcelamento_Carteira = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Parcelamento_Carteira, dr);
            this.CaixaDR.Confere_Outros = SqlFunction.getIndex<int>(() => this.CaixaDR.Confere_Outros, dr);

            this.FinanceiroCaixaDR.Dinheiro = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Dinheiro, dr);
            this.FinanceiroCaixaDR.Cheque = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Cheque, dr);
            this.FinanceiroCaixaDR.Cartao_Credito = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Cartao_Credito, dr);
            this.FinanceiroCaixaDR.Cartao_Debito = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Cartao_Debito, dr);
            this.FinanceiroCaixaDR.Parcelamento_Boleto = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Parcelamento_Boleto, dr);
            this.FinanceiroCaixaDR.Parcelamento_Carne = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Parcelamento_Carne, dr);
            this.FinanceiroCaixaDR.Parcelamento_Carteira = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Parcelamento_Carteira, dr);
            this.FinanceiroCaixaDR.Outros = SqlFunction.getIndex<int>(() => this.FinanceiroCaixaDR.Outros, dr);

            this.Financeiro_Caixa_MovDR.Confere_Dinheiro = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Dinheiro, dr);
            this.Financeiro_Caixa_MovDR.Confere_Cheque = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Cheque, dr);
            this.Financeiro_Caixa_MovDR.Confere_Cartao_Debito = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Cartao_Debito, dr);
            this.Financeiro_Caixa_MovDR.Confere_Cartao_Credito = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Cartao_Credito, dr);
            this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Boleto = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Boleto, dr);
            this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carne = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carne, dr);
            this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carteira = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carteira, dr);
            this.Financeiro_Caixa_MovDR.Confere_Outros = SqlFunction.getIndex<int>(() => this.Financeiro_Caixa_MovDR.Confere_Outros, dr);
        }
        /// <summary>
        /// buildIndex, fill and allFields all throw, so callers must use the buildIndexJoin and
        /// fillJoin pair.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
