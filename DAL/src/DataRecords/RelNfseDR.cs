/*
 * Maps each row of a report query onto a RelNfse object. buildIndex looks up thirteen column
 * positions and stores them in the int fields. It names the note fields through
 * MovimentoDR.NFSeDR, city and state through MovimentoDR.CidadesDR, and the client fields through
 * MovimentoDR.Cli_ForDR. The tax figures come through Movimento_ProdutoDR. fill then converts one
 * row through those positions, so buildIndex must run on the reader before any row is filled.
 * fillJoin returns fill's result unchanged.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelNfseDR : DataRecord<RelNfse>
    {
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        /// <summary>
        /// These are reader column positions written by buildIndex and read by fill. All of them
        /// are 0 before buildIndex runs.
        /// </summary>
        public int NumeroNota;
        public int DataEmissao;
        public int Cidade;
        public int Uf;
        public int CnpjTomador;
        public int Tomador;
        public int ValorNota;
        public int ValorBase;
        public int ValorIssqn;
        public int Retido;
        public int Aliquota;
        public int CanceladoNota;
        public int CodigoStatusNota;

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
            DataEmissao = SqlFunction.getIndex(() => MovimentoDR.NFSeDR.Data_Emissao, dr, alias);
            NumeroNota = SqlFunction.getIndex(() => MovimentoDR.NFSeDR.Numero_Nota, dr, alias);
            CanceladoNota = SqlFunction.getIndex(() => MovimentoDR.NFSeDR.Cancelado, dr, alias);
            CodigoStatusNota = SqlFunction.getIndex(() => MovimentoDR.NFSeDR.Codigo_Status, dr, alias);
            Cidade = SqlFunction.getIndex(() => MovimentoDR.CidadesDR.Cidade, dr, alias);
            Uf = SqlFunction.getIndex(() => MovimentoDR.CidadesDR.UF, dr, alias);
            CnpjTomador = SqlFunction.getIndex(() => MovimentoDR.Cli_ForDR.CNPJ, dr, alias);
            Tomador = SqlFunction.getIndex(() => MovimentoDR.Cli_ForDR.Nome, dr, alias);
            // ValorNota and ValorBase both resolve from MovimentoDR.Total_Final. They therefore
            // hold the same position, and fill gives both properties the same decimal value.
            ValorNota = SqlFunction.getIndex(() => MovimentoDR.Total_Final, dr, alias);
            ValorBase = SqlFunction.getIndex(() => MovimentoDR.Total_Final, dr, alias);
            // The retained flag, rate and ISS amount are named through Movimento_ProdutoDR
            // members, not through the movement header record.
            Retido = SqlFunction.getIndex(() => Movimento_ProdutoDR.IssRetido, dr, alias);
            Aliquota = SqlFunction.getIndex(() => Movimento_ProdutoDR.IssPerc, dr, alias);
            ValorIssqn = SqlFunction.getIndex(() => Movimento_ProdutoDR.IssValor, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
        }

        public override RelNfse fill(SqlDataReader dr)
        {
            RelNfse rel = new RelNfse();
            // Retido and CanceladoNota are read as booleans, the three amounts and Aliquota as
            // decimals, and the note number and status code as ints.
            rel.NumeroNota = dr.toInt(NumeroNota);
            rel.DataEmissao = dr.toDateTime(DataEmissao);
            rel.Cidade = dr.toString(Cidade);
            rel.Uf = dr.toString(Uf);
            rel.CnpjTomador = dr.toString(CnpjTomador);
            rel.Tomador = dr.toString(Tomador);
            rel.ValorNota = dr.toDecimal(ValorNota);
            rel.ValorBase = dr.toDecimal(ValorBase);
            rel.ValorIssqn = dr.toDecimal(ValorIssqn);
            rel.Retido = dr.toBool(Retido);
            rel.Aliquota = dr.toDecimal(Aliquota);
            rel.CanceladoNota = dr.toBool(CanceladoNota);
            rel.CodigoStatusNota = dr.toInt(CodigoStatusNota);
            
            return rel;
        }

        public override RelNfse fillJoin(SqlDataReader dr)
        {
            // The join case sets no further fields and returns the same object fill builds.
            RelNfse rel = fill(dr);
            return rel;
        }

        public override SqlParameter[] getParameters(RelNfse obj)
        {
            throw new NotImplementedException();
        }
    }
}
