using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DAL.Repositorys;
using Entity;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// The Entity Framework model dbEntities loads (dbEntities.csdl/.ssdl/.msl in DAL), read through
    /// the connection Entity.Connection builds, and the queries the repositories build over it. No
    /// database: EF only writes the SQL of each query.
    /// </summary>
    public class ModelTests
    {
        static ModelTests()
        {
            // ArqID.readArqID joins the folder of Entity.dll and the file name with a backslash;
            // under Mono that backslash is part of the file name, so the file is written at the
            // very path the code reads. Lines: data source, user, password, timeout.
            string path = Path.GetDirectoryName(typeof(ArqID).Assembly.Location) + "\\" + ArqID.getArqIdFileName();
            File.WriteAllLines(path, new[] { "localhost", "sa", "x", "5" });
        }

        /// <summary>The SQL of a query, its whitespace runs made single spaces.</summary>
        private static string sql(IQueryable query) => Regex.Replace(query.ToString(), @"\s+", " ");

        [Fact]
        public void EveryDbSetReadsItsTable()
        {
            using (var ctx = new dbEntities())
            {
                var sets = typeof(dbEntities).GetProperties()
                    .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)).ToList();
                Assert.Equal(133, sets.Count);
                // Database-first: each set is named as its table.
                foreach (var set in sets)
                    Assert.Contains("FROM [dbo].[" + set.Name + "] AS [Extent1]", sql((IQueryable)set.GetValue(ctx)));
            }
        }

        [Fact]
        public void ProductsWithAddOnsOfOneKind()
        {
            string s = sql(new ProdutoRepository().listJoinAdicionais(p => p.Nome.Contains("PIZZA"), Adicional.MODELO_ADICIONAL.KIT));

            Assert.Contains("FROM [dbo].[Produto] AS [Extent1] INNER JOIN [dbo].[Adicional] AS [Extent2] ON ([Extent1].[Codigo] = [Extent2].[Produto__Codigo])", s);
            Assert.Contains("WHERE ([Extent2].[TipoAdc] = @p__linq__0) AND ([Extent1].[Nome] LIKE '%PIZZA%')", s);
            Assert.Contains("OUTER APPLY (SELECT TOP (1)", s);
            Assert.EndsWith("ORDER BY [Project4].[Nome] ASC", s);
        }

        [Fact]
        public void ReceivablesByDueDateWithTheirCustomer()
        {
            DateTime ini = new DateTime(2026, 1, 1), fim = new DateTime(2026, 1, 31);
            string s = sql(new Financeiro_ContaRepository().list(w => w.FC.Vencimento >= ini && w.FC.Vencimento <= fim && w.FC.Tipo == "R"));

            Assert.Contains("FROM [dbo].[Financeiro_Conta] AS [Extent1] INNER JOIN [dbo].[Cli_For] AS [Extent2] ON [Extent1].[Cli_For__Ide] = [Extent2].[Ide]", s);
            Assert.Contains("WHERE ([Extent1].[Vencimento] >= @p__linq__0) AND ([Extent1].[Vencimento] <= @p__linq__1) AND ('R' = [Extent1].[Tipo])", s);
        }

        [Fact]
        public void CustomersByMovementPeriodFilterOnBothDates()
        {
            // Both dates set: listByMovimentacao joins the two date filters into one (And).
            string s = sql(new Cli_ForRepository().listByMovimentacao(c => c.Status == 0, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31)));

            Assert.Contains("SELECT DISTINCT [Extent2].[Cli_For__Ide] AS [Cli_For__Ide] FROM [dbo].[Movimento] AS [Extent2] " +
                "WHERE ((cast(cast([Extent2].[Data] as date) as datetime2)) >= @p__linq__0) AND ((cast(cast([Extent2].[Data] as date) as datetime2)) <= @p__linq__1)", s);
            Assert.EndsWith("AND (0 = [Extent1].[Status])", s);
        }

        [Fact]
        public void ServiceOrderSearchKeepsOnlyMovementsWithAnOrder()
        {
            Guid tecnico = Guid.NewGuid();
            string s = sql(new MovimentoRepository().listAll(Movimento.TIPO_TRATAMENTO_MOVIMENTO.OS, e => e.Mov.Tipo == "S" && e.movProd_OS.Vendedor__Ide == tecnico));

            Assert.Contains("LEFT OUTER JOIN [dbo].[Movimento_OS] AS [Extent3] ON [Extent1].[Movimento_OS__Ide] = [Extent3].[Ide]", s);
            Assert.Contains("WHERE (@p__linq__0 <> 1) OR ([Extent3].[Ide] IS NOT NULL)", s);
            // The technician is the Vendedor__Ide of the order's first item.
            Assert.Contains("WHERE [Extent7].[Movimento__Ide] = [Project1].[Ide] ) AS [Project2] ORDER BY [Project2].[Sequencia] ASC ) AS [Limit1]", s);
            Assert.EndsWith("WHERE ('S' = [Project1].[Tipo]) AND ([Limit1].[Vendedor__Ide] = @p__linq__1)", s);
        }

        [Fact]
        public void ItemsOfOneSaleWithTheirProducts()
        {
            Guid venda = Guid.NewGuid();
            string s = sql(new Movimento_ProdutoRepository().listByJoinProduto_Movimento(i => i.Movimento.Ide == venda && i.Movimento_Produto.Status != 2));

            Assert.Contains("FROM [dbo].[Movimento_Produto] AS [Extent1] INNER JOIN [dbo].[Movimento] AS [Extent2] ON [Extent1].[Movimento__Ide] = [Extent2].[Ide] WHERE 2 <> [Extent1].[Status]", s);
            Assert.Contains("INNER JOIN [dbo].[Produto] AS [Extent3] ON ([Filter1].[Produto__Codigo] = [Extent3].[Codigo])", s);
            Assert.Contains("WHERE [Filter1].[Ide2] = @p__linq__0", s);
            Assert.EndsWith("ORDER BY [Project1].[Data] DESC, [Project1].[Sequencia1] DESC", s);
        }
    }
}
