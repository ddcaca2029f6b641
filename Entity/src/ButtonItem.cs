/*
 * Defines the point-of-sale action buttons as a fixed catalogue of static instances, plus ad hoc
 * payment-method buttons. Each static field is built by the registering constructor, which appends
 * it to a code-keyed dictionary and to a public list during the type's static initialization, so
 * the whole catalogue exists as soon as the class is first touched. Implicit conversions turn a
 * button into its int code, and turn an int code or a description back into a catalogued button by
 * looking in that dictionary. Payment-method buttons and default-constructed ones stay outside the
 * catalogue and are told apart by Tipo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entity
{
	/// <summary>
	/// Static fields are not part of an instance's serialized state, so a deserialized button is a
	/// separate object, not one of the catalogue instances, though its Codigo still converts back
	/// to one through the int conversion.
	/// </summary>
	[Serializable]
	public class ButtonItem
	{
		/// <summary>A copy of this button that can be changed without touching the shared instance.</summary>
		public ButtonItem Clone() => (ButtonItem)MemberwiseClone();

		/// <summary>
		/// Catalogue key: registered buttons use 1 through 69 with no gaps, so a new entry takes
		/// the next unused number. Payment and default-constructed buttons carry 0, which no
		/// registered entry uses, so (ButtonItem)0 gives null.
		/// </summary>
		public int Codigo { get; set; }	
		/// <summary>
		/// Display label, and also the text the string conversion matches, e.g. "sair" in any case
		/// resolves to the Sair button.
		/// </summary>
		public String Descricao { get; set; }
		/// <summary>
		/// Key-combination text kept exactly as passed; nothing in this class parses it, and the
		/// catalogue mixes forms such as "alt+O", "alt Gr+U", "alt + 1", "*" and "F5".
		/// </summary>
		public String Shortcut { get; set; }

		/// <summary>
		/// Image resource path; the three page selector buttons leave it empty.
		/// </summary>
		public String getUriImagemTipo { get; set; } 

		/// <summary>
		/// False keeps the button out of the POS shortcut display; in the catalogue only Sair,
		/// Fechar, Voltar, Proximo and the three page selectors set it false, while the payment
		/// constructor always sets it true.
		/// </summary>
		public Boolean ExibirAtalhoPdv { get; set; }

		/// <summary>
		/// Stays Guid.Empty for every BUTTON item; only the payment constructor sets it.
		/// </summary>
		public Guid FormaPagamento__Ide { get; set; }
		/// <summary>
		/// BUTTON items are fixed shortcuts keyed by Codigo; FORMA_PAGAMENTO items are keyed by the
		/// payment method's Ide.
		/// </summary>
		public TIPO Tipo { get; set; }
		/// <summary>
		/// The two BUTTON constructors give it a fresh instance, so it starts non-null there; the
		/// payment constructor stores whatever object is passed, null included.
		/// </summary>
		public FormaPagamento Forma_Pagamento { get; set; }
		/// <summary>
		/// These two extra texts start empty in the default constructor and are set by no other
		/// constructor here, so they stay null on catalogue and payment buttons until assigned.
		/// </summary>
		public String DescricaoComplemento { get; set; }
		public String DescricaoComplemento2 { get; set; }

        /// <summary>
        /// PAGAMENTO shares FORMA_PAGAMENTO's underlying value, so comparing Tipo against either
        /// name matches every payment button.
        /// </summary>
        public enum TIPO
        {
            BUTTON,
            FORMA_PAGAMENTO,
            // The PDV's function keys call a payment button PAGAMENTO.
            PAGAMENTO = FORMA_PAGAMENTO
        }

        /// <summary>
        /// Builds an unregistered BUTTON with code 0 and empty strings rather than null; it is
        /// added to neither values nor ButtonItens, so the conversions never return it.
        /// </summary>
        public ButtonItem()
		{
			Codigo = 0;
			Shortcut = Descricao = getUriImagemTipo = DescricaoComplemento = DescricaoComplemento2 = string.Empty;
			ExibirAtalhoPdv = true;
			FormaPagamento__Ide = Guid.Empty;
			Forma_Pagamento = new FormaPagamento();
			Tipo = TIPO.BUTTON;
		}

		/// <summary>
		/// Registers the item in both static lists. Reusing a Codigo makes Dictionary.Add throw,
		/// which fails the type initializer.
		/// </summary>
		public ButtonItem(int codigo, String descricao, String shortcut, String uriImagem, Boolean exibirAtalhoPdv)
		{
			Codigo = codigo;
			Descricao = descricao;
			Shortcut = shortcut;
			getUriImagemTipo = uriImagem;
			ExibirAtalhoPdv = exibirAtalhoPdv;
			FormaPagamento__Ide = Guid.Empty;
			Forma_Pagamento = new FormaPagamento();
			Tipo = TIPO.BUTTON;

			// Runs during static initialization for each catalogue field below, which is how Sair,
			// Fechar and the rest reach the lookups: values serves the int and string conversions,
			// while ButtonItens keeps declaration order.
			values.Add(Codigo, this);
			ButtonItens.Add(this);
		}

		/// <summary>
		/// Payment-method buttons are not registered, so the int and string conversions never
		/// return them.
		/// </summary>
		public ButtonItem( Guid ideFormaPagamento, String descricao, String shortcut, String uriImagem, FormaPagamento formaPagamento)
		{
			// With Codigo 0, the int conversion of a payment button yields 0, and the button is
			// identified by its Guid instead.
			Codigo = 0;
			Descricao = descricao;
			Shortcut = shortcut;
			getUriImagemTipo = uriImagem;
			ExibirAtalhoPdv = true;
			FormaPagamento__Ide = ideFormaPagamento;
			Forma_Pagamento = formaPagamento;
			// For this type getCodigoOrFormaPagamentoIde returns the Guid text, whereas a
			// catalogue button such as Sair returns "1" and a default-constructed one returns "0".
			Tipo = TIPO.FORMA_PAGAMENTO;
		}

		/// <summary>
		/// Yields a single key for either kind of button.
		/// </summary>
		public string getCodigoOrFormaPagamentoIde => Tipo.Equals(TIPO.BUTTON) ? Codigo.ToString(): FormaPagamento__Ide.ToString();

		/// <summary>
		/// Throws on a null item.
		/// </summary>
		public static implicit operator int(ButtonItem buttonItem) => buttonItem.Codigo;

		/// <summary>
		/// A null button gives null here instead of throwing, unlike the int conversion.
		/// </summary>
		public static implicit operator string(ButtonItem buttonItem) => buttonItem?.ToString();

		/// <summary>
		/// The first registered item whose Descricao matches, ignoring case under the current
		/// culture. A null name or no match gives null.
		/// </summary>
		public static implicit operator ButtonItem(string nome) =>
			nome == null ? null : values.Values.FirstOrDefault(item => nome.Equals(item.Descricao, StringComparison.CurrentCultureIgnoreCase));

		/// <summary>
		/// An unknown code gives null rather than throwing.
		/// </summary>
		public static implicit operator ButtonItem(int codigo)
		{
			// TryGetValue leaves item null when the code is absent, e.g. 70 gives null while 39
			// gives Gravar.
			values.TryGetValue(codigo, out ButtonItem item);
			return item;
		}

		/// <summary>
		/// These two collections must stay declared above the button fields. Static initializers
		/// run in textual order, and each button constructor adds to them.
		/// </summary>
		protected static readonly IDictionary<int, ButtonItem> values = new Dictionary<int, ButtonItem>();
		/// <summary>
		/// Public and mutable: after initialization it holds all 69 catalogue buttons, Sair first
		/// and RecalcularImpostos last. Adding to or removing from it changes what every user of
		/// the list sees, but does not change values, so the conversions keep using the original
		/// set.
		/// </summary>
		public static List<ButtonItem> ButtonItens = new List<ButtonItem>();
		
		/// <summary>
		/// Sair and Fechar share one image and differ only by code, label and shortcut, alt+O
		/// versus esc; both are hidden from the shortcut display.
		/// </summary>
		public static readonly ButtonItem Sair =  new ButtonItem(1, "Sair", "alt+O", "/Resources/img/pdv/return.png",  false);
		public static readonly ButtonItem Fechar = new ButtonItem(2, "Fechar", "esc", "/Resources/img/pdv/return.png",  false);
		public static readonly ButtonItem BuscaSequencia = new ButtonItem(3, "Buscar Sequência", "ctrl+F", "/Resources/img/pdv/search.png",  true);		
		public static readonly ButtonItem JuntarMesa = new ButtonItem(4, "Juntar Mesa", "ctrl+M", "/Resources/img/pdv/search.png",  true);
		public static readonly ButtonItem ListarMesa = new ButtonItem(5, "Listar Mesas", "alt+M", "/Resources/img/pdv/search.png",  true);
		public static readonly ButtonItem LiberarVenda = new ButtonItem(6, "Liberar Venda", "alt+L", "/Resources/img/pdv/unlocked.png",  true);
		public static readonly ButtonItem ConsultarProduto = new ButtonItem(7, "Consultar Produto", "alt+H", "/Resources/img/pdv/search.png",  true);
		public static readonly ButtonItem DescontoAcrescimoItem = new ButtonItem(8, "Desconto/Acréscimo Item", "alt+I", "/Resources/img/pdv/dollar.png",  true);
		public static readonly ButtonItem AbrirGaveta = new ButtonItem(9, "Abrir Gaveta", "alt+A", "/Resources/img/pdv/key.png",  true);
		public static readonly ButtonItem QtdeValor = new ButtonItem(10, "Qtde/Valor", "*", "/Resources/img/pdv/barcode.png",  true);
		public static readonly ButtonItem Ticket =  new ButtonItem(11, "Ticket", "alt+S", "/Resources/img/pdv/print_tkt.png",  true);
		public static readonly ButtonItem Nfce =   new ButtonItem(12, "NFC-e", "alt+N", "/Resources/img/pdv/print.png",  true);
		public static readonly ButtonItem NfceExportar =   new ButtonItem(13, "NFC-e exportar", "alt Gr+U", "/Resources/img/pdv/xml.png",  true);
		public static readonly ButtonItem NfceCancelar =   new ButtonItem(14, "NFC-e Cancelar", "alt+C", "/Resources/img/pdv/cancel.png",  true);
		public static readonly ButtonItem NotasContingencia =   new ButtonItem(15, "Notas em Contingência", "alt+J", "/Resources/img/pdv/note-list.png",  true);
		public static readonly ButtonItem Cfe =   new ButtonItem(16, "CF-e", "alt Gr+N", "/Resources/img/pdv/printcfe.png", true);
		public static readonly ButtonItem CfeExportar =   new ButtonItem(17, "CF-e exportar", "alt Gr+R", "/Resources/img/pdv/xml.png", true);
		public static readonly ButtonItem CfeCancelar =   new ButtonItem(18, "CF-e Cancelar", "alt Gr+C", "/Resources/img/pdv/cancel.png", true);
		public static readonly ButtonItem LerQrCode =  new ButtonItem(19, "Ler QRCode", "alt+B", "/Resources/img/pdv/search.png",  true);
		public static readonly ButtonItem TrocaSimplificada =  new ButtonItem(20, "Troca simplificada", "alt+Z", "/Resources/img/pdv/upload.png",  true);
		public static readonly ButtonItem CarneRapido =  new ButtonItem(21, "Carnê rápido", "alt+E", "/Resources/img/pdv/safe.png",  true);
		public static readonly ButtonItem DescontoAcrescimoVenda =  new ButtonItem(22, "Desconto/Acréscimo Venda", "alt+D", "/Resources/img/pdv/dollar2.png",  true);
		public static readonly ButtonItem ResumoCaixa =  new ButtonItem(23, "Resumo Caixa", "alt+R", "/Resources/img/pdv/shredder.png",  true);
		public static readonly ButtonItem RetiradaCaixa =  new ButtonItem(24, "Retirada de Caixa", "alt+'-'", "/Resources/img/pdv/mail-remove.png",  true);
		public static readonly ButtonItem EntradaCaixa=  new ButtonItem(25, "Entrada de Caixa", "alt+'+'", "/Resources/img/pdv/mail-add.png",  true);
		public static readonly ButtonItem AlterarComposicao =  new ButtonItem(26, "Altera Composição", "alt+P", "/Resources/img/pdv/tag-checked.png",  true);
		public static readonly ButtonItem InformarVendedor =  new ButtonItem(27, "Informar Vendedor", "alt+V", "/Resources/img/pdv/client.png",  true);
		public static readonly ButtonItem TrocarTabela =  new ButtonItem(28, "Trocar tabela", "alt+U", "/Resources/img/pdv/tags.png",  true);
		public static readonly ButtonItem RelatorioGerenciais =  new ButtonItem(29, "Relatórios Gerenciais", "alt+T", "/Resources/img/pdv/shredder.png",  true);
		public static readonly ButtonItem TrocaOperacao =  new ButtonItem(30, "Troca operação", "alt+W", "/Resources/img/pdv/exchange.png",  true);
		public static readonly ButtonItem TransformaOrcamentoVenda =  new ButtonItem(31, "Transforma orçamento em venda", "alt+Q", "/Resources/img/pdv/transform.png",  true);
		public static readonly ButtonItem CalcularPromoAtacarejo =  new ButtonItem(32, "Calcular Promoção/Atacarejo", "alt+X", "/Resources/img/pdv/dollar.png",  true);
		public static readonly ButtonItem Desefetivar =  new ButtonItem(33, "Desefetivar", "alt+K", "/Resources/img/pdv/desefetivar.png",  true);
		public static readonly ButtonItem LiberarMovimento =  new ButtonItem(34, "Liberar Movimento", "alt Gr+A", "/Resources/img/pdv/keybridge.png",  true);
		public static readonly ButtonItem CancelarLiberacao =  new ButtonItem(35, "Cancelar Liberação", "ctrl+L", "/Resources/img/pdv/lock.png",  true);
		public static readonly ButtonItem TefMenuAdministrativo =  new ButtonItem(36, "TEF - Menu Administrativo", "alt+Y", "/Resources/img/pdv/note-list.png",  true);
		public static readonly ButtonItem AtivarModoContingencia =  new ButtonItem(37, "Ativar modo contingência", "alt+G", "/Resources/img/pdv/alarm.png",  true);
		public static readonly ButtonItem Limpar =  new ButtonItem(38, "Limpar", "F5", "/Resources/img/pdv/notebook-text.png",  true);
		public static readonly ButtonItem Gravar =  new ButtonItem(39, "Gravar", "F2", "/Resources/img/pdv/note-checked.png",  true);
		/// <summary>
		/// Voltar and Proximo, like the page selectors, are registered and convertible but hidden
		/// from the shortcut display.
		/// </summary>
		public static readonly ButtonItem Voltar =  new ButtonItem(40, "Voltar", "alt+[", "/Resources/img/pdv/backward.png",  false);
		public static readonly ButtonItem Proximo =  new ButtonItem(41, "Próximo", "alt+]", "/Resources/img/pdv/forward.png",  false);
		public static readonly ButtonItem InformarDetalhes =  new ButtonItem(42, "Informar detalhes", "alt Gr+B", "/Resources/img/pdv/notebook-text.png",  true);
		public static readonly ButtonItem BuscaMovimento =  new ButtonItem(43, "Buscar movimentos", "alt Gr+M", "/Resources/img/pdv/search.png",  true);
		/// <summary>
		/// These two use arrow characters in their shortcut text, stored verbatim like every other
		/// shortcut string.
		/// </summary>
		public static readonly ButtonItem MovimentoAnterior =  new ButtonItem(44, "Movimento anterior", "alt+←", "/Resources/img/pdv/backward.png",  true);
		public static readonly ButtonItem MovimentoProximo =  new ButtonItem(45, "Próximo movimento", "alt+→", "/Resources/img/pdv/forward.png",  true);
		public static readonly ButtonItem CancelaConferenciaMesa =  new ButtonItem(46, "Cancelar conferência de mesa", "alt Gr+Q", "/Resources/img/pdv/cancel.png",  true);
		public static readonly ButtonItem TefReimprimir =  new ButtonItem(47, "TEF - Reimprimir", "ctrl+T", "/Resources/img/pdv/printer-text.png",  true);
		/// <summary>
		/// Its label PAGAMENTO is what the string conversion matches, so a lookup by that word
		/// finds this catalogue button, never a payment-method button, since those are not in
		/// values.
		/// </summary>
		public static readonly ButtonItem OutrasFormas =  new ButtonItem(48, "PAGAMENTO", "alt Gr+O", "/Resources/img/pdv/printer-text.png",  true);
		public static readonly ButtonItem CancelarItem =  new ButtonItem(49, "Cancelamento de item", "alt Gr+I", "/Resources/img/pdv/trash.png",  true);
		public static readonly ButtonItem BuscaCliente =  new ButtonItem(50, "Escolha de cliente", "alt Gr+L", "/Resources/img/pdv/client.png",  true);
		public static readonly ButtonItem OutrasOpcoes =  new ButtonItem(51, "Outras Opções", "alt Gr+P", "/Resources/img/pdv/note-add.png",  true);
		public static readonly ButtonItem ImportarProdutosMovimento =  new ButtonItem(52, "Importar produtos - movimento", "alt Gr+D", "/Resources/img/pdv/note-add.png",  true);
		public static readonly ButtonItem AssociarComanda = new ButtonItem(53, "Associar/Remover comanda-mesa", "alt Gr+S", "/Resources/img/pdv/note-add.png",  true);
		public static readonly ButtonItem TransformaReservaVenda = new ButtonItem(54, "Transforma reserva em venda", "alt Gr+E", "/Resources/img/pdv/transform.png",  true);
		public static readonly ButtonItem GerenciarDelivery = new ButtonItem(55, "Gerenciar Deliverys", "alt Gr+K", "/Resources/img/pdv/truck.png",  true);
		public static readonly ButtonItem Delivery = new ButtonItem(56, "Definir como Delivery", "alt Gr+G", "/Resources/img/pdv/saiuentrega.png",  true);
		public static readonly ButtonItem NfsePrint = new ButtonItem(57, "NFS-e", "alt Gr+T", "/Resources/img/pdv/printnfse.png",  true);
		public static readonly ButtonItem NfseCancela = new ButtonItem(58, "NFS-e Cancelar", "alt Gr+J", "/Resources/img/pdv/cancel.png",  true);
		public static readonly ButtonItem CancelarComissao = new ButtonItem(59, "Cancelar comissão", "alt Gr+X", "/Resources/img/pdv/cancel.png",  true);
		/// <summary>
		/// Page selectors have no image and are hidden from the POS shortcut display.
		/// </summary>
		public static readonly ButtonItem Pagina1 = new ButtonItem(60, "1", "alt + 1", String.Empty, false);
		/// <summary>
		/// Page selectors are looked up by their one-character labels "1" to "3", so
		/// (ButtonItem)"2" gives Pagina2.
		/// </summary>
		public static readonly ButtonItem Pagina2 = new ButtonItem(61, "2", "alt + 2", String.Empty, false);
		public static readonly ButtonItem Pagina3 = new ButtonItem(62, "3", "alt + 3", String.Empty, false);
		public static readonly ButtonItem AlterarComissao = new ButtonItem(63, "Alterar comissão", "alt Gr+Y", "/Resources/img/pdv/mail-add.png",  true);
		public static readonly ButtonItem Frete =  new ButtonItem(64, "Frete", "alt+F", "/Resources/img/pdv/truck.png",  true);
		public static readonly ButtonItem Totem =  new ButtonItem(65, "Abrir totem", "alt Gr+H", "/Resources/img/pdv/totem.png",  true);
		public static readonly ButtonItem CancelarMesa = new ButtonItem( 66, "Cancelar Mesa", "alt Gr+F", "/Resources/img/pdv/cancel.png",  true );
		public static readonly ButtonItem Efetivar =  new ButtonItem(67, "Efetivar", "alt Gr+V", "/Resources/img/pdv/efetivado.png",  true);
		public static readonly ButtonItem ImprimirCarne =  new ButtonItem(68, "Imprimir Carnê", "alt Gr+Z", "/Resources/img/pdv/shredder.png",  true);
		/// <summary>
		/// Last entry, with code 69; the int conversion of any larger code gives null until a new
		/// field with that code is declared.
		/// </summary>
		public static readonly ButtonItem RecalcularImpostos =  new ButtonItem(69, "Recalcular Impostos", "alt Gr+W", "/Resources/img/pdv/dollar.png",  true);
	}
}
