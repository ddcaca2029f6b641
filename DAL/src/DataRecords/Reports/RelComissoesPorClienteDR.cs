/*
 * Maps each row of a per-client commission result into a RelComissoesPorCliente object. Each row
 * is identified by a sale's Data and Sequencia and holds the client's code and name with the final
 * value and commission. The table name, alias, key, field list, insert and update SQL and
 * parameter building all throw NotSupportedException, so this record only reads. buildIndex must
 * run before fill on the same reader, since fill reads each column through the int fields that
 * buildIndex sets.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Util.Extensions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesPorClienteDR : DataRecord<RelComissoesPorCliente>
    {
        #region [Field's]

        public override string TABLE_NAME => throw new NotSupportedException();

        public override string TABLE_ALIAS => throw new NotSupportedException();

        public int Data;
        public int Sequencia;
        public int Cliente_Codigo;
        public int Cliente_Nome;
        public int Valor_Final;
        public int Comissao_Final;
        #endregion

        #region [PK's]
        public override string PK => throw new NotSupportedException();

        #endregion

        #region [Connection Class's]
        /// <summary>
        /// Supplies the member expressions for the client's code and name columns; MovimentoDR does
        /// the same for the sale's date and sequence.
        /// </summary>
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();

        #endregion

        #region [Fill, GetParameters]

        public override SqlParameter[] getParameters(RelComissoesPorCliente obj)
            => throw new NotSupportedException();

        public override string allInsert()
            => throw new NotSupportedException();

        public override string allInsertValues()
            => throw new NotSupportedException();

        public override string allUpdateValues()
            => throw new NotSupportedException();

        /// <summary>
        /// Data is read as a DateTime, Sequencia as an int, Cliente_Codigo as a long, and
        /// Valor_Final and Comissao_Final as decimals.
        /// </summary>
        public override RelComissoesPorCliente fill(SqlDataReader dr)
        {
            RelComissoesPorCliente obj = new RelComissoesPorCliente
            {
                Data = dr.toDateTime(Data),
                Sequencia = dr.toInt(Sequencia),
                Cliente_Codigo = dr.toLong(Cliente_Codigo),
                Cliente_Nome = dr.toString(Cliente_Nome),
                Valor_Final = dr.toDecimal(Valor_Final),
                Comissao_Final = dr.toDecimal(Comissao_Final)
            };


            return obj;
        }
        
        public override RelComissoesPorCliente fillJoin(SqlDataReader dr) => fill(dr);

        /// <summary>
        /// All six columns are looked up under the same caller alias. Valor_Final and
        /// Comissao_Final are found through this record's own field expressions, and the other four
        /// through Cli_ForDR and MovimentoDR.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Cliente_Codigo = SqlFunction.getIndex(() => Cli_ForDR.Codigo, dr, alias);
            Cliente_Nome = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
            Valor_Final = SqlFunction.getIndex(() => Valor_Final, dr, alias);
            Comissao_Final = SqlFunction.getIndex(() => Comissao_Final, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);

        #endregion 

        #region [AllFields]

        public override string allFields(string alias = null)
            => throw new NotSupportedException();

        #endregion

    }
}
