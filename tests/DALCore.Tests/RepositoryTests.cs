/*
 * Runs DbRepository queries against a RecordingDatabase and checks the exact SQL text and
 * parameter values they would send. A test fills the repository's select, join, where, param,
 * orderby, field, skip and take members, then calls a query method. The list methods end by
 * throwing RecordingDatabase.Stopped once the command is recorded, while insert, update, delete
 * and the single-value queries return. Both helpers set rec as db, so rec.Sql and rec.Value read
 * the last recorded command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using Xunit;

namespace DALCore.Tests
{
    /// <summary>
    /// The SQL and parameters DbRepository sends for the queries the BLL runs, as BancoDAL and
    /// ContaBancariaDAL build them over their records.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with its own
        /// recorder.
        /// </summary>
        private readonly RecordingDatabase rec = new RecordingDatabase();

        private DbRepository<ContaBancaria, ContaBancariaCoreDR> contas()
        {
            return new DbRepository<ContaBancaria, ContaBancariaCoreDR> { db = rec };
        }

        private DbRepository<Banco, BancoCoreDR> bancos()
        {
            return new DbRepository<Banco, BancoCoreDR> { db = rec };
        }

        [Fact]
        public void FilteredJoinSelectWithOrderingSendsItsValuesAsParameters()
        {
            var db = contas();
            // Columns of both tables, each aliased as table alias, underscore and field.
            db.select = db.tbl.allFields() + ", " + db.tbl.BancoDR.allFields();
            // LEFT JOIN from the account's Banco__Codigo to the bank's Codigo; the last argument
            // names the table the join starts from.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.BancoDR.TABLE_ALIAS, () => db.tbl.Banco__Codigo, () => db.tbl.BancoDR.Codigo, db.tbl.TABLE_ALIAS);
            db.where = SqlFilter.equal(() => db.tbl.Filial__Codigo) + " AND " + SqlFilter.inForInt(() => db.tbl.Status, new List<int> { 1, 2 });
            // Only the branch value is added here; the IN list brings its own parameters.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, 3));
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);

            // Stopped is thrown once the command is recorded, so the query never reads rows.
            Assert.Throws<RecordingDatabase.Stopped>(() => db.listJoinOrderBy());

            Assert.StartsWith("SELECT ContaBancariaCoreDR.Ide AS ContaBancariaCoreDR_Ide,", rec.Sql);
            Assert.Contains("BancoCoreDR.Nome AS BancoCoreDR_Nome", rec.Sql);
            Assert.Contains(" FROM ContaBancaria AS ContaBancariaCoreDR LEFT JOIN Bancos AS BancoCoreDR ON ContaBancariaCoreDR.Banco__Codigo = BancoCoreDR.Codigo " +
                            "WHERE ContaBancariaCoreDR.Filial__Codigo = @ContaBancaria_Filial__Codigo AND ContaBancariaCoreDR.Status IN (@SqlFilter_", rec.Sql);
            Assert.EndsWith("ORDER BY ContaBancariaCoreDR.Nome ASC", rec.Sql);
            Assert.DoesNotContain("'", rec.Sql);
            var values = rec.Parameters.ToDictionary(p => p.ParameterName, p => p.Value);
            // Three parameters: the branch and one for each of the two statuses.
            Assert.Equal(3, values.Count);
            Assert.Equal(3, values["@ContaBancaria_Filial__Codigo"]);
            // Ordering by key length and then by key puts the generated names in numeric order, so
            // @SqlFilter_10 would follow @SqlFilter_9, and the statuses come out as listed, 1 then
            // 2.
            Assert.Equal(new object[] { 1, 2 }, values.Where(v => v.Key.StartsWith("@SqlFilter_")).OrderBy(v => v.Key.Length).ThenBy(v => v.Key).Select(v => v.Value));
        }

        [Fact]
        public void PaginationOffsetsAfterTheOrderAndOrdersAnywayWithoutOne()
        {
            var db = bancos();
            db.where = SqlFilter.like(() => db.tbl.Nome);
            db.orderby = SqlOrderBy.descending(() => db.tbl.Codigo);
            db.skip = 20;
            db.take = 10;
            Assert.Throws<RecordingDatabase.Stopped>(() => db.listOrderByPagination());
            // Skip 20 and take 10 become OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY, placed after the
            // ORDER BY.
            Assert.EndsWith("FROM Bancos AS BancoCoreDR WHERE BancoCoreDR.Nome LIKE @Banco_Nome ORDER BY BancoCoreDR.Codigo DESC OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY", rec.Sql);

            // With no ordering the listing still writes ORDER BY (SELECT NULL), because SQL Server
            // accepts OFFSET only after an ORDER BY.
            db.orderby = string.Empty;
            Assert.Throws<RecordingDatabase.Stopped>(() => db.listPagination());
            Assert.EndsWith("ORDER BY (SELECT NULL) OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY", rec.Sql);
        }

        [Fact]
        public void InsertAndUpdateBindEveryColumnOfTheRecord()
        {
            var banco = new Banco { Codigo = 7, Nome = "Caixa", Data_Alteracao = new DateTime(2024, 5, 1) };

            bancos().insert(banco);
            // Columns follow the record's field order, each bound to a parameter named entity,
            // underscore, field.
            Assert.Equal("INSERT INTO Bancos ( Codigo, Nome, Data_Alteracao ) VALUES ( @Banco_Codigo, @Banco_Nome, @Banco_Data_Alteracao )", rec.Sql);
            Assert.Equal("Caixa", rec.Value("@Banco_Nome"));
            Assert.Equal(new DateTime(2024, 5, 1), rec.Value("@Banco_Data_Alteracao"));

            bancos().update(banco);
            // The key is both set and used in the WHERE, so update finds the row by Codigo.
            Assert.Equal("UPDATE Bancos SET Codigo = @Banco_Codigo, Nome = @Banco_Nome, Data_Alteracao = @Banco_Data_Alteracao WHERE Codigo = @Banco_Codigo", rec.Sql);
            Assert.Equal(7, rec.Value("@Banco_Codigo"));
        }

        [Fact]
        public void TaxLoadInsertStoresItsStatus()
        {
            new DbRepository<Carga_Tributaria, Carga_TributariaCoreDR> { db = rec }.insert(new Carga_Tributaria { Status = 2 });
            // Status comes last, after FimVigencia, and its value is bound like the others.
            Assert.Contains("FimVigencia, Status ) VALUES (", rec.Sql);
            Assert.EndsWith("@Carga_Tributaria_FimVigencia, @Carga_Tributaria_Status )", rec.Sql);
            Assert.Equal(2, rec.Value("@Carga_Tributaria_Status"));
        }

        [Fact]
        public void DeleteAndUpdateFieldWorkOnTheAliasedTable()
        {
            var db = bancos();
            db.where = SqlFilter.equal(() => db.tbl.Codigo);
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 7));
            db.del();
            // Deleting through the alias lets the WHERE use alias-qualified columns.
            Assert.Equal("DELETE BancoCoreDR FROM Bancos AS BancoCoreDR WHERE BancoCoreDR.Codigo = @Banco_Codigo", rec.Sql);
            Assert.Equal(7, rec.Value("@Banco_Codigo"));

            // A key changed from its old value, as ProdutoBLL.updateProdutoIde does.
            db = bancos();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Codigo);
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Codigo, "old");
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 8),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "old"), SqlDbType.Int, 7) };
            db.updateField();
            // The new key 8 binds to @Banco_Codigo and the old key 7 to @Banco_Codigoold, so one
            // statement moves the row to a new key.
            Assert.Equal("UPDATE BancoCoreDR SET Codigo = @Banco_Codigo FROM Bancos AS BancoCoreDR WHERE Codigo = @Banco_Codigoold", rec.Sql);
        }

        [Fact]
        public void NextCodeIsTheLargestCodeOfTheFilteredRows()
        {
            var db = bancos();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo);
            db.where = SqlFilter.less(() => db.tbl.Codigo);
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999));
            db.getLast();
            // ISNULL turns the MAX over no rows into 0, so the largest code of an empty filter is
            // 0.
            Assert.Equal("SELECT ISNULL(MAX(BancoCoreDR.Codigo), 0) FROM Bancos AS BancoCoreDR WHERE BancoCoreDR.Codigo < @Banco_Codigo", rec.Sql);

            // notExists reuses the same where and parameters and counts the matching rows.
            db.notExists();
            Assert.Equal("SELECT COUNT(*) FROM Bancos AS BancoCoreDR WHERE BancoCoreDR.Codigo < @Banco_Codigo", rec.Sql);
        }
    }
}
