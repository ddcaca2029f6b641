/*
 * Turns the products selected for export into fixed-width text files. exportBalanca is the entry
 * point. It calls listProdBalanca, which queries the products together with their nutrition record
 * and attaches each product's price from one price table. It then hands the list to the TOLETO
 * writer (ITENSMGV.TXT and possibly Infnutri.txt) or the FILIZOLA writer (CADTXT.TXT, then
 * SETORES.TXT). Every field has a fixed position in its line, so changing one field's width shifts
 * every field after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases;


namespace BLL
{
    /// <summary>
    /// Stateless helper: every member is static and each call opens its own ProdutoDAL and writers.
    /// </summary>
    public class ProdutoExportarBalancaBLL
    {
        /// <summary>
        /// Returns products that are flagged for export, not inactive and in CADASTRADO status,
        /// with an inner-joined nutrition record also in CADASTRADO status, ordered by name. Each
        /// product carries its price from the given table. It throws when the query returns
        /// nothing, so callers never receive an empty list from here.
        /// </summary>
        public static List<Produto> listProdBalanca(TabelaPreco tabela)
        {
            // The select, join, where, param and orderby properties are set one by one on this DAL
            // instance before the list call reads them.
            ProdutoDAL db = new ProdutoDAL();
            // Both the product columns and the nutrition record columns are selected so the join
            // list call can fill Produto.InformacaoNutricional.
            db.select = db.tbl.allFields() + ",\r\n" +
                        db.tbl.InformacaoNutricionalDR.allFields() + " ";

            // An inner join, so a product without a nutrition record whose Status matches is left
            // out entirely; the status test sits in the join condition rather than the where
            // clause.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.InformacaoNutricionalDR.TABLE_ALIAS, () => db.tbl.InformacaoNutricional__Ide, () => db.tbl.InformacaoNutricionalDR.Ide, db.tbl.TABLE_ALIAS) + " AND " +
                      SqlFilter.equal(() => db.tbl.InformacaoNutricionalDR.Status);

            // Three equality filters; their values come from the parameters added below.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Exportar_Balanca) + ") AND \r\n" +
                       "(" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND\r\n" +
                       "(" + SqlFilter.equal(() => db.tbl.Status) + ")";

            // Four parameters, one per SqlFilter.equal above, each named through SqlFilter.get
            // over the same expression its filter uses.
            List<SqlParameter> param = new List<SqlParameter>();
            // Only products with Exportar_Balanca = 1 and Inativo = 0 qualify.
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Exportar_Balanca), SqlDbType.Bit, true));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CADASTRADO.toInt()));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.InformacaoNutricionalDR.Status), SqlDbType.Int, Registro.Status.CADASTRADO.toInt()));
            db.param = param;

            // Name order carries through to the line order of every file written later.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);

            List<Produto> lp = db.listJoinInformacaoNutricional();

            if (!lp.Any()) throw new Exception("Nenhum item encontrado.");

            // Prices are fetched in one call for all product ids, restricted to the given table;
            // tabela must not be null here.
            var lpreco = ProdutoPrecoBLL.listPrecosForProduto(lp.Select(i => i.Ide).ToList(), tabela.Ide);

            foreach (var item in lp)
            {
                // A product with no price row in the table gets the Preco of a newly built
                // ProdutoPreco instead of failing.
                item.SelectedPreco = (lpreco.FirstOrDefault(i => i.Produto__Ide.Equals(item.Ide)) ?? new ProdutoPreco()).Preco;
            }

            return lp;
        }

        /// <summary>
        /// tipo is compared with the integer values of TIPO_BALANCA; layout matters only for
        /// FILIZOLA. Any other tipo throws after the product query has already run.
        /// </summary>
        public static void exportBalanca(string destino, int tipo, Exportar_Balanca.LAYOUT_FILIZOLA layout, TabelaPreco tabela)
        {
            List<Produto> lp = listProdBalanca(tabela);

            if (lp.isEmpty()) throw new ExceptionFP("Não foi localizado itens para exportar");

            if (tipo.Equals((Exportar_Balanca.TIPO_BALANCA.TOLETO.toInt())))
            {
                exportBalanca_Toleto(destino, lp);
            }
            else if (tipo.Equals((Exportar_Balanca.TIPO_BALANCA.FILIZOLA.toInt())))
            {
                exportBalanca_Filizola(destino, lp, layout);
            }
            else
            {
                throw new ExceptionFP("Tipo não informado");
            }
        }

        /// <summary>
        /// Writes one line per product to CADTXT.TXT, opened with StreamWriter, which replaces an
        /// existing file. The sector file is written afterwards.
        /// </summary>
        private static void exportBalanca_Filizola(string destino, List<Produto> lp, Exportar_Balanca.LAYOUT_FILIZOLA layout)
        {
            StreamWriter file = new StreamWriter(destino + "\\CADTXT.TXT");

            foreach (var item in lp)
            {
                // Line prefix: product code (6), P for fractional or U otherwise, name (22), price
                // (7), shelf-life days (3).
                string linha = item.getCodigo_PadraoFilial.formatString(6, '0');
                linha += item.Fracionado ? "P" : "U";
                linha += item.Nome.toNFeRemoveEspeciais().formatString(22, ' ', true);
                // "n" formatting yields two decimals plus group separators for the current
                // culture; removing both '.' and ',' leaves whole cents. For example, 1234.5
                // becomes "1,234.50" or "1.234,50", then "123450", which is then fitted to 7
                // characters with '0'.
                linha += item.SelectedPreco.ToString("n").Replace(".", string.Empty).Replace(",", string.Empty).formatString(7, '0');
                linha += item.Validade_Dias.ToString().formatString(3, '0');

                // The nutrition block is appended after SEPARATOR only when the record has an Ide;
                // otherwise the line ends after shelf life.
                if (item.InformacaoNutricional.Ide.isNotEmpty())
                {
                    linha += InformacaoNutricional.SEPARATOR;
                    // Portion is the only nutrition field padded with spaces; the rest are fitted
                    // with '0' in pairs of value (5) and daily percentage (4).
                    linha += item.InformacaoNutricional.Porcao.ToString().formatString(35, ' ', true);
                    linha += item.InformacaoNutricional.ValorCalorico.ToString().formatString(5, '0');
                    linha += item.InformacaoNutricional.ValorCaloricoVd.ToString().filterChar().formatString(4, '0');
                    // The TORVETIX layout cuts carbohydrate, protein and sodium to whole numbers;
                    // the other layouts keep the decimal digits and strip the separator, so 12.5
                    // becomes "12" in one and "125" in the other.
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? Math.Truncate(item.InformacaoNutricional.Carboidrato).ToString() : item.InformacaoNutricional.Carboidrato.ToString().filterChar()).formatString(5, '0');
                    linha += item.InformacaoNutricional.CarboidratoVd.ToString().filterChar().formatString(4, '0');
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? Math.Truncate(item.InformacaoNutricional.Proteina).ToString() : item.InformacaoNutricional.Proteina.ToString().filterChar()).formatString(5, '0');
                    linha += item.InformacaoNutricional.ProteinaVd.ToString().filterChar().formatString(4, '0');
                    linha += item.InformacaoNutricional.GorduraTotal.ToString().filterChar().formatString(5, '0');
                    linha += item.InformacaoNutricional.GorduraTotalVd.ToString().filterChar().formatString(4, '0');

                    linha += item.InformacaoNutricional.GorduraSaturada.ToString().filterChar().formatString(5, '0');
                    linha += item.InformacaoNutricional.GorduraSaturadaVd.ToString().filterChar().formatString(4, '0');

                    // The thirteenth nutrient pair depends on the layout: cholesterol for TORVETIX,
                    // trans fat for 1IN, and nothing for any other layout, which makes those lines
                    // shorter.
                    if (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX))
                    {
                        linha += item.InformacaoNutricional.Colesterol.ToString().formatString(5, '0');
                        linha += item.InformacaoNutricional.ColesterolVd.ToString().filterChar().formatString(4, '0');
                    }
                    else if (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA._1IN))
                    {
                        linha += item.InformacaoNutricional.GorduraTrans.ToString().filterChar().formatString(5, '0');
                        linha += item.InformacaoNutricional.GorduraTransVd.ToString().filterChar().formatString(4, '0');
                    }

                    // Fiber is written for every layout, right after the layout-dependent pair or
                    // after saturated fat when no pair was written.
                    linha += item.InformacaoNutricional.Fibra.ToString().filterChar().formatString(5, '0');
                    linha += item.InformacaoNutricional.FibraVd.ToString().filterChar().formatString(4, '0');
                    // Only TORVETIX gets calcium and iron values; other layouts fill these four
                    // fields with the fixed default value and percentage.
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? item.InformacaoNutricional.Calcio.ToString().filterChar() : item.InformacaoNutricional.get360DefaultValue).formatString(5, '0');
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? item.InformacaoNutricional.CalcioVd.ToString().filterChar() : item.InformacaoNutricional.get360DefaultPerc).formatString(4, '0');
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? item.InformacaoNutricional.Ferro.ToString().filterChar() : item.InformacaoNutricional.get360DefaultValue).formatString(5, '0');
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? item.InformacaoNutricional.FerroVd.ToString().filterChar() : item.InformacaoNutricional.get360DefaultPerc).formatString(4, '0');
                    // Sodium uses the same TORVETIX truncation rule as carbohydrate and protein.
                    linha += (layout.Equals(Exportar_Balanca.LAYOUT_FILIZOLA.TORVETIX) ? Math.Truncate(item.InformacaoNutricional.Sodio).ToString() : item.InformacaoNutricional.Sodio.ToString().filterChar()).formatString(5, '0');
                    linha += item.InformacaoNutricional.SodioVd.ToString().filterChar().formatString(4, '0');
                }

                file.WriteLine(linha);
            }

            // Closed before the sectors step, so CADTXT.TXT is complete even if SETORES.TXT fails.
            file.Close();

            exportBalancaFilizolaSetores(destino, lp);
        }

        /// <summary>
        /// Writes SETORES.TXT only for products whose Departamento is above zero. With none, no
        /// file is created and any existing one is left as it was.
        /// </summary>
        private static void exportBalancaFilizolaSetores(string destino, List<Produto> lp)
        {
            if (lp.Any(i => i.Departamento.isGreaterThanZero()))
            {
                List<Produto> lProd_Set = lp.Where(i => i.Departamento.isGreaterThanZero()).ToList();
                StreamWriter file_set = new StreamWriter(destino + "\\SETORES.TXT");

                foreach (var item in lProd_Set)
                {
                    // Department fitted to 12 characters with spaces, product code to 6, then two
                    // zero fields of widths 4 and 3.
                    string linha = item.Departamento.ToString().formatString(12, ' ');
                    linha += item.getCodigo_PadraoFilial.formatString(6, '0');
                    linha += "0".formatString(4, '0');
                    linha += "0".formatString(3, '0');

                    file_set.WriteLine(linha);
                }

                file_set.Close();
            }
        }

        /// <summary>
        /// Writes one item line per product to ITENSMGV.TXT and, for products with a nutrition Ide,
        /// a nutrition line to Infnutri.txt.
        /// </summary>
        private static void exportBalanca_Toleto(string destino, List<Produto> lp)
        {
            StreamWriter fileInfNutri = null;

            StreamWriter file = new StreamWriter(destino + "\\ITENSMGV.TXT");

            // The nutrition file is opened only when at least one product reports hasAnyInfo, so
            // it stays null otherwise.
            if (lp.Any(i => i.InformacaoNutricional.hasAnyInfo()))
                fileInfNutri = new StreamWriter(Path.GetFullPath(destino + "\\Infnutri.txt"));

            foreach (Produto produto in lp)
            {
                // "00" formatting gives at least two digits, e.g. department 5 becomes "05".
                string linha = produto.Departamento.ToString("00").formatString(2, '0');
                // This format uses digits with the opposite sense to the FILIZOLA letters: 0 for
                // fractional, 1 otherwise.
                linha += produto.Fracionado ? "0" : "1";
                linha += produto.getCodigo_PadraoFilial.formatString(6, '0');
                // Same cent conversion as the FILIZOLA file, but fitted to 6 characters instead of
                // 7.
                linha += produto.SelectedPreco.ToString("n").Replace(".", string.Empty).Replace(",", string.Empty).formatString(6, '0');
                linha += produto.Validade_Dias.ToString().formatString(3, '0');
                linha += produto.Nome.toNFeRemoveEspeciais().formatString(50, ' ', true);
                linha += new string('0', 6); /*PEsoTara*/
                linha += new string('0', 4);    /*Idmensarem*/
                linha += new string('0', 6);/*valorquantidade*/
                // Both flags depend on shelf life: the first is 1 only when Validade_Dias is above
                // zero; the second is also 1 when ImprimeDataEmbalagem is set.
                linha += (produto.Validade_Dias.isGreaterThanZero() ? "1" : "0").formatString(1, '0'); /*Consumirate*/
                linha += ((produto.Validade_Dias.isGreaterThanZero() || produto.ImprimeDataEmbalagem) ? "1" : "0").formatString(1, '0'); /*Dezena*/
                linha += new string('0', 4);/*Prazo de Consumo*/
                linha += new string('0', 12);/*quantidade*/
                linha += new string('0', 11);/*Valor embalagem*/
                // A constant 1, surrounded by zero-filled fields whose widths must stay as they
                // are to keep the line length.
                linha += "1".formatString(1, '0');/*Centena*/
                linha += new string('0', 4);/*Mercado*/
                linha += new string('0', 4);/*Prom*/
                linha += new string('0', 4);/*PrecoAuxiliar*/
                linha += new string('0', 4);/*PrecoPromocao*/
                linha += new string('0', 4);/*PrecoPromocao*/
                linha += new string('0', 4);/*PrecoPromocao*/
                linha += new string('0', 4);
                linha += new string('0', 12);/*Cpf Consumer*/
                linha += new string('0', 6);/*Cpf Consumer*/

                file.WriteLine(linha);

                if (produto.InformacaoNutricional.Ide.isNotEmpty())
                {
                    // Nutrition lines start with N and the same 6-character product code, so they
                    // can be matched to the item line.
                    string linhaInfo = new string('N', 1);
                    linhaInfo += produto.getCodigo_PadraoFilial.formatString(6, '0');
                    linhaInfo += new string('0', 1);
                    linhaInfo += produto.InformacaoNutricional.Porcao.ToString().formatString(3, '0');
                    linhaInfo += produto.InformacaoNutricional.UnidadePorcao.ToString().formatString(1, '0');
                    linhaInfo += produto.InformacaoNutricional.MedidaCaseiraInteira.ToString().formatString(2, '0');
                    linhaInfo += produto.InformacaoNutricional.MedidaCaseiraDecimal.ToString().formatString(1, '0');
                    linhaInfo += produto.InformacaoNutricional.MedidaCaseira.ToString().formatString(2, '0');
                    linhaInfo += produto.InformacaoNutricional.ValorCalorico.ToString().formatString(4, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.Carboidrato.ToString().filterChar().formatString(4, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.Proteina.ToString().filterChar().formatString(3, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.GorduraTotal.ToString().filterChar().formatString(3, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.GorduraSaturada.ToString().filterChar().formatString(3, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.GorduraTrans.ToString().filterChar().formatString(3, '0', false, false);
                    linhaInfo += produto.InformacaoNutricional.Fibra.ToString().filterChar().formatString(3, '0', false, false);
                    // Sodium gets 5 characters and, unlike the nutrients above it, uses the
                    // two-argument formatString.
                    linhaInfo += produto.InformacaoNutricional.Sodio.ToString().filterChar().formatString(5, '0');

                    fileInfNutri.WriteLine(linhaInfo);
                }
            }

            // Null when no product had nutrition info, so it is only closed if it was opened; the
            // item file is closed last.
            if (fileInfNutri != null) fileInfNutri.Close();
            file.Close();
        }
    }
}
