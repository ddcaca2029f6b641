/*
 * Reads two different RelCreditos row shapes with one data record. buildIndex and fill handle rows
 * carrying a client's Codigo, Nome and Saldo_Final, taking the client columns through Cli_ForDR
 * member expressions. buildIndexExtrato and fillExtrato handle rows carrying Data, Descricao and
 * Valor, resolved through the Financeiro_ContaDR members Vencimento, Descricao and Valor_Final.
 * Each fill method only reads the index fields its own build method sets, so the methods must be
 * used in pairs. Mixing them leaves the other group of indexes at 0 or at values from an earlier
 * reader.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;

namespace DAL.DataRecords.Reports
{
    public class RelCreditoDR : DALCore.Databases.DataRecord<RelCreditos>
    {
        public Financeiro_ContaDR Financeiro_ContaDR = new Financeiro_ContaDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();

        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Data, Descricao and Valor are set only by buildIndexExtrato; ClienteCodigo, ClienteNome
        /// and Saldo_Final are set only by buildIndex.
        /// </summary>
        public int Data;
        public int Descricao;                
        public int ClienteCodigo;
        public int ClienteNome;
        public int Saldo_Final;
        public int Valor;

        public override string allFields(string alias = null)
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

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            ClienteCodigo = SqlFunction.getIndex(() => this.Cli_ForDR.Codigo, dr, alias);
            ClienteNome = SqlFunction.getIndex(() => this.Cli_ForDR.Nome, dr, alias);
            Saldo_Final = SqlFunction.getIndex(() => Saldo_Final, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr);
        }

        public override RelCreditos fill(SqlDataReader dr)
        {
            RelCreditos Credito = new RelCreditos();
            // ClienteCodigo is read as a long; this shape sets only these three members of the
            // entity.
            Credito.ClienteCodigo = dr.toLong(ClienteCodigo);
            Credito.ClienteNome = dr.toString(ClienteNome);
            Credito.Saldo_Final = dr.toDecimal(Saldo_Final);                       
            return Credito;
        }

        public override RelCreditos fillJoin(SqlDataReader dr)
        {
            return this.fill(dr);
        }

        public override SqlParameter[] getParameters(RelCreditos obj)
        {
            throw new NotImplementedException();
        }

        public void buildIndexExtrato(SqlDataReader dr, string alias = null)
        {
            // Data takes the index of Financeiro_ContaDR.Vencimento and Valor takes the index of
            // Valor_Final, so the entity's names differ from the source members.
            Data = SqlFunction.getIndex(() => this.Financeiro_ContaDR.Vencimento, dr, alias);
            Descricao = SqlFunction.getIndex(() => this.Financeiro_ContaDR.Descricao, dr, alias);
            Valor = SqlFunction.getIndex(() => this.Financeiro_ContaDR.Valor_Final, dr, alias);
        }

        public RelCreditos fillExtrato(SqlDataReader dr)
        {
            RelCreditos Credito = new RelCreditos();
            // Only these three members are set here; the client members are left out of this
            // shape.
            Credito.Data = dr.toDateTime(Data);
            Credito.Descricao = dr.toString(Descricao);
            Credito.Valor = dr.toDecimal(Valor);
            return Credito;
        }
    }
}
