/*
 * Pins down how SqlFilter names parameters and shapes conditions, and how SqlJoin writes joins,
 * taking field expressions from a MovimentoCoreDR instance. Condition text is compared directly;
 * where values become generated @SqlFilter_ parameters, the SQL is sent through a
 * RecordingDatabase so the test can read the values the command took. A parameter name is the
 * entity name, an underscore and the field, followed by any alias and suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using Xunit;

namespace DALCore.Tests
{
    /// <summary>
    /// The rules of the filter builder that the repository queries rest on.
    /// </summary>
    public class SqlFilterTests
    {
        private readonly MovimentoCoreDR tbl = new MovimentoCoreDR();
        private readonly RecordingDatabase rec = new RecordingDatabase();

        [Fact]
        public void ParameterNamesJoinTheAliasAndSuffixesAsTheCallersPairThem()
        {
            // between(f) pairs with get(f, "IN") / get(f, "FN"); an alias names both table and parameter.
            Assert.Equal("MovimentoCoreDR.Data BETWEEN @Movimento_DataIN AND @Movimento_DataFN", SqlFilter.between(() => tbl.Data));
            // Without suffixes, between defaults to IN and FN; this line and the next two confirm
            // it with explicit, lambda-null and null alias arguments.
            Assert.Equal(SqlFilter.between(() => tbl.Data), SqlFilter.between(() => tbl.Data, "IN", "FN"));
            Assert.Equal(SqlFilter.between(() => tbl.Data), SqlFilter.between(() => tbl.Data, () => null, "IN", "FN"));
            Assert.Equal(SqlFilter.between(() => tbl.Data), SqlFilter.between(() => tbl.Data, null, "IN", "FN"));
            Assert.Equal("@Movimento_DataIN", SqlFilter.get(() => tbl.Data, "IN"));
            Assert.Equal(SqlFilter.get(() => tbl.Data, "IN"), SqlFilter.get(() => tbl.Data, null, "IN"));
            // The alias is appended to the joined record's table alias and, ahead of the suffix,
            // to the parameter name: NFe and then NFeIn give @Movimento_NFe_Numero_NotaNFeNFeIn.
            Assert.Equal("Movimento_NFeCoreDRNFe.Numero_Nota >= @Movimento_NFe_Numero_NotaNFeNFeIn", SqlFilter.greaterEqual(() => tbl.NFeDR.Numero_Nota, "NFe", "NFeIn"));
            // betweenOnlyDate casts both the column and the two parameters to DATE.
            Assert.Equal("CAST(MovimentoCoreDR.Data AS DATE) BETWEEN CAST(@Movimento_DatadataIN AS DATE) AND CAST(@Movimento_DatadataFN AS DATE)",
                         SqlFilter.betweenOnlyDate(() => tbl.Data, null, "dataIN", "dataFN"));
            // The record's name without CoreDR is the entity's, so nameof and get agree.
            Assert.Equal(SqlFilter.get(() => tbl.Ide), SqlFilter.nameof<Movimento>(m => m.Ide));
        }

        [Fact]
        public void OnlyFieldAndIsAliasDropTheTable()
        {
            // The OnlyField form writes the bare column and keeps the suffix on the parameter.
            Assert.Equal("Status <> @Movimento_StatusZERADO", SqlFilter.notEqualOnlyField(() => tbl.Status, "ZERADO"));
            Assert.Equal("Ide = @Movimento_Ide", SqlFilter.equal(() => tbl.Ide, isAlias: false));
            // A list of characters to strip wraps the column in REPLACE, and each character is
            // passed as a generated parameter.
            Assert.StartsWith("REPLACE(MovimentoCoreDR.Cli_For__Ide, @SqlFilter_", SqlFilter.equal(() => tbl.Cli_For__Ide, null, null, true, new List<string> { "." }));
        }

        [Fact]
        public void ListsAndWordsBecomeParametersThatTheCommandPicksUp()
        {
            // The quote in D'EV stays inside a parameter value, out of the SQL.
            var sql = SqlFilter.inForString(() => tbl.Tipo_Operacao, new List<string> { "VND", "D'EV" }) + " AND " +
                      SqlFilter.likeAll(() => tbl.Observacao, new List<string> { "AB", "", "CD" }, true);
            Assert.DoesNotContain("'", sql);
            // An empty parameter array is passed, yet the generated parameters still reach the
            // command.
            rec.executeNonQuery("SELECT 1 WHERE " + sql, new System.Data.SqlClient.SqlParameter[0]);
            var values = rec.Parameters.Select(p => p.Value).ToList();
            // Values follow the call order; the empty word is skipped and each word is wrapped in
            // % for a contains match.
            Assert.Equal(new object[] { "VND", "D'EV", "%AB%", "%CD%" }, values);
            Assert.Contains("UPPER(MovimentoCoreDR.Observacao) LIKE UPPER(@SqlFilter_", sql);

            // The same filter may run again; another command gets its own copies.
            rec.executeNonQuery("SELECT 1 WHERE " + sql, new System.Data.SqlClient.SqlParameter[0]);
            Assert.Equal(4, rec.Parameters.Count);
            // A SqlParameter can belong to only one command's parameter collection, so each run
            // gets its own copies.
            Assert.NotSame(rec.Sent[0].Value[0], rec.Sent[1].Value[0]);
        }

        [Fact]
        public void EmptyListsKeepTheSqlValid()
        {
            // An empty IN list matches no row; a null NOT IN list and a list of only blank words
            // leave every row in.
            Assert.Equal("1 = 0", SqlFilter.inForInt(() => tbl.Status, new List<int>()));
            Assert.Equal("1 = 1", SqlFilter.notInForGuid(() => tbl.Ide, null));
            Assert.Equal("1 = 1", SqlFilter.likeAll(() => tbl.Observacao, new List<string> { "" }));
        }

        [Fact]
        public void LikeAllOptionsShapeTheWordConditions()
        {
            // Sends the condition through the recorder and returns the parameter values the
            // command took.
            Func<string, List<object>> values = sql =>
            {
                rec.executeNonQuery("SELECT 1 WHERE " + sql, new System.Data.SqlClient.SqlParameter[0]);
                return rec.Parameters.Select(p => p.Value).ToList();
            };
            var words = new List<string> { " ab ", "José!", " " };

            // Any word may match; the words are trimmed and upper-cased, blank ones dropped.
            var any = SqlFilter.likeAll(() => tbl.Observacao, words, useOrCondition: true, trimWords: true, upper: true);
            Assert.Matches(@"^\(UPPER\(MovimentoCoreDR\.Observacao\) LIKE @SqlFilter_\d+ OR UPPER\(MovimentoCoreDR\.Observacao\) LIKE @SqlFilter_\d+\)$", any);
            // " ab " becomes %AB%, José! becomes %JOSÉ!%, and the blank word is dropped.
            Assert.Equal(new object[] { "%AB%", "%JOSÉ!%" }, values(any));
            // searchOR joins the words with OR as well.
            Assert.Contains(" OR ", SqlFilter.likeAll(() => tbl.Observacao, words, searchOR: true));

            // Special characters leave the words, and the column is compared ignoring accents.
            var especiais = SqlFilter.likeAll(() => tbl.Observacao, new List<string> { "José!" }, removerEspeciais: true);
            Assert.Contains("MovimentoCoreDR.Observacao COLLATE Latin1_General_CI_AI LIKE @SqlFilter_", especiais);
            // José! loses its accent and its mark, giving %Jose%, and the accent-insensitive
            // collation still lets it match accented text.
            Assert.Equal(new object[] { "%Jose%" }, values(especiais));

            // findInSet looks for the plain word in the concatenated columns; searchEnd ends the pattern.
            var set = SqlFilter.likeAll(() => tbl.Observacao, new List<string> { "a%b" }, findInSet: true, concatField: "CONCAT(x, y)");
            Assert.Matches(@"^\(CHARINDEX\(@SqlFilter_\d+, CONCAT\(x, y\)\) > 0\)$", set);
            // The word goes in as given, % included, with no % added around it.
            Assert.Equal(new object[] { "a%b" }, values(set));
            // An empty searchEnd leaves only the leading %, so ab becomes %ab.
            Assert.Equal(new object[] { "%ab" }, values(SqlFilter.likeAll(() => tbl.Observacao, new List<string> { "ab" }, searchEnd: "")));

            // With no word, selectAll false matches no row, so it can't open an OR to every row.
            Assert.Equal("1 = 0", SqlFilter.likeAll(() => tbl.Observacao, words.Take(0), selectAll: false));

            // like appends a searchEnd that is not empty to the value in SQL.
            Assert.Matches(@"^MovimentoCoreDR\.Observacao LIKE @Movimento_Observacao \+ @SqlFilter_\d+$", SqlFilter.like(() => tbl.Observacao, searchEnd: "%"));
            // An empty searchEnd adds nothing after the value.
            Assert.Equal("MovimentoCoreDR.Observacao LIKE @Movimento_Observacao", SqlFilter.like(() => tbl.Observacao, searchEnd: ""));
        }

        [Fact]
        public void AnExpressionThatIsNotAFieldIsRefused()
        {
            // Only a field expression is accepted; a constant throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => SqlFilter.equal(() => 5));
        }

        [Fact]
        public void EachJoinKindWritesItsJoin()
        {
            // Joins the movement's Filial__Codigo to the branch's Codigo with the given join kind.
            Func<SqlJoin.TIPO_JOIN, string> join = t => SqlJoin.join(t, tbl.FilialDR.TABLE_ALIAS, () => tbl.Filial__Codigo, () => tbl.FilialDR.Codigo);
            Assert.Contains(" INNER JOIN Filial AS FilialCoreDR ON ", join(SqlJoin.TIPO_JOIN.INNER));
            Assert.Contains(" FULL JOIN Filial AS FilialCoreDR ON ", join(SqlJoin.TIPO_JOIN.FULL));
            // INNERNOLOCK adds the WITH (NOLOCK) table hint after the alias.
            Assert.Contains(" INNER JOIN Filial AS FilialCoreDR WITH (NOLOCK) ON MovimentoCoreDR.Filial__Codigo = FilialCoreDR.Codigo", join(SqlJoin.TIPO_JOIN.INNERNOLOCK));
            // alias names the joined table's suffix, as customJoinField does.
            Assert.Contains(" LEFT JOIN Funcionario AS FuncionarioCoreDRabertura ON MovimentoCoreDR.Vendedor__Ide = FuncionarioCoreDRabertura.Ide",
                SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, tbl.VendedorDR.TABLE_ALIAS, () => tbl.Vendedor__Ide, () => tbl.VendedorDR.Ide, alias: "abertura"));
        }
    }
}
