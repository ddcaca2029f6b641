/*
 * Builds a fixed catalog of screens and permission switches, each one a static instance of this
 * class with a numeric code, a display name, four flags for access, save, delete and allow, and a
 * menu module and sub-area. The protected constructor adds every instance to a shared code-keyed
 * dictionary and to an ordered list. The implicit conversions from int and string search those
 * collections, and the conversions to int and string read the code and the name back out. A sorted
 * copy, a padded code-plus-name label and audit-text builders sit on top. The two nested enums are
 * not read by the registry.
 */
using Entity.Reports.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Catalog of screens and permission switches. Each static instance below registers itself in
    /// both the code dictionary and the list as soon as the type is initialized. Instances that
    /// come back from serialization, or that are built with the public constructor, are separate
    /// objects that are not registered. Compare entries by Codigo, not by reference.
    /// </summary>
    [Serializable]
    public class Tela
    {
        /// <summary>
        /// This must stay declared above every static instance. Static fields are initialized in
        /// text order, so if an instance came first, the protected constructor would call Add on a
        /// null dictionary and the type initializer would fail.
        /// </summary>
        protected static readonly IDictionary<int, Tela> values = new Dictionary<int, Tela>();
        /// <summary>
        /// This follows the same ordering rule as the dictionary above. It holds entries in
        /// declaration order, not code order; for example, 72 comes before 71. It is a public,
        /// mutable list, so anything added or removed here is not reflected in the dictionary.
        /// </summary>
        public static List<Tela> Telas = new List<Tela>();
        /// <summary>
        /// The dictionary key is copied from the constructor argument once, so assigning Codigo
        /// later does not move the entry. For example, setting Classe.Codigo to 999 leaves (Tela)7
        /// returning that same object, now reporting code 999, while (Tela)999 still returns null.
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Name lookups and TelasOrderByNome read Nome on every call, so a renamed entry is found
        /// by its new name at once. For example, after Classe is renamed, (Tela)"Classes" returns
        /// null unless some other entry carries that text.
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// The four Mostrar flags are filled from the constructor's booleans in the same order:
        /// access, save, delete, allow. Nothing in this class reads them, so any effect they have
        /// comes from the code that builds screens or permission lists from the catalog.
        /// </summary>
        public bool MostrarAcessar { get; set; }
        public bool MostrarGravar { get; set; }
        public bool MostrarApagar { get; set; }
        /// <summary>
        /// MostrarPermitir is true on the allow-style entries, such as Cancelar_NFe (24), and false
        /// on plain screens such as Produto (15). A few entries, such as 114, combine it with the
        /// access flag.
        /// </summary>
        public bool MostrarPermitir { get; set; }
        /// <summary>
        /// The module and sub-area are stored exactly as passed. Nothing checks that a sub-area
        /// belongs to its module, so pairs such as Outros with OutrosPDV stay consistent only
        /// because each declaration below is written that way.
        /// </summary>
        public MenuModuloTela MenuModuloTela { get; set; }
        public MenuModuloSubTela MenuModuloSubTela { get; set; }

        /// <summary>
        /// This constructor does not register the instance, so the conversions and lists never see
        /// an object built here.
        /// </summary>
        public Tela() { }

        /// <summary>
        /// This is the only path that registers an entry. Codes must be unique: a repeated code
        /// makes Dictionary.Add throw, which fails the whole type initializer, and every later use
        /// of Tela then throws TypeInitializationException. Subclasses that call this constructor
        /// register into the same shared maps.
        /// </summary>
        protected Tela(int codigo, string nome, bool acessar, bool gravar, bool apagar, bool permitir, MenuModuloTela menuModuloTela, MenuModuloSubTela menuModuloSubTela)
        {
            // Every property is assigned before the two registration calls. By the time the entry
            // enters either collection it is complete, so a lookup made later during
            // initialization never sees a half-filled entry.
            Codigo = codigo;
            Nome = nome;
            MostrarAcessar = acessar;
            MostrarGravar = gravar;
            MostrarApagar = apagar;
            MostrarPermitir = permitir;
            MenuModuloTela = menuModuloTela;
            MenuModuloSubTela = menuModuloSubTela;
            // The dictionary add runs before the list add, so a duplicate code throws before Telas
            // grows. With unique codes, both collections hold the same objects: the dictionary
            // keyed by code, and the list in declaration order.
            values.Add(codigo, this);
            // Telas is filled here and nowhere else in this class. Its count matches the
            // dictionary's only while outside code leaves the public list alone.
            Telas.Add(this);
        }

        /// <summary>
        /// A null Tela throws NullReferenceException here instead of converting to 0.
        /// </summary>
        public static implicit operator int(Tela tela)
        {
            // Because this conversion is implicit, a Tela passed where an int is expected becomes
            // its code with no cast. For example, Classe becomes 7 and Modulo_Gourmet becomes 100.
            return tela.Codigo;
        }

        /// <summary>
        /// An unknown code returns null rather than throwing, so callers must check the result
        /// before using it.
        /// </summary>
        public static implicit operator Tela(int codigo)
        {
            Tela tela;
            // TryGetValue leaves tela null when the code is absent, and that null is returned
            // unchanged. For example, (Tela)71 returns OrdemProducao even though it is declared
            // after code 72, and (Tela)4 returns null because no entry here uses code 4.
            values.TryGetValue(codigo, out tela);
            return tela;
        }

        /// <summary>
        /// This uses Nome, so converting a registered Tela to a string and back finds the entry
        /// with that name.
        /// </summary>
        public static implicit operator string(Tela val)
        {
            return val == null ? null : val.Nome;
        }

        /// <summary>
        /// The match is exact apart from case, using the current culture, with no trimming. For
        /// example, "Gerenciamento de Cemitério - Jardins " only matches with its trailing space.
        /// When two names differ only by case, the winner depends on the dictionary's enumeration
        /// order.
        /// </summary>
        public static implicit operator Tela(string nome)
        {
            // Returning early matters because the lambda below calls Equals on nome. Without this
            // check, a null name would throw NullReferenceException instead of yielding null.
            if (nome == null) return null;

            // FirstOrDefault walks the registered entries until one matches, so a miss costs a
            // pass over the whole catalog. For example, "cfop" finds CFOP (14) because case is
            // ignored. "Familias" finds nothing, because ignoring case does not ignore the accent
            // in "Famílias".
            return values.Values.FirstOrDefault(item => nome.Equals(item.Nome, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// This builds a new sorted copy on every call, using the current culture's default string
        /// comparison. Entries with equal names keep their declaration order.
        /// </summary>
        public static List<Tela> TelasOrderByNome
        {
            get
            {
                // The sort reads Telas, not the dictionary. Anything added straight to the public
                // list therefore appears here even though lookups by code or name never find it.
                // Since whole names are compared, entries whose names begin with "PDV - " sort
                // next to each other, as do those beginning with "Gourmet".
                return Telas.OrderBy(o => o.Nome).ToList();
            }
        }

        public string logAcessou()
        {
            // The text is fixed and reads no field. Produto, Caixa and every other entry therefore
            // produce the identical access message.
            return "Entrou na tela";
        }

        /// <summary>
        /// A null codigo throws NullReferenceException here instead of logging an empty value.
        /// </summary>
        public string logGravou(string codigo)
        {
            // codigo is already a string, so ToString returns the same text. For example, "15"
            // gives "Gravou registro: 15".
            return "Gravou registro: " + codigo.ToString();
        }

        /// <summary>
        /// This works like logGravou with a different prefix: "15" gives "Apagou registro: 15", and
        /// a null codigo throws NullReferenceException from the ToString call.
        /// </summary>
        public string logApagou(string codigo)
        {
            return "Apagou registro: " + codigo.ToString();
        }

        /// <summary>
        /// The description comes back exactly as given, null or empty included. This overload never
        /// throws, and its result does not depend on which entry it is called on.
        /// </summary>
        public string logPermitiu(string desc)
        {
            return desc;
        }

        /// <summary>
        /// Only Liberar_Venda has a fixed audit text. Every other entry throws, so callers of other
        /// permission switches must use the overload that takes a description.
        /// </summary>
        public string logPermitiu()
        {
            // The check compares codes, not references. An unregistered Tela built with the public
            // constructor and given Codigo 52 also returns "Liberou saída", because 52 is
            // Liberar_Venda's code.
            if (Codigo == Liberar_Venda.Codigo)
                return "Liberou saída";

            // For example, calling this on Cancelar_NFe (24) reaches this line and throws
            // ExceptionFP. A default-constructed Tela with Codigo 0 also reaches it.
            throw new ExceptionFP("Não foi possível identificar a permissão");
        }

        /// <summary>
        /// The code is zero-padded to at least three digits. For example, code 7 gives "007 -
        /// Classes" and code 1000 gives "1000 - …". A zero code drops the prefix but keeps the
        /// leading space, giving " " + Nome.
        /// </summary>
        public string getCodigoNome
        {
            get
            {
                // Format D3 pads to at least three digits but never cuts digits. Code 71 gives
                // "071 - Ordem de produção", code 100 gets no padding, and code 162 gives "162 -
                // Gerenciamento de Cemitério - Jardins " with its trailing space kept.
                return (Codigo.isZero() ? string.Empty : Codigo.ToString("D3") + " -") + " " + Nome;
            }
        }

        /// <summary>
        /// Neither nested enum is read by the registry. With no explicit values, GERAL is 0 and
        /// ConfigRapida is 1. As Tela codes, (Tela)0 would give null and (Tela)1 would give
        /// Funcionario, so these numbers do not identify catalog entries.
        /// </summary>
        public enum TELA : int
        {
            GERAL,
            // The XML bot's own settings (last export, last pending check).
            ConfigRapida
        }

        /// <summary>
        /// EXPORT_XML is 0 and BOT_VERIFICAR_PENDENCIAS is 1. The trailing comma after the last
        /// member is legal and changes nothing. Adding a member above an existing one would shift
        /// the number of every member after it.
        /// </summary>
        public enum CONFIGS : int
        {
            EXPORT_XML,
            BOT_VERIFICAR_PENDENCIAS,
        }

        /// <summary>
        /// The boolean arguments are, in order: offers access, offers save, offers delete, offers
        /// allow. Screen entries usually set the first three. Switch entries set only the last.
        /// </summary>
        public static readonly Tela Funcionario = new Tela(1, "Cadastro de Funcionários", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        /// <summary>
        /// Code 2 offers access and save but not delete. getCodigoNome gives "002 - Cadastro de
        /// Filiais", since single-digit codes get two leading zeros.
        /// </summary>
        public static readonly Tela Filial = new Tela(2, "Cadastro de Filiais", true, true, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        /// <summary>
        /// A case-insensitive lookup such as (Tela)"gerenciar operações" finds this entry.
        /// "Gerenciar Operacoes", without the cedilla and tilde, does not, because the comparison
        /// ignores case only.
        /// </summary>
        public static readonly Tela Operacao = new Tela(3, "Gerenciar Operações", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesOperacao);
        /// <summary>
        /// Code 4 is skipped between Operacao and this entry. The codes therefore do not form an
        /// unbroken run from 1, and (Tela)4 returns null. This entry offers access only, with no
        /// save or delete.
        /// </summary>
        public static readonly Tela RelatorioLog = new Tela(5, "Relatório de log", true, false, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        /// <summary>
        /// This entry offers access, save and delete under CRM with CRMClienteFornecedor. Cliente
        /// (389) and Fornecedor (390) later use the same module pair but offer save and delete
        /// without access.
        /// </summary>
        public static readonly Tela ClienteFornecedor = new Tela(6, "Cadastro de clientes ou fornecedores", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// Codes 7 to 15, from Classe through Produto, all share Estoque with EstoqueProdutos and
        /// offer access, save and delete. The allow-only "Não permite visualizar" entries for
        /// several of them appear much later, in the 277 to 290 run.
        /// </summary>
        public static readonly Tela Classe = new Tela(7, "Classes", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Subclasse = new Tela(8, "Subclasses", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Grupo = new Tela(9, "Grupos", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Familia = new Tela(10, "Famílias", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Tamanho = new Tela(11, "Tamanhos", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Cor = new Tela(12, "Cores", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela ClasseImposto = new Tela(13, "Classe de Imposto", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela CFOP = new Tela(14, "CFOP", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Produto = new Tela(15, "Produtos", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// Entradas opens the EstoqueEntradas sub-area with full screen flags. Later entries in
        /// that sub-area, such as 105 and 142, are allow-only switches.
        /// </summary>
        public static readonly Tela Entrada = new Tela(16, "Entradas", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        /// <summary>
        /// The display name repeats the field name, underscore included. A name lookup must pass
        /// "NFe_WebServices" exactly; putting a space in place of the underscore finds nothing.
        /// </summary>
        public static readonly Tela NFe_WebServices = new Tela(17, "NFe_WebServices", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        /// <summary>
        /// Saídas offers access and save without delete. A separate allow-only entry, Apagar_Saida
        /// (27), sits in the same ComercialSaidas sub-area.
        /// </summary>
        public static readonly Tela Saida = new Tela(18, "Saídas", true, true, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Caixa = new Tela(19, "Cadastro de Caixa", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela Banco = new Tela(20, "Banco", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela AdministradoraCartao = new Tela(21, "Administradora de Cartão", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Servidor_Email = new Tela(22, "Servidor de E-mail", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        /// <summary>
        /// Access only: both the save and delete flags are false. This is the same pattern used by
        /// most report and configuration entries below, such as 33 and 42.
        /// </summary>
        public static readonly Tela Configurar_Impressora = new Tela(23, "Configurar impressora", true, false, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        /// <summary>
        /// This is the first entry whose three screen flags are all false and whose allow flag
        /// alone is true. Calling logPermitiu() with no description on it throws, so its audit text
        /// has to come from the string overload.
        /// </summary>
        public static readonly Tela Cancelar_NFe = new Tela(24, "Cancelar NF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Cancelar_NFCe = new Tela(25, "Cancelar NFC-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Desefetivar_Saida = new Tela(26, "Desefetivar Saída", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Apagar_Saida = new Tela(27, "Apagar Saída", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Levels 1 to 3 of the chart of accounts are three separate entries with consecutive codes
        /// 28 to 30, all under FinanceiroContasPagar. For example, getCodigoNome gives "028 - Plano
        /// de Contas - Nível 1".
        /// </summary>
        public static readonly Tela PlanoConta1 = new Tela(28, "Plano de Contas - Nível 1", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela PlanoConta2 = new Tela(29, "Plano de Contas - Nível 2", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela PlanoConta3 = new Tela(30, "Plano de Contas - Nível 3", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela Saida_Config = new Tela(31, "Configurar tela de saída", true, true, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Caixa_Mov = new Tela(32, "Movimentação de caixa", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela RelatorioCaixaDiario = new Tela(33, "Relatório de caixa diário", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela Conta_Pagar = new Tela(34, "Lançar Contas a Pagar", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        /// <summary>
        /// Its sub-area is FinanceiroRecebiveis, while Conta_Pagar (34) sits under
        /// FinanceiroContasPagar. Any grouping by sub-area follows this argument, not the field or
        /// display name.
        /// </summary>
        public static readonly Tela Conta_Pagar_Manutencao = new Tela(35, "Manutenção contas a pagar, recebíveis e carnê rápido", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Conta_Pagar_Rel = new Tela(36, "Relatórios Contas a Pagar", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela Recebiveis_Lanc = new Tela(37, "Lançar Recebíveis", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Recebiveis_Manutencao = new Tela(38, "Manutenção Recebíveis", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Recebiveis_Rel = new Tela(39, "Relatórios Recebíveis", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela Informar_Serial = new Tela(40, "Informar Seriais", true, false, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela Tabela_Preco = new Tela(41, "Tabela Preço", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Venda_Rapida_Config = new Tela(42, "Configurar tela de Venda Rápida", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Contagem_Estoque_Rapida = new Tela(43, "Contagem de estoque rápida", true, false, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Relatorio_Estoque = new Tela(44, "Relatórios de estoque", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosEstoque);
        public static readonly Tela Relatorio_NFe = new Tela(45, "Relatórios de Notas Fiscais", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        /// <summary>
        /// This is allow-only under ComercialSaidas. Like every such entry other than code 52, it
        /// needs the string overload of logPermitiu to produce audit text.
        /// </summary>
        public static readonly Tela NFe_ExportXML = new Tela(46, "Exportar XML", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Its name is code 90's name with " no fechamento" appended. Name lookups match whole
        /// strings, so neither name finds the other entry.
        /// </summary>
        public static readonly Tela RelatorioResumoCaixaPdvGourmetNoFechamento = new Tela(47, "Relatório de Resumo de Caixa (PDV/Gourmet) no fechamento", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Saida_Rel_Vendas = new Tela(48, "Relatórios de vendas por produtos", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        public static readonly Tela NaoPermiteVisualizarLayoutCarne = new Tela(49, "Não permite visualizar layout carnê", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela Permite_Retirar_Item_Saida = new Tela(50, "Permite retirar itens adicionados nas telas de saídas", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Permite_Fechar_Saida = new Tela(51, "PDV - Permite fechar telas de saídas (não funciona com Delivery)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// Code 52 is the one entry that logPermitiu() answers with fixed text, because that method
        /// reads Liberar_Venda.Codigo. Changing the code here changes what the method compares
        /// against.
        /// </summary>
        public static readonly Tela Liberar_Venda = new Tela(52, "Permite liberar vendas", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Saida_Rel_Vendas_Cliente = new Tela(53, "Relatórios de vendas por cliente", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        /// <summary>
        /// Despite a name that reads like a switch, this entry uses the access flag alone rather
        /// than the allow flag. Code 123 follows the same pattern.
        /// </summary>
        public static readonly Tela Configurar_Telas = new Tela(54, "Pode configurar telas", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Rel_Comissoes = new Tela(55, "Relatórios de comissões", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        public static readonly Tela Saida_Rel_Lucratividade = new Tela(56, "Relatórios de lucratividade", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        public static readonly Tela CEST = new Tela(57, "CEST", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Carne_Rapido = new Tela(58, "Manutenção Recebíveis - Carnê Rápido", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Carne_Rapido_Config = new Tela(59, "Configurar tela de Carnê Rápido", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Grupo_Mala_Direta = new Tela(60, "Grupo Mala Direta", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Config_Etiq_Mala_Direta = new Tela(61, "Configuração de etiquetas de mala direta", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela Print_Etiquetas_MalaDireta = new Tela(62, "Impressão etiquetas mala direta", true, false, false, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Rel_Cad_Cliente = new Tela(63, "Relatório cadastro de clientes ou fornecedores", true, false, false, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Tabela_Preco_Config_Custo = new Tela(64, "Configuração tabela de custo padrão", true, true, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Credito_Cliente = new Tela(65, "Lançamento de crédito clientes ou fornecedores", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCredito);
        public static readonly Tela Rel_Credito_Cliente = new Tela(66, "Relatórios de crédito clientes ou fornecedores", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela ICMS_UFs = new Tela(67, "Cadastro ICMS de UF dos destinatários", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela ICMS_UFs_Import = new Tela(68, "Importar ICMS de UF dos destinatários", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Cidades = new Tela(69, "Cadastro de cidades", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// Composição opens the EstoqueProducao sub-area. OrdemProducao (71), Desagregacao (235)
        /// and Desagregacao_Config (236) join it later, along with several allow-only entries.
        /// </summary>
        public static readonly Tela Composicao = new Tela(70, "Cadastro de composição", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        /// <summary>
        /// Codes 72 and 71 are declared out of numeric order. Telas keeps this declaration order,
        /// while lookups by code are unaffected.
        /// </summary>
        public static readonly Tela Forma_Pagamento = new Tela(72, "Cadastro de Forma Pagamento", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela OrdemProducao = new Tela(71, "Ordem de produção", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela Venda_Rapida_PDV_Config = new Tela(73, "Configurar tela de Venda Rápida PDV", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Setor = new Tela(74, "Cadastro de setor", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Transformar_Orc_Vnd = new Tela(75, "Permite transformar orçamento em venda", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Cadastro de Mesa (76) and Cadastro de Mesa em sequencia (216) are distinct whole
        /// strings. A lookup for one never returns the other, even though one name starts with the
        /// other.
        /// </summary>
        public static readonly Tela Mesa = new Tela(76, "Cadastro de Mesa", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Marca = new Tela(77, "Cadastro de Marcas", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Unidade = new Tela(78, "Cadastro de Unidades", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Classificacao_Mercadologica = new Tela(79, "Cadastro de Classificação Mercadológica", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Caixas_Abertos = new Tela(80, "Consulta de caixas abertos", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela Fechamento_Caixa = new Tela(81, "Fechamento de caixa", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Adicional_Produto = new Tela(82, "Adicional de Produto", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Adicional_C_Mercadologica = new Tela(83, "Adicional de Classificação Mercadológica", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// Names beginning "PDV - " are grouped only by that text prefix in TelasOrderByNome. Their
        /// sub-area is set separately, and this one uses OutrosPDV.
        /// </summary>
        public static readonly Tela Excluir_Ultimo_Produto_PDV = new Tela(84, "PDV - Permite excluir o último produto lançado", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Favorito = new Tela(85, "Produtos favoritos", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Config_Gourmet = new Tela(86, "Gourmet - Configuração", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Permite_Abrir_Gaveta_PDV = new Tela(87, "PDV - Permite abrir gaveta", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// The flags cannot tell a granting switch from a denying one. This "Não permite" entry and
        /// a "Permite" entry such as 87 carry the same four values, so any reversal of meaning
        /// lives in the code that checks them.
        /// </summary>
        public static readonly Tela Nao_Permite_Consulta_Produtos_PDV = new Tela(88, "PDV - Não permite consultar produtos", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Rel_Gerencial_PDV = new Tela(89, "PDV - Relatório gerencial", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela RelatorioResumoCaixaPdvGourmet = new Tela(90, "Relatório de Resumo de Caixa (PDV/Gourmet)", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Enviar_Contingencia_NFCe = new Tela(91, "Gerenciar notas em contingência", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Retirada_Caixa (92) and Creditar_Caixa (93) are independent allow-only switches under
        /// OutrosPDV. Holding one implies nothing about the other in this catalog.
        /// </summary>
        public static readonly Tela Retirada_Caixa = new Tela(92, "Permitir retirada do caixa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Creditar_Caixa = new Tela(93, "Permitir creditar caixa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela InutilizarNF = new Tela(94, "Inutilizar Notas Fiscais", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Nao_Permite_Gerar_XML_Automatico = new Tela(95, "Não permite executar Bot para procedimento de Exportação dos XML", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela Carga_Tributaria = new Tela(96, "Cadastro de Cargas Tributarias", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Nao_Permite_Recebimento = new Tela(97, "Não permite recebimento de vendas", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Analise_lucratividade = new Tela(98, "Análise de lucratividade", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Cancela_Recebimento_Gourmet = new Tela(99, "Gourmet - Cancelar Recebimento no PDV", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// Code 100 is the first with three digits of its own, so getCodigoNome adds no padding:
        /// "100 - Gourmet - Módulo". It offers access only.
        /// </summary>
        public static readonly Tela Modulo_Gourmet = new Tela(100, "Gourmet - Módulo", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// The Mesa and Pedido forms of the cancel-item switches are separate codes: 101 and 103
        /// for Mesa, 169 and 170 for Pedido. They are told apart only by the suffix of the display
        /// name.
        /// </summary>
        public static readonly Tela Cancelar_Ultimo_Item_Gourmet_Mesa = new Tela(101, "Gourmet - Permite cancelar último item adicionado - Mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Fecha_Mesa_Nao_Efetivada_Gourmet = new Tela(102, "Gourmet - Permite cancelar mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Cancelar_Qualquer_Item_Gourmet_Mesa = new Tela(103, "Gourmet - Permite cancelar qualquer item - Mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Informar_Vendedor_PDV = new Tela(104, "Informar vendedor no PDV", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Reajustar_Preco_Entrada = new Tela(105, "Pode abrir tela de reajuste de preços nas Entradas", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela Visualizar_Estoque_Produtos_Na_Lista = new Tela(106, "Exibir estoque na consulta de produtos", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela CancelarComissao = new Tela(107, "Cancelar comissão", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// Code 108 offers access, save and delete under FinanceiroContasBancarias. Its allow-only
        /// "Não permite visualizar" counterpart is code 317.
        /// </summary>
        public static readonly Tela ContaBancaria = new Tela(108, "Conta bancária", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela RelResumo_NotasEmitidas = new Tela(109, "PDV - Relatório - Resumo de NFC-e", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela RelResumo_NotasPorPagamento = new Tela(110, "PDV - Relatório - Resumo de NFC-e por pagamento", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela RelResumo_NotasPorPagamentoDiario = new Tela(111, "PDV - Relatório - Resumo de NFC-e por pagamento diário", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela ContaBancariaMov = new Tela(112, "Movimentação bancária", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela Area_Impressao = new Tela(113, "Cadastro de Área de Impressão", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// This entry offers both access and the allow switch, a combination otherwise used only by
        /// codes 139 and 224.
        /// </summary>
        public static readonly Tela Configuracao_Bridge = new Tela(114, "Configuração Bridge", true, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosBridge);
        /// <summary>
        /// The field name carries no negation, but the display text begins "Não pode". A lookup by
        /// name must use that display text exactly.
        /// </summary>
        public static readonly Tela Widget_Comercial = new Tela(115, "Não pode visualizar widget comercial", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela MotivoCancelamentoItem = new Tela(116, "Obriga o preenchimento de motivo ao cancelar um item", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Rel_Alteracao_Preco = new Tela(117, "Relatório Alterações de Preços", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosEstoque);
        /// <summary>
        /// Habilita (118) and Desabilita (119) are two independent switches. Nothing in this class
        /// prevents both being set for the same user or group.
        /// </summary>
        public static readonly Tela Habilita_Couvert_Gourmet = new Tela(118, "Gourmet - Habilita cobrança de Couvert", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Desabilita_Couvert_Gourmet = new Tela(119, "Gourmet - Desabilita cobrança de Couvert", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Busca_Vendas = new Tela(120, "Buscar movimentos", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Juntar_Mesas = new Tela(121, "Gourmet - Juntar Mesas", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Gerar_Credito_Via_Entrada_PDV = new Tela(122, "Gerar Crédito Cliente nas Entradas de Caixa", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela Acessar_Caixa_Bloqueado = new Tela(123, "Pode acessar caixa bloqueado", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela CentroCusto = new Tela(124, "Cadastro de Centro de Custo", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela Fechar_Mesa = new Tela(125, "Gourmet - Fechamento de mesas", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Cancelar_Fechar_Mesa = new Tela(126, "Gourmet - Cancelar conferência de mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Mover_Itens = new Tela(127, "Gourmet - Mover itens para outras mesas", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// Transferência opens the EstoqueTransferencia sub-area with full screen flags. The
        /// switches that follow at 129 to 131 are allow-only in the same sub-area.
        /// </summary>
        public static readonly Tela Transferencia = new Tela(128, "Cadastro de transferência de estoque", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela Efetivar_Transferencia = new Tela(129, "Efetivar transferência de estoque", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela Receber_Transferencia = new Tela(130, "Receber transferência de estoque", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        /// <summary>
        /// Unlike configuration entries such as 31 or 42, which use the access flag, this one is
        /// allow-only. Code 137 and code 257 follow the same allow-only pattern.
        /// </summary>
        public static readonly Tela Transferencia_Config = new Tela(131, "Tela configurar transferência de estoque", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela Etiqueta = new Tela(132, "Gerenciamento de etiquetas", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Layout_Ticket = new Tela(133, "Cadastro Layout de Ticket", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        /// <summary>
        /// Fuel - Módulo opens the OutrosFuel sub-area with access only. Codes 135 and 144 join it,
        /// and the allow-only entry 337 sits in the same sub-area.
        /// </summary>
        public static readonly Tela Modulo_Fuel = new Tela(134, "Fuel - Módulo", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosFuel);
        public static readonly Tela Canal_Abastecimento = new Tela(135, "Cadastro de canal de abastecimento", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosFuel);
        public static readonly Tela Reimpressao_Item = new Tela(136, "Reimpressão item", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Configurar_Busca_Produto = new Tela(137, "Configurar busca de produtos", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// Exporting (138) and importing (140) bank files are separate entries, both with full
        /// screen flags under FinanceiroContasBancarias. Configurar_Pedido (139) sits between them
        /// in code order.
        /// </summary>
        public static readonly Tela Exportar_Cnab = new Tela(138, "Exportar arquivo de Remessa de Boletos", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        /// <summary>
        /// This entry offers access, save and allow together, but not delete.
        /// </summary>
        public static readonly Tela Configurar_Pedido = new Tela(139, "Configurar pedido de compra", true, true, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela Importar_Cnab = new Tela(140, "Importar arquivo de Retorno de Boletos", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela AreaEntrega = new Tela(141, "Cadastro de áreas de entrega", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Desefetivar_Entrada = new Tela(142, "Desefetivar Entrada", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela SPED_Belvevik = new Tela(143, "Gerar aquivo do SPED Belvevik", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosSpedBelvevik);
        public static readonly Tela Tela_Abastecimento = new Tela(144, "PDV - Tela de abastecimentos", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosFuel);
        public static readonly Tela Relatorio_Entradas = new Tela(145, "Relatório de Entradas", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosEstoque);
        /// <summary>
        /// Veículo opens the ComercialTransporte sub-area, which later also holds 205, 206 and the
        /// Romaneio entries 217 to 219.
        /// </summary>
        public static readonly Tela Veiculo = new Tela(146, "Cadastro de Veículo", true, true, true, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela Cancelar_Taxa_Delivery = new Tela(147, "Gourmet - Cancelar taxa de delivery", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Cancelar_Delivery = new Tela(148, "Gourmet - Cancelar delivery", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Relatorio_Analise_Financ = new Tela(149, "Relatórios de análise financeira", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela Gerar_Entrega_Pedidos_Em_Preparacao = new Tela(150, "Gourmet - Gerar entrega de pedidos em fase de preparação", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Rel_Item_Cancelado_PDV = new Tela(151, "PDV - Relatório gerencial de itens cancelados", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Log_Email = new Tela(152, "Log e-mail enviado", true, false, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela Contagem_Estoque = new Tela(153, "Contagem de estoque", true, false, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// Counting itself (153) is an access-only screen, while finalizing a count (154) is a
        /// separate allow-only switch. Both are under EstoqueProdutos.
        /// </summary>
        public static readonly Tela Contagem_Estoque_Efetivar = new Tela(154, "Contagem - Efetivar contagem de estoque", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Liberar_Edicao_Servidor = new Tela(155, "Liberar edição dos movimentos do bridge no servidor", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Cancelar_Edicao_Servidor = new Tela(156, "Cancelar edição dos movimentos do bridge no servidor", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Etiqueta_Report (157) and Etiqueta (132) are different entries in different modules:
        /// Configurações and Estoque. Their names also differ, so neither lookup returns the other.
        /// </summary>
        public static readonly Tela Etiqueta_Report = new Tela(157, "Cadastro de etiquetas de produtos", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela Grupo_Permissoes = new Tela(158, "Cadastro de grupos de permissões", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        /// <summary>
        /// This entry is allow-only under OutrosPDV. Like the other switches, its audit text needs
        /// the description overload of logPermitiu.
        /// </summary>
        public static readonly Tela Cancelar_TEF = new Tela(159, "Abortar operação TEF", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Relatorio_Transferencia = new Tela(160, "Relatório de Transferências", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosEstoque);
        public static readonly Tela Pais = new Tela(161, "Cadastro de Países", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// The trailing space in this name is part of the value that name lookups must match.
        /// </summary>
        public static readonly Tela Jardim = new Tela(162, "Gerenciamento de Cemitério - Jardins ", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosCemetery);
        /// <summary>
        /// The name lookup needs the accented "pré-visualização" as written. Case may differ, but
        /// the accent may not.
        /// </summary>
        public static readonly Tela Permite_Imprimir_PreVisualizacaoNF = new Tela(163, "Permite imprimir pré-visualização de nota", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela RelEntregaResumido = new Tela(164, "PDV - Relatório - Relatório de entregas resumido", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela RelEntregaDetalhado = new Tela(165, "PDV - Relatório - Relatório de entregas detalhado", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela ImportarProdutosMovimento = new Tela(166, "Importar produtos de outro movimento", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela ProdutoClonar = new Tela(167, "Produtos - Clonar um produto do cadastro", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Permite_Acessar_Cadastro_Cliente_No_PDV = new Tela(168, "PDV - Pode acessar a tela de cadastro de cliente do E-Trade", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela Cancelar_Ultimo_Item_Gourmet_Pedido = new Tela(169, "Gourmet - Permite cancelar último item adicionado - Pedido", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Cancelar_Qualquer_Item_Gourmet_Pedido = new Tela(170, "Gourmet - Permite cancelar qualquer item - Pedido", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Fecha_Pedido_Nao_Efetivado_Gourmet = new Tela(171, "Gourmet - Permite fechar pedido não efetivado", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Permite_Aplicar_Acrescimo_Na_Venda = new Tela(172, "Permite aplicar acréscimo na venda", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Nao_Permite_Abrir_Mesa = new Tela(173, "Gourmet - Não permite abrir mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Nao_Permite_Abrir_Pedido = new Tela(174, "Gourmet - Não permite abrir pedido", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Altera_Vendedor_Obrigatorio_Cliente = new Tela(175, "Permite alterar vendedor para clientes que possuem vendedor obrigatório", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Cancelar_Juros (176) and Alterar_Juros (177) share the "Carnê Rápido - " prefix, which
        /// groups them in TelasOrderByNome. Both are allow-only under FinanceiroRecebiveis.
        /// </summary>
        public static readonly Tela Cancelar_Juros = new Tela(176, "Carnê Rápido - Cancelar juros, multa e desconto", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Alterar_Juros = new Tela(177, "Carnê Rápido - Alterar juros, multa e desconto", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela Imprimir_Contas = new Tela(178, "Imprimir contas a receber", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela RelResumo_ProdutosVendidos = new Tela(179, "PDV - Relatório - Resumo de produtos vendidos", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// This is the first entry in the Inicio module. Codes 187, 221, 222, 225, 240, 250 and 362
        /// also use Inicio, split between InicioTelaInicial and InicioAgendaInicial.
        /// </summary>
        public static readonly Tela Permite_Data_Anterior_Ultima_Movimentacao = new Tela(180, "Liberar entrar no sistema com data anterior à ultima movimentação", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioTelaInicial);
        public static readonly Tela Permite_ImportarProdutosXML_Saida = new Tela(181, "Permite importar produtos de um XML na tela de Saídas", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Consulta_Detalhes_Produtos = new Tela(182, "Consultar detalhes de produtos", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Tipos de OS opens ComercialOrdemDeServico. Its allow-only "Não permite visualizar"
        /// partner is code 299, declared much later.
        /// </summary>
        public static readonly Tela Tipo_OS = new Tela(183, "Cadastro de Tipos de OS", true, true, true, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela Situacao_OS = new Tela(184, "Cadastro de situação de OS", true, true, true, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela Permite_Retirar_Item_Contagem = new Tela(185, "Contagem - Permite excluir itens contados", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// Code 186 offers access and save but not delete, like Filial (2) in the same
        /// ConfiguracoesFilial sub-area.
        /// </summary>
        public static readonly Tela Partner = new Tela(186, "Partner", true, true, false, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela Nao_Exibir_Aviso_Vencimento = new Tela(187, "Não exibir tela de aviso quando o sistema está vencendo", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioTelaInicial);
        public static readonly Tela Troca_Simplificada = new Tela(188, "Permite troca simplificada", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Trocar_Operacao = new Tela(189, "Permite trocar operação", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Clonar_Grupo_Permissao = new Tela(190, "Permite clonar grupo permissão", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela Imprimir_Transferencia = new Tela(191, "Imprimir transferência", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        /// <summary>
        /// Fechar_OS (192) and Reabrir_OS (193) are independent allow-only switches. Granting one
        /// says nothing about the other here.
        /// </summary>
        public static readonly Tela Fechar_OS = new Tela(192, "Fechar O.S.", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela Reabrir_OS = new Tela(193, "Reabrir O.S.", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela Conferencia_Transf_Visualizar_Produtos = new Tela(194, "Visualizar produtos durante conferência de transferência", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela Exigir_Conferencia_Transf = new Tela(195, "Exigir conferência de transferência", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela MesaReserva = new Tela(196, "Gourmet - Permite reservar mesas", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela ExigirEfetivacaoImpressaoTicketVenda = new Tela(197, "Exigir efetivação para imprimir ticket de venda", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela CliForTabelaPrecoPadrao = new Tela(198, "Cadastro de Tabela de Preço padrão dos Fornecedores", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela PermiteAlterarFechamentoCaixa = new Tela(199, "Permite alterar conferência do fechamento de caixa", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela NaoPodeAlterarLimite = new Tela(200, "Não permite alterar limite de crédito", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Cadastrar_Kit = new Tela(201, "Gourmet - Cadastro de kit", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// MDF-e (202) is a full screen under ComercialSaidas. The related switches at 203 and 204
        /// share that sub-area, while 205 and 206 use ComercialTransporte instead.
        /// </summary>
        public static readonly Tela MDFe = new Tela(202, "MDF-e", true, true, true, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela EncerrarMDFe = new Tela(203, "Pode encerrar MDF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela CancelarMDFe = new Tela(204, "Pode cancelar MDF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela Busca_MDFe = new Tela(205, "Buscar MDF-e", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela AdicionarCondutorMDFe = new Tela(206, "Pode adicionar um condutor à MDF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela CliForConfig = new Tela(207, "Configurar tela de cliente e fornecedor", true, true, false, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Saida_Rel_Movimentos = new Tela(208, "Relatórios de movimentos", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        /// <summary>
        /// Cancelar_CFe (209) joins the cancel switches Cancelar_NFe (24), Cancelar_NFCe (25) and,
        /// later, CancelarNFSe (266), all allow-only under ComercialSaidas.
        /// </summary>
        public static readonly Tela Cancelar_CFe = new Tela(209, "Cancelar CF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela ObrigaDigitarTodosDadosCliente = new Tela(210, "Obriga o funcionário a digitar todos os dados cadastrais no cadastro de cliente", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Ncm = new Tela(211, "Cadastro de NCM", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// Reajuste (212) offers access and save without delete. The allow-only switch 213 and the
        /// later 374 refine it in the same EstoqueProdutos sub-area.
        /// </summary>
        public static readonly Tela ReajustePrecoProduto = new Tela(212, "Reajuste de preço dos produtos", true, true, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela ReajusteVisualizarCusto = new Tela(213, "Reajuste - Permite visualizar custo", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Caixa_RelFechamento = new Tela(214, "Relatório de fechamento caixa", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosFinanceiro);
        public static readonly Tela ConfigurarBuscaCliFor = new Tela(215, "Configurar busca de clientes e fornecedores", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela PermiteCadastrarSequenciaMesas = new Tela(216, "Cadastro de Mesa em sequencia", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela Romaneio = new Tela(217, "Romaneio", true, true, true, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela RomaneioAssociarMovimento = new Tela(218, "Permite associação movimento no romaneio", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela RomaneioRemoverAssociarMovimento = new Tela(219, "Permite remover associação movimento no romaneio", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela ProdutoConfig = new Tela(220, "Configurar tela de Produtos", true, true, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// The whole name, parenthesized text included, is what a name lookup must match. A shorter
        /// form ending before the parenthesis returns null.
        /// </summary>
        public static readonly Tela NaoPermiteCarregarPendenciaNaInicializacao = new Tela(221, "Não permite auto carregar pendências na inicialização (deixa inicialização mais rápida)", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioAgendaInicial);
        public static readonly Tela NaoPermiteVisualizarPendenciasNaInicializacao = new Tela(222, "Não permite visualizar pendências na inicialização", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioAgendaInicial);
        public static readonly Tela PermiteImprimirTransferencenciaSemConferir = new Tela(223, "Permite imprimir transferência antes de conferir", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela Configuracao_Droid = new Tela(224, "Configuração GourmetDroid", true, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmetDroid);
        public static readonly Tela NaoPermitirUtilizarCaixaDiaAnterior = new Tela(225, "Não permite trabalhar com caixa do dia anterior", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioTelaInicial);
        public static readonly Tela ManifestoDestinatario = new Tela(226, "Pode abrir tela de manifesto do destinatário", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela CliForNaoAlteraAbaFinanceira = new Tela(227, "Não permite alterar aba financeira do cadastro de cliente", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteEfetivarFinanceiroMovimento = new Tela(228, "Não permite efetivar financeiro do movimento", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteCancelarModoRecebimento = new Tela(229, "PDV - Não permite cancelar o Modo Recebimento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteRemoverPagamento = new Tela(230, "PDV - Não permite remover forma de pagamento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// Acerto de empréstimo opens EstoqueEmprestimo with access and save. The switches 233, 234
        /// and 297 follow in the same sub-area.
        /// </summary>
        public static readonly Tela AcertoEmprestimo = new Tela(231, "Acerto de empréstimo", true, true, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEmprestimo);
        public static readonly Tela AcessarRelatorioEmprestimo = new Tela(232, "Relatórios de empréstimos", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosEstoque);
        public static readonly Tela PermiteImprimirResumoEmprestimo = new Tela(233, "Permite a impressão do resumo de empréstimo", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEmprestimo);
        public static readonly Tela PermiteEfetivarEmprestimo = new Tela(234, "Permite efetivar empréstimo", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEmprestimo);
        public static readonly Tela Desagregacao = new Tela(235, "Desagregação", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela Desagregacao_Config = new Tela(236, "Configurar tela de desagregação", true, true, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela PermiteDesagregacaoParcial = new Tela(237, "Permite efetivar desagregação parcial", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela NaoPermiteVerPrecoDeCustoProduto = new Tela(238, "Não permite ver o preço de custo", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Moeda = new Tela(239, "Cadastro de moedas", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarDiaDeOntemNaAgenda = new Tela(240, "Agenda - Não permite visualizar dia de ontem", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioAgendaInicial);
        public static readonly Tela MoedaCotacao = new Tela(241, "Cotação de moedas", true, true, true, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela ConfigurarGridMovimentos = new Tela(242, "Configurar grid de movimentos", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela ImpressaoTicket = new Tela(243, "Impressão do ticket", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela TrocaAvulsa = new Tela(244, "Permite fazer troca simplificada avulsa (sem precisar de informar o movimento)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela AcessarPedidosEmEsperaGourmet = new Tela(245, "Gourmet - Pedidos em espera", true, false, false, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela ConfigurarCamposOS = new Tela(246, "Configurar campos customizados da OS", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela MoverBalcaoParaMesa = new Tela(247, "Gourmet - Pode mover pedidos balcão para mesa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela ObrigacaoIcms = new Tela(248, "Obrigações ICMS", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteAlterarTipoClienteNasPesquisas = new Tela(249, "Não permite alterar tipo nas pesquisas de cliente/fornecedores", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela AgendaInicial = new Tela(250, "Permite acessar agenda inicial", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioAgendaInicial);
        /// <summary>
        /// Identifiers such as this one, and SaidaRelGráficos below, contain non-ASCII letters,
        /// which C# allows. Code that refers to them must spell them exactly, accents included.
        /// </summary>
        public static readonly Tela DesmarcarOpçãoImprimirPDV = new Tela(251, "PDV - Permite desmarcar opção de imprimir", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteAlterarDetalhesNoRecebimento = new Tela(252, "Não permite alterar detalhes no recebimento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteReceberFormasComAutorizacao = new Tela(253, "Não permite receber em formas que solicita autorização", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela PodeVerSaldoNoFechamentoCaixa = new Tela(254, "PDV - Pode ver saldo no fechamento de caixa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela SaidaRelGráficos = new Tela(255, "Gráficos", true, false, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        /// <summary>
        /// Budget (256) is access-only under FinanceiroBudget. Its configuration entry (257) uses
        /// the allow flag instead of access.
        /// </summary>
        public static readonly Tela Budget = new Tela(256, "Budget - orçamento", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroBudget);
        public static readonly Tela BudgetConfig = new Tela(257, "Budget - configurar tela", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroBudget);
        public static readonly Tela TransformarReservaVenda = new Tela(258, "Permite transformar reserva em venda", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela MovimentoDocumentoReferenciado = new Tela(259, "Informar documentos fiscais referenciados", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela PessoaReceituario = new Tela(260, "Cadastro de receituários", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela PessoaReceituarioDetalhes = new Tela(261, "Cadastro de detalhes do receituários", true, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// This name begins "Gourmet e PDV", so TelasOrderByNome places it near the Gourmet entries
        /// rather than among the "PDV - " ones, even though its sub-area is OutrosPDV.
        /// </summary>
        public static readonly Tela PermiteEmissaoNfceSemCpf = new Tela(262, "Gourmet e PDV - Permite emissão de NFC-e sem CPF", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela PermiteEntradaNotaDuplicada = new Tela(263, "Permite a entrada de notas duplicadas", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela ObsCancelamento = new Tela(264, "Obriga o preenchimento de obs ao cancelar um item", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela SaidasViewConfig = new Tela(265, "Configurar busca de saídas", true, true, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela CancelarNFSe = new Tela(266, "Cancelar NFS-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela MovimentoNFeCartaCorrecao = new Tela(267, "Enviar carta de correção para NF-e", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteZerarCaixaRetarguardaAbertura = new Tela(268, "PDV - Não permite zerar caixa do retaguarda na abertura de caixa", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteLancarProdutosPDV = new Tela(269, "PDV - Não permite lançar produtos no PDV", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteLerSequencia = new Tela(270, "Não permite ler sequência", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteInformarClientePDV = new Tela(271, "PDV - Não permite informar cliente", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteTrocarTabelaPrecoPDV = new Tela(272, "PDV - Não permite trocar tabela de preço", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteAtivarModoRecebimentoPDV = new Tela(273, "PDV - Não permite ativar o modo recebimento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteAtivarModoContingenciaPDV = new Tela(274, "PDV - Não permite ativar o modo contingência", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteAbrirMonitorDeliveryPDV = new Tela(275, "PDV - Não permite abrir o monitor de delivery", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteDefinirVendaDeliveryPDV = new Tela(276, "PDV - Não permite definir venda como delivery", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// Codes 277 to 290 form a run of allow-only "Não permite visualizar" entries, all under
        /// Estoque with EstoqueProdutos. Each name ends with what is being withheld.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarProdutos = new Tela(277, "Não permite visualizar produtos", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarClassificacaoMercadologica = new Tela(278, "Não permite visualizar classificação mercadológica", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarClasse = new Tela(279, "Não permite visualizar classe", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarSubClasse = new Tela(280, "Não permite visualizar subclasse", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarGrupo = new Tela(281, "Não permite visualizar grupo", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarFamilia = new Tela(282, "Não permite visualizar familia", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarMarca = new Tela(283, "Não permite visualizar marca", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarUnidade = new Tela(284, "Não permite visualizar unidade", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarTamanho = new Tela(285, "Não permite visualizar tamanho", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarCor = new Tela(286, "Não permite visualizar cor", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarClasseImposto = new Tela(287, "Não permite visualizar classe de imposto", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarCfop = new Tela(288, "Não permite visualizar CFOP", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarCest = new Tela(289, "Não permite visualizar CEST", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarNcm = new Tela(290, "Não permite visualizar NCM", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        /// <summary>
        /// The next stretch of "Não permite visualizar" entries moves through the other sub-areas.
        /// For example, 291 and 292 are under EstoqueEntradas, and 296 and 297 under
        /// EstoqueTransferencia and EstoqueEmprestimo.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarEntradas = new Tela(291, "Não permite visualizar entradas", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela NaoPermitePedidoCompra = new Tela(292, "Não permite abrir tela de pedido de compra", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela NaoPermiteReajusteAgendado = new Tela(293, "Não permite abrir tela de reajuste agendado", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarProducao = new Tela(294, "Não permite visualizar produção", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela NaoPermiteVisualizarDesagregacao = new Tela(295, "Não permite visualizar desagregação", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela NaoPermiteVisualizarTransferencia = new Tela(296, "Não permite visualizar transferências", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueTransferencia);
        public static readonly Tela NaoPermiteVisualizarEmprestimo = new Tela(297, "Não permite visualizar empréstimos", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEmprestimo);
        /// <summary>
        /// The parenthesized "(exceto ao sair)" belongs to the name, so a lookup must include it.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarNotasContingencia = new Tela(298, "Não permite visualizar notas em contingência (exceto ao sair)", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteVisualizarTipoOs = new Tela(299, "Não permite visualizar tipos de OS", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela NaoPermiteVisualizarSituacaoOs = new Tela(300, "Não permite visualizar situações de OS", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela NaoPermiteVisualizarRelatorioOs = new Tela(301, "Não permite visualizar relatório de OS", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        public static readonly Tela NaoPermiteVisualizarRomaneio = new Tela(302, "Não permite visualizar romaneio", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela NaoPermiteVisualizarVeiculo = new Tela(303, "Não permite visualizar veículos", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela NaoPermiteVisualizarAreaEntrega = new Tela(304, "Não permite visualizar areas de entrega", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        /// <summary>
        /// This entry and 306 to 332 carry the "Não permite visualizar" pattern into Configurações,
        /// Financeiro and CRM, each allow-only in its own sub-area.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarFuncionario = new Tela(305, "Não permite visualizar funcionarios", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela NaoPermiteVisualizarCaixa = new Tela(306, "Não permite visualizar caixas", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela NaoPermiteVisualizarRecebiveis = new Tela(307, "Não permite visualizar recebíveis", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarContasPagar = new Tela(308, "Não permite visualizar contas a pagar", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela NaoPermiteVisualizarCredito = new Tela(309, "Não permite visualizar crédito", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCredito);
        public static readonly Tela NaoPermiteVisualizarHistoricoMovimento = new Tela(310, "Não permite visualizar o histórico do movimento", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteVisualizarFormaPagamento = new Tela(311, "Não permite visualizar formas de pagamento", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarAdministradoraCartao = new Tela(312, "Não permite visualizar administradoras de cartão", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarBanco = new Tela(313, "Não permite visualizar bancos", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela NaoPermiteVisualizarMoeda = new Tela(314, "Não permite visualizar moedas", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarCotacaoMoeda = new Tela(315, "Não permite visualizar cotações de moeda", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela NaoPermiteVisualizarNiveisPlanoConta = new Tela(316, "Não permite visualizar níveis do plano de contas", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela NaoPermiteVisualizarContaBancaria = new Tela(317, "Não permite visualizar contas bancárias", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasBancarias);
        public static readonly Tela NaoPermiteVisualizarCliente = new Tela(318, "Não permite visualizar cliente", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarGrupoMalaDireta = new Tela(319, "Não permite visualizar grupos de mala direta", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarCidade = new Tela(320, "Não permite visualizar cidades", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarPais = new Tela(321, "Não permite visualizar países", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarFilial = new Tela(322, "Não permite visualizar filiais", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela NaoPermiteInformarSerie = new Tela(323, "Não permite abrir tela de série", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela NaoPermiteInformarLicenca = new Tela(324, "Não permite abrir tela de licença", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        /// <summary>
        /// The allow-only entry 325 comes one code before the screen it names, MotivoCancelamento
        /// (326). The catalog does not link the two entries.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarMotivoCancelamento = new Tela(325, "Não permite visualizar motivos de cancelamento", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        /// <summary>
        /// Code 326 is a full screen with access, save and delete, set among allow-only switches.
        /// Declaration order, not flag type, decides its place in Telas.
        /// </summary>
        public static readonly Tela MotivoCancelamento = new Tela(326, "Motivos de cancelamento", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela NaoPermiteVisualizarGrupoPermissao = new Tela(327, "Não permite visualizar grupos de permissão", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela NaoPermiteSincronizarDigitais = new Tela(328, "Não permite sincronizar digitais", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela NaoPermiteVisualizarLayoutImpressao = new Tela(329, "Não permite visualizar layouts de impressão", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela NaoPermiteVisualizarServidorEmail = new Tela(330, "Não permite visualizar servidores de email", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela NaoPermiteVisualizarEtiqueta = new Tela(331, "Não permite visualizar etiquetas", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela NaoPermiteVisualizarOperacao = new Tela(332, "Não permite visualizar operações", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesOperacao);
        /// <summary>
        /// Codes 333 to 343 each pair one Outros sub-area with an allow-only entry. They run from
        /// OutrosBackup through OutrosSintegra, and all their names end with the same parenthesized
        /// suffix, which name lookups must include.
        /// </summary>
        public static readonly Tela NaoPermiteAbrirBackup = new Tela(333, "Não permite abrir Backup (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosBackup);
        public static readonly Tela NaoPermiteAbrirBuscaPreco = new Tela(334, "Não permite abrir Busca Preço (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosBuscaPreco);
        public static readonly Tela NaoPermiteAbrirBridge = new Tela(335, "Não permite abrir Bridge (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosBridge);
        public static readonly Tela NaoPermiteAbrirCemetery = new Tela(336, "Não permite abrir Cemetery (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosCemetery);
        public static readonly Tela NaoPermiteAbrirFuel = new Tela(337, "Não permite abrir Fuel (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosFuel);
        public static readonly Tela NaoPermiteAbrirGourmet = new Tela(338, "Não permite abrir Gourmet (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela NaoPermiteAbrirImportarArquivoTexto = new Tela(339, "Não permite abrir Importar arquivo texto (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosImportaTexto);
        public static readonly Tela NaoPermiteAbrirPDV = new Tela(340, "Não permite abrir PDV (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermiteAbrirUtilitarioBanco = new Tela(341, "Não permite abrir Utilitário de banco (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosUtilitariosBanco);
        public static readonly Tela NaoPermiteAbrirSped = new Tela(342, "Não permite abrir SPED (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosSped);
        public static readonly Tela NaoPermiteAbrirSintegra = new Tela(343, "Não permite abrir Sintegra (somente pelo Mibevio)", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosSintegra);
        public static readonly Tela NaoPermiteVisualizarCentroCusto = new Tela(344, "Não permite visualizar centro de custos", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela NaoPermiteVisualizarComposicao = new Tela(345, "Não permite visualizar composições", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProducao);
        public static readonly Tela NaoPermiteImportarUnidade = new Tela(346, "Não permite importar unidades", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarIcmsUfs = new Tela(347, "Não permite visualizar ICMS dos estados", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteReajustarCustoMedio = new Tela(348, "Não permite reajustar o custo médio", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarEntregador = new Tela(349, "Não permite visualizar entregador", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialTransporte);
        public static readonly Tela LiberarConfirmacaoPeso = new Tela(350, "PDV - Liberar confirmação de peso", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela PermiteAlterarXmlEntrada = new Tela(351, "Permite alterar XML de entrada", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela LancarImpostoManualmente = new Tela(352, "Permite alterar impostos manualmente", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela NaoPermiteInativarClienteFornecedor = new Tela(353, "Não permite inativar clientes/fornecedores", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteBloquearClienteFornecedor = new Tela(354, "Não permite bloquear clientes/fornecedores", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteRemoverClienteFornecedorMalaDireta = new Tela(355, "Não permite remover clientes/fornecedores da mala direta", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela MotivoCancelamentoMovimento = new Tela(356, "Obriga o preenchimento de motivo ao desefetivar um movimento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela PermiteBuscarMovimentoOutrosCaixasPDV = new Tela(357, "Permite buscar movimento de outro caixa no PDV", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        /// <summary>
        /// Codes 358 and 359 are separate full screens whose names differ only by the trailing "
        /// Faturamento". Exact matching keeps the two lookups distinct.
        /// </summary>
        public static readonly Tela TabelaSimplesNacional = new Tela(358, "Tabela do Simples Nacional", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela TabelaSimplesNacionalFaturamento = new Tela(359, "Tabela do Simples Nacional Faturamento", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela CustomReport = new Tela(360, "Personalização de relatórios", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela NaoPermiteFinalizarVendaSemCpfCnpj = new Tela(361, "PDV - Não permite finalizar venda sem cpf/cnpj", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela NaoPermitirEntradaMibevio = new Tela(362, "Não permite entrar no Mibevio", false, false, false, true, MenuModuloTela.Inicio, MenuModuloSubTela.InicioTelaInicial);
        public static readonly Tela AlterarComissao = new Tela(363, "Permite alterar a comissão da venda", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosGourmet);
        public static readonly Tela AjusteIdMercos = new Tela(364, "Permite realizar o ajuste Id Mercos", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteReimpressaoTicket = new Tela(365, "Não permite reimprimir ticket de venda", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela FechamentoCaixaPeloCaixasAbertos = new Tela(366, "Fechamento de caixa - Consulta de caixas abertos", true, false, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        public static readonly Tela CaixaClonar = new Tela(367, "Permite clonar o cadastro do caixa", false, false, false, true, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroCaixa);
        /// <summary>
        /// This is the only entry here using RelatoriosPersonalizados, and it is access-only.
        /// </summary>
        public static readonly Tela PermiteAcessarModuloRelatorio = new Tela(368, "Permite acessar o módulo de Relatórios", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosPersonalizados);
        public static readonly Tela FuncionarioFuncao = new Tela(369, "Função de Funcionários", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela NaoPermiteVisualizarFuncionarioFuncao = new Tela(370, "Não permite visualizar função do funcionário", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        /// <summary>
        /// Although it is a report, this entry sits under Estoque with EstoqueProdutos rather than
        /// Relatorios. Grouping by module follows this argument.
        /// </summary>
        public static readonly Tela RelatorioProdutos = new Tela(371, "Relatório de produtos", true, false, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela FuncionarioSetor = new Tela(372, "Setor de Funcionários", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela NaoPermiteVisualizarFuncionarioSetor = new Tela(373, "Não permite visualizar setor do funcionário", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela ReajustePrecoProdutoSomenteParaCima = new Tela(374, "Reajuste de preço dos produtos somente para cima", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela MotivoDescontoItem = new Tela(375, "Obriga o preenchimento de motivo ao dar desconto a um item", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela MotivoDescontoMovimento = new Tela(376, "Obriga o preenchimento de motivo ao dar desconto no movimento", false, false, false, true, MenuModuloTela.Outros, MenuModuloSubTela.OutrosPDV);
        public static readonly Tela RelatorioVendaPlataforma = new Tela(377, "Relatórios de vendas por plataforma", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        public static readonly Tela FilialSocio = new Tela(378, "Sócio da Filial", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFilial);
        public static readonly Tela PermiteImprimirFicha = new Tela(379, "Permite imprimir ficha de cadastro", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela JornadaTrabalho = new Tela(380, "Jornada de trabalho", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        public static readonly Tela TipoJornadaTrabalho = new Tela(381, "Tipo de jornada de trabalho", true, true, true, false, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesFuncionario);
        /// <summary>
        /// Configuração de campos do SPED (382) is a full screen under OutrosSped. The allow-only
        /// entry 342 shares that sub-area.
        /// </summary>
        public static readonly Tela SpedFieldConfig = new Tela(382, "Configuração de campos do SPED", true, true, true, false, MenuModuloTela.Outros, MenuModuloSubTela.OutrosSped);
        public static readonly Tela NaoPermiteVisualizarLayoutNFe = new Tela(383, "Não permite visualizar layout nf-e", false, false, false, true, MenuModuloTela.Configurações, MenuModuloSubTela.ConfiguracoesImpressaoEmail);
        public static readonly Tela MedicoesEmprestimo = new Tela(384, "Medições de empréstimo", true, true, false, false, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialSaidas);
        public static readonly Tela AcessarRelatorioMedicoes = new Tela(385, "Relatórios de medições", true, false, false, false, MenuModuloTela.Relatorios, MenuModuloSubTela.RelatoriosComercial);
        /// <summary>
        /// Codes 386 and 387 offer access and save without delete, the same pattern as
        /// SaidasViewConfig (265).
        /// </summary>
        public static readonly Tela RecebiveisViewConfig = new Tela(386, "Configurar busca de recebíveis", true, true, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroRecebiveis);
        public static readonly Tela ContaPagarViewConfig = new Tela(387, "Configurar busca de contas a pagar", true, true, false, false, MenuModuloTela.Financeiro, MenuModuloSubTela.FinanceiroContasPagar);
        public static readonly Tela NaoPermiteLerCodigoOS = new Tela(388, "Não permite ler código OS", false, false, false, true, MenuModuloTela.Comercial, MenuModuloSubTela.ComercialOrdemDeServico);
        /// <summary>
        /// This entry and codes 390 and 392–394 offer save and delete without access. Permission
        /// screens built from these flags will show no access checkbox for them.
        /// </summary>
        public static readonly Tela Cliente = new Tela(389, "Cadastro de clientes", false, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Fornecedor = new Tela(390, "Cadastro de fornecedores", false, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// The allow-only entries 391 and 395 to 397 sit beside the save-and-delete entries 389 to
        /// 394 under CRMClienteFornecedor. Only the names relate each switch to its screen.
        /// </summary>
        public static readonly Tela NaoPermiteVisualizarFornecedor = new Tela(391, "Não permite visualizar fornecedor", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Comissionado = new Tela(392, "Cadastro de comissionado", false, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Transportadora = new Tela(393, "Cadastro de transportadora", false, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela Socio = new Tela(394, "Cadastro de sócio", false, true, true, false, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarComissionado = new Tela(395, "Não permite visualizar comissionado", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarTransportadora = new Tela(396, "Não permite visualizar transportadora", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        public static readonly Tela NaoPermiteVisualizarSocio = new Tela(397, "Não permite visualizar sócio", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// The name ends with a period, which a name lookup must include. Entries 404 to 409 end
        /// with a period as well.
        /// </summary>
        public static readonly Tela NaoPermiteRecebimentoClienteSPCVencido = new Tela(398, "Não permite recebimento de vendas com clientes que tenham a consulta do SPC vencida.", false, false, false, true, MenuModuloTela.CRM, MenuModuloSubTela.CRMClienteFornecedor);
        /// <summary>
        /// Codes 399 to 401 are full screens under EstoqueProdutos. Their allow-only partners, 402
        /// and 403, follow directly.
        /// </summary>
        public static readonly Tela TipoVariacao = new Tela(399, "Tipo variante", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela Variacao = new Tela(400, "Variação", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela ProdutoVariacao = new Tela(401, "Variante", true, true, true, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarTipoVariacao = new Tela(402, "Não permite visualizar tipo de variação", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteVisualizarVariacao = new Tela(403, "Não permite visualizar variação", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueProdutos);
        public static readonly Tela NaoPermiteEfetivarSemConferenciaRealizadaComSucesso = new Tela(404, "Não permite efetivar sem conferência realizada com sucesso.", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela NaoPermiteVerItensNaConferenciaDaEntrada = new Tela(405, "Não permite ver itens na conferência da entrada.", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela PermiteFinalizarConferenciaDeOutroUsuario = new Tela(406, "Permite finalizar conferências de outro usuário.", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela PermiteRefazerConferenciaFinalizada = new Tela(407, "Permite refazer conferências finalizadas.", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        public static readonly Tela ConferenciaEntrada = new Tela(408, "Interação com a tela conferência de entrada.", true, false, false, false, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
        /// <summary>
        /// Code 409 is the highest code in the catalog. A new entry needs a code no entry uses,
        /// such as 410. Declaring it after this line keeps the tail of Telas in code order.
        /// </summary>
        public static readonly Tela PermiteFazerConferenciaDeMovimentoEfetivado = new Tela(409, "Permite fazer conferência de movimento efetivado.", false, false, false, true, MenuModuloTela.Estoque, MenuModuloSubTela.EstoqueEntradas);
    }
}
