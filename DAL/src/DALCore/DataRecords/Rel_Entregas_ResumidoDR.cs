/*
 * Reads rows of a summarized delivery report into Rel_Entregas_Resumido objects holding a delivery
 * person's identifier and nickname, a value and a delivery count. buildIndexJoin stores the reader
 * positions of the needed columns in members of the MovimentoDR and EntregadorDR helpers.
 * fillJoin, called per row afterwards, reads by those positions. The table-level members throw
 * NotImplementedException, so only this join-reading pair is usable.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DAL;
using DAL.DataRecords;
using Entity;
using DALCore;
using DALCore.Databases;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using Entity.Reports;

namespace DALCore.DataRecords
{
    public class Rel_Entregas_ResumidoDR : DataRecord<Rel_Entregas_Resumido>
    {
        public MovimentoDR MovimentoDR = new MovimentoDR();

        public DeliveryDR DeliveryDR = new DeliveryDR();

        public FuncionarioDR EntregadorDR = new FuncionarioDR();

        public int Valor;

		#region DataRecord - Propriedades (Override)

		public override string TABLE_NAME
		{
			get { throw new NotImplementedException(); }
		}

		public override string TABLE_ALIAS
		{
			get { throw new NotImplementedException(); }
		}

		public override string PK
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region DataRecord - Metodos Abstratos models

		public override SqlParameter[] getParameters(Rel_Entregas_Resumido obj)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region DataRecord - Metodos Abstratos SQL Table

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

		#region DataRecord - Metodos Abstratos JoinC

		public override Rel_Entregas_Resumido fill(SqlDataReader dr)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Valor comes from the column found for MovimentoDR.Valor_Frete, read as decimal, and
		/// QtdeEntrega from the column found for MovimentoDR.Ide, read as int. The report query
		/// must therefore output the value and the count under those two names.
		/// </summary>
		public override Rel_Entregas_Resumido fillJoin(SqlDataReader dr)
		{
			Rel_Entregas_Resumido o = new Rel_Entregas_Resumido();
			o.Valor = dr.toDecimal(this.MovimentoDR.Valor_Frete);

			// Entregador's members are set directly, so the entity must already have created that
			// nested object.
			o.Entregador.Ide = dr.toGuid(this.EntregadorDR.Ide);
			o.Entregador.Apelido = dr.toString(this.EntregadorDR.Apelido);

			o.QtdeEntrega = dr.toInt(this.MovimentoDR.Ide);
		    return o;
		}
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			throw new NotImplementedException();
		}
        /// <summary>
        /// Passes alias through to every lookup and resolves exactly the four columns that fillJoin
        /// reads; it must run before the first fillJoin on a reader.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.EntregadorDR.Ide = SqlFunction.getIndex<int>(() => this.EntregadorDR.Ide, dr, alias);
            this.EntregadorDR.Apelido = SqlFunction.getIndex<int>(() => this.EntregadorDR.Apelido, dr, alias);

            this.MovimentoDR.Valor_Frete = SqlFunction.getIndex<int>(() => this.MovimentoDR.Valor_Frete, dr, alias);
            this.MovimentoDR.Ide = SqlFunction.getIndex<int>(() => this.MovimentoDR.Ide, dr, alias);
        }
        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
