/*
 * Builds the "Favoritos" menu from the logged-in user's favourites and builds the full report menu
 * with one module per MenuModulo value. Static favourites are looked up by report code and sorted
 * by module and submodule. Custom favourites are then loaded in one batch and appended after them.
 * All items are grouped under one submodule node per distinct submodule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Extensions;

namespace BLL.Reports
{
    public class MenuReportItemBLL
    {
        public static MenuReportModulo createMenuFavorito()
        {
            var items = new List<MenuReportItem>();
            var moduloSubList = new List<MenuModuloSub>();
            var result = new MenuReportModulo() {
                Nome = "Favoritos"
            };
            // Each favourite entry can point to a static report, through a nonzero RelatorioId, or
            // to a custom report, through a non-empty CustomReport__Ide, and both kinds are read
            // from this one list.
            var favoritos = FuncionarioRelatorioFavoritoBLL.list(Entity.Login.get.copyUser.Ide);
            foreach (var idReportStatico in favoritos.Where(i=> i.RelatorioId.isNotZero()).Select(i=> i.RelatorioId).ToList())
            {
                var item = MenuReportItem.getByCodigo(idReportStatico);
                items.Add(item);
            }
            // Sorting happens before the custom reports are appended, so custom items keep their
            // load order after the sorted static ones.
            items = items.OrderBy(i => i.MenuModulo).ThenBy(i=> i.MenuModuloSub).ToList();
            foreach (var item in items) moduloSubList.Add(item.MenuModuloSub);
            var customReports = CustomReportBLL.listByListIde(favoritos.Where(i => i.CustomReport__Ide.isNotEmpty()).Select(i => i.CustomReport__Ide).ToList());
            foreach (var customReport in customReports)
            {
                var item = MenuReportItem.getByCustomReport(customReport);
                items.Add(item);
                moduloSubList.Add(item.MenuModuloSub);
            }
            // Distinct keeps first occurrence, so submodule nodes follow the sorted static order
            // and then any new custom submodules; for example, submodule sequence B, B, A gives
            // the nodes B, A.
            foreach (var menuSub in moduloSubList.Distinct())
            {
                result.ItemFilho.Add(new MenuReportSubModulo() {
                    MenuModuloSub = menuSub,
                    Nome = menuSub.toStringDescription(),
                    ItemFilho = items.Where(i=> i.MenuModuloSub.Equals(menuSub)).ToList()
                });
            }
            return result;
        }

        /// <summary>
        /// Creates one module per enum value, in the order Enum.GetValues returns them.
        /// </summary>
        public static List<MenuReportModulo> createMenuReport() =>
            Enum.GetValues(typeof(MenuModulo)).Cast<MenuModulo>().Select(i => new MenuReportModulo(i)).ToList();
    }
}
