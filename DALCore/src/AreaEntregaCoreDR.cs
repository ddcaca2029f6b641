using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Classe que retorna know-how do Objeto de Dados
    /// </summary>
    public class AreaEntregaCoreDR : DataRecord<AreaEntrega>
    {
        #region Propriedades

        /// <summary>
        /// Índice do campo Ide
        /// </summary>
        public int Ide;

        /// <summary>
        /// Índice do campo Id
        /// </summary>
        public int Id;

        /// <summary>
        /// Índice do campo UF
        /// </summary>
        public int UF;

        /// <summary>
        /// Índice do campo Cidade
        /// </summary>
        public int Cidade;

        /// <summary>
        /// Índice do campo Bairro
        /// </summary>
        public int Bairro;

        /// <summary>
        /// Índice do campo Valor
        /// </summary>
        public int Valor;

        /// <summary>
        /// Índice do campo DataAlteracao
        /// </summary>
        public int DataAlteracao;

        /// <summary>
        /// Índice do campo Status
        /// </summary>
        public int Status;

        /// <summary>
        /// String com Campos para Insert
        /// </summary>
        public override string allInsert()
        {
            // Column list for INSERT, in the same order as allInsertValues. Id is left out here
            // and in the update list and parameters, so it is read but never written by this
            // record.
            return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => UF)},
                    {onlyField(() => Cidade)},
                    {onlyField(() => Bairro)},
                    {onlyField(() => Valor)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Status)}
                    ";
        }

        /// <summary>
        /// String com Campos para Insert
        /// </summary>
        public override string allInsertValues()
        {
            // Value placeholders for INSERT. Each one needs a parameter of the same name in
            // getParameters, and the order must follow allInsert.
            return $@"
                    {get(() => Ide)},
                    {get(() => UF)},
                    {get(() => Cidade)},
                    {get(() => Bairro)},
                    {get(() => Valor)},
                    {get(() => DataAlteracao)},
                    {get(() => Status)}
                    ";
        }

        /// <summary>
        /// String com Campos para Update
        /// </summary>
        public override string allUpdateValues()
        {
            // SET list for UPDATE. Ide is also the key in PK, so it is set to the value it is
            // matched on. Id is not in this list, so updates never change it.
            return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => UF)},
                    {equalOnlyField(() => Cidade)},
                    {equalOnlyField(() => Bairro)},
                    {equalOnlyField(() => Valor)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Status)}
                    ";
        }

        #endregion Propriedades


        /// <summary>
        /// Nome da tabela do banco de dados
        /// </summary>
        public override string TABLE_NAME { get; } = "AreaEntrega";

        /// <summary>
        /// Nome da tabela e um alias para ser usado em querys amarradas
        /// </summary>
        public override string TABLE_ALIAS { get; } = "AreaEntrega AS AreaEntregaCoreDR";

        /// <summary>
        /// Representação de chave única
        /// </summary>
        public override string PK
        {
            get
            {
                // Rows are identified by the Guid Ide alone, not by Id.
                return equalOnlyField(() => Ide);
            }
        }

        /// <summary>
        /// Parameters for the written columns only. Id has no parameter, which matches its absence
        /// from the insert and update strings.
        /// </summary>
        public override SqlParameter[] getParameters(AreaEntrega obj)
        {
            var parameters = new[]
            {
				create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				create(get(() => UF), SqlDbType.VarChar, obj.UF),
				create(get(() => Cidade), SqlDbType.VarChar, obj.Cidade),
				create(get(() => Bairro), SqlDbType.VarChar, obj.Bairro),
				create(get(() => Valor), SqlDbType.Decimal, obj.Valor),
				create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				create(get(() => Status), SqlDbType.Int, obj.Status)
            };
            return parameters;
        }

        /// <summary>
        /// Create new instance of object filled with values of current sqldatareader row
        /// </summary>
        /// <param name="dr">The SqlReader</param>
        /// <returns>The new instance of object filled</returns>
        public override AreaEntrega fill(SqlDataReader dr)
        {
			// Depends on indexes from a prior buildIndex call on the same result shape. Id is read
			// here even though this record never writes it, so the SELECT that feeds this reader
			// must still return an Id column.
			var data = new AreaEntrega();
			data.Ide = dr.toGuid(Ide);
			data.Id = dr.toInt(Id);
			data.UF = dr.toString(UF);
			data.Cidade = dr.toString(Cidade);
			data.Bairro = dr.toString(Bairro);
			// Valor, the delivery charge, is read as decimal to match the Decimal parameter type
			// used when writing.
			data.Valor = dr.toDecimal(Valor);
			data.DataAlteracao = dr.toDateTime(DataAlteracao);
			data.Status = dr.toInt(Status);
			return data;
        }

        /// <summary>
        /// This record has no joined entities, so a joined read is just the plain fill.
        /// </summary>
        public override AreaEntrega fillJoin(SqlDataReader dr)
        {
            var data = fill(dr);

            return data;
        }

        /// <summary>
        /// Obtem o indice das colunas
        /// </summary>
        /// <param name="dr">Sql Data Reader</param>
        /// <param name="alias">alias da coluna</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The Id index is resolved along with the written columns, because fill and allFields
            // both use it.
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            UF = getIndex(() => UF, dr, alias);
            Cidade = getIndex(() => Cidade, dr, alias);
            Bairro = getIndex(() => Bairro, dr, alias);
            Valor = getIndex(() => Valor, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Obtem o indice das colunas
        /// </summary>
        /// <param name="dr">Sql Data Reader</param>
        /// <param name="alias">alias da coluna</param>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The join layout has no extra columns, so it is identical to buildIndex.
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Todos os campos
        /// </summary>
        /// <param name="alias">alias</param>
        /// <returns>retorna uma string com todos os campos</returns>
        public override string allFields(string alias = null)
        {
            // Unlike allInsert, this list includes Id, so reads return one more column than writes
            // send.
            return $@"
                    {get(() => Ide, alias)},
                    {get(() => Id, alias)},
                    {get(() => UF, alias)},
                    {get(() => Cidade, alias)},
                    {get(() => Bairro, alias)},
                    {get(() => Valor, alias)},
                    {get(() => DataAlteracao, alias)},
                    {get(() => Status, alias)}
                    ";
        }
    }
}
