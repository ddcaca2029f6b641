/*
 * Ties each movement-grid window to one of five base kinds through enum aliases, and getIdeDefault
 * returns a fixed Guid for that kind. The class also carries the list of fields chosen for the
 * window. WindowsType is set at construction and read on each call, so the Guid follows any later
 * change. Fields starts empty and grows through addFieldItem, which runs the item's check before
 * adding it.
 */
using System;
using System.Collections.Generic;

namespace Entity.Configs
{
    public class MovimentoConfig
    {
        /// <summary>
        /// The five base members take 0 to 4. Aliases such as CONTA_PAGAR and RECEBIVEIS equal
        /// their bases, so they get the same Guid.
        /// </summary>
        public enum WINDOWS_MOVIMENTO_CONFIG
        {
            PADRAO,
            HISTORICO_PRODUTO,
            SAIDAS_VIEW,
            RecebiveisView,
            ContaPagarView,
            CONTA_PAGAR = ContaPagarView,
            CONTA_PAGAR_CONFIG = ContaPagarView,
            RECEBIVEIS = RecebiveisView,
            RecebiveisViewConfig = RecebiveisView,
            // MibeVio's sales list and its layout set-up.
            SAIDA = SAIDAS_VIEW, SaidasView = SAIDAS_VIEW,
            // The product window's 200mm/80mm grid; its movement history is the product history's.
            PRODUTO_200mm_80mm,
            Movimentar = HISTORICO_PRODUTO
        }

        /// <summary>
        /// Guid.Parse accepts both the lower-case and the upper-case texts used here.
        /// </summary>
        private Guid ideDefaultHistoricoProduto = Guid.Parse("a8f78ad9-e01d-46c8-a516-4a9d51d3551a");
        private Guid ideDefaultSaidasView = Guid.Parse("1afc68bb-7ad6-496f-a28f-bd6262c1711f");
        private Guid ideDefaultPadrao = Guid.Parse("e580d514-3cd4-4a97-a21f-1fbf915f1140");
        private Guid ideRecebiceisView = Guid.Parse("69CFC5BB-2540-4C4E-B6DF-1EA1BD98C6B8");
        private Guid ideContaPagarView = Guid.Parse("47BEEF6A-B215-421F-B367-57A27186C499");

        public WINDOWS_MOVIMENTO_CONFIG WindowsType { get; set; }
        /// <summary>
        /// Each Equals compares enum values, so an alias matches its base. Example: Movimentar
        /// equals HISTORICO_PRODUTO (1) and returns ideDefaultHistoricoProduto, while PADRAO and
        /// any value without a branch get ideDefaultPadrao.
        /// </summary>
        public Guid getIdeDefault()
        {
            if (WindowsType.Equals(WINDOWS_MOVIMENTO_CONFIG.HISTORICO_PRODUTO)) return ideDefaultHistoricoProduto;
            else if (WindowsType.Equals(WINDOWS_MOVIMENTO_CONFIG.SAIDAS_VIEW)) return ideDefaultSaidasView;
            else if (WindowsType.Equals(WINDOWS_MOVIMENTO_CONFIG.RecebiveisView)) return ideRecebiceisView;
            else if (WindowsType.Equals(WINDOWS_MOVIMENTO_CONFIG.ContaPagarView)) return ideContaPagarView;
            else return ideDefaultPadrao;
        }

        public List<LayoutImpressaoField> Fields { get; set; }

        public MovimentoConfig(WINDOWS_MOVIMENTO_CONFIG tipo)
        {
            this.WindowsType = tipo;
            this.Fields = new List<LayoutImpressaoField>();
        }


        /// <summary>
        /// The item's check runs before Add, so an item that makes it throw never enters Fields.
        /// </summary>
        public void addFieldItem(LayoutImpressaoField obj)
        {
            obj.isValidItem();
            this.Fields.Add(obj);
        }
    }
}
