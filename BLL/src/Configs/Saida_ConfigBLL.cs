/*
 * Loads and stores the Saida_Config settings as key/value rows through ConfiguracaoBLL, one row
 * per setting under the object's TELA. get lists the rows for that TELA and copies each recognized
 * value into a fresh Saida_Config by matching its key. fillConfig then replaces several operation
 * codes with full records from OperacaoBLL. save writes every setting back as text under the
 * logged-in user's Filial, one ConfiguracaoBLL.save call each, and getValidadeVenda reads a single
 * value without building the whole object. Keys come either from the object's Name* properties or
 * from Tool.GETNAME over a lambda naming the property, and get and save must build the same key
 * for a setting for its value to round-trip.
 */
using DAL;
using Entity.Configs;
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// Holds no state: every member is static, and members share only the rows behind
    /// ConfiguracaoBLL and the current login read through Entity.Login.get.
    /// </summary>
    public class Saida_ConfigBLL
    {
        /// <summary>
        /// Returns a new Saida_Config filled from the stored rows. A setting with no row keeps
        /// whatever value the Saida_Config constructor gives it. A parse failure in any row throws
        /// out of this method, so the caller never receives a partly filled object.
        /// </summary>
        public static Saida_Config get()
        {
            // The instance plays two roles: it supplies TELA and the Name* keys used for matching,
            // and it receives the parsed values.
            Saida_Config obj = new Saida_Config();

            // Only rows for obj.TELA are returned. An empty list leaves obj at its constructed
            // defaults, and fillConfig still runs on it.
            List<Entity.Configuracao> colecao = ConfiguracaoBLL.listByTela(obj.TELA);

            // Rows are applied in list order, so if two rows share a key, the later row's value is
            // the one kept. A row whose key matches no branch is skipped without error.
            foreach (Entity.Configuracao item in colecao)
            {
                #region Geral

                // The else-if chain stops at the first key equal to item.Config; string.Equals
                // here is ordinal and case-sensitive, and a null Config throws
                // NullReferenceException. bool.Parse accepts "True" or "False" in any case, which
                // is what bool.ToString writes in save. It throws FormatException for other text
                // and ArgumentNullException for a null Valor; int.Parse and Guid.Parse behave the
                // same way. Some branches use the Util extensions toInt, toBool and toGuid
                // instead. The OperacaoPadrao, OperacaoGerarMovTotal and OperacaoGerarMovParcial
                // branches write into the nested object's Codigo, so those objects must already
                // exist after construction.
                if (item.Config.Equals(obj.NameProdSemEstoque)) obj.ProdSemEstoque = bool.Parse(item.Valor);
                else if (item.Config.Equals(obj.NameProdAlteraPreco)) obj.ProdAlteraPreco = bool.Parse(item.Valor);
                else if (item.Config.Equals(obj.NameCaixaPadrao)) obj.CaixaPadrao = int.Parse(item.Valor);
                else if (item.Config.Equals(obj.NameBalancaUtiliza)) obj.BalancaUtiliza = bool.Parse(item.Valor);
                else if (item.Config.Equals(obj.NameBalancaDigitos)) obj.BalancaDigitos = int.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.BalancaEtiquetaTipoRetorno)))) obj.BalancaEtiquetaTipoRetorno = int.Parse(item.Valor);
                else if (item.Config.Equals(obj.NameClienteAtraso)) obj.ClienteAtraso = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarContasVencidas)))) obj.VerificarContasVencidas = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.MostrarTabelaCusto)))) obj.MostrarTabelaCusto = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.PermiteCredito)))) obj.PermiteCredito = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.TrocoEmCredito)))) obj.TrocoEmCredito = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.PrintChaveAcesso)))) obj.PrintChaveAcesso = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<string, string>>)(x => obj.ComportNovoItem)))) obj.ComportNovoItem = item.Valor;
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitaLabelVendedor)))) obj.HabilitaLabelVendedor = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarEstoque)))) obj.VerificarEstoque = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.AlteraTabelaRecalcula)))) obj.AlteraTabelaRecalcula = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<object, object>>)(x => obj.OperacaoPadrao)))) obj.OperacaoPadrao.Codigo = int.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.ClientePadrao)))) obj.ClientePadrao = Guid.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.FuncionarioPadrao)))) obj.FuncionarioPadrao = int.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.AbrirMaximizado)))) obj.AbrirMaximizado = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.ManterVendedorDoMovimento)))) obj.ManterVendedorDoMovimento = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.TrocarVendedorAlteraMovProd)))) obj.TrocarVendedorAlteraMovProd = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<string, string>>)(x => obj.FocoPadrao)))) obj.FocoPadrao = item.Valor;
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.SituacaoPadrao_Fechamento_OS)))) obj.SituacaoPadrao_Fechamento_OS = Guid.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.SituacaoPadrao_Reabertura_OS)))) obj.SituacaoPadrao_Reabertura_OS = Guid.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoPadraoNF)))) obj.OperacaoPadraoNF = int.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarLimiteCredito)))) obj.VerificarLimiteCredito = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.NaoVenderSemLimite)))) obj.NaoVenderSemLimite = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.TabelaPadrao)))) obj.TabelaPadrao = item.Valor.toGuid();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoTroca__Codigo)))) obj.OperacaoTroca__Codigo = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.ExibirObsCliente)))) obj.ExibirObsCliente = bool.Parse(item.Valor);
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoRetornoReserva__Codigo)))) obj.OperacaoRetornoReserva__Codigo = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoBaixaReserva__Codigo)))) obj.OperacaoBaixaReserva__Codigo = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.QtdeManual)))) obj.QtdeManual = item.Valor.toBool();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitarClienteComissionado1)))) obj.HabilitarClienteComissionado1 = item.Valor.toBool();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitarClienteComissionado2)))) obj.HabilitarClienteComissionado2 = item.Valor.toBool();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoGerarMovTotal__Codigo)))) obj.OperacaoGerarMovTotal.Codigo = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoGerarMovParcial__Codigo)))) obj.OperacaoGerarMovParcial.Codigo = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.Recalcular_Produtos_Movimento)))) obj.Recalcular_Produtos_Movimento = item.Valor.toBool();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.ValidadeVenda)))) obj.ValidadeVenda = item.Valor.toInt();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.EnvioEmailRallenormenteNFe)))) obj.EnvioEmailRallenormenteNFe = item.Valor.toBool();
                else if (item.Config.Equals(Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.GuiaPadrao)))) obj.GuiaPadrao = item.Valor.toInt();

                #endregion
            }

            // fillConfig has to run after the loop, because it reads the codes the loop just set.
            var mp = fillConfig(obj);

            // mp is the same instance as obj, because fillConfig returns its argument.
            return mp;
        }

        /// <summary>
        /// Swaps operation placeholders for full records from OperacaoBLL.get, one lookup per
        /// configured code. It mutates the argument and returns it.
        /// </summary>
        private static Saida_Config fillConfig(Saida_Config obj)
        {
            // Each guard skips the lookup when the code check fails, and the placeholder then
            // stays as constructed. When the check passes, the object OperacaoBLL.get returns
            // replaces the placeholder entirely, so every other field on the old object is
            // discarded.
            if (obj.OperacaoTroca.Codigo.isNotZero()) obj.OperacaoTroca = OperacaoBLL.get(obj.OperacaoTroca.Codigo);
            // The two reserve operations are looked up by their __Codigo properties, which get
            // fills and save writes under the same keys.
            if (obj.OperacaoBaixaReserva__Codigo.isNotZero()) obj.OperacaoBaixaReserva = OperacaoBLL.get(obj.OperacaoBaixaReserva__Codigo);
            if (obj.OperacaoRetornoReserva__Codigo.isNotZero()) obj.OperacaoRetornoReserva = OperacaoBLL.get(obj.OperacaoRetornoReserva__Codigo);
            if (obj.OperacaoGerarMovTotal.Codigo.isGreaterThanZero()) obj.OperacaoGerarMovTotal = OperacaoBLL.get(obj.OperacaoGerarMovTotal.Codigo);
            if (obj.OperacaoGerarMovParcial.Codigo.isNotZero()) obj.OperacaoGerarMovParcial = OperacaoBLL.get(obj.OperacaoGerarMovParcial.Codigo);

            return obj;
        }

        /// <summary>
        /// Persists each setting as its own row. Filial comes from the logged-in user's Filial,
        /// Tela from obj.TELA, Config is the key get matches, and Valor is the value's ToString.
        /// The calls run one after another, so an exception in any call stops all the remaining
        /// ones. Entity.Login.get is read again for every row.
        /// </summary>
        public static void save(Saida_Config obj)
        {
            // bool values are written as "True" or "False", the text bool.Parse reads back in get.
            // ints and Guids go through their default ToString, which int.Parse and Guid.Parse in
            // get accept.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameProdSemEstoque, Valor = obj.ProdSemEstoque.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameProdAlteraPreco, Valor = obj.ProdAlteraPreco.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameCaixaPadrao, Valor = obj.CaixaPadrao.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameBalancaUtiliza, Valor = obj.BalancaUtiliza.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameBalancaDigitos, Valor = obj.BalancaDigitos.ToString() }, true);
            // From here on, most keys come from Tool.GETNAME rather than a Name* property. The
            // lambda's cast type only has to fit the property; the resulting string is what must
            // equal the matching branch in get.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.BalancaEtiquetaTipoRetorno)), Valor = obj.BalancaEtiquetaTipoRetorno.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameClienteAtraso, Valor = obj.ClienteAtraso.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarContasVencidas)), Valor = obj.VerificarContasVencidas.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.MostrarTabelaCusto)), Valor = obj.MostrarTabelaCusto.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.PermiteCredito)), Valor = obj.PermiteCredito.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.TrocoEmCredito)), Valor = obj.TrocoEmCredito.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.PrintChaveAcesso)), Valor = obj.PrintChaveAcesso.ToString() }, true);
            // ComportNovoItem is a string, so ToString returns it unchanged. A null value throws
            // NullReferenceException here and aborts the rest of the save.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<string, string>>)(x => obj.ComportNovoItem)), Valor = obj.ComportNovoItem.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitaLabelVendedor)), Valor = obj.HabilitaLabelVendedor.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarEstoque)), Valor = obj.VerificarEstoque.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.AlteraTabelaRecalcula)), Valor = obj.AlteraTabelaRecalcula.ToString() }, true);
            // Only OperacaoPadrao.Codigo is stored. This matches get, which parses the number back
            // into OperacaoPadrao.Codigo instead of replacing the object.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<object, object>>)(x => obj.OperacaoPadrao)), Valor = obj.OperacaoPadrao.Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.ClientePadrao)), Valor = obj.ClientePadrao.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.FuncionarioPadrao)), Valor = obj.FuncionarioPadrao.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.ManterVendedorDoMovimento)), Valor = obj.ManterVendedorDoMovimento.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.TrocarVendedorAlteraMovProd)), Valor = obj.TrocarVendedorAlteraMovProd.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.AbrirMaximizado)), Valor = obj.AbrirMaximizado.ToString() }, true);
            // Like ComportNovoItem, FocoPadrao must be non-null, or ToString throws and the
            // following rows are not written.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<string, string>>)(x => obj.FocoPadrao)), Valor = obj.FocoPadrao.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.SituacaoPadrao_Fechamento_OS)), Valor = obj.SituacaoPadrao_Fechamento_OS.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.SituacaoPadrao_Reabertura_OS)), Valor = obj.SituacaoPadrao_Reabertura_OS.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoPadraoNF)), Valor = obj.OperacaoPadraoNF.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.VerificarLimiteCredito)), Valor = obj.VerificarLimiteCredito.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.NaoVenderSemLimite)), Valor = obj.NaoVenderSemLimite.ToString() }, true);
            // The Guid is written in its default hyphenated form; get reads it back through the
            // toGuid extension.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<Guid, Guid>>)(x => obj.TabelaPadrao)), Valor = obj.TabelaPadrao.ToString() }, true);
            // get reads this key back with toInt into the same __Codigo property it is written
            // from here.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoTroca__Codigo)), Valor = obj.OperacaoTroca__Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoRetornoReserva__Codigo)), Valor = obj.OperacaoRetornoReserva__Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoBaixaReserva__Codigo)), Valor = obj.OperacaoBaixaReserva__Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.ExibirObsCliente)), Valor = obj.ExibirObsCliente.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.QtdeManual)), Valor = obj.QtdeManual.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitarClienteComissionado1)), Valor = obj.HabilitarClienteComissionado1.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.HabilitarClienteComissionado2)), Valor = obj.HabilitarClienteComissionado2.ToString() }, true);
            // The key and the value both come from OperacaoGerarMovTotal__Codigo. For this key,
            // get writes the parsed number into OperacaoGerarMovTotal.Codigo.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoGerarMovTotal__Codigo)), Valor = obj.OperacaoGerarMovTotal__Codigo.ToString() }, true);
            // The key names OperacaoGerarMovParcial__Codigo, but the value comes from
            // OperacaoGerarMovParcial.Codigo, the same field get fills for this key.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.OperacaoGerarMovParcial__Codigo)), Valor = obj.OperacaoGerarMovParcial.Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.Recalcular_Produtos_Movimento)), Valor = obj.Recalcular_Produtos_Movimento.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.ValidadeVenda)), Valor = obj.ValidadeVenda.ToString() }, true);
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<bool, bool>>)(x => obj.EnvioEmailRallenormenteNFe)), Valor = obj.EnvioEmailRallenormenteNFe.ToString() }, true);
            // A setting added to get needs a matching call in save with the same key expression,
            // or it is never persisted.
            ConfiguracaoBLL.save(new Entity.Configuracao { Filial = Entity.Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => obj.GuiaPadrao)), Valor = obj.GuiaPadrao.ToString() }, true);
        }

        /// <summary>
        /// Reads only the ValidadeVenda value for the logged-in user's Filial. This skips the full
        /// row scan and the operation lookups that get performs.
        /// </summary>
        public static int getValidadeVenda()
        {
            // Two throwaway Saida_Config instances supply the key and TELA. They are built the
            // same way get and save build them, so all three reach the same row. The returned text
            // is then converted with toInt.
            return ConfiguracaoBLL.getValor(Entity.Login.get.Filial.Codigo, Tool.GETNAME((System.Linq.Expressions.Expression<Func<int, int>>)(x => new Saida_Config().ValidadeVenda)), new Saida_Config().TELA).toInt();
        }
    }
}
