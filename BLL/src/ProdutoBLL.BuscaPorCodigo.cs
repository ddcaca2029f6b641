/*
 * Finds products whose codes match a given text, and adds SQL filters on the insumo and couvert
 * flags. listByCodigo builds one LINQ expression step by step, then passes it to the data layer
 * and fills the resulting products. setFiltrosInsumoECouvert changes the where text and parameter
 * list of the ProdutoDAL it is given.
 */
using ConstantManager;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public partial class ProdutoBLL
    {
        #region search

        public static List<Produto> listByCodigo(string codigo, string field, Cli_For fornecedor)
        {
            // Deleted status as an integer, so the predicate can compare it with Produto.Status.
            int apagado= (Util.Enumerators.Registro.Status.APAGADO).toInt();

            System.Linq.Expressions.Expression<Func<ProdutoWrapper, bool>> predicate = null;

            switch (field)
            {
                case "Codigo":
                    predicate = i => i.Produto.Codigo.Equals(codigo);
                    break;
                case "Codigo_Fabricante1":
                    predicate = i => i.Produto.Codigo_Fabricante1.Equals(codigo);
                    break;
                case "Codigo_Fabricante2":
                    predicate = i => i.Produto.Codigo_Fabricante2.Equals(codigo);
                    break;
                case "Codigo_EAN":
                    predicate = i => i.Produto.Codigo_EAN.Equals(codigo);
                    break;
                default:
                    // Any unknown field name, including null, matches the text against all four
                    // product codes.
                    predicate = i => i.Produto.Codigo.Equals(codigo) || i.Produto.Codigo_Fabricante1.Equals(codigo) || i.Produto.Codigo_Fabricante2.Equals(codigo) || i.Produto.Codigo_EAN.Equals(codigo);
                    break;
            }

            // fornecedor must not be null. A Codigo above zero limits the supplier-code match to
            // that supplier's Ide. Supplier codes match by substring, while product codes need an
            // exact match.
            if (fornecedor.Codigo > 0)
                predicate = Utility.Or(predicate, i => i.Fornecedores.Any(j => j.Codigo_Fornecedor.Contains(codigo) && j.Cli_For__Ide.Equals(fornecedor.Ide)));
            else
                predicate = Utility.Or(predicate, i => i.Fornecedores.Any(j => j.Codigo_Fornecedor.Contains(codigo)));

            // Joined last, so deleted products are excluded after the code conditions are
            // combined.
            predicate = Utility.And(predicate, i => !i.Produto.Status.Equals(apagado));

            // Only the Produto part of each wrapper is kept before fillList.
            return fillList(db.getByCodigoFornecedor(predicate).ToList().Select(i => i.Produto).ToList());
        }

        #endregion

        #region Filtro Insumo e Couvert Simples
        /// <summary>
        /// Each appended where fragment is followed by its matching parameter, and each parameter
        /// is a Bit set to false.
        /// </summary>
        private static void setFiltrosInsumoECouvert(ProdutoDAL db)
        {
            db.where += " AND " + SqlFilter.equal<Int32>(() => db.tbl.Insumo, null, null, false);
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>(() => db.tbl.Insumo), System.Data.SqlDbType.Bit, false));

            db.where += " AND " + SqlFilter.equal<Int32>(() => db.tbl.Produto_Couvert, null, null, false);
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>(() => db.tbl.Produto_Couvert), System.Data.SqlDbType.Bit, false));
        }
        #endregion
    }
}
