/*
 * Fills a product's promotional quantity and price for each of six price tables from its active
 * bulk-sale promotions, builds a list of fixed sample products, and maps a field name to the
 * column expression used to sort product queries. The promotion method handles the six tables one
 * after another with the same steps, writing only the slots whose table is set and has a matching
 * promotion. The sort mapping resolves related-entity prefixes to their joined record names and
 * swaps code fields for their ordering columns. For the branch's default code, the sort mapping
 * reads the current login's branch setting.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using static Util.Tool;

namespace BLL
{
	public partial class ProdutoBLL
	{
		public static void setValoresPromocaoAtacarejoDeMaiorQtde(Produto p, TabelaPreco tabelaPreco1, TabelaPreco tabelaPreco2, TabelaPreco tabelaPreco3, TabelaPreco tabelaPreco4, TabelaPreco tabelaPreco5, TabelaPreco tabelaPreco6)
		{
			ProdutoPromocao produtoPromocao;
			// A table whose Ide is Guid.Empty counts as unset, and its Qtde1/Preco1 promotion
			// fields are left as they were.
			if (!tabelaPreco1.Ide.Equals(Guid.Empty))
			{
				// Promotions for which isAtacarejoACada is true match any table, while
				// isAtacarejoAPartir ones must point at this table. Ordering by Qtde descending
				// picks the highest threshold, so promotions at 5 and 10 units yield the one at
				// 10.
				produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco1.Ide)))
								   orderby i.Qtde descending
								   select i).FirstOrDefault() ?? new ProdutoPromocao();
				// The fallback object from the ?? above reaches this check too, so this Ide test
				// is what decides whether a real match was found.
				if (!produtoPromocao.Ide.Equals(Guid.Empty))
				{
					p.Qtde1_Promocao = produtoPromocao.Qtde;
					// The base price comes from the promotion's own table, which for an
					// isAtacarejoACada match may differ from tabelaPreco1.
					p.Preco1_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
				}
			}
			// Same steps as table 1, writing the slot-2 fields; blocks 3 to 5 repeat them for
			// their own slots.
			if (!tabelaPreco2.Ide.Equals(Guid.Empty))
			{
				produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco2.Ide)))
								   orderby i.Qtde descending
								   select i).FirstOrDefault() ?? new ProdutoPromocao();
				if (!produtoPromocao.Ide.Equals(Guid.Empty))
				{
					p.Qtde2_Promocao = produtoPromocao.Qtde;
					p.Preco2_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
				}
			}
			if (!tabelaPreco3.Ide.Equals(Guid.Empty))
			{
				produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco3.Ide)))
								   orderby i.Qtde descending
								   select i).FirstOrDefault() ?? new ProdutoPromocao();
				if (!produtoPromocao.Ide.Equals(Guid.Empty))
				{
					p.Qtde3_Promocao = produtoPromocao.Qtde;
					p.Preco3_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
				}
			}
			if (!tabelaPreco4.Ide.Equals(Guid.Empty))
			{
				produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco4.Ide)))
								   orderby i.Qtde descending
								   select i).FirstOrDefault() ?? new ProdutoPromocao();
				if (!produtoPromocao.Ide.Equals(Guid.Empty))
				{
					p.Qtde4_Promocao = produtoPromocao.Qtde;
					p.Preco4_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
				}
			}
			if (!tabelaPreco5.Ide.Equals(Guid.Empty))
			{
				produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco5.Ide)))
								   orderby i.Qtde descending
								   select i).FirstOrDefault() ?? new ProdutoPromocao();
				if (!produtoPromocao.Ide.Equals(Guid.Empty))
				{
					p.Qtde5_Promocao = produtoPromocao.Qtde;
					p.Preco5_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
				}
			}
			// Table 6 returns early instead of nesting, which behaves the same because nothing
			// follows this block.
			if (tabelaPreco6.Ide.Equals(Guid.Empty))
			{
				return;
			}
			produtoPromocao = (from i in p.Promocao_OnlyActive.Where(i => i.isAtacarejoACada() || (i.isAtacarejoAPartir() && i.Tabela.Ide.Equals(tabelaPreco6.Ide)))
							   orderby i.Qtde descending
							   select i).FirstOrDefault() ?? new ProdutoPromocao();
			if (!produtoPromocao.Ide.Equals(Guid.Empty))
			{
				p.Qtde6_Promocao = produtoPromocao.Qtde;
				p.Preco6_Promocao = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)produtoPromocao.Tipo, p.getPrecoTabela(produtoPromocao.Tabela), produtoPromocao.Perc, produtoPromocao.Valor, p.Preco_Decimal);
			}
		}

		/// <summary>
		/// The list gets length entries; zero or a negative length gives an empty list.
		/// </summary>
		public static List<Produto> produtosMocados(int length)
		{
			List<Produto> produtos = new List<Produto>();
			Unidades unidade = new Unidades
			{
				Descricao = "Unidade",
				Unidade = "UNID"
			};
			Produto produto = new Produto
			{
				Nome = "PRODUTO DE TESTE PARA ETIQUETAS",
				Codigo_Fabricante1 = "1234",
				Codigo_Fabricante2 = "2345",
				Unidade = unidade,
				Codigo = "1001",
				Codigo_EAN = "7891234567890",
				SelectedPreco = 100m,
				Preco1 = 100m,
				Preco2 = 100m,
				Preco3 = 100m,
				Preco4 = 100m,
				Preco5 = 100m,
				Preco6 = 100m,
				Preco1_Promocao = 90m,
				Preco2_Promocao = 90m,
				Preco3_Promocao = 90m,
				Preco4_Promocao = 90m,
				Preco5_Promocao = 90m,
				Preco6_Promocao = 90m,
				Qtde1_Promocao = 5m,
				Qtde2_Promocao = 5m,
				Qtde3_Promocao = 5m,
				Qtde4_Promocao = 5m,
				Qtde5_Promocao = 5m,
				Qtde6_Promocao = 5m,
				Sequencia__Etiqueta = 999999
			};
			for (int i = 0; i < length; i++)
			{
				// Every entry is the same Produto instance, so a change made through one element
				// shows in all of them.
				produtos.Add(produto);
			}
			return produtos;
		}

		public static string getCustomOrderByName(string field)
		{
			ProdutoCoreDR produtoCoreDR = new ProdutoCoreDR();
			// Takes the text after the last underscore, or the whole field when there is none,
			// since LastIndexOf returns -1. For example, "Familia_Descricao" gives "Descricao".
			string s = field.Substring(field.LastIndexOf("_") + 1);
			// This exact-name test runs before the prefix tests below, so none of them can claim
			// the Classe_Imposto field.
			if (field.Equals(GETNAME((int i) => new Produto().Classe_Imposto)))
			{
				return SqlField.tableAndField(() => new ProdutoDR().ClasseImposto__Ide);
			}
			if (field.StartsWith(new CEST().getObjectTypeName()))
			{
				return produtoCoreDR.CESTDR.getObjectTypeName() + "." + s;
			}
			if (field.StartsWith(new Classe().getObjectTypeName()))
			{
				return produtoCoreDR.ClasseDR.getObjectTypeName() + "." + s;
			}
			if (field.Equals(GETNAME((string i) => new Produto().getStrEstoque)))
			{
				// Stock is referenced by its alias only, with no table prefix.
				return SqlField.onlyAlias(() => new ProdutoDR().EstoqueAtual);
			}
			if (field.StartsWith(new Familia().getObjectTypeName()))
			{
				return produtoCoreDR.FamiliaDR.getObjectTypeName() + "." + s;
			}
			if (field.StartsWith(new Grupo().getObjectTypeName()))
			{
				return produtoCoreDR.GrupoDR.getObjectTypeName() + "." + s;
			}
			if (field.StartsWith(new Subclasse().getObjectTypeName()))
			{
				return produtoCoreDR.SubclasseDR.getObjectTypeName() + "." + s;
			}
			if (field.Equals(GETNAME((string i) => new Produto().getFator_Unidade)))
			{
				// The unit-factor join is addressed by the record's type name with
				// ALIAS_UNIDADEFATOR appended, then the Unidade column.
				return produtoCoreDR.Unidade_FatorDR.getObjectTypeName() + new ProdutoDR().ALIAS_UNIDADEFATOR + "." + GETNAME((string i) => new Unidades().Unidade);
			}
			// The Replace turns the literal into "Unidade_Venda", which is the prefix matched
			// here.
			if (field.StartsWith("Unidade_VendaDR".Replace("DR", "")))
			{
				return produtoCoreDR.Unidade_VendaDR.getObjectTypeName() + "." + s;
			}
			// Plain names, with no dot and no double underscore, are treated as columns of the
			// product table. Anything else is returned unchanged at the end.
			if (!field.Contains('.') && !field.Contains("__"))
			{
				// Code fields sort by their matching _Ordenacao columns rather than by the
				// displayed value.
				if (field.Equals(GETNAME((string i) => new Produto().Codigo)))
				{
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Ordenacao);
				}
				if (field.Equals(GETNAME((string i) => new Produto().Codigo_Fabricante1)))
				{
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Fabricante1_Ordenacao);
				}
				if (field.Equals(GETNAME((string i) => new Produto().Codigo_Fabricante2)))
				{
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Fabricante2_Ordenacao);
				}
				if (field.Equals(GETNAME((string i) => new Produto().Codigo_EAN)))
				{
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_EAN_Ordenacao);
				}
				if (field.Equals(GETNAME((string i) => new Produto().getCodigo_PadraoFilial)))
				{
					// The column follows the branch's PriorizarCodigo setting; when it names none
					// of the three alternative codes, sorting falls back to Codigo_Ordenacao.
					if (Login.get.Filial.PriorizarCodigo.Equals(GETNAME((string i) => new Produto().Codigo_Fabricante1)))
					{
						return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Fabricante1_Ordenacao);
					}
					if (Login.get.Filial.PriorizarCodigo.Equals(GETNAME((string i) => new Produto().Codigo_Fabricante2)))
					{
						return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Fabricante2_Ordenacao);
					}
					if (Login.get.Filial.PriorizarCodigo.Equals(GETNAME((string i) => new Produto().Codigo_EAN)))
					{
						return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_EAN_Ordenacao);
					}
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Codigo_Ordenacao);
				}
				if (field.Equals(GETNAME((string i) => new Produto().getObs)))
				{
					return produtoCoreDR.getObjectTypeName() + "." + GETNAME((string i) => new Produto().Obs);
				}
				// Any other plain field is taken as a product column of the same name.
				return produtoCoreDR.getObjectTypeName() + "." + field;
			}
			return field;
		}
	}
}
