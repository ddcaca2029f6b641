/*
 * Reads a per-client invoice report row from a query based on Movimento. buildIndex resolves the
 * client, date, sequence and total columns into int index fields, and fill converts them for the
 * current row. The join variants add the invoice data by letting Movimento_NFeDR resolve and fill
 * its own report columns. buildIndexJoin must therefore precede fillJoin on the same reader.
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
    public class RelNFPorClientesDR : DataRecord<RelNfPorClientes>
    {
        /// <summary>
        /// The table name and alias point at Movimento, and the key filter uses MovimentoDR.Ide, so
        /// this record works as the movement side of the query.
        /// </summary>
        public override string TABLE_NAME
        {
            get; 
        } = "Movimento";
        public override string TABLE_ALIAS { get; } = "Movimento AS MovimentoDR";

        public override string PK => @SqlFilter.equalOnlyField(() => MovimentoDR.Ide);

        /// <summary>
        /// The nested records are used as sources of column names for the index lookups and, in the
        /// case of Movimento_NFeDR, as a delegate reader.
        /// </summary>
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_NFeDR Movimento_NFeDR = new Movimento_NFeDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        /// <summary>
        /// Each int field holds a reader column index, not a value; it stays 0 until buildIndex
        /// assigns it.
        /// </summary>
        public int Cliente__Nome;
        public int Cliente__Codigo;
        public int Movimento__Data;
        public int Movimento__Sequencia;
        public int Movimento__Total;
        public int MovimentoNfe__Tipo;
        public int MovimentoNfe__Serie;
        public int MovimentoNfe__Numero;
        public int MovimentoNfe__Codigo_Status;
        public int MovimentoNfe__Cancelado;
        public int MovimentoNfe__Modelo;


        public override SqlParameter[] getParameters(RelNfPorClientes obj)
        {
            throw new NotImplementedException();
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Name and code are taken from Cli_ForDR columns, and the total comes from Movimento's
            // Total_Final column.
            Cliente__Nome = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
            Cliente__Codigo = SqlFunction.getIndex(() => Cli_ForDR.Codigo, dr, alias);
            Movimento__Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Movimento__Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Movimento__Total = SqlFunction.getIndex(() => MovimentoDR.Total_Final, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias argument is dropped both here and in the nested call, so joined lookups
            // use unprefixed names.
            buildIndex(dr);
            // Resolves the invoice columns through the report-specific index method, which is
            // paired with fillJoinForRelatorio below.
            Movimento_NFeDR.buildIndexJoinForRelatorio(dr);
        }

        public override RelNfPorClientes fillJoin(SqlDataReader dr)
        {
            RelNfPorClientes obj = fill(dr);
            // The invoice entity is attached after fill, from the same current row, by using the
            // indexes set in buildIndexJoin.
            obj.MovimentoNFe = Movimento_NFeDR.fillJoinForRelatorio(dr);

            return obj;
        }

        public override RelNfPorClientes fill(SqlDataReader dr)
        {
            // The client code is read as a long and the total as a decimal, both by the stored
            // indexes.
            RelNfPorClientes obj = new RelNfPorClientes()
            {
                Cliente__Nome = dr.toString(Cliente__Nome),
                Cliente__Codigo = dr.toLong(Cliente__Codigo),
                Movimento__Data = dr.toDateTime(Movimento__Data),
                Movimento__Sequencia = dr.toInt(Movimento__Sequencia),
                Movimento__Total = dr.toDecimal(Movimento__Total),
            };

            return obj;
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

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
