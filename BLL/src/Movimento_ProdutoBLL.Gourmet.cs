// Members that the Gourmet callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using ConstantManager.Exceptions;
using DALCore.Databases;
using Entity;
using Entity.Configs;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        #region repetir item
        /// <summary>
        /// Only a selected main line that is not cancelled is repeated; its combinations, kit parts and
        /// extras come with it.
        /// </summary>
        public static void isValidForRepetirItem(Movimento_Produto movProd)
        {
            if (movProd == null || movProd.Ide.isEmpty())
                throw new ExceptionFP(MovimentoProdutoExceptionConstant.ITEM_NAO_ENCONTRADO);
            validItemCancelado(movProd);
            if (movProd.Relacionado__Ide.isNotEmpty())
                throw new ExceptionFP("Selecione o item principal para repeti-lo.");
        }

        /// <summary>
        /// Launches a copy of the line with copies of its live combinations, kit parts and extras (at any
        /// depth) in movDestino, or in movOrigem when there is none, and saves it, all in one transaction.
        /// The copy takes qtde (zero keeps the line's quantity) and is priced from tabela_preco, else from
        /// the customer's mandatory table, else from the Gourmet default table, through the same include
        /// methods that launch combinations, kits and extras. With isOpenQuanTemp the copies are new
        /// launches: no print date (the print areas get them), launched now, with no source movement;
        /// otherwise a copy into movDestino keeps movOrigem as its source. The copy's main line is added
        /// first when forceAddItemRoot is set or it has no combinations or kit parts; else the first of
        /// those adds it, as a launch of a combination or kit does. On failure the copies leave the
        /// movement.
        /// </summary>
        public static Movimento_Produto createMovProdWithRelacionadosTransaction(Movimento_Produto movProd, Movimento movOrigem, Movimento movDestino = null, decimal qtde = 0, bool isOpenQuanTemp = false, TabelaPreco tabela_preco = null, bool forceAddItemRoot = false)
        {
            Movimento destino = movDestino ?? movOrigem;
            TabelaPreco tabela = tabela_preco ?? (movOrigem.Cli_For.Tabela_Obrigatoria.Ide.isNotEmpty() ? movOrigem.Cli_For.Tabela_Obrigatoria : Login.get.Gourmet.TabelaPadraoObj);
            List<Guid> copias = new List<Guid>();

            Func<Movimento_Produto, Movimento_Produto, Movimento_Produto> copiar = (origem, pai) =>
            {
                Movimento_Produto copia = Converter.deepClone(origem);
                copia.Ide = Guid.NewGuid();
                copia.Relacionado__Ide = pai == null ? Guid.Empty : pai.Ide;
                copia.Movimento__Ide = destino.Ide;
                copia.Linha = 0;
                copia.Adicionais = new List<Movimento_Produto>();
                copia.Combinacoes = new List<Movimento_Produto>();
                copia.ItensKit = new List<Movimento_Produto>();
                copia.Valor_Promocao = copia.Valor_Frete = decimal.Zero;
                copia.Tabela_Preco = tabela;
                copia.Valor_Unit = ProdutoPrecoBLL.get(copia.Produto.Codigo, tabela).Preco;
                if (isOpenQuanTemp)
                {
                    copia.Impressao_Data = new DateTime(1900, 1, 1);
                    copia.Movimento_Origem = new Movimento();
                    copia.Data_Lancamento = DateTime.Now;
                }
                else if (movDestino != null)
                    copia.Movimento_Origem = movOrigem;
                copias.Add(copia.Ide);
                return copia;
            };

            Movimento_Produto raiz = copiar(movProd, null);
            raiz.Qtde = qtde.isZero() ? movProd.Qtde : qtde;
            try
            {
                DbHelper.get.BeginTransaction();

                if (forceAddItemRoot || (!movProd.CombinacoesNaoCanceladas.Any() && !movProd.ItensKitNaoCancelados.Any()))
                    MovimentoBLL.addItem(destino, raiz, Saida_Config.TIPO_LANCA_ITEM.INCLUIR_NOVO.toStringDescription());
                incluiCopiasRelacionados(destino, movProd, raiz, copiar);

                destino.recalculeLinhas_Produtos();
                MovimentoBLL.save(destino, true, false, false);
                DbHelper.get.Commit();
                return raiz;
            }
            catch
            {
                DbHelper.get.Rollback();
                destino.Produtos.RemoveAll(i => copias.Contains(i.Ide));
                destino.calcTotais();
                throw;
            }
        }

        private static void incluiCopiasRelacionados(Movimento movimento, Movimento_Produto origem, Movimento_Produto copia, Func<Movimento_Produto, Movimento_Produto, Movimento_Produto> copiar)
        {
            foreach (Movimento_Produto combinacao in origem.CombinacoesNaoCanceladas)
            {
                Movimento_Produto copiaCombinacao = copiar(combinacao, copia);
                incluirCombinadoOuKit(movimento, copia, copiaCombinacao, false, false, false);
                incluiCopiasRelacionados(movimento, combinacao, copiaCombinacao, copiar);
            }
            foreach (Movimento_Produto itemKit in origem.ItensKitNaoCancelados)
            {
                Movimento_Produto copiaItemKit = copiar(itemKit, copia);
                incluirCombinadoOuKit(movimento, copia, copiaItemKit, false, true, false);
                incluiCopiasRelacionados(movimento, itemKit, copiaItemKit, copiar);
            }
            foreach (Movimento_Produto adicional in origem.AdicionaisNaoCancelados)
                incluirAdicional(movimento, copia, copiar(adicional, copia), false, false);
        }
        #endregion

        #region kit
        /// <summary>
        /// Cancels one part of a kit item with the combinations and extras hanging from it, reprices the
        /// kit from the parts left and saves it in one transaction, as removeCombinado does for a
        /// combination.
        /// </summary>
        public static Movimento_Produto removeKit(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdKit)
        {
            MovimentoBLL.isEfetivado(movimento, false);
            validItemCancelado(movProd);

            Movimento_Produto itemKit = movProd.ItensKitNaoCancelados.FirstOrDefault(i => i.Ide.Equals(movProdKit.Ide)) ?? new Movimento_Produto();
            if (itemKit.Ide.isEmpty())
                throw new ExceptionFP("Selecione um item do kit lançado para removê-lo");

            try
            {
                DbHelper.get.BeginTransaction();

                itemKit.setCancelar(Login.get.User, Movimento_Produto.TIPO.KIT_CANCELADO);
                foreach (Movimento_Produto relacionado in itemKit.getRelacionados(movimento).Where(i => i.isCombinado() || i.Tipo.Equals(Movimento_Produto.TIPO.ADICIONAL.toStringDescription())))
                    relacionado.setCancelar(Login.get.User, relacionado.isCombinado() ? Movimento_Produto.TIPO.COMBINADO_CANCELADO : Movimento_Produto.TIPO.ADICIONAL_CANCELADO);

                recalculaValorKit(movimento, movProd);
                movimento.calcTotais();

                MovimentoBLL.saveLight(movimento, movProd, true, Movimento.LIBERAR_MOVIMENTO.NAO, itemKit);

                DbHelper.get.Commit();
                return movProd;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region desmembrar item
        /// <summary>
        /// Splits the line into lines of one unit each (a fraction left over stays on the line: 2.5 gives
        /// 1, 1 and 0.5), so each unit can be moved or paid apart. Discount, promotion, freight, other
        /// charges and commission are shared by quantity, the rounding left on the original line. The
        /// movement is saved in one transaction and returned; on failure it is left as it was.
        /// </summary>
        public static Movimento desmembraItem(Movimento movimento, Movimento_Produto movProd)
        {
            Movimento_Produto item = movProd == null ? null : movimento.Produtos.FirstOrDefault(i => i.Ide.Equals(movProd.Ide));
            validDesmembraItem(movimento, item);

            Movimento_Produto original = Converter.deepClone(item);
            List<Movimento_Produto> partes = new List<Movimento_Produto>();
            try
            {
                DbHelper.get.BeginTransaction();

                for (decimal restante = original.Qtde; restante > 1; restante--)
                {
                    Movimento_Produto parte = Converter.deepClone(original);
                    parte.Ide = Guid.NewGuid();
                    parte.Qtde = 1;
                    parte.Desc_Valor = parteDesmembrada(original.Desc_Valor, original.Qtde);
                    parte.Valor_Promocao = parteDesmembrada(original.Valor_Promocao, original.Qtde);
                    parte.Valor_Frete = parteDesmembrada(original.Valor_Frete, original.Qtde);
                    parte.Valor_Outro = parteDesmembrada(original.Valor_Outro, original.Qtde);
                    parte.Comissao = parteDesmembrada(original.Comissao, original.Qtde);
                    partes.Add(parte);
                }
                item.Qtde -= partes.Count;
                item.Desc_Valor -= partes.Sum(i => i.Desc_Valor);
                item.Valor_Promocao -= partes.Sum(i => i.Valor_Promocao);
                item.Valor_Frete -= partes.Sum(i => i.Valor_Frete);
                item.Valor_Outro -= partes.Sum(i => i.Valor_Outro);
                item.Comissao -= partes.Sum(i => i.Comissao);

                new Movimento_ProdutoBLL().calcularTotais(movimento, item);
                partes.ForEach(i => new Movimento_ProdutoBLL().calcularTotais(movimento, i));
                movimento.Produtos.InsertRange(movimento.Produtos.IndexOf(item) + 1, partes);
                movimento.recalculeLinhas_Produtos();
                movimento.calcTotais();

                MovimentoBLL.save(movimento, true, false, false);
                DbHelper.get.Commit();
                return movimento;
            }
            catch
            {
                DbHelper.get.Rollback();
                movimento.Produtos.RemoveAll(i => partes.Contains(i));
                movimento.Produtos[movimento.Produtos.IndexOf(item)] = original;
                movimento.recalculeLinhas_Produtos();
                movimento.calcTotais();
                throw;
            }
        }

        /// <summary>
        /// A line is split when it is found in the movement, live, not yet posted to stock, of more than
        /// one unit, and neither related to another line nor with combinations, kit parts or extras.
        /// </summary>
        private static void validDesmembraItem(Movimento movimento, Movimento_Produto item)
        {
            if (item == null || item.Ide.isEmpty())
                throw new ExceptionFP(MovimentoProdutoExceptionConstant.ITEM_NAO_ENCONTRADO);
            validItemCancelado(item);
            if (item.Efetivado_Estoque)
                throw new ExceptionFP(MovimentoProdutoExceptionConstant.ITEM_JA_EFETIVADO);
            if (item.Qtde <= 1)
                throw new ExceptionFP(MovimentoProdutoExceptionConstant.QTDE_DESMEBRAMENTO_INCORRETA);
            if (item.Relacionado__Ide.isNotEmpty() || movimento.Produtos.Any(i => i.Relacionado__Ide.Equals(item.Ide) && (i.isCombinadoOuKit() || i.Tipo.Equals(Movimento_Produto.TIPO.ADICIONAL.toStringDescription()))))
                throw new ExceptionFP(MovimentoExceptionConstant.DESMEMBRAMENTO_ITENS_RELACIONADOS);
        }

        /// <summary>One unit's share of a line value, to the cent.</summary>
        private static decimal parteDesmembrada(decimal valor, decimal qtde) => Math.Round(valor / qtde, 2, MidpointRounding.AwayFromZero);
        #endregion
    }
}
