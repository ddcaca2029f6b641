/*
 * Selects entries from the static Field.listFields catalog by their Objeto category, sorts them by
 * Text and tags them with a LayoutImpressao.GRUPO section, then returns them in the collection
 * properties of a new Field used as a container. The TipoFields argument picks the collections
 * that get filled. PEDIDO fills the many section collections, LUCRE, ESTOQUE and NUMERACAO fill
 * prodFields, and the MOVIMENTO and SPED types fill movFields. LUCRE and ESTOQUE also add
 * generated fields, built from the price tables that TabelaPrecoBLL reads and, for ESTOQUE, the
 * branches that FilialBLL reads. Selected entries are the catalog's own Field objects, so the
 * Grupo and Value written here stay on Field.listFields after the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Util.CustomClasses;
using Entity;
using Util;

using static Entity.LayoutImpressao;
using static Entity.Field;
using System.Windows.Controls;
using System.Web.SessionState;
using Newtonsoft.Json;
using DAL;
using System.IO.Ports;


namespace BLL
{
    /// <summary>
    /// Keeps no state of its own. The only shared state it touches is the static Field.listFields
    /// catalog and the objects in it.
    /// </summary>
    public class FieldBLL
    {
		/// <summary>
		/// Exactly one branch runs for tipo. A value that matches no branch assigns no field
		/// collection and only attaches the font lists at the end.
		/// </summary>
		public static Field createListFields(Field.TipoFields tipo)
		{
			Field listFields = new Field();
			// Each collection in this branch is built the same way: filter the catalog on
			// membership of Objeto in a category set, order by Text, wrap in an
			// ObservableCollection, then stamp a Grupo.
			if (tipo.Equals(TipoFields.PEDIDO)) {
				// Header categories. The footer collection below reuses this same set.
				List<TypeObjetos> cab = new List<TypeObjetos>() { TypeObjetos.VELHO_TITULO, TypeObjetos.VELHO_CLIENTE, TypeObjetos.VELHO_CLIENTE_PJ, TypeObjetos.ENTREGA, TypeObjetos.COBRANCA, TypeObjetos.CADASTRO, TypeObjetos.VELHO_PEDIDO, TypeObjetos.REPRESENTACAO, TypeObjetos.GERAL, TypeObjetos.TEXT, TypeObjetos.RETENCOES, TypeObjetos.ARQUIVO_XML, TypeObjetos.NFE,TypeObjetos.NFE_XML_ENTRADA, TypeObjetos.MEMBROS_COMISSION, TypeObjetos.LUCRATIVIDADE_CABECALHO, TypeObjetos.SUBSTITUICAO_TRIBUTARIA_CABECALHO, TypeObjetos.FORMA_PAGAMENTO, TypeObjetos.DIGITAL_SIGN, TypeObjetos.ORCAMENTO_ANALITICO };
				// Item categories, shared by the product, exchange, input, extra-input and
				// canceled item collections. GERAL and LUCRATIVIDADE_CABECALHO are also in the
				// header set.
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.VELHO_PEDIDO_PRODUTO, TypeObjetos.PRODUTO, TypeObjetos.PRODUTO_FISCAL, TypeObjetos.PRODUTO_TIPO_ITEM, TypeObjetos.PRODUTO_UNIDADE, TypeObjetos.PRODUTO_LOTE, TypeObjetos.PRODUTO_GRADE_COR, TypeObjetos.PRODUTO_GRADE_TAMANHO, TypeObjetos.PRODUTO_GRADE_MATERIAL, TypeObjetos.PRODUTO_GRADE_ESPECIE, TypeObjetos.PRODUTO_COMPLEMENTO, TypeObjetos.GERAL, TypeObjetos.LUCRATIVIDADE_ITENS, TypeObjetos.LUCRATIVIDADE_CABECALHO, TypeObjetos.PRODUTO_SERVICO_ITEM_LISTA_SERVICO, TypeObjetos.PRODUTO_CENTRO_CUSTO, TypeObjetos.PRODUTO_MARCA };
				// Receivables header categories. GERAL is included here and in the receivables
				// footer set.
				List<TypeObjetos> cabRecebiveis = new List<TypeObjetos>() { TypeObjetos.VELHO_RECEBIVEIS, TypeObjetos.RECEBIVEIS_CABECALHO_CLIENTE, TypeObjetos.RECEBIVEIS_CABECALHO_EMPRESA, TypeObjetos.RECEBIVEIS_CABECALHO_BOLETO, TypeObjetos.RECEBIVEIS_CABECALHO_CARTAO,  TypeObjetos.GERAL };
				List<TypeObjetos> itensRecebiveis = new List<TypeObjetos>() { TypeObjetos.RECEBIVEIS_ITENS };
				List<TypeObjetos> rodapeRecebiveis = new List<TypeObjetos>() { TypeObjetos.RECEBIVEIS_RODAPE, TypeObjetos.RECEBIVEIS_RODAPE_TOTAIS, TypeObjetos.RECEBIVEIS_RODAPE_BARCODE, TypeObjetos.GERAL };

				// The assignment sets the container property and the local variable to the same
				// collection in one statement.
				var cabFields = listFields.cabFields = new ObservableCollection<Field>(Field.listFields.Where(i => cab.Contains(i.Objeto)).OrderBy(i => i.Text));
				// ToList copies only references, so ForEach writes Grupo onto the catalog objects
				// themselves.
				cabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.CABECALHO);

				// Column-header collections like this one hold only GERAL fields. Those same
				// objects are also picked up by every other collection in this branch.
				var prodCabFields = listFields.prodCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				prodCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_PEDIDO_CABECALHO_PRODUTO);

				var prodFields = listFields.prodFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				prodFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_PEDIDO_PRODUTO);

				// Uses the same cab set as cabFields, so both collections hold the same Field
				// objects. Because Grupo lives on those objects, each one keeps whichever Grupo
				// assignment in this branch ran last for it.
				var rodFields = listFields.rodFields = new ObservableCollection<Field>(Field.listFields.Where(i => cab.Contains(i.Objeto)).OrderBy(i => i.Text));
				rodFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.RODAPE);

				var trocaCabFields = listFields.trocaCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				trocaCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.TROCA_MERCADORIA_CABECALHO_PRODUTO);

				var trocaFields = listFields.trocaFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				trocaFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.TROCA_MERCADORIA_PRODUTO);

				var insumoCabFields = listFields.insumoCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				insumoCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.INSUMO_CABECALHO_PRODUTO);

				var insumoFields = listFields.insumoFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				insumoFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.INSUMO_PRODUTO);

				var adicionaisInsumoCabFields = listFields.adicionaisInsumoCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				adicionaisInsumoCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.ADICIONAIS_INSUMO_CABECALHO_PRODUTO);

				var adicionaisInsumoFields = listFields.adicionaisInsumoFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				adicionaisInsumoFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.ADICIONAIS_INSUMO_PRODUTO);

				// Receivables header fields come from cabRecebiveis and are tagged
				// LAYOUT_DE_RECEBIVEIS_CABECALHO.
				var recebiveisCabFields = listFields.recebiveisCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => cabRecebiveis.Contains(i.Objeto)).OrderBy(i => i.Text));
				recebiveisCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_RECEBIVEIS_CABECALHO);

				var itensRecebiveisCabFields = listFields.itensRecebiveisCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				itensRecebiveisCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_RECEBIVEIS_ITENS_CABECALHO);

				// Receivables item rows draw only on RECEBIVEIS_ITENS.
				var recebiveisFields = listFields.recebiveisFields = new ObservableCollection<Field>(Field.listFields.Where(i => itensRecebiveis.Contains(i.Objeto)).OrderBy(i => i.Text));
				recebiveisFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_RECEBIVEIS_ITENS);

				// The receivables footer takes the footer, totals and barcode categories plus
				// GERAL.
				var recebiveisRodape = listFields.recebiveisRodape = new ObservableCollection<Field>(Field.listFields.Where(i => rodapeRecebiveis.Contains(i.Objeto)).OrderBy(i => i.Text));
				recebiveisRodape.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_RECEBIVEIS_RODAPE);

				// The cancelados collections follow the same header/item pattern but are tagged
				// with the UNIDADE_FATURAMENTO groups.
				var canceladosCabFields = listFields.canceladosCabFields = new ObservableCollection<Field>(Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.GERAL)).OrderBy(i => i.Text));
				canceladosCabFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.UNIDADE_FATURAMENTO_CABECALHO_PRODUTO);

				var canceladosFields = listFields.canceladosFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				canceladosFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.UNIDADE_FATURAMENTO_PRODUTO);
			}
			else if(tipo.Equals(TipoFields.LUCRE)) {
				// Unlike the ESTOQUE set, this one leaves out PRODUTO_GRADE_COR and
				// PRODUTO_GRADE_TAMANHO.
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.PRODUTO, TypeObjetos.PRODUTO_FISCAL, TypeObjetos.PRODUTO_TIPO_ITEM, TypeObjetos.PRODUTO_UNIDADE, TypeObjetos.PRODUTO_LOTE, TypeObjetos.PRODUTO_GRADE_MATERIAL, TypeObjetos.PRODUTO_GRADE_ESPECIE, TypeObjetos.PRODUTO_COMPLEMENTO
					, TypeObjetos.PRODUTO_CENTRO_CUSTO, TypeObjetos.PRODUTO_MARCA};

				// Not sorted yet, because generated fields are appended below and the whole list
				// is sorted once at the end.
				listFields.prodFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)));

				// Adds one field per price table returned. Its Value is
				// LayoutImpressaoField.PrecosFieldName followed by the table's Ide.
				var tabelaPreco = TabelaPrecoBLL.listAll(true, false, true);
				tabelaPreco.ForEach(i => {
					listFields.prodFields.Add(new Field("Preço - " + i.Nome, LayoutImpressaoField.PrecosFieldName + i.Ide.ToString(), TypeObjetos.PRODUTO_TABELA_PRECO, true, true, "E"));
				});
				// Three fixed stock fields, each with its own TypeObjetos category rather than a
				// catalog entry.
				listFields.prodFields.Add(new Field("Estoque atual", LayoutImpressaoField.EstoqueAtualFieldName, TypeObjetos.PRODUTO_ESTOQUE_ATUAL, true, true, "E"));
				listFields.prodFields.Add(new Field("Estoque atual - composição", LayoutImpressaoField.EstoqueAtualComposicaoFieldName, TypeObjetos.PRODUTO_ESTOQUE_ATUAL_COMPOSICAO, true, true, "E"));
				listFields.prodFields.Add(new Field("Estoque total (causa lentidão na pesquisa)", LayoutImpressaoField.EstoqueTotalFieldName, TypeObjetos.ESTOQUE_TOTAL, true, true, "E"));

				// Rebuilds the collection in Text order, so generated fields end up mixed
				// alphabetically among the catalog fields. The new collection replaces the one
				// filled above.
				listFields.prodFields = new ObservableCollection<Field>(listFields.prodFields.OrderBy(i => i.Text));

				var prodFields = listFields.prodFields;
				// Stamps one Grupo on catalog and generated fields alike.
				prodFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_PEDIDO_PRODUTO);
			}
			else if (tipo.Equals(TipoFields.ESTOQUE))
			{
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.PRODUTO, TypeObjetos.PRODUTO_FISCAL, TypeObjetos.PRODUTO_TIPO_ITEM, TypeObjetos.PRODUTO_UNIDADE, TypeObjetos.PRODUTO_LOTE, TypeObjetos.PRODUTO_GRADE_COR, TypeObjetos.PRODUTO_GRADE_TAMANHO, TypeObjetos.PRODUTO_GRADE_MATERIAL, TypeObjetos.PRODUTO_GRADE_ESPECIE, TypeObjetos.PRODUTO_COMPLEMENTO
					, TypeObjetos.PRODUTO_CENTRO_CUSTO, TypeObjetos.PRODUTO_MARCA };

				// Unsorted for the same reason as in the LUCRE branch: more fields are appended
				// before the final sort.
				listFields.prodFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)));

				var tabelaPreco = TabelaPrecoBLL.listAll(true, false, true);
				tabelaPreco.ForEach(i => {
					// The Value is built from the literal prefix. A table with Ide 3 named "A"
					// becomes Text "Preço - A" and Value "Precos.3".
					listFields.prodFields.Add(new Field("Preço - " + i.Nome, "Precos." + i.Ide.ToString(), TypeObjetos.PRODUTO_TABELA_PRECO, true, true, "E"));
				});

				// Each branch adds four fields keyed by its Codigo, so n branches add 4n fields.
				// Codigo 2 named "B" yields Values "Estoque.2", "Pedido.2", "Venda.2" and
				// "Compra.2", and Texts such as "Estoque filial: 2 - B".
				var filiais = FilialBLL.listAll();
				filiais.ForEach(f => {
					listFields.prodFields.Add(new Field("Estoque filial: " + f.Codigo.ToString() + " - " + f.Nome, "Estoque." + f.Codigo.ToString(), TypeObjetos.TEXT, true, true, "E"));
					listFields.prodFields.Add(new Field("Pedido filial: " + f.Codigo.ToString() + " - " + f.Nome, "Pedido." + f.Codigo.ToString(), TypeObjetos.TEXT, true, true, "E"));
					listFields.prodFields.Add(new Field("Venda período filial: " + f.Codigo.ToString() + " - " + f.Nome, "Venda." + f.Codigo.ToString(), TypeObjetos.TEXT, true, true, "E"));
					listFields.prodFields.Add(new Field("Compra período filial: " + f.Codigo.ToString() + " - " + f.Nome, "Compra." + f.Codigo.ToString(), TypeObjetos.TEXT, true, true, "E"));
				});

				// Fixed totals and derived figures, all in the TEXT category, with plain keys that
				// have no dot prefix.
				listFields.prodFields.Add(new Field("Estoque total", "Estoque_Total", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Pedido total", "Pedido_Total", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Venda total", "Venda_Total", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Compra total", "Compra_Total", TypeObjetos.TEXT, true, true, "E"));

				listFields.prodFields.Add(new Field("Média mensal", "Media_Mensal", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Demanda mensal", "Demanda_Mensal", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Sugestão de compra", "Sugestao_Compra", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Gráfico venda", "Sparkline_Venda", TypeObjetos.TEXT, true, true, "E"));
				listFields.prodFields.Add(new Field("Gráfico compra", "Sparkline_Compra", TypeObjetos.TEXT, true, true, "E"));

				// A single sort puts the catalog, price, branch and fixed fields into one
				// Text-ordered list.
				listFields.prodFields = new ObservableCollection<Field>(listFields.prodFields.OrderBy(i => i.Text));

				var prodFields = listFields.prodFields;
				prodFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_PEDIDO_PRODUTO);
			}
			else if(tipo.Equals(TipoFields.NUMERACAO)) {
				// Only VELHO_TITULO fields are offered, placed in prodFields with the product
				// Grupo.
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.VELHO_TITULO };
				listFields.prodFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
				var prodFields = listFields.prodFields;
				prodFields.ToList().ForEach(i => i.Grupo = LayoutImpressao.GRUPO.LAYOUT_DE_PEDIDO_PRODUTO);
			}
			else if (tipo.Equals(TipoFields.MOVIMENTO)) {
				// Base set for movements. VELHO_PEDIDO and VELHO_PEDIDO_PRODUTO fields are left
				// out here and added by the loop below with a prefixed Value.
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.VELHO_TITULO, TypeObjetos.COBRANCA, TypeObjetos.VELHO_CLIENTE_PJ, TypeObjetos.VELHO_PRODUTO_SERVICO, TypeObjetos.ORCAMENTO_ANALITICO };
				listFields.movFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));

				// The filter admits only the two categories, so the string.Empty arm of the prefix
				// choice is not reached.
				foreach (Field f in Field.listFields.Where(i => i.Objeto.Equals(TypeObjetos.VELHO_PEDIDO) || i.Objeto.Equals(TypeObjetos.VELHO_PEDIDO_PRODUTO))) {
					string prefix = f.Objeto.Equals(TypeObjetos.VELHO_PEDIDO) ? "Movimento" : f.Objeto.Equals(TypeObjetos.VELHO_PEDIDO_PRODUTO) ? "Movimento_Produto" : string.Empty;
					// A VELHO_PEDIDO field with Value "X" becomes "Movimento.X", and a
					// VELHO_PEDIDO_PRODUTO one becomes "Movimento_Produto.X". The change is made
					// on the catalog object itself, not on a copy.
					f.Value = prefix + "." + f.Value;
					listFields.movFields.Add(f);
				}

				// Re-sorts by Text, because the loop appended fields after the base set was
				// ordered.
				listFields.movFields = new ObservableCollection<Field>(listFields.movFields.OrderBy(i => i.Text).ToList());
			}
			else if (tipo.Equals(TipoFields.MOVIMENTO_CABECALHO)) {
				List<TypeObjetos> items = new List<TypeObjetos>(){ TypeObjetos.CADASTRO, TypeObjetos.LUCRATIVIDADE_CABECALHO, TypeObjetos.VELHO_TITULO, TypeObjetos.VELHO_CLIENTE, TypeObjetos.NFE, TypeObjetos.VELHO_PEDIDO, TypeObjetos.TRIBUTOS, TypeObjetos.RETENCOES, TypeObjetos.ARQUIVO_XML, TypeObjetos.VELHO_CLIENTE_PJ, TypeObjetos.ENTREGA, TypeObjetos.MEMBROS_COMISSION, TypeObjetos.COBRANCA, TypeObjetos.SUBSTITUICAO_TRIBUTARIA_CABECALHO, TypeObjetos.ORCAMENTO_ANALITICO };
				// Drops the field whose Value equals the name of the PlacaVeiculo enum member. The
				// MOVIMENTO and MOVIMENTO_CABECALHO branches set no Grupo.
				listFields.movFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto) && !i.Value.Equals(CUSTOM_FIELDS.PlacaVeiculo.ToString())).OrderBy(i => i.Text));
			}
			else if (tipo.Equals(TipoFields.SPED_REGISTRO_0150) || tipo.Equals(TipoFields.SPED_REGISTRO_0190)) {
				// Both SPED register types get the same three categories in movFields.
				List<TypeObjetos> items = new List<TypeObjetos>() { TypeObjetos.RECEBIVEIS_ITENS, TypeObjetos.SPED_UNIDADE, TypeObjetos.CATALOGO_UNIDADE_PRODUTO_CODIGO };
				listFields.movFields = new ObservableCollection<Field>(Field.listFields.Where(i => items.Contains(i.Objeto)).OrderBy(i => i.Text));
			}


			// Font families and styles are attached for every tipo, including one that matched no
			// branch.
			listFields.fontFamilies = new ObservableCollection<Entity.Fields.FieldFontFamily>(Entity.Fields.FieldFontFamily.getFontFamilies());
			listFields.fontStyles = new ObservableCollection<Entity.Fields.FieldFontStyle>(Entity.Fields.FieldFontStyle.getFontStyles());

			// Only the collections chosen by the branch hold fields. The font lists are always
			// set.
			return listFields;
		}
    }
}
