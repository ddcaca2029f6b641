/*
 * Reads, writes and deletes permission rows for user groups, and turns them into a permission tree
 * for the grid UI. Each permission stores its rights as one integer, Permissao_Tipo, with bits 1
 * Acessar, 2 Gravar, 4 Apagar and 8 Permitir. Every query passes through convertBitwise_Permissao
 * to unpack those bits into the four boolean flags. convertPermissao_Bitwise and
 * convertCheckAllPermissao_Bitwise pack flags back into the integer, and save must follow them for
 * the changes to be stored. Each method creates its own PermissaoDAL and sets where and param on
 * it before calling a query or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Grid;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Data;
using Entity.Reports.Enums;
using Entity.Collections;
using Util.Extensions;

namespace BLL
{
    public class PermissaoBLL
    {
        /// <summary>
        /// Returns true when no row has this permission's Ide. save uses it to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(Entity.Permissao obj)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        public static void save(Entity.Permissao obj)
        {
            // During a sync bridge session the incoming Data_Alteracao is kept as received, so the
            // stored timestamp matches the source.
            if (!Entity.Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

           // A new permission gets its key here, before the existence check, so valNotExists
           // always queries a real Guid.
           if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

           DAL.PermissaoDAL db = new DAL.PermissaoDAL();

           // Insert only if the row is absent and either a sync is running or the type carries at
           // least one bit. An absent row with type 0 outside sync goes to the update branch.
           if (valNotExists(obj) && (Entity.Login.get.IsSyncBridge || !obj.Permissao_Tipo.Equals(0)))
               db.insert(obj);
           else
               db.update(obj);
        }

        /// <summary>
        /// Looks up a single permission by group Ide plus permission id and unpacks its bits before
        /// returning it.
        /// </summary>
        public static Entity.Permissao get(Entity.Permissao obj)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Grupo__Ide) + ")"
            + " AND (" + SqlFilter.equal<int>(() => db.tbl.Permissao_Id) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Grupo__Ide), SqlDbType.UniqueIdentifier, obj.Grupo__Ide)
               ,SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Permissao_Id), SqlDbType.Int, obj.Permissao_Id)
            };

            return convertBitwise_Permissao(db.get());
        }

        /// <summary>
        /// Like get, but the group comes from the employee's Permissao_Grupo, so it returns that
        /// employee's rights on one screen.
        /// </summary>
        public static Entity.Permissao getByFuncionario(Entity.Funcionario obj, int permissaoId)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Grupo__Ide) + ")"
            + " AND (" + SqlFilter.equal<int>(() => db.tbl.Permissao_Id) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Grupo__Ide), SqlDbType.UniqueIdentifier, obj.Permissao_Grupo.Ide)
               ,SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Permissao_Id), SqlDbType.Int, permissaoId)
            };

            return convertBitwise_Permissao(db.get());
        }

        public static List<Entity.Permissao> listByGrupo(List<Entity.Permissao_Grupo> lo)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            // The group Ides go into an IN filter as strings written into the SQL text, which is
            // why no parameters are added.
            db.where = "(" + SqlFilter.inForString<int>(() => db.tbl.Grupo__Ide, lo.Select(i => i.Ide.ToString()).ToList()) + ")";
            db.param = new List<SqlParameter>()
            { };

            return convertBitwise_Permissao(db.list());
        }

        public static List<Entity.Permissao> listByGrupo(Entity.Permissao_Grupo selObj)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Grupo__Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Grupo__Ide), SqlDbType.UniqueIdentifier, selObj.Ide)
            };

            return convertBitwise_Permissao(db.list());
        }

        /// <summary>
        /// Builds one permission per screen, with Permissao_Id set to the screen's Codigo, and
        /// fills each from the group's stored rows. clearPermissoes takes precedence over checkAll.
        /// Without either flag the stored type is kept, and a screen with no stored row gets the
        /// type of a blank Permissao.
        /// </summary>
        public static List<Entity.Permissao> listPermissao(Guid ide, List<Entity.Tela> listTela, bool clearPermissoes = false, bool checkAll = false)
        {
            var listTelas = listTela;
            var listPermissao = new List<Entity.Permissao>();

            var permissao_Grupo = Permissao_GrupoBLL.get(ide);
            var permissoesAtual = listByGrupo(permissao_Grupo);

            foreach (var tela in listTelas)
            {
                var obj = new Entity.Permissao()
                { 
                    Permissao_Id = tela.Codigo,
                    Tela = tela
                };

                listPermissao.Add(obj);
            }

            if (listPermissao.Count > 0)
            {
                foreach (var item in listPermissao)
                {
                    // A screen with no stored permission is paired with a blank Permissao, so the
                    // code below never sees null.
                    var itemopriginal = permissoesAtual.Where(i => i.Permissao_Id.Equals(item.Permissao_Id)).FirstOrDefault() ?? new Permissao();

                    if (clearPermissoes)
                        item.Permissao_Tipo = (Entity.Permissao.Permissions.Nenhuma).toInt();
                    else if (checkAll)
                        item.Permissao_Tipo = convertCheckAllPermissao_Bitwise(item);
                    else
                        item.Permissao_Tipo = itemopriginal.Permissao_Tipo;

                    item.Grupo__Ide = permissao_Grupo.Ide;

                    // The Ide is copied from the matched row, or from the blank one when checkAll
                    // is set and nothing matched. Flags are unpacked only in this branch, so
                    // screens without a stored row (and without checkAll) keep the flag values
                    // they were created with.
                    if (checkAll || !itemopriginal.Ide.Equals(Guid.Empty))
                    {
                        item.Ide = itemopriginal.Ide;
                        convertBitwise_Permissao(item);
                    }
                }
            }

            return listPermissao;
        }

        /// <summary>
        /// Builds a two-level tree: one node per menu module and, under it, one node per sub-screen
        /// group. Leaves are the group's own Permissoes matched by screen, or blank permissions
        /// when no match exists. Screens whose module or sub-module is none are left out at every
        /// level.
        /// </summary>
        public static List<TreeListNode> montarTreeViewPermissao(Permissao_Grupo permissao_Grupo, List<Tela> listTelas, string filtro = "")
        {
            List<TreeListNode> listaGeral = new List<TreeListNode>();

            // Modules are deduplicated and ordered by their integer value, so tree order follows
            // the enum, not the screen list.
            foreach (var menuTela in listPermissao(permissao_Grupo.Ide, listTelas).Where(i => !i.Tela.MenuModuloTela.Equals(MenuModuloTela.none)).Select(i => i.Tela.MenuModuloTela).Distinct().OrderBy(o=> o.toInt()).ToList())
            {
                var permissaoTelaNode = new TreeListNode(new MenuModuloPermissaoCollection
                {
                    Nome = menuTela.toStringDescription()
                        
                }) 
                { 
                    Image = inserirImagensPermissaoTela(menuTela)
                };

                // listPermissao is called again for each module, which repeats the group lookup
                // and the database query per module.
                foreach (var menuSubTela in listPermissao(permissao_Grupo.Ide, listTelas).Where(i => i.Tela.MenuModuloTela.Equals(menuTela) && !menuTela.Equals(MenuModuloTela.none) && !i.Tela.MenuModuloSubTela.Equals(MenuModuloSubTela.none)).Select(i => i.Tela.MenuModuloSubTela).Distinct().ToList())
                {
                    var permissaoSubTela = new TreeListNode(new MenuModuloPermissaoCollection
                    {
                        Nome = menuSubTela.toStringDescription()
                    });

                    listTelas.Where(n => n.MenuModuloTela.Equals(menuTela) && n.MenuModuloSubTela.Equals(menuSubTela) && !n.MenuModuloTela.Equals(MenuModuloTela.none) && !n.MenuModuloSubTela.Equals(MenuModuloSubTela.none)).ToList()
                        .ForEach(i => permissaoSubTela.Nodes.Add(new TreeListNode(permissao_Grupo.Permissoes.Where(permissao => permissao.Permissao_Id.Equals((int)i)).FirstOrDefault() ?? new Permissao())));

                    permissaoTelaNode.Nodes.Add(permissaoSubTela);
                }

                listaGeral.Add(permissaoTelaNode);
            }

            return listaGeral;
        }

        /// <summary>
        /// Maps each menu module to a DevExpress SVG icon. Any module not listed, none included,
        /// gets the bell icon.
        /// </summary>
        public static ImageSource inserirImagensPermissaoTela(MenuModuloTela menuModuloTela)
        {
            if (menuModuloTela.Equals(MenuModuloTela.cadastro))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\Icon Builder\\Shopping_Store.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.produtos))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/Outlook Inspired/NewProduct.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.venda))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/Business Objects/BO_Sale.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.financeiro))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/Icon Builder/Business_DollarCircled.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.producao))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/Outlook Inspired/NewCustomer.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.relatorios))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/XAF/Action_Chart_Options.svg"));
            else if (menuModuloTela.Equals(MenuModuloTela.indicadores))
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/Chart/ChartType_Line.svg"));
            else
                return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages/XAF/Action_Bell.svg"));
        }

        /// <summary>
        /// Copies the four flags from the edited list onto the group's permissions with the same
        /// Permissao_Id. When several entries share an id, the last one wins. Permissao_Tipo is not
        /// changed here, so convertPermissao_Bitwise must run before saving.
        /// </summary>
        public static void atualizaListPermissao(Permissao_Grupo permissoesAtual, List<Permissao> permissoesAtualizada)
        {
            permissoesAtual.Permissoes.ForEach(permissaoOriginal =>
            {
                permissoesAtualizada.Where(p => p.Permissao_Id.Equals(permissaoOriginal.Permissao_Id)).ToList().ForEach(permissaoNova =>
                {
                    permissaoOriginal.Acessar = permissaoNova.Acessar;
                    permissaoOriginal.Gravar = permissaoNova.Gravar;
                    permissaoOriginal.Apagar = permissaoNova.Apagar;
                    permissaoOriginal.Permitir = permissaoNova.Permitir;
                });
            });
        }

        /// <summary>
        /// Unpacks each item in place and returns the same list, so callers get back the objects
        /// the DAL produced.
        /// </summary>
        private static List<Entity.Permissao> convertBitwise_Permissao(List<Entity.Permissao> lo)
        {
            foreach (var i in lo)
                convertBitwise_Permissao(i);

            return (lo);
        }

        /// <summary>
        /// Tests each bit separately. For example, Permissao_Tipo 11 (1+2+8) gives Acessar, Gravar
        /// and Permitir true and Apagar false.
        /// </summary>
        private static Entity.Permissao convertBitwise_Permissao(Entity.Permissao obj)
        {
            obj.Acessar = Convert.ToBoolean(1 & obj.Permissao_Tipo);
            obj.Gravar = Convert.ToBoolean(2 & obj.Permissao_Tipo);
            obj.Apagar = Convert.ToBoolean(4 & obj.Permissao_Tipo);
            obj.Permitir = Convert.ToBoolean(8 & obj.Permissao_Tipo);

            return (obj);
        }

        public static void del(Entity.Permissao obj)
        {
            // Without the bridge the row is deleted physically. With the bridge it is marked
            // Excluido and saved, so the deletion can still travel as an update. This method
            // checks BridgeOn, while save checks IsSyncBridge.
            if (!Entity.Login.get.BridgeOn)
            {
                DAL.PermissaoDAL db = new DAL.PermissaoDAL();

                db.where = "("+SqlFilter.equalOnlyField<int>(() => db.tbl.Ide)+")";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
                };

                db.del();
            }
            else
            {
                obj.Status = Util.Enumerators.Registro.Status.Excluido.toInt();
                save(obj);
            }
        }

        /// <summary>
        /// Deletes every permission row with no filter, through the DAL's delAll.
        /// </summary>
        public static void delAll()
        {
            var db = new DAL.PermissaoDAL();
            db.delAll();
        }

        /// <summary>
        /// Removes every permission of one group in a single delete, filtered by group Ide.
        /// </summary>
        public static void delByPermissaoGrupo(Entity.Permissao_Grupo obj)
        {
            DAL.PermissaoDAL db = new DAL.PermissaoDAL();

            db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Grupo__Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Grupo__Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            db.del();
        }

        /// <summary>
        /// Rebuilds Permissao_Tipo from the four flags. Because the value is reset to 0 first, the
        /// all-false branch leaves it at 0. For example, Acessar and Apagar give 1+4 = 5.
        /// </summary>
        public static void convertPermissao_Bitwise(Entity.Permissao selObj)
        {
            selObj.Permissao_Tipo = 0;
            if (!selObj.Acessar && !selObj.Gravar && !selObj.Permitir && !selObj.Apagar)
                selObj.Permissao_Tipo = 0;
            else
            {
                if (selObj.Acessar) selObj.Permissao_Tipo += 1;
                if (selObj.Gravar) selObj.Permissao_Tipo += 2;
                if (selObj.Permitir) selObj.Permissao_Tipo += 8;
                if (selObj.Apagar) selObj.Permissao_Tipo += 4;
            }
        }

        /// <summary>
        /// Grants every right the screen displays and writes the result to selObj as well as
        /// returning it. For example, a screen showing Acessar and Gravar only gives 3.
        /// </summary>
        public static int convertCheckAllPermissao_Bitwise(Entity.Permissao selObj)
        {
            selObj.Permissao_Tipo = 0;
            if (selObj.Tela.MostrarAcessar) selObj.Permissao_Tipo += 1;
            if (selObj.Tela.MostrarGravar) selObj.Permissao_Tipo += 2;
            if (selObj.Tela.MostrarPermitir) selObj.Permissao_Tipo += 8;
            if (selObj.Tela.MostrarApagar) selObj.Permissao_Tipo += 4;

            return selObj.Permissao_Tipo;
        }
    }
}
