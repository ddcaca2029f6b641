/*
 * Maps Mesa entities to and from the Mesa SQL table, building column lists, insert and update
 * fragments and typed parameters from the names of the int fields via expression lambdas. Those
 * int fields also hold column ordinals: buildIndex or buildIndexJoin resolves them from an open
 * SqlDataReader, and fill or fillJoin then reads each row at those ordinals. The index step must
 * therefore run on a reader before any row from it is filled.
 */
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
	public class MesaCoreDR : DataRecord<Mesa>
    {
        /// <summary>
        /// Each int field serves twice: its name, taken through a lambda, is the column and
        /// parameter name, and its value is that column's ordinal in the current reader. Until
        /// buildIndex runs, every ordinal is 0.
        /// </summary>
        public int Ide;
        public int SetorIde;
        public int Numero;
        public int Lugares;
        public int Limite;
        public int Data_Alteracao;
        public int Tipo;
        public int ReservaData;
        public int Reserva__Ide;
        public int Status;
        public int Funcionario__Ide;
        public Movimento_MesaCoreDR Movimento_MesaDR;

        /// <summary>
        /// Key filter built from Ide alone, the same fragment that allUpdateValues emits first.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

		public override SqlParameter[] getParameters(Mesa obj)
        {
            // Eleven parameters in the same column order as allInsert and allInsertValues. The
            // SqlDbType given here, not the int field, decides how each Mesa value is sent; for
            // example, Limite goes as Decimal and Ide as UniqueIdentifier. Adding a column means
            // changing this array, the string builders, fill and buildIndex together.
            SqlParameter[] parameters = new SqlParameter[11] {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => SetorIde), SqlDbType.UniqueIdentifier, obj.SetorIde),
                SqlDbParameter.create(SqlFilter.get(() => Numero), SqlDbType.Int, obj.Numero),
                SqlDbParameter.create(SqlFilter.get(() => Lugares), SqlDbType.Int, obj.Lugares),
                SqlDbParameter.create(SqlFilter.get(() => Limite), SqlDbType.Decimal, obj.Limite),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => ReservaData), SqlDbType.DateTime, obj.ReservaData),
                SqlDbParameter.create(SqlFilter.get(() => Reserva__Ide), SqlDbType.UniqueIdentifier, obj.Reserva__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide)
            };

            return parameters;
        }

		/// <summary>
		/// Column-name list for an INSERT with one entry per parameter, comma separated and with no
		/// trailing comma.
		/// </summary>
		public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => SetorIde) + @",
                    " + SqlField.onlyField(() => Numero) + @",
                    " + SqlField.onlyField(() => Lugares) + @",
                    " + SqlField.onlyField(() => Limite) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => ReservaData) + @",
                    " + SqlField.onlyField(() => Reserva__Ide) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Funcionario__Ide) + @"
                    ";
        }

		/// <summary>
		/// Values list matching allInsert position by position. It uses the same SqlFilter.get
		/// names as getParameters, so each placeholder binds to its parameter.
		/// </summary>
		public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => SetorIde) + @",
                    " + SqlFilter.get(() => Numero) + @",
                    " + SqlFilter.get(() => Lugares) + @",
                    " + SqlFilter.get(() => Limite) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => ReservaData) + @",
                    " + SqlFilter.get(() => Reserva__Ide) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Funcionario__Ide) + @"
                    ";
        }

		/// <summary>
		/// Assignment list for an UPDATE. It includes Ide itself, so the key column is also
		/// assigned the value that PK filters on.
		/// </summary>
		public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => SetorIde) + @",
                    " + SqlFilter.equalOnlyField(() => Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Lugares) + @",
                    " + SqlFilter.equalOnlyField(() => Limite) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => ReservaData) + @",
                    " + SqlFilter.equalOnlyField(() => Reserva__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Funcionario__Ide) + @"
                    ";
        }

		/// <summary>
		/// Builds a Mesa from the current row by reading each column at the ordinal stored in the
		/// matching field, converted with the reader extension that fits the entity property's
		/// type.
		/// </summary>
		public override Mesa fill(SqlDataReader dr)
        {
            var obj = new Mesa
            {
                Ide = dr.toGuid(Ide),
                SetorIde = dr.toGuid(SetorIde),
                Numero = dr.toInt(Numero),
                Lugares = dr.toInt(Lugares),
                Limite = dr.toDecimal(Limite),
                Data_Alteracao = dr.toDateTime(Data_Alteracao),
                Tipo = dr.toInt(Tipo),
                ReservaData = dr.toDateTime(ReservaData),
                Reserva__Ide = dr.toGuid(Reserva__Ide),
                Status = dr.toInt(Status),
                Funcionario__Ide = dr.toGuid(Funcionario__Ide)
            };

			return obj;
        }

		/// <summary>
		/// Fills the Mesa and then its Setor and Funcionario from the same row. The query must
		/// therefore return those records' columns, and buildIndexJoin must already have run on
		/// this reader.
		/// </summary>
		public override Mesa fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Setor = SetorDR.fill(dr);
            obj.Funcionario = FuncionarioDR.fill(dr);

			return obj;
        }

		/// <summary>
		/// Resolves each column's ordinal in dr through SqlFunction.getIndex, passing alias through
		/// for aliased selects, and stores it in the field of the same name.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            SetorIde = SqlFunction.getIndex(() => SetorIde, dr, alias);
            Numero = SqlFunction.getIndex(() => Numero, dr, alias);
            Lugares = SqlFunction.getIndex(() => Lugares, dr, alias);
            Limite = SqlFunction.getIndex(() => Limite, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            ReservaData = SqlFunction.getIndex(() => ReservaData, dr, alias);
            Reserva__Ide = SqlFunction.getIndex(() => Reserva__Ide, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Funcionario__Ide = SqlFunction.getIndex(() => Funcionario__Ide, dr, alias);
        }

		/// <summary>
		/// Indexes the Mesa columns under the given alias, then the nested records, which are
		/// indexed without an alias.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

			SetorDR.buildIndex(dr);
            FuncionarioDR.buildIndex(dr);
        }

		/// <summary>
		/// SELECT list of the eleven columns, each passed through SqlField.get with the optional
		/// alias, in the same order as the other builders.
		/// </summary>
		public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => SetorIde, alias) + @",
                " + SqlField.get(() => Numero, alias) + @",
                " + SqlField.get(() => Lugares, alias) + @",
                " + SqlField.get(() => Limite, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => ReservaData, alias) + @",
                " + SqlField.get(() => Reserva__Ide, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Funcionario__Ide, alias) + @"
                ";
        }

		public override string TABLE_NAME { get; } = "Mesa";

		/// <summary>
		/// Table name followed by the alias MesaCoreDR, ready for use in a FROM clause.
		/// </summary>
		public override string TABLE_ALIAS { get; } = "Mesa AS MesaCoreDR";

		/// <summary>
		/// Nested mappers used by fillJoin and buildIndexJoin. Their ordinals live in these
		/// instances, so they reflect the last reader each one was indexed against.
		/// </summary>
		public SetorCoreDR SetorDR = new SetorCoreDR();
        public FuncionarioCoreDR FuncionarioDR = new FuncionarioCoreDR();
        public MesaReservaCoreDR MesaReservaDR = new MesaReservaCoreDR();
    }
}
