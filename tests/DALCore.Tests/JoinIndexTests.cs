/*
 * Checks that buildIndexJoin gives each joined record the column positions of its own alias when a
 * record class joins one table more than once. reader turns the select lists from allFields into
 * the names after each AS, keeps them in columns, and builds a SqlDataReader holding only a name
 * lookup over them. own checks an ordinal against the position of table + alias + "_" + field, so
 * each own call relies on the columns the last reader call set.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using DALCore.Databases;
using DALCore.DataRecords;
using Xunit;

namespace DALCore.Tests
{
    /// <summary>
    /// buildIndexJoin of records that join one table twice, over a reader whose columns are the ones
    /// the join's SELECT names, each of the two under its own alias.
    /// </summary>
    public class JoinIndexTests
    {
        /// <summary>
        /// Column names of the last reader built, in select order, shared by reader and own.
        /// </summary>
        private List<string> columns;

        /// <summary>
        /// A SqlDataReader that knows only its column names, the "AS" names of the select lists.
        /// </summary>
        private SqlDataReader reader(params string[] selects)
        {
            // Only the word after each AS becomes a column, so positions follow the order of the
            // lists passed in.
            columns = selects.SelectMany(s => Regex.Matches(s, @"\bAS\s+(\w+)").Cast<Match>().Select(m => m.Groups[1].Value)).ToList();
            // GetUninitializedObject skips the constructor, so the reader has no connection or
            // rows; only the lookup set next is filled in.
            var dr = (SqlDataReader)FormatterServices.GetUninitializedObject(typeof(SqlDataReader));
            var lookup = typeof(SqlDataReader).Assembly.GetType("System.Data.ProviderBase.FieldNameLookup");
            // Sets the private _fieldNameLookup to an internal FieldNameLookup over the names and
            // the invariant culture's LCID. Name lookups on the reader then resolve against these
            // columns without any query.
            typeof(SqlDataReader).GetField("_fieldNameLookup", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(dr, System.Activator.CreateInstance(lookup, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { columns.ToArray(), System.Globalization.CultureInfo.InvariantCulture.LCID }, null));
            return dr;
        }

        /// <summary>
        /// For example, FuncionarioCoreDR, abertura and Ide give FuncionarioCoreDRabertura_Ide. A
        /// missing name gives IndexOf -1, so a wrong alias fails the assertion.
        /// </summary>
        private void own(int ordinal, string table, string alias, string field = "Ide")
        {
            Assert.Equal(columns.IndexOf(table + alias + "_" + field), ordinal);
        }

        [Fact]
        public void EachOfTwoJoinsOfTheSameTableReadsItsOwnColumns()
        {
            var caixa = new Financeiro_Caixa_MovCoreDR();
            // The two user records take the aliases abertura and fechamento, and each must point
            // at its own FuncionarioCoreDR columns.
            caixa.buildIndexJoin(reader(caixa.allFields(), caixa.CaixaDR.allFields(), caixa.FilialObjDR.allFields(),
                caixa.Abertura_UsuarioObjDR.allFields("abertura"), caixa.Fechamento_UsuarioObjDR.allFields("fechamento")));
            own(caixa.Abertura_UsuarioObjDR.Ide, "FuncionarioCoreDR", "abertura");
            own(caixa.Fechamento_UsuarioObjDR.Ide, "FuncionarioCoreDR", "fechamento");

            var mdfe = new MovimentoMDFeCoreDR();
            mdfe.buildIndexJoin(reader(mdfe.allFields(), mdfe.MovimentoRelacionadoDR.allFields(),
                mdfe.CidadeCarregamentoDR.allFields("CidadeCarregamentoDR"), mdfe.CidadeDescarregamentoDR.allFields("CidadeDescarregamentoDR")));
            own(mdfe.CidadeCarregamentoDR.Ide, "CidadesCoreDR", "CidadeCarregamentoDR");
            own(mdfe.CidadeDescarregamentoDR.Ide, "CidadesCoreDR", "CidadeDescarregamentoDR");

            var os = new Movimento_OSCoreDR();
            os.buildIndexJoin(reader(os.allFields(), os.OS_TipoDR.allFields(), os.OS_SituacaoDR.allFields(),
                os.Cadastro_FuncionarioDR.allFields("FunCadOS"), os.Alteracao_FuncionarioDR.allFields("FunAltOS")));
            own(os.Cadastro_FuncionarioDR.Ide, "FuncionarioCoreDR", "FunCadOS");
            own(os.Alteracao_FuncionarioDR.Ide, "FuncionarioCoreDR", "FunAltOS");

            var produto = new ProdutoCoreDR();
            produto.buildIndexJoin(reader(produto.allFields(), produto.Classificacao_MercadologicaDR.allFields("ClassMercad"),
                produto.ClasseDR.allFields(), produto.SubclasseDR.allFields(), produto.GrupoDR.allFields(), produto.MarcaDR.allFields(),
                produto.Combinado_ClassificacaoDR.allFields("ClassMercadComb"), produto.AlteradoPorDR.allFields()));
            own(produto.Classificacao_MercadologicaDR.Ide, "Classificacao_MercadologicaCoreDR", "ClassMercad");
            own(produto.Combinado_ClassificacaoDR.Ide, "Classificacao_MercadologicaCoreDR", "ClassMercadComb");

            var transferencia = new TransferenciaCoreDR();
            transferencia.buildIndexJoin(reader(transferencia.allFields(),
                transferencia.OrigemDR.allFields("Filial_Origem"), transferencia.DestinoDR.allFields("Filial_Destino"),
                transferencia.Funcionario_EfetivacaoDR.allFields("Efetivado_Por__Ide"), transferencia.Funcionario_RecebimentoDR.allFields("Recebido_Por__Ide")));
            // Branches are checked by their Codigo column, not Ide.
            own(transferencia.OrigemDR.Codigo, "FilialCoreDR", "Filial_Origem", "Codigo");
            own(transferencia.DestinoDR.Codigo, "FilialCoreDR", "Filial_Destino", "Codigo");
            own(transferencia.Funcionario_EfetivacaoDR.Ide, "FuncionarioCoreDR", "Efetivado_Por__Ide");
            own(transferencia.Funcionario_RecebimentoDR.Ide, "FuncionarioCoreDR", "Recebido_Por__Ide");
        }

        [Fact]
        public void AnEntrysSellerAndLastEditorReadTheirOwnColumns()
        {
            var conta = new Financeiro_ContaCoreDR();
            conta.buildIndexJoin(reader(conta.allFields(), conta.FilialDR.allFields(), conta.CaixaDR.allFields(), conta.ClienteDR.allFields(),
                conta.VendedorDR.allFields(), conta.Funcionario_AlteracaoObjDR.allFields("alteracao"), conta.PlanoConta1DR.allFields(), conta.AdministradoraCartaoDR.allFields()));
            // The empty alias means the seller must read the unaliased FuncionarioCoreDR_Ide,
            // leaving the alteracao columns to the last editor.
            own(conta.VendedorDR.Ide, "FuncionarioCoreDR", "");
            own(conta.Funcionario_AlteracaoObjDR.Ide, "FuncionarioCoreDR", "alteracao");
        }

        [Fact]
        public void ATableSessionsLinkedSessionReadsItsOwnColumns()
        {
            var mesa = new Movimento_MesaCoreDR();
            mesa.buildIndexJoin(reader(mesa.allFields(), mesa.MesaDR.allFields(), mesa.MesaDR.SetorDR.allFields(), mesa.GarcomDR.allFields(),
                new Movimento_MesaCoreDR().allFields("MovMesaAssoc"), new MesaCoreDR().allFields("MesaMovMesaAssoc")));
            // The main session must keep the unaliased columns even though the same table appears
            // again.
            own(mesa.Ide, "Movimento_MesaCoreDR", "");
            own(mesa.Mesa_AssociadaDR.Ide, "Movimento_MesaCoreDR", "MovMesaAssoc");
            own(mesa.Mesa_AssociadaDR.MesaDR.Ide, "MesaCoreDR", "MesaMovMesaAssoc");
        }
    }
}
