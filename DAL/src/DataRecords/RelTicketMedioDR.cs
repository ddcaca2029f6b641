/*
 * Reads report rows that carry a date, an operation type and, for each payment kind, a money total
 * and a Qtd count, and turns each row into a RelTicketMedio object. buildIndex stores each
 * column's ordinal in the matching int field, and fill then reads the current row with those
 * ordinals, so buildIndex must run on the reader before fill. The table name, alias and key point
 * at the Movimento table through the nested MovimentoDR, and allFields borrows that record's
 * column list.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelTicketMedioDR : DALCore.Databases.DataRecord<RelTicketMedio>
    {
        public override string TABLE_NAME { get; } = "Movimento";
        /// <summary>
        /// The SQL alias is the same name as the MovimentoDR field that the PK lambda refers to.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento AS MovimentoDR";
        /// <summary>
        /// SqlFilter.equalOnlyField derives the key from the lambda on MovimentoDR.Ide, because
        /// this class has no Ide field of its own.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => MovimentoDR.Ide);

        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_FinanceiroDR FinanceiroDR = new Movimento_FinanceiroDR();

        /// <summary>
        /// These fields are column ordinals, not values, and stay 0 until buildIndex runs. The
        /// plain-named fields index money columns read as decimal, the Qtd-prefixed ones index
        /// counts read as int, Data is read as DateTime and Tipo_Operacao as a string.
        /// </summary>
        public int Data;
        public int Tipo_Operacao;
        public int Dinheiro;
        public int Cheque;
        public int Cartao;
        public int Parcelado;
        public int Troco;
        public int Outro;
        public int Credito;
        public int ContaBancaria;
        public int Entrada_Dinheiro;
        public int Credito_Troca;
        public int Credito_Devolucao;
        public int CartaoDebito;
        public int ContaBancariaEntrada;
        public int TrocoEntrada;
        public int ContaPagar;
        /// <summary>
        /// Each Qtd field pairs with the money field of the same suffix, giving 15 pairs.
        /// </summary>
        public int QtdDinheiro;
        public int QtdCheque;
        public int QtdCartao;
        public int QtdParcelado;
        public int QtdTroco;
        public int QtdOutro;
        public int QtdCredito;
        public int QtdEntrada_Dinheiro;
        public int QtdCredito_Troca;
        public int QtdCredito_Devolucao;
        public int QtdCartaoDebito;
        public int QtdContaBancaria;
        public int QtdContaBancariaEntrada;
        public int QtdTrocoEntrada;
        public int QtdContaPagar;

        public override SqlParameter[] getParameters(RelTicketMedio obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Resolves all 32 ordinals with SqlFunction.getIndex, each lambda naming the field that
        /// receives the result, with the optional alias passed through. The call order does not
        /// matter because each call writes only its own field.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Data = SqlFunction.getIndex(() => this.Data, dr, alias);
            this.Tipo_Operacao = SqlFunction.getIndex(() => this.Tipo_Operacao, dr, alias);
            this.Dinheiro = SqlFunction.getIndex(() => this.Dinheiro, dr, alias);
            this.Cheque = SqlFunction.getIndex(() => this.Cheque, dr, alias);
            this.Cartao = SqlFunction.getIndex(() => this.Cartao, dr, alias);
            this.CartaoDebito = SqlFunction.getIndex(() => this.CartaoDebito, dr, alias);
            this.Parcelado = SqlFunction.getIndex(() => this.Parcelado, dr, alias);
            this.Troco = SqlFunction.getIndex(() => this.Troco, dr, alias);
            this.Outro = SqlFunction.getIndex(() => this.Outro, dr, alias);
            this.Credito = SqlFunction.getIndex(() => this.Credito, dr, alias);
            this.Entrada_Dinheiro = SqlFunction.getIndex(() => this.Entrada_Dinheiro, dr, alias);
            this.Credito_Troca = SqlFunction.getIndex(() => this.Credito_Troca, dr, alias);
            this.Credito_Devolucao = SqlFunction.getIndex(() => this.Credito_Devolucao, dr, alias);
            this.ContaBancaria = SqlFunction.getIndex(() => this.ContaBancaria, dr, alias);
            this.ContaBancariaEntrada = SqlFunction.getIndex(() => this.ContaBancariaEntrada, dr, alias);
            this.TrocoEntrada = SqlFunction.getIndex(() => this.TrocoEntrada, dr, alias);
            this.ContaPagar = SqlFunction.getIndex(() => this.ContaPagar, dr, alias);
            this.QtdDinheiro = SqlFunction.getIndex(() => this.QtdDinheiro, dr, alias);
            this.QtdCheque = SqlFunction.getIndex(() => this.QtdCheque, dr, alias);
            this.QtdCartao = SqlFunction.getIndex(() => this.QtdCartao, dr, alias);
            this.QtdParcelado = SqlFunction.getIndex(() => this.QtdParcelado, dr, alias);
            this.QtdTroco = SqlFunction.getIndex(() => this.QtdTroco, dr, alias);
            this.QtdOutro = SqlFunction.getIndex(() => this.QtdOutro, dr, alias);
            this.QtdCredito = SqlFunction.getIndex(() => this.QtdCredito, dr, alias);
            this.QtdEntrada_Dinheiro = SqlFunction.getIndex(() => this.QtdEntrada_Dinheiro, dr, alias);
            this.QtdCredito_Troca = SqlFunction.getIndex(() => this.QtdCredito_Troca, dr, alias);
            this.QtdCredito_Devolucao = SqlFunction.getIndex(() => this.QtdCredito_Devolucao, dr, alias);
            this.QtdCartaoDebito = SqlFunction.getIndex(() => this.QtdCartaoDebito, dr, alias);
            this.QtdContaBancaria = SqlFunction.getIndex(() => this.QtdContaBancaria, dr, alias);
            this.QtdContaBancariaEntrada = SqlFunction.getIndex(() => this.QtdContaBancariaEntrada, dr, alias);
            this.QtdTrocoEntrada = SqlFunction.getIndex(() => this.QtdTrocoEntrada, dr, alias);
            this.QtdContaPagar = SqlFunction.getIndex(() => this.QtdContaPagar, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies the current row into a new RelTicketMedio using the stored ordinals.
        /// Tipo_Operacao lands in the entity property Tipo__Operacao, which has two underscores.
        /// With Dinheiro at ordinal 2 and QtdDinheiro at ordinal 17, for example, rel.Dinheiro is
        /// dr.toDecimal(2) and rel.QtdDinheiro is dr.toInt(17).
        /// </summary>
        public override RelTicketMedio fill(SqlDataReader dr)
        {
            var rel = new RelTicketMedio();
            rel.Data = dr.toDateTime(this.Data);
            rel.Tipo__Operacao = dr.toString(this.Tipo_Operacao);
            rel.Dinheiro = dr.toDecimal(this.Dinheiro);
            rel.Cheque = dr.toDecimal(this.Cheque);
            rel.Cartao = dr.toDecimal(this.Cartao);
            rel.CartaoDebito = dr.toDecimal(this.CartaoDebito);
            rel.Parcelado = dr.toDecimal(this.Parcelado);
            rel.Troco = dr.toDecimal(this.Troco);
            rel.Outro = dr.toDecimal(this.Outro);
            rel.Credito = dr.toDecimal(this.Credito);
            rel.Entrada_Dinheiro = dr.toDecimal(this.Entrada_Dinheiro);
            rel.Credito_Troca = dr.toDecimal(this.Credito_Troca);
            rel.Credito_Devolucao = dr.toDecimal(this.Credito_Devolucao);
            rel.ContaBancaria = dr.toDecimal(this.ContaBancaria);
            rel.ContaBancariaEntrada = dr.toDecimal(this.ContaBancariaEntrada);
            rel.TrocoEntrada = dr.toDecimal(this.TrocoEntrada);
            rel.ContaPagar = dr.toDecimal(this.ContaPagar);
            // Counts are read as int. The list runs in a different order from buildIndex, but each
            // line uses its own ordinal, so the order has no effect.
            rel.QtdDinheiro = dr.toInt(this.QtdDinheiro);
            rel.QtdCheque = dr.toInt(this.QtdCheque);
            rel.QtdCartao = dr.toInt(this.QtdCartao);
            rel.QtdParcelado = dr.toInt(this.QtdParcelado);
            rel.QtdTroco = dr.toInt(this.QtdTroco);
            rel.QtdOutro = dr.toInt(this.QtdOutro);
            rel.QtdCredito = dr.toInt(this.QtdCredito);
            // QtdCredito_Troca is copied with the same ordinal that buildIndex resolved for it.
            rel.QtdCredito_Troca = dr.toInt(this.QtdCredito_Troca);
            rel.QtdEntrada_Dinheiro = dr.toInt(this.QtdEntrada_Dinheiro);
            rel.QtdCredito_Devolucao = dr.toInt(this.QtdCredito_Devolucao);
            rel.QtdCartaoDebito = dr.toInt(this.QtdCartaoDebito);
            rel.QtdContaBancaria = dr.toInt(this.QtdContaBancaria);
            rel.QtdContaBancariaEntrada = dr.toInt(this.QtdContaBancariaEntrada);
            rel.QtdTrocoEntrada = dr.toInt(this.QtdTrocoEntrada);
            rel.QtdContaPagar = dr.toInt(this.QtdContaPagar);

            return rel;
        }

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

        public override RelTicketMedio fillJoin(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Delegates to MovimentoDR.allFields with no argument, so the alias given here is not
        /// passed on.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return this.MovimentoDR.allFields();
        }
    }
}
