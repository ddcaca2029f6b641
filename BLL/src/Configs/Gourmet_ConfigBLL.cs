/*
 * Keeps the restaurant point-of-sale settings in two stores and merges them into one
 * Gourmet_Config. Settings for each branch are rows in the Configuracao table, keyed by branch
 * code, Gourmet_Config.TELA and a name taken from the property expression. Settings for each
 * install live in an XML text file next to the executable. get reads the file first and then lays
 * the database rows over it, so a key found in both places takes its value from the database. save
 * writes the rows and then rewrites the file. Also here: the startup session setup, guards that
 * lazily reload the config, and a per-day order password counter.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq.Expressions;
using Entity.Configs;
using DAL;
using Util;
using static Entity.Configuracao;
using Entity.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// All members are static, so the two load flags and the file paths are shared by every caller
    /// in the process.
    /// </summary>
    public class Gourmet_ConfigBLL
    {
        /// <summary>
        /// Set to true by readXmlGourmet_Config when the file has an ImprimeMovAuto element. While
        /// it is false, get falls back to the database row for that key. No shown code ever sets it
        /// back to false, so one successful file read turns the fallback off for the rest of the
        /// process.
        /// </summary>
        private static bool Carregado_ImprimeMovAuto = false;
        /// <summary>
        /// Same role as Carregado_ImprimeMovAuto, but for OperacaoPadrao. The default file that
        /// geraXmlDefault writes has no OperacaoPadrao element, so on a fresh install this stays
        /// false and get reads the value from the database.
        /// </summary>
        private static bool Carregado_OperacaoPadrao = false;
        /// <summary>
        /// Stores every database-backed setting of obj as one Configuracao row for the branch the
        /// user is logged into, then rewrites the local XML file from the same object. Each row is
        /// filled from scratch so that no field leaks from the previous setting. Values are written
        /// with ToString and parsed back by get, so a property's type must round-trip through its
        /// string form. OrdemPadrao and Produto_Couvert_Ativo are never written here, although get
        /// maps them when rows exist.
        /// </summary>
        public static void save(Gourmet_Config obj)
        {
            // Branch comes from the live session (Login.get), not from obj.FilialPadrao. Rows
            // therefore land under whichever branch is logged in when save runs.
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            // get finds the row with the same Tool.GETNAME expression over the same property. The
            // key depends on that expression, so renaming or swapping a property here without
            // changing get orphans the stored row.
            config.Config = Tool.GETNAME(i => obj.ClientePadrao);
            config.Valor = obj.ClientePadrao.ToString();
            // Every row goes through ConfiguracaoBLL.save with the same second argument. Each call
            // is separate, so if one fails midway the earlier settings stay saved and the later
            // ones do not.
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TabelaPadrao);
            config.Valor = obj.TabelaPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.ProdSemEstoque);
            config.Valor = obj.ProdSemEstoque.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.ProdAlteraPreco);
            config.Valor = obj.ProdAlteraPreco.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.CaixaPadrao);
            config.Valor = obj.CaixaPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.BancoPadrao);
            config.Valor = obj.BancoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.CartaoPadrao);
            config.Valor = obj.CartaoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.ClienteAtraso);
            config.Valor = obj.ClienteAtraso.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.PermiteCredito);
            config.Valor = obj.PermiteCredito.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TrocoEmCredito);
            config.Valor = obj.TrocoEmCredito.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.AposEfetivar);
            config.Valor = obj.AposEfetivar.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TamanhoButtonProdutos);
            config.Valor = obj.TamanhoButtonProdutos.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.ObrigaQtde_Pessoas);
            config.Valor = obj.ObrigaQtde_Pessoas.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Tipo_Cobranca_Couvert);
            config.Valor = obj.Tipo_Cobranca_Couvert.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Nao_Solicitar_Qtde_Pessoas);
            config.Valor = obj.Nao_Solicitar_Qtde_Pessoas.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.SelecionaItemAuto);
            config.Valor = obj.SelecionaItemAuto.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Delivery_Ativo);
            config.Valor = obj.Delivery_Ativo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Tipo_Cobranca_Taxa_Entrega);
            config.Valor = obj.Tipo_Cobranca_Taxa_Entrega.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Valor_Taxa_Entrega);
            config.Valor = obj.Valor_Taxa_Entrega.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Solicitar_CPF_APartir_De);
            config.Valor = obj.Solicitar_CPF_APartir_De.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Exibe_Preco_Produtos_Nos_Tiles);
            config.Valor = obj.Exibe_Preco_Produtos_Nos_Tiles.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Obriga_Associar_Mesa);
            config.Valor = obj.Obriga_Associar_Mesa.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Tipo_Calculo_Combinacoes);
            config.Valor = obj.Tipo_Calculo_Combinacoes.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.Timer_Modo_Contingencia);
            config.Valor = obj.Timer_Modo_Contingencia.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.FormatoTempoPreBloqueio);
            config.Valor = obj.FormatoTempoPreBloqueio.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TempoPadraoPreBloqueio);
            config.Valor = obj.TempoPadraoPreBloqueio.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            // Same pattern as the rows above. The lambda parameter name has no effect because only
            // obj's property is referenced.
            config.Config = Tool.GETNAME(x => obj.VerificarLimiteCredito);
            config.Valor = obj.VerificarLimiteCredito.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(x => obj.NaoVenderSemLimite);
            config.Valor = obj.NaoVenderSemLimite.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TempoOciosidadeMesa);
            config.Valor = obj.TempoOciosidadeMesa.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.InformarEntregador);
            config.Valor = obj.InformarEntregador.ToString();
            ConfiguracaoBLL.save(config, true);

            // Must run before the row below overwrites the stored value. get(false) re-reads the
            // current value for the logged-in branch, so a log entry is written only when the
            // setting goes from off to on. Example: stored false and new true logs once; stored
            // true and new true logs nothing.
            if (obj.HabilitaNfceDeliverySemCpf && !get(false).HabilitaNfceDeliverySemCpf)
                LogBLL.save(Tipo.Permitir, Tela.PermiteEmissaoNfceSemCpf.logPermitiu("Usuário: " + Login.get.User.getStrCodigoWithNome()), Tela.PermiteEmissaoNfceSemCpf);

            // Saved after the audit check on purpose. Moving this block above the check would make
            // get(false) see the new value and the log would never fire.
            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.HabilitaNfceDeliverySemCpf);
            config.Valor = obj.HabilitaNfceDeliverySemCpf.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.ComportamentoGerenciarDelivery);
            config.Valor = obj.ComportamentoGerenciarDelivery.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TipoGerarSenhaPedido);
            config.Valor = obj.TipoGerarSenhaPedido.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.VerificarEstoque);
            config.Valor = obj.VerificarEstoque.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.BalancaUtiliza);
            config.Valor = obj.BalancaUtiliza.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.BalancaDigitos);
            config.Valor = obj.BalancaDigitos.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.BalancaEtiquetaTipoRetorno);
            config.Valor = obj.BalancaEtiquetaTipoRetorno.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.QtdCopiasImpressaoCozinha);
            config.Valor = obj.QtdCopiasImpressaoCozinha.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.QtdViasEntradaRetiradaCaixa);
            config.Valor = obj.QtdViasEntradaRetiradaCaixa.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => obj.TipoBaixaEstoqueDelivery);
            config.Valor = obj.TipoBaixaEstoqueDelivery.ToString();
            ConfiguracaoBLL.save(config, true);

            // Rewrites the XML file with the settings for this install. Those are separate from
            // the rows saved above, and this runs only after all rows have been written.
            geraXmlGourmet_Config(obj);
        }

        /// <summary>
        /// Writes the last order password handed out, under the LastSenhaPedido key for the
        /// logged-in branch. The key name comes from a throwaway Gourmet_Config because only the
        /// property expression matters.
        /// </summary>
        private static void saveLastSenha(int senha)
        {
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => new Gourmet_Config().LastSenhaPedido);
            config.Valor = senha.ToString();
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// Stores the day the counter last ran, so generateNewSenhaPedido can tell when a new day
        /// starts.
        /// </summary>
        private static void saveDateLastSenha(DateTime data)
        {
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = Gourmet_Config.TELA;
            config.Config = Tool.GETNAME(i => new Gourmet_Config().DateLastSenhaPedido);
            // Written with DateTime.ToString and read back by getDateLastSenhaPedido through the
            // toDateTime extension, so the two sides must agree on the format.
            config.Valor = data.ToString();
            ConfiguracaoBLL.save(config, true);
        }

        /// <summary>
        /// Builds the effective config. It starts from the local XML file, lays the matching
        /// database rows over it, and then fills ImprimeMovAuto and OperacaoPadrao from the
        /// database only if the file lacked them. filialPadrao chooses which branch's rows are
        /// read. When true it is the FilialPadrao found in the file; when false it is the session's
        /// current branch. droid only changes which file path is read. The result is never null
        /// because it always starts from a new object.
        /// </summary>
        public static Gourmet_Config get(bool filialPadrao, bool droid = false)
        {
            // Must come first. Both the base values and obj.FilialPadrao, which the branch choice
            // below needs, come from the file.
            Gourmet_Config obj = readXmlGourmet_Config(droid);
            // With filialPadrao true this uses the file's FilialPadrao, so the local file decides
            // which branch's rows apply, for example during startup in setConfig.
            List<Configuracao> list = ConfiguracaoBLL.listByTelaFilialPadrao(filialPadrao ? obj.FilialPadrao : Login.get.Filial.Codigo, Gourmet_Config.TELA);
            // Each row is matched by name against the chain below. A row whose key matches no
            // branch is ignored, and a key with no row keeps the value it had from the file or the
            // class default.
            foreach (Configuracao i in list)
            {
                // The parse calls used for Guid, bool, int and decimal throw FormatException on a
                // malformed stored value, which aborts the whole load. TabelaPadrao is the
                // exception: a value of 30 characters or fewer becomes Guid.Empty instead of
                // throwing. Example: "0" (length 1) gives Guid.Empty, while a 36-character
                // hyphenated Guid is parsed. SolicitaObservacaoAoLimparPedido and
                // NaoCobrarComissaoEmPedidos also appear in the file, and a row for either
                // overrides the file value.
                if (i.Config.Equals(Tool.GETNAME(x => obj.ClientePadrao)))
                    obj.ClientePadrao = Guid.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TabelaPadrao)))
                    obj.TabelaPadrao = i.Valor.Length > 30 ? Guid.Parse(i.Valor) : Guid.Empty;
                else if (i.Config.Equals(Tool.GETNAME(x => obj.ProdSemEstoque)))
                    obj.ProdSemEstoque = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.OrdemPadrao)))
                    obj.OrdemPadrao = i.Valor;
                else if (i.Config.Equals(Tool.GETNAME(x => obj.ProdAlteraPreco)))
                    obj.ProdAlteraPreco = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.CaixaPadrao)))
                    obj.CaixaPadrao = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.BancoPadrao)))
                    obj.BancoPadrao = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.CartaoPadrao)))
                    obj.CartaoPadrao = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.ClienteAtraso)))
                    obj.ClienteAtraso = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.PermiteCredito)))
                    obj.PermiteCredito = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TrocoEmCredito)))
                    obj.TrocoEmCredito = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.AposEfetivar)))
                    obj.AposEfetivar = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TamanhoButtonProdutos)))
                    obj.TamanhoButtonProdutos = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.ObrigaQtde_Pessoas)))
                    obj.ObrigaQtde_Pessoas = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Produto_Couvert_Ativo)))
                    obj.Produto_Couvert_Ativo = i.Valor;
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Tipo_Cobranca_Couvert)))
                    obj.Tipo_Cobranca_Couvert = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Nao_Solicitar_Qtde_Pessoas)))
                    obj.Nao_Solicitar_Qtde_Pessoas = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.SelecionaItemAuto)))
                    obj.SelecionaItemAuto = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Delivery_Ativo)))
                    obj.Delivery_Ativo = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Tipo_Cobranca_Taxa_Entrega)))
                    obj.Tipo_Cobranca_Taxa_Entrega = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Valor_Taxa_Entrega)))
                    obj.Valor_Taxa_Entrega = decimal.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Solicitar_CPF_APartir_De)))
                    obj.Solicitar_CPF_APartir_De = decimal.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Exibe_Preco_Produtos_Nos_Tiles)))
                    obj.Exibe_Preco_Produtos_Nos_Tiles = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Obriga_Associar_Mesa)))
                    obj.Obriga_Associar_Mesa = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Tipo_Calculo_Combinacoes)))
                    obj.Tipo_Calculo_Combinacoes = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.Timer_Modo_Contingencia)))
                    obj.Timer_Modo_Contingencia = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.FormatoTempoPreBloqueio)))
                    obj.FormatoTempoPreBloqueio = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TempoPadraoPreBloqueio)))
                    obj.TempoPadraoPreBloqueio = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.VerificarLimiteCredito)))
                    obj.VerificarLimiteCredito = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.NaoVenderSemLimite)))
                    obj.NaoVenderSemLimite = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.SolicitaObservacaoAoLimparPedido)))
                    obj.SolicitaObservacaoAoLimparPedido = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TempoOciosidadeMesa)))
                    obj.TempoOciosidadeMesa = int.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.InformarEntregador)))
                    obj.InformarEntregador = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.HabilitaNfceDeliverySemCpf)))
                    obj.HabilitaNfceDeliverySemCpf = bool.Parse(i.Valor);
                else if (i.Config.Equals(Tool.GETNAME(x => obj.ComportamentoGerenciarDelivery)))
                    obj.ComportamentoGerenciarDelivery = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TipoGerarSenhaPedido)))
                    obj.TipoGerarSenhaPedido = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.VerificarEstoque)))
                    obj.VerificarEstoque = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.BalancaUtiliza)))
                    obj.BalancaUtiliza = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.BalancaDigitos)))
                    obj.BalancaDigitos = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.BalancaEtiquetaTipoRetorno)))
                    obj.BalancaEtiquetaTipoRetorno = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.QtdCopiasImpressaoCozinha)))
                    obj.QtdCopiasImpressaoCozinha = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.NaoCobrarComissaoEmPedidos)))
                    obj.NaoCobrarComissaoEmPedidos = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.QtdViasEntradaRetiradaCaixa)))
                    obj.QtdViasEntradaRetiradaCaixa = i.Valor.toInt();
                else if (i.Config.Equals(Tool.GETNAME(x => obj.TipoBaixaEstoqueDelivery)))
                    obj.TipoBaixaEstoqueDelivery = i.Valor.toInt();
            }

            // The fallback runs only when the file did not provide ImprimeMovAuto. The flag is
            // static, so it reflects every earlier file read in this process, not only the read in
            // this call.
            if (!Carregado_ImprimeMovAuto)
            {
                // The same branch choice as the row query above. It is a separate lookup because
                // these two keys are kept out of the loop's chain.
                string retorno = ConfiguracaoBLL.getValor(filialPadrao ? obj.FilialPadrao : Login.get.Filial.Codigo, Tool.GETNAME(x => obj.ImprimeMovAuto), Gourmet_Config.TELA);
                int value;
                // A value is accepted only if it is an integer and also a defined member of
                // TipoImpressaoRallenorMovimento. Example: "7" with no member 7 leaves the value
                // from the object's initial state.
                if (Int32.TryParse(retorno, out value) && Enum.IsDefined(typeof(TipoImpressaoRallenorMovimento), value))
                    obj.ImprimeMovAuto = value;
            }

            // Same fallback idea for OperacaoPadrao, but any integer is accepted with no range
            // check.
            if (!Carregado_OperacaoPadrao)
            {
                string retorno = ConfiguracaoBLL.getValor(filialPadrao ? obj.FilialPadrao : Login.get.Filial.Codigo, Tool.GETNAME(x => obj.OperacaoPadrao), Gourmet_Config.TELA);
                int value;
                // If the value is missing or not numeric, OperacaoPadrao keeps whatever the new
                // object held.
                if (Int32.TryParse(retorno, out value))
                    obj.OperacaoPadrao = value;
            }

            // ImprimeMovAuto and OperacaoPadrao come from the file when the flags are set;
            // otherwise they come from these lookups.
            return obj;
        }

        /// <summary>
        /// Startup setup. It loads the config for the branch named in the local file and makes it
        /// the session's branch. Then it records machine identity, default price tables and bridge
        /// mode, and resolves the lookup objects hanging off the config. Later code reads all of
        /// this from Login.get.
        /// </summary>
        public static void setConfig()
        {
            // get(true) reads the rows of the file's FilialPadrao, which is about to become the
            // session branch on the next line.
            Gourmet_Config gourmet = get(true);
            // Replaces whatever branch was set before, so later calls with filialPadrao false use
            // this branch.
            Login.get.Filial = FilialBLL.get(gourmet.FilialPadrao);
            Login.get.Gourmet = gourmet;
            // Trim removes any leading or trailing whitespace from the machine name before it is
            // stored.
            Login.get.Machine_Name = Environment.MachineName.ToString().Trim();
            // The MAC address is kept in upper case so comparisons elsewhere see a single casing.
            Login.get.Machine_Mac = Util.Tool.getMACAdderess().ToUpper();
            // Tabela_Preco_ConfigBLL.get() is called once per field, so these two lines do two
            // separate loads.
            Login.get.TabelaPrecoCustoPadrao__Ide = Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo;
            Login.get.TabelaPrecoCustoMedioPadrao__Ide = Tabela_Preco_ConfigBLL.get().TabelaPadraoCustoMedio;
            Login.get.Gourmet = gourmet;
            // Bridge mode comes from the logged-in branch's Bridge_Config, which after the switch
            // above is the file's FilialPadrao.
            Login.get.ModoBridge = Bridge_ConfigBLL.get(false).Ativado;
            // BridgeServer is only ever set to true here, never cleared. That happens only when
            // bridge mode is off and the active user log check reports at least one entry.
            if (!Login.get.ModoBridge && Usuarios_Ativos_LogBLL.verifyAnyUALog())
                Login.get.BridgeServer = true;
            // Login.get.Gourmet and gourmet are the same instance, so these assignments fill the
            // lookup objects on the session config directly.
            Login.get.Gourmet.ClientePadraoObj = Cli_ForBLL.get(gourmet.ClientePadraoObj.Ide);
            Login.get.Gourmet.OperacaoPadraoObj = OperacaoBLL.get(gourmet.OperacaoPadraoObj.Codigo);
            Login.get.Gourmet.TabelaPadraoObj = TabelaPrecoBLL.get(gourmet.TabelaPadraoObj.Ide);
            Login.get.Gourmet.Produto_Couvert_AtivoObj = ProdutoBLL.get(gourmet.Produto_Couvert_Ativo);
            Login.get.Gourmet.setorPadraoObj = SetorBLL.get(gourmet.SetorPadrao);
        }

        /// <summary>
        /// Lazy loader used by every valid* guard. It uses get(true, true), so the branch comes
        /// from the file and the file path comes from getPathConfig's droid search.
        /// </summary>
        private static void reloadGourmetConfigIfNull()
        {
            // Runs only when no config is loaded yet. An already loaded config is never refreshed
            // here.
            if (Login.get.Gourmet == null)
                Login.get.Gourmet = get(true, true);
        }
        
        /// <summary>
        /// Guard that throws ExceptionFP with a user-facing message when the session config has no
        /// default price table. It loads the config first if needed.
        /// </summary>
        public static void validTabelaPadraoGourmet()
        {
            // Each guard reloads first, so it can be called before setConfig has run.
            reloadGourmetConfigIfNull();

            // Defensive check: the shown get always returns an object, so this message appears
            // only if Login.get.Gourmet is still null after the reload.
            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // A TabelaPadrao row of 30 characters or fewer is read as Guid.Empty, which this check
            // then rejects.
            if (Login.get.Gourmet.TabelaPadrao.isEmpty())
                throw new ExceptionFP("Não foi possível definir a tabela de preço padrão.");
        }
        /// <summary>
        /// Guard for the default branch number taken from the local file.
        /// </summary>
        public static void validFilialPadraoGourmet()
        {
            reloadGourmetConfigIfNull();

            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // isZero is the extension used for numeric fields. The default file writes
            // FilialPadrao as 1, so this trips only when the file holds 0 or omits the element.
            if (Login.get.Gourmet.FilialPadrao.isZero())
                throw new ExceptionFP("Não foi possível definir a filial padrão.");
        }
        /// <summary>
        /// Guard for the default customer identifier.
        /// </summary>
        public static void validClientePadraoGourmet()
        {
            reloadGourmetConfigIfNull();

            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // ClientePadrao comes only from the database row, so this fails when the branch has no
            // such row and the class default is empty.
            if (Login.get.Gourmet.ClientePadrao.isEmpty())
                throw new ExceptionFP("Não foi possível definir o cliente padrão.");
        }

        /// <summary>
        /// Guard for the default operation. The value can come from the file, from the database
        /// fallback in get, or stay at the class default.
        /// </summary>
        public static void validOperacaoPadraoGourmet()
        {
            reloadGourmetConfigIfNull();

            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // Example: a fresh default file has no OperacaoPadrao element and the branch has no
            // numeric row, so the value keeps the new object's default.
            if (Login.get.Gourmet.OperacaoPadrao.isZero())
                throw new ExceptionFP("Não foi possível definir a operação padrão.");
        }
        /// <summary>
        /// Guard that the item auto-print setting is a defined member of TipoImpressaoRallenorItem.
        /// </summary>
        public static void validConfigImprimeItemAuto()
        {
            reloadGourmetConfigIfNull();

            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // The default file writes 1 for ImprimeItemAuto, so this passes only if 1 or the
            // stored number is a defined member of that enum.
            if (!Enum.IsDefined(typeof(TipoImpressaoRallenorItem), Login.get.Gourmet.ImprimeItemAuto))
                throw new ExceptionFP("Não foi possível identificar a configuração de impressão automática de itens.");
        }

        /// <summary>
        /// Guard that a user is logged in. It still loads the config first, so it also fails when
        /// the config cannot be found.
        /// </summary>
        public static void validUserLogado()
        {
            reloadGourmetConfigIfNull();

            if (Login.get.Gourmet == null)
                throw new ExceptionFP("Não foi possível identificar as configurações do Gourmet.");

            // The null check comes first so that Codigo is read only on a real user.
            if (Login.get.User == null || Login.get.User.Codigo.isZero())
                throw new ExceptionFP("Não foi possível identificar usuário logado");
        }

        /// <summary>
        /// Reads the row directly instead of through get. "N" is returned when the logged-in branch
        /// has no OrdemPadrao row.
        /// </summary>
        public static String getOrdemPadrao()
        {
            return ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME(x => new Gourmet_Config().OrdemPadrao), Gourmet_Config.TELA) ?? "N";
        }

        /// <summary>
        /// Direct lookup for the logged-in branch. It returns an empty string when no row exists,
        /// so callers never receive null.
        /// </summary>
        public static String getProduto_Couvert_Ativo()
        {
            return ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME(x => new Gourmet_Config().Produto_Couvert_Ativo), Gourmet_Config.TELA) ?? String.Empty;
        }

        /// <summary>
        /// Reads the last password handed out for the logged-in branch. No row gives 0, so the
        /// first password generated is 1.
        /// </summary>
        public static int getLastSenhaPedido()
        {
            String config = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME(x => new Gourmet_Config().LastSenhaPedido), Gourmet_Config.TELA);
            // The null check avoids calling toInt on a missing row. Any non-null value goes
            // through the extension as it is.
            return config == null ? 0 : config.toInt();
        }
        /// <summary>
        /// Returns the day the password counter last ran, with the time part removed so it can be
        /// compared with today by date.
        /// </summary>
        public static DateTime getDateLastSenhaPedido()
        {
            String config = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME(x => new Gourmet_Config().DateLastSenhaPedido), Gourmet_Config.TELA);
            // With no row, Tool.getDefaultDateTime() stands in. It is unlikely to be today, so the
            // first call of generateNewSenhaPedido resets the counter.
            DateTime data = config == null ? Tool.getDefaultDateTime() : config.toDateTime();
            // .Date removes the time part for the comparison in generateNewSenhaPedido.
            return data.Date;
        }

        /// <summary>
        /// Hands out order passwords that restart every calendar day, per branch. Example: a stored
        /// 41 dated yesterday resets to 0, today's date is saved, and 1 is returned. A stored 41
        /// dated today returns 42. It reads and then writes with no lock around the two steps.
        /// </summary>
        public static int generateNewSenhaPedido()
        {
            // Both values are read for Login.get.Filial, so switching branch switches counters.
            int _lastSenha = getLastSenhaPedido();
            DateTime _dateLastSenha = getDateLastSenhaPedido();
            // Compares calendar days on the local clock, so the counter resets at local midnight.
            if (_dateLastSenha.Date != DateTime.Now.Date)
            {
                // Reset path. The new date is kept in a variable only so it can be saved.
                _dateLastSenha = DateTime.Now.Date;
                _lastSenha = 0;
                // The date is saved before the number. The number saved next is always written, in
                // both paths.
                saveDateLastSenha(_dateLastSenha);
            }
            // The increment comes after the reset, so the first number of a day is 1, never 0.
            _lastSenha++;
            // The new value is stored before it is returned, so the next call continues from it.
            saveLastSenha(_lastSenha);
            return _lastSenha;
        }

        /// <summary>
        /// Rewrites the local XML file from conf. It holds only the settings kept per install plus
        /// one Areas element per print area, under a root element named Gourmet_Config.TELA.
        /// readXmlGourmet_Config reads the same element names back, so names written here and read
        /// there must stay in step.
        /// </summary>
        public static void geraXmlGourmet_Config(Gourmet_Config conf)
        {
            try
            {
                // Makes sure the file exists before the writer opens it.
                if (!File.Exists(pathGourmetConfig))
                {
                    // File.Create returns an open FileStream, which Close releases at once so the
                    // writer below can open the same path.
                    File.Create(pathGourmetConfig).Close();
                }

                // A null encoding makes XmlTextWriter write UTF-8 without an encoding attribute in
                // the declaration. The writer replaces any earlier contents.
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(pathGourmetConfig, null))
                {
                xmlTextWriter.WriteStartDocument();
                // Indentation is set after the declaration. It still applies to every element
                // written after it.
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.WriteComment("Arquivo utilizado para configurações padrão de abertura do PDV Gourmet");
                // The root element name is Gourmet_Config.TELA, the same tag readXmlGourmet_Config
                // looks up first.
                xmlTextWriter.WriteStartElement(Gourmet_Config.TELA);
                // Each element name comes from the property expression and each value from
                // ToString, so bool values appear as True or False. bool.Parse and toBool read
                // these back on load.
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.FilialPadrao), conf.FilialPadrao.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.SetorPadrao), conf.SetorPadrao.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Tipo), conf.Tipo.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ModoTouch), conf.ModoTouch.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ImprimeCancelAuto), conf.ImprimeCancelAuto.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Modo_AberturaGourmet), conf.Modo_AberturaGourmet.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ImprimeConferenciaAuto), conf.ImprimeConferenciaAuto.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.TipoMesa_Padrao), conf.TipoMesa_Padrao.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ModoCarregamentoItem), conf.ModoCarregamentoItem.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Habilita_Leitura_Comandas), conf.Habilita_Leitura_Comandas.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Nao_Permite_Pedido_Sem_Comanda), conf.Nao_Permite_Pedido_Sem_Comanda.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Nao_Permite_Pedido_Sem_Vendedor), conf.Nao_Permite_Pedido_Sem_Vendedor.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Permite_Limpar_Pedido), conf.Permite_Limpar_Pedido.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.Intervalo_Em_Minutos_Para_Limpar), conf.Intervalo_Em_Minutos_Para_Limpar.ToString());
                // ImprimeMovAuto and OperacaoPadrao are always written, so after one save the
                // static load flags get set on the next read and get stops using the database
                // fallback for them.
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ImprimeMovAuto), conf.ImprimeMovAuto.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.OperacaoPadrao), conf.OperacaoPadrao.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ImprimeItemAuto), conf.ImprimeItemAuto.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.NaoImprimirNFCeAuto), conf.NaoImprimirNFCeAuto.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.SolicitaObservacaoAoLimparPedido), conf.SolicitaObservacaoAoLimparPedido.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.TamanhoBotoesSistema), conf.TamanhoBotoesSistema.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.ImprConferenciaDespacharDelivery), conf.ImprConferenciaDespacharDelivery.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.LancarCouvertEmMesasJaAbertas), conf.LancarCouvertEmMesasJaAbertas.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.NaoCobrarComissaoEmPedidos), conf.NaoCobrarComissaoEmPedidos.ToString());
                xmlTextWriter.WriteElementString(Tool.GETNAME(i => conf.SolicitaGarcom), conf.SolicitaGarcom.ToString());
                // One Areas element per print area. readXmlGourmet_Config later drops any area
                // whose AreaImpressao__Ide is empty.
                foreach (AreaImpressaoSaidaConfig area in conf.AreasImpressao)
                {
                    xmlTextWriter.WriteStartElement("Areas");
                    // nArea is the 1-based position found by IndexOf. Example: three distinct
                    // areas get 1, 2 and 3. IndexOf returns the first match, so two entries equal
                    // to each other would both get the number of the first.
                    xmlTextWriter.WriteAttributeString("nArea", (conf.AreasImpressao.IndexOf(area) + 1).ToString());
                    // The element names come from the area's own properties, the same expressions
                    // the reader matches inside each Areas element.
                    xmlTextWriter.WriteElementString(Tool.GETNAME(i => area.AreaImpressao__Ide), area.AreaImpressao__Ide.ToString());
                    // ToString is called on PrinterName and AreaImpressao__Nome, so a null in
                    // either throws here, after the root element and earlier areas are already
                    // written.
                    xmlTextWriter.WriteElementString(Tool.GETNAME(i => area.PrinterName), area.PrinterName.ToString());
                    xmlTextWriter.WriteElementString(Tool.GETNAME(i => area.AreaImpressao__Nome), area.AreaImpressao__Nome.ToString());
                    xmlTextWriter.WriteEndElement();
                }

                // Closes the root element. The explicit Close and the using block release the same
                // writer.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// True when the path has no file or an empty one. An empty file counts as missing, so both
        /// cases get the same treatment.
        /// </summary>
        private static bool validNotExistsFileTxt(String caminho)
        {
            // Length is read only when the file exists, because the || stops the check early.
            return !File.Exists(caminho) || new FileInfo(caminho).Length.isZero();
        }

        /// <summary>
        /// Chooses which config file to read. droid false always gives the file beside the
        /// executable. droid true tries the parent folder, then the bin subfolder. If neither has
        /// content it returns the parent-folder path, and the caller then creates a default file
        /// there.
        /// </summary>
        private static string getPathConfig(bool droid)
        {
            // Starts with the parent-folder path when droid is true.
            string caminho = droid ? alternativePathGourmetConfig : pathGourmetConfig;
            // The fallback search runs only for droid. The non-droid path is returned as it is,
            // even when the file is missing.
            if (droid && validNotExistsFileTxt(caminho))
            {
                // The bin subfolder under the base directory is the second choice.
                caminho = devPathGourmetConfig;
                // If the bin file is missing or empty too, the parent-folder path is returned so a
                // default is created there instead of in bin.
                if (validNotExistsFileTxt(caminho))
                    return alternativePathGourmetConfig;
            }
            
            // Returns the parent-folder path when it had content, the bin path when only that one
            // had content, or the executable-folder path for non-droid.
            return caminho;
        }

        /// <summary>
        /// Loads the install settings from the XML file. It creates a default file when none exists
        /// or the file is empty. Elements that are missing leave the class defaults. As side
        /// effects, it sets the two static load flags that get checks.
        /// </summary>
        public static Gourmet_Config readXmlGourmet_Config(bool droid = false)
        {
            // Start from the class defaults, so any element the file lacks keeps its initial
            // value.
            var obj = new Gourmet_Config();

            // droid picks the search order in getPathConfig. Non-droid always reads the file
            // beside the executable.
            string str = getPathConfig(droid);
            

            // The empty-file case matters. Without it, an empty file would reach doc.Load and fail
            // because there is no root element.
            if (validNotExistsFileTxt(str))
            {
                // The Close releases the handle before geraXmlDefault opens its own writer on the
                // path.
                File.Create(str).Close();
                // Writes the defaults straight away, so the load below always finds a root element
                // in a file this code created.
                geraXmlDefault(str);
            }

            // A setting of null for XmlResolver stops the document from resolving external
            // entities or DTDs while it loads.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            
            // Reads the file through to the end line by line and discards the lines. The stream is
            // closed before doc.Load opens the file again.
            using (StreamReader sr = new StreamReader(str))
            {
                while (sr.ReadLine() is string line)
                {

                }
            }
            // Parses the whole file. Malformed XML throws XmlException to the caller.
            doc.Load(str);

            // Index 0 below assumes the root element named Gourmet_Config.TELA exists. Every later
            // lookup searches under it.
            XmlNodeList xmlNodeList = doc.GetElementsByTagName(Gourmet_Config.TELA);

            // Every setting uses the same pattern. The first element with that tag anywhere under
            // the root is used; if there is none, the setting is left alone.
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.FilialPadrao))[0] != null)
            {
                // int.Parse, bool.Parse and Guid.Parse throw on bad text, which aborts the load.
                // The later toInt, toBool and toGuid extensions are used the same way, with
                // whatever rules those extensions apply.
                obj.FilialPadrao = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.FilialPadrao))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SetorPadrao))[0] != null)
            {
                obj.SetorPadrao = Guid.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SetorPadrao))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Tipo))[0] != null)
            {
                obj.Tipo = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Tipo))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ModoTouch))[0] != null)
            {
                obj.ModoTouch = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ModoTouch))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeCancelAuto))[0] != null)
            {
                obj.ImprimeCancelAuto = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeCancelAuto))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Modo_AberturaGourmet))[0] != null)
            {
                obj.Modo_AberturaGourmet = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Modo_AberturaGourmet))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeConferenciaAuto))[0] != null)
            {
                obj.ImprimeConferenciaAuto = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeConferenciaAuto))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.TipoMesa_Padrao))[0] != null)
            {
                obj.TipoMesa_Padrao = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.TipoMesa_Padrao))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Habilita_Leitura_Comandas))[0] != null)
            {
                obj.Habilita_Leitura_Comandas = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Habilita_Leitura_Comandas))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Nao_Permite_Pedido_Sem_Comanda))[0] != null)
            {
                obj.Nao_Permite_Pedido_Sem_Comanda = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Nao_Permite_Pedido_Sem_Comanda))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Nao_Permite_Pedido_Sem_Vendedor))[0] != null)
            {
                obj.Nao_Permite_Pedido_Sem_Vendedor = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Nao_Permite_Pedido_Sem_Vendedor))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Permite_Limpar_Pedido))[0] != null)
            {
                obj.Permite_Limpar_Pedido = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Permite_Limpar_Pedido))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Intervalo_Em_Minutos_Para_Limpar))[0] != null)
            {
                obj.Intervalo_Em_Minutos_Para_Limpar = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.Intervalo_Em_Minutos_Para_Limpar))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ModoCarregamentoItem))[0] != null)
            {
                obj.ModoCarregamentoItem = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ModoCarregamentoItem))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeItemAuto))[0] != null)
            {
                obj.ImprimeItemAuto = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeItemAuto))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.NaoImprimirNFCeAuto))[0] != null)
            {
                obj.NaoImprimirNFCeAuto = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.NaoImprimirNFCeAuto))[0].InnerText);
            }
            // The load flag is set only when the element is present. That element is missing from
            // files written by older code paths, and in that case get reads the database row
            // instead.
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeMovAuto))[0] != null)
            {
                // The flag is set before parsing, so it stays true even if the parse on the next
                // line throws.
                Carregado_ImprimeMovAuto = true;
                obj.ImprimeMovAuto = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprimeMovAuto))[0].InnerText);
            }
            // geraXmlDefault does not write OperacaoPadrao, so this branch is skipped for a
            // freshly created default file until save rewrites it.
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.OperacaoPadrao))[0] != null)
            {
                // Same order as for ImprimeMovAuto: the flag is set first, then the value is
                // parsed.
                Carregado_OperacaoPadrao = true;
                obj.OperacaoPadrao = int.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.OperacaoPadrao))[0].InnerText);
            }
            // Searches the whole document, not only the root's direct children, for print area
            // entries.
            XmlNodeList nodeList = doc.GetElementsByTagName("Areas");
            // Each area is rebuilt from its child elements. The nArea attribute is not read, so
            // list order follows document order.
            foreach (XmlElement xmlElement in nodeList)
            {
                AreaImpressaoSaidaConfig areaImpressaoSaidaConfig = new AreaImpressaoSaidaConfig();
                // GetElementsByTagName runs on this Areas element only, so values from one area
                // cannot leak into another.
                if (xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.AreaImpressao__Ide))[0] != null)
                {
                    areaImpressaoSaidaConfig.AreaImpressao__Ide = xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.AreaImpressao__Ide))[0].InnerText.toGuid();
                }
                if (xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.PrinterName))[0] != null)
                {
                    areaImpressaoSaidaConfig.PrinterName = xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.PrinterName))[0].InnerText;
                }
                if (xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.AreaImpressao__Nome))[0] != null)
                {
                    areaImpressaoSaidaConfig.AreaImpressao__Nome = xmlElement.GetElementsByTagName(Tool.GETNAME(i => areaImpressaoSaidaConfig.AreaImpressao__Nome))[0].InnerText;
                }
                // An area without a usable identifier is dropped rather than added with an empty
                // one.
                if (areaImpressaoSaidaConfig.AreaImpressao__Ide.isNotEmpty())
                {
                    // Appends to the list in the new object, in file order.
                    obj.AreasImpressao.Add(areaImpressaoSaidaConfig);
                }
            }

            // These last settings are read after the areas. The order does not matter, because
            // each lookup is independent.
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SolicitaObservacaoAoLimparPedido))[0] != null)
            {
                obj.SolicitaObservacaoAoLimparPedido = bool.Parse(((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SolicitaObservacaoAoLimparPedido))[0].InnerText);
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.TamanhoBotoesSistema))[0] != null)
            {
                obj.TamanhoBotoesSistema = ((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.TamanhoBotoesSistema))[0].InnerText.toInt();
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprConferenciaDespacharDelivery))[0] != null)
            {
                obj.ImprConferenciaDespacharDelivery = ((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.ImprConferenciaDespacharDelivery))[0].InnerText.toBool();
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.LancarCouvertEmMesasJaAbertas))[0] != null)
            {
                obj.LancarCouvertEmMesasJaAbertas = ((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.LancarCouvertEmMesasJaAbertas))[0].InnerText.toBool();
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.NaoCobrarComissaoEmPedidos))[0] != null)
            {
                obj.NaoCobrarComissaoEmPedidos = ((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.NaoCobrarComissaoEmPedidos))[0].InnerText.toBool();
            }
            if (((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SolicitaGarcom))[0] != null)
            {
                obj.SolicitaGarcom = ((XmlElement)xmlNodeList[0]).GetElementsByTagName(Tool.GETNAME(i => obj.SolicitaGarcom))[0].InnerText.toBool();
            }
            // The result holds only file values and class defaults. Database values are laid over
            // it by get, not here.
            return obj;
        }

        /// <summary>
        /// Writes the starting file with fixed values for the install settings. Any setting not
        /// written here stays at the class default when the file is read back.
        /// </summary>
        private static void geraXmlDefault(string caminho)
        {
            // Unlike geraXmlGourmet_Config, this writer is not in a using block and is closed only
            // at the end.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(caminho, null);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteComment("Arquivo utilizado para configurações padrão de abertura do PDV Gourmet");
            xmlTextWriter.WriteStartElement(Gourmet_Config.TELA);
            // Default branch 1, so validFilialPadraoGourmet passes with a fresh file.
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().FilialPadrao), "1");
            // Guid.Empty as text parses back with Guid.Parse, giving an empty default sector.
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().SetorPadrao), Guid.Empty.ToString());
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Tipo), "2");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ModoTouch), "true");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ImprimeCancelAuto), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Modo_AberturaGourmet), 1.ToString());
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().TipoMesa_Padrao), 1.ToString());
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ModoCarregamentoItem), 1.ToString());
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Habilita_Leitura_Comandas), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Nao_Permite_Pedido_Sem_Comanda), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Nao_Permite_Pedido_Sem_Vendedor), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().Permite_Limpar_Pedido), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ImprimeConferenciaAuto), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ImprimeItemAuto), 1.ToString());
            // ImprimeMovAuto is written but OperacaoPadrao is not. A fresh file therefore turns
            // off the database fallback for ImprimeMovAuto only.
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ImprimeMovAuto), 1.ToString());
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().SolicitaObservacaoAoLimparPedido), "false");
            // TamanhoBotoesSistema is read back with toInt, so "0" is the plain starting value.
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().TamanhoBotoesSistema), "0");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().ImprConferenciaDespacharDelivery), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().NaoCobrarComissaoEmPedidos), "false");
            xmlTextWriter.WriteElementString(Tool.GETNAME(i => new Gourmet_Config().SolicitaGarcom), "false");
            xmlTextWriter.WriteEndElement();
            // Closing flushes the writer and releases the file before readXmlGourmet_Config calls
            // doc.Load on it.
            xmlTextWriter.Close();
        }

        /// <summary>
        /// Static initializers run in the order they are written. This name must stay above the
        /// three paths below, or they would be built while it is still null.
        /// </summary>
        private static string gourmetConfigFileName = "Gourmet_Configs.txt";
        /// <summary>
        /// The main file sits in the executable's base directory. Example: with a base directory of
        /// C:\App\, this gives C:\App\Gourmet_Configs.txt.
        /// </summary>
        private static string pathGourmetConfig = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + gourmetConfigFileName);
        /// <summary>
        /// GetFullPath collapses the doubled separator and the parent step. Example: C:\App\ plus
        /// \..\Gourmet_Configs.txt becomes C:\Gourmet_Configs.txt.
        /// </summary>
        private static string alternativePathGourmetConfig = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"\..\" + gourmetConfigFileName);
        /// <summary>
        /// Example: C:\App\ plus \bin\Gourmet_Configs.txt becomes C:\App\bin\Gourmet_Configs.txt,
        /// the second place getPathConfig searches for droid.
        /// </summary>
        private static string devPathGourmetConfig = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"\bin\" + gourmetConfigFileName);
    }
}
