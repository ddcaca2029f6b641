/*
 * Builds a fixed report menu tree in three levels: a MenuReportModulo per module, holding
 * MenuReportSubModulo entries, each holding MenuReportItem entries. Building a module from its
 * MenuModulo value runs the whole chain. The constructor picks that module's list of sub-modules,
 * and createReportItens creates each sub-module and has it load its items through
 * MenuReportItem.getBySubModulo. At the module and sub-module levels, Codigo and Nome come from
 * the enum's integer value and description, passed to the shared MenuReportMaster constructor.
 */
using Entity.Reports.Enums;
using System.Collections.Generic;
using System.Linq;
using System;
using Util.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Entity.Reports
{
    /// <summary>
    /// Classe abstrata que colocará as propriedades pricipais para os menus
    /// </summary>
    public abstract class MenuReportMaster : IMenuReportMaster
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public MenuModuloSub MenuModuloSub { get; set; }

        /// <summary>
        /// Leaves MenuModuloSub unassigned, so it keeps the type's default value.
        /// </summary>
        public MenuReportMaster()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
        }

        public MenuReportMaster(int codigo, string nome)
        {
            this.Codigo = codigo;
            this.Nome = nome;
        }

        /// <summary>
        /// This is the only constructor that fills the base MenuModuloSub; neither menu class in
        /// this file calls it.
        /// </summary>
        public MenuReportMaster(int codigo, string nome, MenuModuloSub menuModuloSub)
        {
            this.Codigo = codigo;
            this.Nome = nome;
            this.MenuModuloSub = menuModuloSub;
        }
    }

    /// <summary>
    /// Módulos do sistema
    /// [1] COMERCIAL -> [2] Sub-Modulo
    /// [2] ESTOQUE -> [2] Sub-Modulo
    /// [3] CRM -> [2] Sub-Modulo
    /// [4] FINANCEIRO -> [2] Sub-Modulo
    /// </summary>
    public class MenuReportModulo : MenuReportMaster
    {
        public List<MenuReportSubModulo> ItemFilho { get; set; }

        /// <summary>
        /// Sums item counts over every sub-module, not the number of sub-modules. For example,
        /// sub-modules with 3, 0 and 2 items give "[5]", and a module whose sub-modules are all
        /// empty gives an empty string. It walks ItemFilho twice and throws if ItemFilho or any
        /// child list is null.
        /// </summary>
        public string getTotalItemFilho
        {
            get
            {
                return ItemFilho.Sum(i => i.ItemFilho.Count).isZero() ? string.Empty : $"[{ItemFilho.Sum(i => i.ItemFilho.Count)}]";
            }
        }
        public MenuReportModulo()
        {
            this.ItemFilho = new List<MenuReportSubModulo>();
        }

        /// <summary>
        /// Codigo and Nome come from the module's integer value and description. A module value
        /// other than the four handled leaves ItemFilho empty. Otherwise sub-modules are appended
        /// in the fixed order of the create method below.
        /// </summary>
        public MenuReportModulo(MenuModulo menuModulo) : base(menuModulo.toInt(), menuModulo.toStringDescription())
        {
            this.ItemFilho = new List<MenuReportSubModulo>();
            if (menuModulo.Equals(MenuModulo.COMERCIAL))
                createMenuComercial();
            else if (menuModulo.Equals(MenuModulo.ESTOQUE))
                createMenuEstoque();
            else if (menuModulo.Equals(MenuModulo.CRM))
                createMenuCrm();
            else if (menuModulo.Equals(MenuModulo.FINANCEIRO))
                createMenuFinanceiro();
        }

        private void createMenuComercial()
        {
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_PRODUTO));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_CLIENTE));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_COMISSAO));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_LUCRATIVIDADE));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_GRAFICO));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_MOVIMENTO));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_OS));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_ACERTO_EMPRESTIMO));
            ItemFilho.Add(createReportItens(MenuModuloSub.COMERCIAL_NOTA_FISCAL));
        }

        private void createMenuEstoque()
        {
            ItemFilho.Add(createReportItens(MenuModuloSub.ESTOQUE_INVENTARIO));
            ItemFilho.Add(createReportItens(MenuModuloSub.ESTOQUE_PRECO));
            ItemFilho.Add(createReportItens(MenuModuloSub.ESTOQUE_ENTRADA));
            ItemFilho.Add(createReportItens(MenuModuloSub.ESTOQUE_TRANSFERENCIA));
            ItemFilho.Add(createReportItens(MenuModuloSub.ESTOQUE_ACERTO_EMPRESTIMO));
            ItemFilho.Add(createReportItens(MenuModuloSub.PRODUTOS));
        }

        private void createMenuCrm() {
            ItemFilho.Add(createReportItens(MenuModuloSub.CRM_CADASTRO));
        }

        private void createMenuFinanceiro()
        {
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_CAIXA_DIARIO));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_MOVIMENTO_CAIXA));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_CONTA_PAGAR));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_CONTA_PAGAS));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_CREDITO));
            ItemFilho.Add(createReportItens(MenuModuloSub.FINANCEIRO_CONTA_BANCARIA));
        }

        /// <summary>
        /// Creates the sub-module and loads its items straight away, so every sub-module added to
        /// ItemFilho already carries its item list.
        /// </summary>
        MenuReportSubModulo createReportItens(MenuModuloSub moduloSub)
        {
            var item = new MenuReportSubModulo(moduloSub);
            item.createReportItem(moduloSub);
            return item;
        }
    }
    /// <summary>
    /// Sub-Modulos do sistema
    /// [1] COMERCIAL -> [*] Itens
    /// [2] ESTOQUEIS -> [*] Itens
    /// [3] CRMS -> [*] Itens
    /// [4] FINANCEIROS -> [*] Itens
    /// </summary>
    public class MenuReportSubModulo : MenuReportMaster
    {
        public List<MenuReportItem> ItemFilho { get; set; }

        /// <summary>
        /// This private property hides the public MenuModuloSub inherited from MenuReportMaster.
        /// The constructors here set only this one, so the inherited property stays at its default.
        /// </summary>
        MenuModuloSub MenuModuloSub { get; set; }
        public MenuReportSubModulo()
        {
            this.ItemFilho = new List<MenuReportItem>();
            this.MenuModuloSub = default(MenuModuloSub);
        }

        /// <summary>
        /// Sets Codigo and Nome but starts with no items; createReportItem has to be called
        /// afterwards, as createReportItens does.
        /// </summary>
        public MenuReportSubModulo(MenuModuloSub menuModuloSub) : base(menuModuloSub.toInt(), menuModuloSub.toStringDescription())
        {
            this.ItemFilho = new List<MenuReportItem>();
            this.MenuModuloSub = menuModuloSub;
        }

        public void createReportItem(MenuModuloSub menuModuloSub)
        {
            // Replaces the item list rather than appending, so calling it again discards earlier
            // items. The argument is not checked against the sub-module given to the constructor.
            this.ItemFilho = MenuReportItem.getBySubModulo(menuModuloSub);
        }
    }
}
