/*
 * Maps each row of a daily sales-by-receipt report onto a RelVendasPorRecebimentoDiario object
 * with a nested Caixa holding a code and a name. buildIndex looks up the date, the Caixa code and
 * name, the operation type and fifteen amount columns. Most positions go into this class's int
 * fields, but the Caixa and operation positions are stored in the nested CaixaDR and MovimentoDR
 * instances. fill then reads one row through all those positions, so buildIndex must run on the
 * same reader first. The table name, the table alias and a key filter on Data are also exposed.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasPorRecebimentoDiarioDR : DataRecord<RelVendasPorRecebimentoDiario>
    {
        public CaixaDR CaixaDR = new CaixaDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();

        /// <summary>
        /// These positions are set by buildIndex and are 0 until it runs.
        /// </summary>
        public int Data;
        public int Data_Emissao;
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
        public override string TABLE_NAME { get; } = "RelVendasPorRecebimentoDiario";
        public override string TABLE_ALIAS { get; } = "RelVendasPorRecebimentoDiario AS RelVendasPorRecebimentoDiarioDR";

        public override string PK
        {
            get
            {
                // The key filter is built by SqlFilter from the Data member alone.
                return SqlFilter.equalOnlyField(() => Data);
            }
        }

        public override SqlParameter[] getParameters(RelVendasPorRecebimentoDiario obj)
        {
            throw new NotImplementedException();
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

        public override RelVendasPorRecebimentoDiario fill(SqlDataReader dr)
        {
            var caixa = new RelVendasPorRecebimentoDiario();
            caixa.Data = dr.toDateTime(Data);
            // The nested Caixa is built from positions held in CaixaDR's own fields, which
            // buildIndex overwrote, not from fields of this class.
            caixa.Caixa = new Caixa()
            {
                Codigo = dr.toInt(CaixaDR.Codigo),
                Nome = dr.toString(CaixaDR.Nome),
            };
            // Tipo_Operacao likewise uses the position that buildIndex stored on MovimentoDR.
            caixa.Tipo__Operacao = dr.toString(MovimentoDR.Tipo_Operacao);
            // Each amount is converted to decimal through its own position field.
            caixa.Dinheiro = dr.toDecimal(Dinheiro);
            caixa.Cheque = dr.toDecimal(Cheque);
            caixa.Cartao = dr.toDecimal(Cartao);
            caixa.CartaoDebito = dr.toDecimal(CartaoDebito);
            caixa.Parcelado = dr.toDecimal(Parcelado);
            caixa.Troco = dr.toDecimal(Troco);
            caixa.Outro = dr.toDecimal(Outro);
            caixa.Credito = dr.toDecimal(Credito);
            caixa.Entrada_Dinheiro = dr.toDecimal(Entrada_Dinheiro);
            caixa.Credito_Troca = dr.toDecimal(Credito_Troca);
            caixa.Credito_Devolucao = dr.toDecimal(Credito_Devolucao);
            caixa.ContaBancaria = dr.toDecimal(ContaBancaria);
            caixa.ContaBancariaEntrada = dr.toDecimal(ContaBancariaEntrada);
            caixa.TrocoEntrada = dr.toDecimal(TrocoEntrada);
            caixa.ContaPagar = dr.toDecimal(ContaPagar);
            return caixa;
        }

        public override RelVendasPorRecebimentoDiario fillJoin(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            // These three lookups write the position back into the nested record's own field. As a
            // result the CaixaDR and MovimentoDR instances carry per-reader state, and each later
            // buildIndex call replaces that state.
            CaixaDR.Codigo = SqlFunction.getIndex(() => CaixaDR.Codigo, dr, alias);
            CaixaDR.Nome = SqlFunction.getIndex(() => CaixaDR.Nome, dr, alias);
            MovimentoDR.Tipo_Operacao = SqlFunction.getIndex(() => MovimentoDR.Tipo_Operacao, dr, alias);
            // The amount columns are looked up under this class's own field names, with the given
            // alias passed to each lookup.
            Dinheiro = SqlFunction.getIndex(() => Dinheiro, dr, alias);
            Cheque = SqlFunction.getIndex(() => Cheque, dr, alias);
            Cartao = SqlFunction.getIndex(() => Cartao, dr, alias);
            CartaoDebito = SqlFunction.getIndex(() => CartaoDebito, dr, alias);
            Parcelado = SqlFunction.getIndex(() => Parcelado, dr, alias);
            Troco = SqlFunction.getIndex(() => Troco, dr, alias);
            Outro = SqlFunction.getIndex(() => Outro, dr, alias);
            Credito = SqlFunction.getIndex(() => Credito, dr, alias);
            Entrada_Dinheiro = SqlFunction.getIndex(() => Entrada_Dinheiro, dr, alias);
            Credito_Troca = SqlFunction.getIndex(() => Credito_Troca, dr, alias);
            Credito_Devolucao = SqlFunction.getIndex(() => Credito_Devolucao, dr, alias);
            ContaBancaria = SqlFunction.getIndex(() => ContaBancaria, dr, alias);
            ContaBancariaEntrada = SqlFunction.getIndex(() => ContaBancariaEntrada, dr, alias);
            TrocoEntrada = SqlFunction.getIndex(() => TrocoEntrada, dr, alias);
            ContaPagar = SqlFunction.getIndex(() => ContaPagar, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
