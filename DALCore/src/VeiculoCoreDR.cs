/*
 * Maps Veiculo objects to SQL parameters and column lists, and reads them back from reader rows,
 * over twenty-two columns. Only twenty-one columns are written, because Id is on the read side
 * only, in allFields, buildIndex and fill, where it is listed right after Ide. A caller builds
 * query text from the list methods and binds getParameters. It then calls buildIndex once per
 * reader before calling fill for each row. The ordinals are held in instance fields, so indexing a
 * second reader overwrites the first reader's positions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps Veiculo rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class VeiculoCoreDR : DataRecord<Veiculo>
    {
        /// <summary>
        /// The read lists follow this order, with Id second. The write lists drop Id and keep the
        /// rest in this order. Changing a column means editing all seven methods that name columns:
        /// getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
        /// allFields.
        /// </summary>
        public int Ide, Id, Codigo, Tipo, Marca, Modelo, Ano_Modelo, Ano_Fabricacao, Placa, Placa_UF, RNTC, Combustivel, Data_Alteracao, Status, Modalidade, CodigoInternoVeiculo, Renavam, Tara, CapacidadeKG, CapacidadeM3, TipoRodado, TipoCarroceria;

        public override string TABLE_NAME { get; } = "Veiculo";
        public override string TABLE_ALIAS { get; } = "Veiculo AS VeiculoCoreDR";

        /// <summary>
        /// The key condition is on Ide alone. It is built by the same equalOnlyField helper as the
        /// update assignments.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(Veiculo obj)
        {
            // String properties go through an object cast so that ?? can yield DBNull.Value: a
            // null Placa binds as SQL NULL, while a value such as "abc" binds unchanged.
            // Ano_Modelo and Ano_Fabricacao are strings bound as VarChar, not ints. Tara,
            // CapacidadeKG and CapacidadeM3 bind as Decimal. The int, Guid, DateTime and decimal
            // values pass through with no null check. Parameter names come from the same
            // SqlFilter.get calls used in allInsertValues, so each placeholder has a parameter.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Marca), SqlDbType.VarChar, (object)obj.Marca ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Modelo), SqlDbType.VarChar, (object)obj.Modelo ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Ano_Modelo), SqlDbType.VarChar, (object)obj.Ano_Modelo ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Ano_Fabricacao), SqlDbType.VarChar, (object)obj.Ano_Fabricacao ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Placa), SqlDbType.VarChar, (object)obj.Placa ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Placa_UF), SqlDbType.VarChar, (object)obj.Placa_UF ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => RNTC), SqlDbType.VarChar, (object)obj.RNTC ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Combustivel), SqlDbType.Int, obj.Combustivel),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Modalidade), SqlDbType.Int, obj.Modalidade),
                SqlDbParameter.create(SqlFilter.get(() => CodigoInternoVeiculo), SqlDbType.VarChar, (object)obj.CodigoInternoVeiculo ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Renavam), SqlDbType.VarChar, (object)obj.Renavam ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Tara), SqlDbType.Decimal, obj.Tara),
                SqlDbParameter.create(SqlFilter.get(() => CapacidadeKG), SqlDbType.Decimal, obj.CapacidadeKG),
                SqlDbParameter.create(SqlFilter.get(() => CapacidadeM3), SqlDbType.Decimal, obj.CapacidadeM3),
                SqlDbParameter.create(SqlFilter.get(() => TipoRodado), SqlDbType.Int, obj.TipoRodado),
                SqlDbParameter.create(SqlFilter.get(() => TipoCarroceria), SqlDbType.Int, obj.TipoCarroceria)
            };
        }

        public override string allInsert()
        {
            // Lists twenty-one columns without Id, in the exact order of allInsertValues. The two
            // lists pair by position, so a column added to one must go into the same slot of the
            // other.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Marca) + @",
                    " + SqlField.onlyField(() => Modelo) + @",
                    " + SqlField.onlyField(() => Ano_Modelo) + @",
                    " + SqlField.onlyField(() => Ano_Fabricacao) + @",
                    " + SqlField.onlyField(() => Placa) + @",
                    " + SqlField.onlyField(() => Placa_UF) + @",
                    " + SqlField.onlyField(() => RNTC) + @",
                    " + SqlField.onlyField(() => Combustivel) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Modalidade) + @",
                    " + SqlField.onlyField(() => CodigoInternoVeiculo) + @",
                    " + SqlField.onlyField(() => Renavam) + @",
                    " + SqlField.onlyField(() => Tara) + @",
                    " + SqlField.onlyField(() => CapacidadeKG) + @",
                    " + SqlField.onlyField(() => CapacidadeM3) + @",
                    " + SqlField.onlyField(() => TipoRodado) + @",
                    " + SqlField.onlyField(() => TipoCarroceria) + @"
                    ";
        }

        public override string allInsertValues()
        {
            // The placeholders match allInsert position for position. Each one is produced by
            // SqlFilter.get, the same call that names the parameter in getParameters.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Marca) + @",
                    " + SqlFilter.get(() => Modelo) + @",
                    " + SqlFilter.get(() => Ano_Modelo) + @",
                    " + SqlFilter.get(() => Ano_Fabricacao) + @",
                    " + SqlFilter.get(() => Placa) + @",
                    " + SqlFilter.get(() => Placa_UF) + @",
                    " + SqlFilter.get(() => RNTC) + @",
                    " + SqlFilter.get(() => Combustivel) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Modalidade) + @",
                    " + SqlFilter.get(() => CodigoInternoVeiculo) + @",
                    " + SqlFilter.get(() => Renavam) + @",
                    " + SqlFilter.get(() => Tara) + @",
                    " + SqlFilter.get(() => CapacidadeKG) + @",
                    " + SqlFilter.get(() => CapacidadeM3) + @",
                    " + SqlFilter.get(() => TipoRodado) + @",
                    " + SqlFilter.get(() => TipoCarroceria) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // Assigns all twenty-one writable columns through equalOnlyField, Ide included, and
            // never touches Id. This keeps the update list the same size as the parameter set.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Marca) + @",
                    " + SqlFilter.equalOnlyField(() => Modelo) + @",
                    " + SqlFilter.equalOnlyField(() => Ano_Modelo) + @",
                    " + SqlFilter.equalOnlyField(() => Ano_Fabricacao) + @",
                    " + SqlFilter.equalOnlyField(() => Placa) + @",
                    " + SqlFilter.equalOnlyField(() => Placa_UF) + @",
                    " + SqlFilter.equalOnlyField(() => RNTC) + @",
                    " + SqlFilter.equalOnlyField(() => Combustivel) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Modalidade) + @",
                    " + SqlFilter.equalOnlyField(() => CodigoInternoVeiculo) + @",
                    " + SqlFilter.equalOnlyField(() => Renavam) + @",
                    " + SqlFilter.equalOnlyField(() => Tara) + @",
                    " + SqlFilter.equalOnlyField(() => CapacidadeKG) + @",
                    " + SqlFilter.equalOnlyField(() => CapacidadeM3) + @",
                    " + SqlFilter.equalOnlyField(() => TipoRodado) + @",
                    " + SqlFilter.equalOnlyField(() => TipoCarroceria) + @"
                    ";
        }

        public override Veiculo fill(SqlDataReader dr)
        {
            // Every read uses an ordinal stored by buildIndex. If buildIndex has not run, all
            // ordinals are 0 and each read targets the first column of the row.
            Veiculo obj = new Veiculo();
            obj.Ide = dr.toGuid(Ide);
            // Id is read even though no write sends it. The select list must therefore include it,
            // and allFields does.
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.Tipo = dr.toInt(Tipo);
            obj.Marca = dr.toString(Marca);
            obj.Modelo = dr.toString(Modelo);
            obj.Ano_Modelo = dr.toString(Ano_Modelo);
            obj.Ano_Fabricacao = dr.toString(Ano_Fabricacao);
            obj.Placa = dr.toString(Placa);
            obj.Placa_UF = dr.toString(Placa_UF);
            obj.RNTC = dr.toString(RNTC);
            obj.Combustivel = dr.toInt(Combustivel);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            obj.Modalidade = dr.toInt(Modalidade);
            obj.CodigoInternoVeiculo = dr.toString(CodigoInternoVeiculo);
            obj.Renavam = dr.toString(Renavam);
            // The weight and capacity columns use toDecimal, matching their Decimal parameters in
            // getParameters.
            obj.Tara = dr.toDecimal(Tara);
            obj.CapacidadeKG = dr.toDecimal(CapacidadeKG);
            obj.CapacidadeM3 = dr.toDecimal(CapacidadeM3);
            obj.TipoRodado = dr.toInt(TipoRodado);
            obj.TipoCarroceria = dr.toInt(TipoCarroceria);
            return obj;
        }

        public override Veiculo fillJoin(SqlDataReader dr)
        {
            // Join reads reuse fill, so the ordinals must first be set by buildIndexJoin against
            // the joined reader.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Resolves all twenty-two ordinals, Id included, and passes the optional alias to each
            // lookup. Every call replaces the previous reader's positions.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Marca = SqlFunction.getIndex(() => Marca, dr, alias);
            Modelo = SqlFunction.getIndex(() => Modelo, dr, alias);
            Ano_Modelo = SqlFunction.getIndex(() => Ano_Modelo, dr, alias);
            Ano_Fabricacao = SqlFunction.getIndex(() => Ano_Fabricacao, dr, alias);
            Placa = SqlFunction.getIndex(() => Placa, dr, alias);
            Placa_UF = SqlFunction.getIndex(() => Placa_UF, dr, alias);
            RNTC = SqlFunction.getIndex(() => RNTC, dr, alias);
            Combustivel = SqlFunction.getIndex(() => Combustivel, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Modalidade = SqlFunction.getIndex(() => Modalidade, dr, alias);
            CodigoInternoVeiculo = SqlFunction.getIndex(() => CodigoInternoVeiculo, dr, alias);
            Renavam = SqlFunction.getIndex(() => Renavam, dr, alias);
            Tara = SqlFunction.getIndex(() => Tara, dr, alias);
            CapacidadeKG = SqlFunction.getIndex(() => CapacidadeKG, dr, alias);
            CapacidadeM3 = SqlFunction.getIndex(() => CapacidadeM3, dr, alias);
            TipoRodado = SqlFunction.getIndex(() => TipoRodado, dr, alias);
            TipoCarroceria = SqlFunction.getIndex(() => TipoCarroceria, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // Forwards the alias unchanged, so plain and join reads share one ordinal set and one
            // fill.
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Emits the twenty-two columns that buildIndex resolves, in the same order, each given
            // the optional alias. Keep this list and buildIndex in step, so that every ordinal
            // fill reads refers to a selected column.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Marca, alias) + @",
                " + SqlField.get(() => Modelo, alias) + @",
                " + SqlField.get(() => Ano_Modelo, alias) + @",
                " + SqlField.get(() => Ano_Fabricacao, alias) + @",
                " + SqlField.get(() => Placa, alias) + @",
                " + SqlField.get(() => Placa_UF, alias) + @",
                " + SqlField.get(() => RNTC, alias) + @",
                " + SqlField.get(() => Combustivel, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Modalidade, alias) + @",
                " + SqlField.get(() => CodigoInternoVeiculo, alias) + @",
                " + SqlField.get(() => Renavam, alias) + @",
                " + SqlField.get(() => Tara, alias) + @",
                " + SqlField.get(() => CapacidadeKG, alias) + @",
                " + SqlField.get(() => CapacidadeM3, alias) + @",
                " + SqlField.get(() => TipoRodado, alias) + @",
                " + SqlField.get(() => TipoCarroceria, alias) + @"
                ";
        }
    }
}
