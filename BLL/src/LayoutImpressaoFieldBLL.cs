/*
 * Implements the business rules for LayoutImpressaoField records: validation, saving, deletion,
 * lookups and the header text and visibility of each field's column. `save` and `del` both check
 * `Login.get.BridgeOn` and call each other in a cycle that always ends. When BridgeOn is false,
 * removal deletes the rows. When it is true, removal sets Status to Removido and saves the record.
 * Each query builds a `LayoutImpressaoFieldDAL`, gives it a where clause and a matching
 * SqlParameter list, and then runs `get`, `list`, `notExists`, `del`, `insert` or `update`.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Linq;
using Entity;
using Util.Enumerators;
using Util.Extensions;
using Util.Exceptions;
using DAL;
using DALCore.Databases.SqlRecords;
using System.Data;
using Cliente = Entity.Cli_For;

namespace BLL
{
    public class LayoutImpressaoFieldBLL
    {      
        /// <summary>
        /// Throws ExceptionFP at the first rule the record breaks, so the caller only ever sees one
        /// message. Linha, Posicao and Grupo must be positive, and both Ide and
        /// LayoutImpressao__Ide must be set.
        /// </summary>
        public static void isValid(LayoutImpressaoField obj)
        {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");

            if (obj.Nome.isEmpty())
                throw new ExceptionFP("Campo é obrigatório.");

            if (obj.Linha.isLessThanEqualToZero())
                throw new ExceptionFP("Linha deve ser maior que zero.");

            if (obj.Posicao.isLessThanEqualToZero())
                throw new ExceptionFP("Posição deve ser maior do que zero.");

            if (obj.Grupo.isLessThanEqualToZero())
                throw new ExceptionFP("Grupo não informado.");

            if (obj.LayoutImpressao__Ide.isEmpty())
                throw new ExceptionFP("Não encontramos o ticket para relacionamento.");

            // Texto may only be filled when Nome is exactly the TEXTO_PERSONALIZADO custom field
            // name. For any other field, a non-empty Texto is rejected.
            if (!obj.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString()) && obj.Texto.isNotEmpty())
                throw new ExceptionFP("Texto personlizado não é permitido para esse campo.");

            // A zero FontSize is only rejected when `isItemImpressao()` is true, so other fields
            // may keep zero.
            if (obj.isItemImpressao() && obj.FontSize.isZero())
                throw new ExceptionFP("Tamanho da fonte deve ser maior que zero.");
        }

        /// <summary>
        /// Returns true when no row with this Ide exists. `save` uses the result to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(LayoutImpressaoField obj)
        {
            LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            // `dbf` refers to the same DAL instance as `db`, so these parameters belong to the
            // where clause set above.
            LayoutImpressaoFieldDAL dbf = db;
            dbf.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return dbf.notExists();
        }

        public static void save(LayoutImpressaoField obj)
        {
            // A record with Status Removido is physically deleted only when BridgeOn is false.
            // When BridgeOn is true, the record falls into the else branch and is written like any
            // other, so `del` → `save` cannot loop back into `del`.
            if (!Login.get.BridgeOn && obj.Status.Equals(Registro.Status.Removido.toInt())) del(obj.Ide);
            else
            {
                // A new Guid is assigned before `isValid` runs, so a record arriving with an empty
                // Ide passes the Ide check and is later inserted by `valNotExists`.
                if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();

                // DataAlteracao is left as received while IsSyncBridge is set, so synced records
                // keep the timestamp they arrived with.
                if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

                isValid(obj);

                LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();

                if (valNotExists(obj))
                    db.insert(obj);
                else
                    db.update(obj);
            }
        }

        /// <summary>
        /// Removes one field by Ide. If BridgeOn is false, the row is deleted. Otherwise the record
        /// is loaded, its Status is set to Removido, and it is saved.
        /// </summary>
        public static void del(Guid ide)
        {
            if (!Login.get.BridgeOn)
            {
                LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

                LayoutImpressaoFieldDAL dbf = db;
                dbf.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
                };

                dbf.del();
            }
            else
            {
                // `get` is expected to return the record, since its Status is set directly without
                // a null check.
                LayoutImpressaoField lof = get(ide);
                lof.Status = Registro.Status.Removido.toInt();
                save(lof);                
            }
        }

        /// <summary>
        /// Removes every field of one layout. When BridgeOn is false, this is a single DELETE
        /// filtered on LayoutImpressao__Ide. Otherwise each active field is marked Removido and
        /// saved one at a time.
        /// </summary>
        public static void delByLayout(Guid ideLayout)
        {
            if (!Login.get.BridgeOn)
            {
                LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.LayoutImpressao__Ide) + ")";

                LayoutImpressaoFieldDAL dbf = db;
                dbf.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.LayoutImpressao__Ide), SqlDbType.UniqueIdentifier, ideLayout)
                };

                dbf.del();
            }
            else
            {
                // `listByLayoutImpressao__Ide` skips rows already marked Removido, so those are
                // not saved again.
                List<LayoutImpressaoField> list = listByLayoutImpressao__Ide(ideLayout);

                foreach (var lof in list)
                {
                    lof.Status = Registro.Status.Removido.toInt();
                    save(lof);
                }
            }
        }

        /// <summary>
        /// Loads one field by Ide through the DAL's `get`, using the same filter shape as
        /// `valNotExists`.
        /// </summary>
        public static LayoutImpressaoField get(Guid ide)
        {
            LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            LayoutImpressaoFieldDAL dbf = db;
            dbf.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
            };

            return dbf.get();
        }

        public static List<LayoutImpressaoField> listByLayoutImpressao__Ide(Guid ideLayout)
        {
            LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
            // Two conditions: LayoutImpressao__Ide equals the given id, and Status differs from
            // Removido. The parameter list below supplies both, in the same order.
            db.where = "(" + SqlFilter.equal(() => db.tbl.LayoutImpressao__Ide) + ") AND " + SqlFilter.notEqual(() => db.tbl.Status);

            LayoutImpressaoFieldDAL dbf = db;
            dbf.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LayoutImpressao__Ide), SqlDbType.UniqueIdentifier, ideLayout),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
            };

            // Sorting happens in memory after loading. Fields come back ordered by Linha first,
            // then Posicao, so Linha 1/Posicao 3 comes before Linha 2/Posicao 1.
            return dbf.list().OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
        }

        /// <summary>
        /// Fills `Fields` on every layout in `lo` with a single query, instead of one query per
        /// layout.
        /// </summary>
        public static void fillListByBridge(List<LayoutImpressao> lo)
        {
            LayoutImpressaoFieldDAL db = new LayoutImpressaoFieldDAL();
            // The IN filter has no Status condition, so fields marked Removido are loaded too,
            // unlike `listByLayoutImpressao__Ide`.
            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.LayoutImpressao__Ide, lo.Select(i => i.Ide).ToList()) + ")";
            List<LayoutImpressaoField> lol = db.list();

            foreach (LayoutImpressao obj in lo)
            {
                // Each layout gets its own new list. A layout with no matching rows ends up with
                // an empty list rather than its previous Fields.
                obj.Fields = lol.Where(j => j.LayoutImpressao__Ide.Equals(obj.Ide)).ToList();
            }
        }

        /// <summary>
        /// Maps Nome to a column header through an ordered if/else chain: the first match wins, and
        /// Property_Name is the fallback. Exact matches such as `getStrEstoque` are tested before
        /// the "Estoque." prefix. Prefix branches keep the text after the first dot, so "Venda.3"
        /// yields "V-3" and "Estoque.2" yields "E-2".
        /// </summary>
        public static string getHeader_Text(LayoutImpressaoField obj)
        {
            // For a price field, the text after the first dot must parse as a Guid. For example,
            // Nome "Precos.<guid>" looks up that TabelaPreco and returns its Nome. Text that is
            // not a Guid makes the Guid constructor throw.
            if (obj.Nome.StartsWith(nameof(Produto.Precos) + "."))
            {
                Guid ideTab = new Guid(obj.Nome.Substring(obj.Nome.IndexOf('.') + 1));
                TabelaPreco tab = TabelaPrecoBLL.get(ideTab);
                return tab.Nome;
            }
            else if (obj.Nome.Equals(nameof(Produto) + ".getCodigo_PadraoFilial"))
                return "Código";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.Codigo_Fabricante1)))
                return "Código fab 1";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.Codigo_Fabricante2)))
                return "Código fab 2";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.Codigo_EAN)))
                return "Código EAN";
            else if (obj.Nome.Equals(nameof(Produto.getStrEstoque)))
                return "Estoque";
            else if (obj.Nome.Equals(nameof(Produto.getStrEstoqueComposicao)))
                return "Estoque";
            else if (obj.Nome.StartsWith("Estoque."))
                return "E-" + obj.Nome.Substring(obj.Nome.IndexOf(".") + 1);
            else if (obj.Nome.StartsWith("Pedido."))
                return "P-" + obj.Nome.Substring(obj.Nome.IndexOf(".") + 1);
            else if (obj.Nome.StartsWith("Compra."))
                return "C-" + obj.Nome.Substring(obj.Nome.IndexOf(".") + 1);
            else if (obj.Nome.StartsWith("Venda."))
                return "V-" + obj.Nome.Substring(obj.Nome.IndexOf(".") + 1);
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Estoque_Total)))
                return "E-T";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Pedido_Total)))
                return "P-T";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Venda_Total)))
                return "V-T";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Compra_Total)))
                return "C-T";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Sparkline_Venda)))
                return "Vendas";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Sparkline_Compra)))
                return "Compras";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Media_Mensal)))
                return "MM";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Demanda_Mensal)))
                return "DM";
            else if (obj.Nome.Equals(nameof(MovimentoPedidoWrapper.Sugestao_Compra)))
                return "SC";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.getObs)))
                return "Obs";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.getNomeNota)))
                return "Nome para NF";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.getApelido)))
                return "Apelido";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.MedCodigoAnvisa)))
                return "Cód. Anvisa";
            else if (obj.Nome.Equals(nameof(Produto) + "." + nameof(Produto.MedPrecoMaximoConsumidor)))
                return "PMC";
            else if (obj.Nome.Equals(nameof(ClasseImposto) + "." + nameof(ClasseImposto.Codigo)))
                return "Código Classe de Imposto";
            else if (obj.Nome.Equals(nameof(ClasseImposto) + "." + nameof(ClasseImposto.Nome)))
                return "Nome Classe de Imposto";
            else if (obj.Nome.Equals(nameof(Produto) + ".Classe_Imposto"))
                return "Classe imposto";
            else if (obj.Nome.StartsWith(nameof(Produto.Classe) + "."))
                return "Classe";
            else if (obj.Nome.StartsWith(nameof(Produto.Subclasse) + "."))
                return "Subclasse";
            else if (obj.Nome.StartsWith(nameof(Produto.Grupo) + "."))
                return "Grupo";
            else if (obj.Nome.StartsWith(nameof(Produto.Familia) + "."))
                return "Família";
            else if (obj.Nome.StartsWith(nameof(Produto.Marca) + "."))
                return "Marca";
            else if (obj.Nome.StartsWith(LayoutImpressaoField.UnidadeVendaFieldName))
                return "UN VND";
            else if (obj.Nome.StartsWith(LayoutImpressaoField.UnidadeFatorFieldName))
                return "UN Fator";
            else if (obj.Nome.StartsWith(LayoutImpressaoField.UnidadeVendaOuFatorFieldName))
                return "UN VND/Fator";
            else if (obj.Nome.StartsWith("Produto.getUnidadeTributavel") || obj.Nome.StartsWith("Produto.getUnidadeVendaOuTributavel"))
                return "UN Trib";
            else if (obj.Nome.Equals("getStrEstoqueTotal"))
                return "Estoque Total";
            else if (obj.Nome.Equals(nameof(Cliente) + "." + nameof(Cliente.Fax)))
                return "Celular";
            else
                return obj.Property_Name;
        }

        /// <summary>
        /// Returns false only when the field is `getStrEstoque` or `getStrEstoqueComposicao` and
        /// the current user lacks the Visualizar_Estoque_Produtos_Na_Lista permission. Every other
        /// field is visible.
        /// </summary>
        public static bool columnVisible(LayoutImpressaoField obj)
        {
            var listEstoqueTestar = new List<string> { nameof(Produto.getStrEstoque), nameof(Produto.getStrEstoqueComposicao) };

            // The check uses `newGetField_Name()` rather than Nome, so it depends on that method's
            // result.
            if (listEstoqueTestar.Contains(obj.newGetField_Name()))
                return CommonBLL.valPermissao(Tela.Visualizar_Estoque_Produtos_Na_Lista, Tipo.Permitir, Login.get.copyUser);

            return true;
        }
    }
}
