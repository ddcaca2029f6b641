/*
 * Moves every product not marked inactive from one value of a chosen attribute to another in a
 * single parameterized update run through ProdutoDAL. After validation, the status filter is
 * seeded first. An if/else chain then picks the column to set, appends a condition on the old
 * value, and adds parameters for both the new and old values. All branches write into the same
 * field, where and param members of one ProdutoDAL instance. A last-change timestamp is appended
 * to that shared state before updateField runs.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Util;
using Util.Enumerators;
using Util.Extensions;
using DAL;
using System.Data.SqlClient;
using System.Data;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// oldCampo and newCampo arrive as object and are cast to the entity type that matches
        /// campo, so a value of any other type throws InvalidCastException in its branch before
        /// anything is written.
        /// </summary>
        private static void updateCamposEmLote(Produto.CAMPOS_FOR_ALTERACAO_LOTE campo, object oldCampo, object newCampo)
        {
            //validação
            isValidUpdateCampos(campo, oldCampo, newCampo);

            ProdutoDAL db = new ProdutoDAL();
            // The where text ends in " AND " on purpose, because the branch chosen below appends
            // exactly one old-value condition to complete it.
            db.where = SqlFilter.notEqualOnlyField(() => db.tbl.Status) + " AND ";
            // Binds the status filter to the Inativo value, so products in that status keep their
            // current attribute.
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Inativo.toInt()) };

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSE))
            {
                // Example: changing Classe from 3 to 7 sets Classe from the parameter holding 7 on
                // non-inactive rows whose Classe matches the "old" parameter holding 3. The "old"
                // suffix keeps the two parameter names from clashing. If equalOnlyField returns
                // null, field falls back to an empty string.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Classe) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Classe, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classe), SqlDbType.Int, ((Classe)newCampo).Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classe, "old"), SqlDbType.Int, ((Classe)oldCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.SUBCLASSE))
            {
                // Same pattern as Classe, using the integer Codigo of each Subclasse.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Subclasse) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Subclasse, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Subclasse), SqlDbType.Int, ((Subclasse)newCampo).Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Subclasse, "old"), SqlDbType.Int, ((Subclasse)oldCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.GRUPO))
            {
                // Same pattern, matching and setting by the integer Codigo of Grupo.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Grupo) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Grupo, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo), SqlDbType.Int, ((Grupo)newCampo).Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo, "old"), SqlDbType.Int, ((Grupo)oldCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.FAMILIA))
            {
                    // Same pattern, matching and setting by the integer Codigo of Familia.
                    db.field = SqlFilter.equalOnlyField(() => db.tbl.Familia) ?? "";
                    db.where += SqlFilter.equalOnlyField(() => db.tbl.Familia, "old");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Familia), SqlDbType.Int, ((Familia)newCampo).Codigo));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Familia, "old"), SqlDbType.Int, ((Familia)oldCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.MARCA))
            {
                // From here on, entities are matched by their Ide as UniqueIdentifier parameters
                // instead of an integer Codigo.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Marca) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Marca, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Marca), SqlDbType.UniqueIdentifier, ((Marca)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Marca, "old"), SqlDbType.UniqueIdentifier, ((Marca)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.AREA_IMPRESSAO))
            {
                // Area_Impressao is matched and set through its Ide column.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Area_Impressao__Ide) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Area_Impressao__Ide, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Area_Impressao__Ide), SqlDbType.UniqueIdentifier, ((Area_Impressao)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Area_Impressao__Ide, "old"), SqlDbType.UniqueIdentifier, ((Area_Impressao)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.GRADE))
            {
                // The GRADE option maps to the Classificacao_Mercadologica__Ide column.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Classificacao_Mercadologica__Ide) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Classificacao_Mercadologica__Ide, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, ((Classificacao_Mercadologica)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_Mercadologica__Ide, "old"), SqlDbType.UniqueIdentifier, ((Classificacao_Mercadologica)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSE_IMPOSTO))
            {
                // ClasseImposto is matched and set through its Ide column.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, ((ClasseImposto)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide, "old"), SqlDbType.UniqueIdentifier, ((ClasseImposto)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.UNIDADE))
            {
                // UNIDADE maps to the sale-unit Ide column.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Unidade_Venda__Ide) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.Unidade_Venda__Ide, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, ((Unidades)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Unidade_Venda__Ide, "old"), SqlDbType.UniqueIdentifier, ((Unidades)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CEST))
            {
                // CEST is updated on its own here, while the NCM branch below also rewrites it.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.CEST) ?? "";
                db.where += SqlFilter.equalOnlyField(() => db.tbl.CEST, "old");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEST), SqlDbType.UniqueIdentifier, ((CEST)newCampo).Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEST, "old"), SqlDbType.UniqueIdentifier, ((CEST)oldCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NCM))
            {

                // The CEST tied to the new NCM is looked up first, so each product moved to that
                // NCM also receives the matching CEST in the same statement.
                CEST CEST_encontrado = CESTBLL.getByNCM(newCampo.ToString());

                // This is the only branch that sets two columns. Both go into one comma-separated
                // field string, and the filter still matches on the old NCM alone.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.NCM) + ", \r\n                              " +
                              SqlFilter.equalOnlyField(() => db.tbl.CEST);
                db.where += SqlFilter.equalOnlyField(() => db.tbl.NCM, "old");
                // NCM values are passed as VarChar text from ToString, not as entity identifiers.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NCM), SqlDbType.VarChar, newCampo.ToString()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEST), SqlDbType.UniqueIdentifier, CEST_encontrado.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NCM, "old"), SqlDbType.VarChar, oldCampo.ToString()));
            }

            // Appended after the branch so the timestamp joins whatever SET list the branch
            // produced. The same DateTime.Now value is stamped on every row the update touches.
            db.field += ", " + SqlFilter.equalOnlyField(() => db.tbl.Ultima_Alteracao);
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao), SqlDbType.DateTime, DateTime.Now));

            // For FILIAIS_PARA_ATUALIZAR no branch above matches, so the statement is built but
            // never executed.
            if (!campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.FILIAIS_PARA_ATUALIZAR))
                db.updateField();
        }
    }

}
