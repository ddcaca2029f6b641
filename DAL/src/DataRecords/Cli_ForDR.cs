/*
 * Maps client rows from a SqlDataReader into Cli_For and AreaEntrega entities for several query
 * shapes, and emits the SQL column lists for the report shape. Each shape has a build step that
 * stores, in this record's own inherited properties, the values SqlFunction.getIndex returns for
 * the reader, and a fill step that passes those same properties to reader extension methods to
 * read the current row. The record instance is shared state between the two steps: the build must
 * run on a reader before its fill is called for any row. A fill reads whichever values the last
 * build left in these properties.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class Cli_ForDR : Cli_ForCoreDR
    {
        /// <summary>
        /// Prepares fillForRelatorioCliente by overwriting each of the 21 fields listed in
        /// selectForRelatorioCliente with SqlFunction.getIndex's result for this reader and alias.
        /// A field added to the select list must also be added here and in the fill, or it is
        /// fetched but never read.
        /// </summary>
        public void buildForRelatorioCliente(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Codigo = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex<int>(() => Nome, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => Tipo, dr, alias);
            Fantasia = SqlFunction.getIndex<int>(() => Fantasia, dr, alias);
            Endereco = SqlFunction.getIndex<int>(() => Endereco, dr, alias);
            Numero = SqlFunction.getIndex<int>(() => Numero, dr, alias);
            Complemento = SqlFunction.getIndex<int>(() => Complemento, dr, alias);
            Bairro = SqlFunction.getIndex<int>(() => Bairro, dr, alias);
            Cidade = SqlFunction.getIndex<int>(() => Cidade, dr, alias);
            UF = SqlFunction.getIndex<int>(() => UF, dr, alias);
            CEP = SqlFunction.getIndex<int>(() => CEP, dr, alias);
            FisicaJuridica = SqlFunction.getIndex<int>(() => FisicaJuridica, dr, alias);
            CNPJ = SqlFunction.getIndex<int>(() => CNPJ, dr, alias);
            Inscricao = SqlFunction.getIndex<int>(() => Inscricao, dr, alias);
            Obs = SqlFunction.getIndex<int>(() => Obs, dr, alias);
            Fone1 = SqlFunction.getIndex<int>(() => Fone1, dr, alias);
            Fone2 = SqlFunction.getIndex<int>(() => Fone2, dr, alias);
            Fax = SqlFunction.getIndex<int>(() => Fax, dr, alias);
            Contato = SqlFunction.getIndex<int>(() => Contato, dr, alias);
            Nascimento = SqlFunction.getIndex<int>(() => Nascimento, dr, alias);
        }

        /// <summary>
        /// Builds a new Cli_For from the current row using the values buildForRelatorioCliente
        /// stored. Ide is read as a Guid, Codigo as a long, Nascimento as a DateTime, and every
        /// other field as a string. Call it once per row, after Read has moved the reader onto that
        /// row.
        /// </summary>
        public Cli_For fillForRelatorioCliente(SqlDataReader dr)
        {
            var cliFor = new Cli_For();
            cliFor.Ide = dr.toGuid(Ide);
            cliFor.Codigo = dr.toLong(Codigo);
            cliFor.Nome = dr.toString(Nome);
            cliFor.Tipo = dr.toString(Tipo);
            cliFor.Fantasia = dr.toString(Fantasia);
            cliFor.Endereco = dr.toString(Endereco);
            cliFor.Numero = dr.toString(Numero);
            cliFor.Complemento = dr.toString(Complemento);
            cliFor.Bairro = dr.toString(Bairro);
            cliFor.Cidade = dr.toString(Cidade);
            cliFor.UF = dr.toString(UF);
            cliFor.CEP = dr.toString(CEP);
            cliFor.FisicaJuridica = dr.toString(FisicaJuridica);
            cliFor.CNPJ = dr.toString(CNPJ);
            cliFor.Inscricao = dr.toString(Inscricao);
            cliFor.Obs = dr.toString(Obs);
            cliFor.Fone1 = dr.toString(Fone1);
            cliFor.Fone2 = dr.toString(Fone2);
            cliFor.Fax = dr.toString(Fax);
            cliFor.Contato = dr.toString(Contato);
            cliFor.Nascimento = dr.toDateTime(Nascimento);
            return cliFor;
        }

        /// <summary>
        /// Returns the 21 report columns as a comma-separated fragment, one per line with no
        /// trailing comma, so the caller supplies SELECT and FROM around it. The alias is handed to
        /// SqlField.get for each column.
        /// </summary>
        public string selectForRelatorioCliente(string alias = null) => @"
                " + SqlField.get<int>(() => Ide, alias) + @",
                " + SqlField.get<int>(() => Codigo, alias) + @",
                " + SqlField.get<int>(() => Nome, alias) + @",
                " + SqlField.get<int>(() => Tipo, alias) + @",
                " + SqlField.get<int>(() => Fantasia, alias) + @",
                " + SqlField.get<int>(() => Endereco, alias) + @",
                " + SqlField.get<int>(() => Numero, alias) + @",
                " + SqlField.get<int>(() => Complemento, alias) + @",
                " + SqlField.get<int>(() => Bairro, alias) + @",
                " + SqlField.get<int>(() => Cidade, alias) + @",
                " + SqlField.get<int>(() => UF, alias) + @",
                " + SqlField.get<int>(() => CEP, alias) + @",
                " + SqlField.get<int>(() => FisicaJuridica, alias) + @",
                " + SqlField.get<int>(() => CNPJ, alias) + @",
                " + SqlField.get<int>(() => Inscricao, alias) + @",
                " + SqlField.get<int>(() => Obs, alias) + @",
                " + SqlField.get<int>(() => Fone1, alias) + @",
                " + SqlField.get<int>(() => Fone2, alias) + @",
                " + SqlField.get<int>(() => Fax, alias) + @",
                " + SqlField.get<int>(() => Contato, alias) + @",
                " + SqlField.get<int>(() => Nascimento, alias) + @"
                ";

        /// <summary>
        /// Lists the same 21 columns in the same order, built with SqlField.tableAndField, for a
        /// GROUP BY clause. A grouped query must list every non-aggregated selected column, so this
        /// list has to stay in step with selectForRelatorioCliente.
        /// </summary>
        public string groupByForRelatorioCliente(string alias = null) => @"
                " + SqlField.tableAndField<int>(() => Ide, alias) + @",
                " + SqlField.tableAndField<int>(() => Codigo, alias) + @",
                " + SqlField.tableAndField<int>(() => Nome, alias) + @",
                " + SqlField.tableAndField<int>(() => Tipo, alias) + @",
                " + SqlField.tableAndField<int>(() => Fantasia, alias) + @",
                " + SqlField.tableAndField<int>(() => Endereco, alias) + @",
                " + SqlField.tableAndField<int>(() => Numero, alias) + @",
                " + SqlField.tableAndField<int>(() => Complemento, alias) + @",
                " + SqlField.tableAndField<int>(() => Bairro, alias) + @",
                " + SqlField.tableAndField<int>(() => Cidade, alias) + @",
                " + SqlField.tableAndField<int>(() => UF, alias) + @",
                " + SqlField.tableAndField<int>(() => CEP, alias) + @",
                " + SqlField.tableAndField<int>(() => FisicaJuridica, alias) + @",
                " + SqlField.tableAndField<int>(() => CNPJ, alias) + @",
                " + SqlField.tableAndField<int>(() => Inscricao, alias) + @",
                " + SqlField.tableAndField<int>(() => Obs, alias) + @",
                " + SqlField.tableAndField<int>(() => Fone1, alias) + @",
                " + SqlField.tableAndField<int>(() => Fone2, alias) + @",
                " + SqlField.tableAndField<int>(() => Fax, alias) + @",
                " + SqlField.tableAndField<int>(() => Contato, alias) + @",
                " + SqlField.tableAndField<int>(() => Nascimento, alias) + @"
                ";

        /// <summary>
        /// Resolves only the three columns fillAreaEntrega reads; the other properties keep
        /// whatever values they held before.
        /// </summary>
        public void buildIndexAreaEntrega(SqlDataReader dr, string alias = null)
        {
            Bairro = SqlFunction.getIndex<int>(() => Bairro, dr, alias);
            Cidade = SqlFunction.getIndex<int>(() => Cidade, dr, alias);
            UF = SqlFunction.getIndex<int>(() => UF, dr, alias);
        }

        /// <summary>
        /// Reads Bairro, Cidade and UF as strings into a new AreaEntrega, so buildIndexAreaEntrega
        /// must have run on this reader first.
        /// </summary>
        public AreaEntrega fillAreaEntrega(SqlDataReader dr)
        {
            var areaEntrega = new AreaEntrega();
            areaEntrega.Bairro = dr.toString(Bairro);
            areaEntrega.Cidade = dr.toString(Cidade);
            areaEntrega.UF = dr.toString(UF);
            return areaEntrega;
        }

        public void buildIndexOnlyNome(SqlDataReader dr, string alias = null)
        {
            Nome = SqlFunction.getIndex<int>(() => Nome, dr, alias);
        }

        /// <summary>
        /// Only Nome is assigned from the row; no other member of the returned Cli_For is set here.
        /// </summary>
        public Cli_For fillOnlyNome(SqlDataReader dr)
        {
            var cliFor = new Cli_For();
            cliFor.Nome = dr.toString(Nome);
            return cliFor;
        }

        /// <summary>
        /// Resolves the base client columns through the inherited buildIndex, then the Pais and
        /// Cidades columns through the nested records, so all three read from one reader row.
        /// </summary>
        public void buildIndexWithPaisCidade(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            PaisDR.buildIndex(dr);
            CidadesDR.buildIndex(dr);
        }

        /// <summary>
        /// Fills the client through the inherited fill, then attaches Pais and Cidades read from
        /// the same row; buildIndexWithPaisCidade must run first.
        /// </summary>
        public Cli_For fillWithPaisCidade(SqlDataReader dr)
        {
            var cli = new Cli_For();
            cli = fill(dr);
            cli.Pais = PaisDR.fill(dr);
            cli.Cidades = CidadesDR.fill(dr);
            return cli;
        }

        /// <summary>
        /// Resolves only Ide and IdMercos, the two columns fillClienteForMercos reads.
        /// </summary>
        public void buildIndexClienteForMercos(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            IdMercos = SqlFunction.getIndex<int>(() => IdMercos, dr, alias);
        }

        /// <summary>
        /// The returned Cli_For carries only Ide, read as a Guid, and IdMercos, read as an int.
        /// </summary>
        public Cli_For fillClienteForMercos(SqlDataReader dr)
        {
            var cliFor = new Cli_For();

            cliFor.Ide = dr.toGuid(Ide);
            cliFor.IdMercos = dr.toInt(IdMercos);

            return cliFor;
        }
    }
}
