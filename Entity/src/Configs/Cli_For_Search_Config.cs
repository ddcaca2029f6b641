/*
 * Maps each search-window name to one of seven base kinds through enum aliases, and gives each
 * kind a fixed default Guid. It also carries the list of fields chosen for that window. The kind
 * is set at construction, but getIdeDefault reads WindowsType on every access, so changing
 * WindowsType later changes the Guid returned. Fields grow through addFieldItem, which runs the
 * item's own check first.
 */
using System;
using System.Collections.Generic;

namespace Entity.Configs
{
    public class Cli_For_Search_Config
    {
        /// <summary>
        /// Only the first seven members get their own numbers, 0 to 6 in order. Every other member
        /// is declared equal to one of them, so at run time it is the same value and is matched by
        /// that base member's case in getIdeDefault. Example: VENDA_RAPIDA equals PDV (2) and
        /// yields ideDefaultPdv.
        /// </summary>
        public enum WINDOWS_CLI_FOR_SEARCH
        {
            CRM_VIEW,
            SAIDAS,
            PDV,
            GOURMET,
            GOURMET_OUTROS,
            OUTROS,
            PADRAO,
            // The PDV's names for its own search and for the sales one.
            FRENTE_CAIXA = PDV, VENDA_RAPIDA = PDV, Saida = SAIDAS,
            // Gourmet's: its customer searches, its other inputs and config window, the supplier search.
            PRINCIPAL = GOURMET, SEARCH = GOURMET, INPUT_UNIFICADO = GOURMET_OUTROS, TELA_CONFIG_GOURMET = GOURMET_OUTROS, FORNECEDOR = OUTROS,
            // The stock windows' supplier, carrier and seller searches and the branch's partner search.
            ENTRADA = OUTROS, ENTRADAS = OUTROS, ENTRADA_ESTOQUE_SEARCH = OUTROS, ENTRADA_FRETE = OUTROS, ESTOQUE_ENTRADA_NOTA = OUTROS, Comprar = OUTROS,
            CLI_FOR_UI = OUTROS, PRODUTOUI = OUTROS, TRANSFERENCIA = OUTROS,
            /// <summary>
            /// These names, like NENHUMA and FORM below, equal PADRAO (6), which has no case of its
            /// own and falls to the default branch.
            /// </summary>
            Nenhum = PADRAO, PESSOA = PADRAO, CLIENTE_ADD_ALTER_ATIVAR_DEVOLVOLUCAO = PADRAO,
            // The financial windows' customer and supplier searches.
            BUSCA_RECEBIVEIS = OUTROS,
            CAIXA_GERENCIAL = OUTROS,
            CHEQUE_RECEBIVEIS = OUTROS,
            CLIENTE_COBRANCA = OUTROS,
            CLI_FOR_WINDOW_FIADA = OUTROS,
            CONTAS_A_PAGAR = OUTROS,
            CONTA_PAGAR_CHEQUE = OUTROS,
            Conta_Pagar_Rel = OUTROS,
            CreditoUI_Lancar = OUTROS,
            FIN_RECEBIVEIS = OUTROS,
            Financeiro__Cadastro__TituloUI = OUTROS,
            LOJA = OUTROS,
            Movimentos_Financeiros = OUTROS,
            PAINEL_CLIENTE = OUTROS,
            RECEBIVEIS = OUTROS,
            Recebiveis = OUTROS,
            Relatorios_Useful = OUTROS,
            WINDOWS_CLI_FOR_SEARCH_CLI_FOR_FINANCEIRO_RECEBIVEIS_MANUTENCAO = OUTROS,
            Windows_Cli_For_Search_Contas_Pagar = OUTROS,
            NENHUMA = PADRAO,
            // MibeVio's sale-side searches (sale window, loans, sales search), its PDV and Gourmet sale searches, the customer register's, and the reports' and freight's.
            COMERCIAL_CLIENTE = SAIDAS, COM_PARAMETRO = SAIDAS, VENDA = SAIDAS, PROCURAR_DESTINATARIO = SAIDAS, MOVIMENTO_VENDA = SAIDAS, SAIDA = SAIDAS,
            COMERCIAL_SAIDA_PDV = PDV, RECEBIMENTO_PDV = PDV, COMERCIAL_SAIDA_GOURMET = GOURMET,
            CRM = CRM_VIEW, CADASTRO_CLI_FOR_SEARCH = PDV, Normal = PADRAO,
            SEARCH_CLI = OUTROS, CONFIGURACAO = OUTROS, TODOS = OUTROS, SAIDAS_1 = SAIDAS, COMERCIAL = SAIDAS,
            FORM = PADRAO,
        }

        /// <summary>
        /// One Guid per base kind, parsed from fixed text whenever an instance is created and read
        /// only through getIdeDefault.
        /// </summary>
        private Guid ideDefaultCrmView = Guid.Parse("3df3a87c-e822-411f-b3ea-350c96bdeb57");
        private Guid ideDefaultSaidas = Guid.Parse("826658fc-d524-4b8b-87f4-4c84b867e5c3");
        private Guid ideDefaultPdv = Guid.Parse("9d1186a8-9a42-4547-a167-9e973dcd4725");
        private Guid ideDefaultGourmet = Guid.Parse("2f28f993-a89a-4218-9398-0970e9cf750d");
        private Guid ideDefaultGourmetOutros = Guid.Parse("2b2f1cb3-e030-4f0d-9446-6560f9449f44");
        private Guid ideDefaultOutros = Guid.Parse("999a8dc8-7007-43d6-a1ac-3184c6743a6a");
        private Guid ideDefaultPadrao = Guid.Parse("e69d1f10-9b9a-4623-84b6-1444a40d8e9f");

        public WINDOWS_CLI_FOR_SEARCH WindowsType { get; set; }

        /// <summary>
        /// Switches on the current WindowsType. PADRAO and any number outside 0 to 5, such as a
        /// cast 99, reach the default and return ideDefaultPadrao. The private setter has an empty
        /// body, so a value given to it is dropped and the result is always derived.
        /// </summary>
        public Guid getIdeDefault
        {
            get
            {
                switch (WindowsType)
                {
                    case WINDOWS_CLI_FOR_SEARCH.CRM_VIEW: return ideDefaultCrmView;
                    case WINDOWS_CLI_FOR_SEARCH.SAIDAS: return ideDefaultSaidas;
                    case WINDOWS_CLI_FOR_SEARCH.PDV: return ideDefaultPdv;
                    case WINDOWS_CLI_FOR_SEARCH.GOURMET: return ideDefaultGourmet;
                    case WINDOWS_CLI_FOR_SEARCH.GOURMET_OUTROS: return ideDefaultGourmetOutros;
                    case WINDOWS_CLI_FOR_SEARCH.OUTROS: return ideDefaultOutros;
                    default: return ideDefaultPadrao;
                }
            }
            private set { }
        }

        public List<LayoutImpressaoField> Fields { get; set; }

        /// <summary>
        /// Fields starts empty, so addFieldItem can be called right after construction.
        /// </summary>
        public Cli_For_Search_Config(WINDOWS_CLI_FOR_SEARCH tipo)
        {
            this.WindowsType = tipo;
            this.Fields = new List<LayoutImpressaoField>();
        }


        public void addFieldItem(LayoutImpressaoField obj)
        {
            // The check runs before Add, so an item that makes it throw never enters Fields.
            obj.isValidItem();
            this.Fields.Add(obj);
        }
    }
}
