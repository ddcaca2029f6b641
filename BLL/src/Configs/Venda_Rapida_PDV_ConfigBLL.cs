/*
 * Loads and stores the quick-sale PDV settings, which live in two places: an XML file holding
 * per-machine values, and database rows read and written through ConfiguracaoBLL under the
 * logged-in Filial. leXmlPDV_Config builds a fresh Venda_Rapida_PDV_Config from the file and
 * writes a default file when loading fails, and the small getters each re-read it. get layers
 * database rows over the file values, then fills four settings from Gourmet_Config.TELA rows when
 * the file lacked them, tracked by static flags that leXmlPDV_Config sets. save validates, writes
 * the rows, rewrites the file, then reloads Login.get.PDV through get. A daily order-password
 * counter uses the same row store.
 */
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// Holds only static members, so every caller in the process shares the file path and the four
    /// load flags below; no instance state exists, and each public call goes back to the file or
    /// the database.
    /// </summary>
    public class Venda_Rapida_PDV_ConfigBLL
    {
        /// <summary>
        /// Full path of the settings file in the application base directory; GetFullPath normalizes
        /// the joined string. The file holds XML despite its .txt extension, and both the writer
        /// and the reader use this one path.
        /// </summary>
        static String pathPDV_Config = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\PDV_Configs.txt");
        /// <summary>
        /// Set to true by leXmlPDV_Config when the file has an AposEfetivar element; get() then
        /// skips the Gourmet_Config lookup for that value. Nothing in this class sets it back to
        /// false, so once true it stays true for the rest of the process.
        /// </summary>
        private static bool Carregado_AposEfetivar = false;
        /// <summary>
        /// Same role as the flag above, for OperacaoPadrao: true once the file has supplied the
        /// operation code, which stops get() from reading it from the Gourmet_Config rows.
        /// </summary>
        private static bool Carregado_OperacaoPadrao = false;
        /// <summary>
        /// Same role for NaoImprimirNFCeAuto: true once the file has supplied the flag, so get()
        /// leaves the file value in place and skips its database fallback.
        /// </summary>
        private static bool Carregado_NaoImprimirNFCeAuto = false;
        /// <summary>
        /// Same role for Solicitar_CPF_APartir_De, though named in a different style; when false,
        /// get() replaces that threshold with the Gourmet_Config row value.
        /// </summary>
        private static bool carregadoSolicitarCPFApartirDe = false;
        /// <summary>
        /// Each of these single-value getters parses the whole settings file again and keeps one
        /// field, so a file change is seen on the next call. None of them consults the database,
        /// unlike get().
        /// </summary>
        public static int getFilial_Padrao()
        {
            // On the default-file path leXmlPDV_Config returns a fresh object, so the very first
            // call yields the constructor default, not the "1" written into the new file; later
            // calls read that "1".
            Venda_Rapida_PDV_Config conf = leXmlPDV_Config();
            return conf.FilialPadrao;
        }
        public static Guid getSetor_Padrao()
        {
            Venda_Rapida_PDV_Config conf = leXmlPDV_Config();
            return conf.SetorPadrao;
        }
        public static int getModo_AberturaPDV()
        {
            // Reads only the file element; get() does not override this value from the database,
            // so this getter and get() agree.
            Venda_Rapida_PDV_Config conf = leXmlPDV_Config();
            return conf.Modo_AberturaPDV;
        }
        public static Boolean getHabilitarTotemInicial()
        {
            // Returns the totem start flag straight from the file; there is no database fallback
            // for it.
            Venda_Rapida_PDV_Config conf = leXmlPDV_Config();
            return conf.HabilitarTotemInicial;
        }
        public static Int32 getTempoOciosidadeTotem()
        {
            // The file value is read with the toInt() extension rather than int.Parse, so its
            // handling of unparseable text is whatever that extension does.
            Venda_Rapida_PDV_Config conf = leXmlPDV_Config();
            return conf.TempoOciosidadeTotem;
        }
        public static Boolean getForcarRenderizacaoPadrao()
        {
            // Reads the software-rendering flag parsed with Boolean.Parse, so text other than
            // "True" or "False" in any case throws while the file is parsed.
            return leXmlPDV_Config().Forcar_Renderizacao_Por_Software;
        }
        public static Boolean getMultiplas_Intancias()
        {
            // Multiple-instance flag from the file; geraXmlDefault writes "true" for it, so a
            // fresh file turns it on from the second read onward.
            return leXmlPDV_Config().Multiplas_Intancias;
        }
        public static Int32 getModeloLeitorDigital()
        {
            // Reader model as an int; the default file stores the Nenhum member of
            // MODELO_LEITOR_DIGITAL.
            return leXmlPDV_Config().ModeloLeitorDigital;
        }
        public static Int32 getCaixaPadrao()
        {
            // Cash register code from the file, read with toInt(); the default file stores "1".
            var conf = leXmlPDV_Config();
            return conf.CaixaPadrao;
        }
        /// <summary>
        /// Builds the full configuration in three layers, in this order: file values, then rows
        /// stored under obj.TELA, then Gourmet_Config fallbacks for the four values the file did
        /// not supply. The order matters: a database row overrides a file value of the same name,
        /// which happens for ValorParaSangriaCaixa, Solicitar_CPF_APartir_De and
        /// VisualizarComandas, since both sources carry them.
        /// </summary>
        public static Venda_Rapida_PDV_Config get()
        {
            // Must run first: besides giving the file values, this call sets the static load flags
            // that the fallback blocks further down test.
            Venda_Rapida_PDV_Config obj = leXmlPDV_Config();
            //buscar dados do banco
            List<Configuracao> configLite = ConfiguracaoBLL.listByTela(obj.TELA);
            // Each row's name is compared with a stored name or with Tool.GETNAME of a member, and
            // the first match in the chain assigns the parsed value; a name that matches nothing
            // is ignored, and when two rows share a name the later one in the list wins.
            // bool.Parse, int.Parse, Guid.Parse and Decimal.Parse throw on null or badly formed
            // text, which aborts the whole get(). The rows keyed by OperacaoBaixaReserva__Codigo
            // and OperacaoRetornoReserva__Codigo load into the ...ReservaPDV__Codigo fields, the
            // same pairing save uses when writing them.
            foreach (var config in configLite)
            {
                // Prod
                if (config.Config.Equals(obj.NameProdSemEstoque)) obj.ProdSemEstoque = bool.Parse(config.Valor);
                else if (config.Config.Equals(obj.NameProdAlteraPreco)) obj.ProdAlteraPreco = bool.Parse(config.Valor);
                // Cliente
                else if (config.Config.Equals(Tool.GETNAME<Guid>(x => obj.ClientePadrao))) obj.ClientePadrao = Guid.Parse(config.Valor);
                else if (config.Config.Equals(obj.NameClienteAtraso)) obj.ClienteAtraso = bool.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<bool>(x => obj.PermiteCredito))) obj.PermiteCredito = bool.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.TrocoEmCredito))) obj.TrocoEmCredito = bool.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<bool>(x => obj.PrintChaveAcesso))) obj.PrintChaveAcesso = bool.Parse(config.Valor);

                // Vendedor
                else if (config.Config.Equals(Tool.GETNAME<bool>(x => obj.HabilitaLabelVendedor))) obj.HabilitaLabelVendedor = bool.Parse(config.Valor);

                // Balança
                else if (config.Config.Equals(obj.NameBalancaUtiliza)) obj.BalancaUtiliza = bool.Parse(config.Valor);
                else if (config.Config.Equals(obj.NameBalancaDigitos)) obj.BalancaDigitos = int.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<int>(x => obj.BalancaEtiquetaTipoRetorno))) obj.BalancaEtiquetaTipoRetorno = int.Parse(config.Valor);

                //Geral
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExigeSenhaRemoverItem))) obj.ExigeSenhaRemoverItem = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExigeSenhaRemoverItemExcetoUltimo))) obj.ExigeSenhaRemoverItemExcetoUltimo = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExigeSenhaFecharTela))) obj.ExigeSenhaFecharTela = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExigeSenhaFechar))) obj.ExigeSenhaFechar = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.UsarSenhaBarras))) obj.UsarSenhaBarras = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Nao_Solicita_Confirmacao_Fechar))) obj.Nao_Solicita_Confirmacao_Fechar = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Qtde_Modo_Manual))) obj.Qtde_Modo_Manual = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Utiliza_Controle_Abastecimento))) obj.Utiliza_Controle_Abastecimento = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Solicita_Leitura_Comanda))) obj.Solicita_Leitura_Comanda = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Solicita_Leitura_Comanda_Ao_Bipar))) obj.Solicita_Leitura_Comanda_Ao_Bipar = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Solicita_Leitura_Sequencia))) obj.Solicita_Leitura_Sequencia = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.Time_Modo_Contingencia))) obj.Time_Modo_Contingencia = Int32.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Decimal>(x => obj.Solicitar_CPF_APartir_De))) obj.Solicitar_CPF_APartir_De = Decimal.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Solicitar_Senha_Vendedor))) obj.Solicitar_Senha_Vendedor = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Leitura_Comanda_Vendedor_Na_Busca))) obj.Leitura_Comanda_Vendedor_Na_Busca = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Solicita_Dados_Condutor_E_Veiculo))) obj.Solicita_Dados_Condutor_E_Veiculo = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ManterVendedorDoMovimento))) obj.ManterVendedorDoMovimento = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Recalcular_Produtos_Movimento))) obj.Recalcular_Produtos_Movimento = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Exibir_Operacao))) obj.Exibir_Operacao = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.GravarManual))) obj.GravarManual = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ProdExibirPreco))) obj.ProdExibirPreco = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.AlteraTabelaRecalcula))) obj.AlteraTabelaRecalcula = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.VerificarContasVencidas))) obj.VerificarContasVencidas = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.MostrarTabelaCusto))) obj.MostrarTabelaCusto = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.Exibir_Estoque))) obj.Exibir_Estoque = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirNumeroMesa))) obj.ExibirNumeroMesa = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ImprimirDesefetivacao))) obj.ImprimirDesefetivacao = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.VerificarLimiteCredito))) obj.VerificarLimiteCredito = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.NaoVenderSemLimite))) obj.NaoVenderSemLimite = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Decimal>(x => obj.ValorParaSangriaCaixa))) obj.ValorParaSangriaCaixa = Decimal.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.SolicitarObservacao))) obj.SolicitarObservacao = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirAlertaSpc))) obj.ExibirAlertaSpc = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.FiltrarVendedoresDaFilial))) obj.FiltrarVendedoresDaFilial = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.TrocoMomento))) obj.TrocoMomento = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirSequencia))) obj.ExibirSequencia = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirQtdeItens))) obj.ExibirQtdeItens = config.Valor.toBool();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.EmiteNfceAoSolicitarCpf))) obj.EmiteNfceAoSolicitarCpf = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.HabilitarAdicionais))) obj.HabilitarAdicionais = config.Valor.toBool();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.SelecionaItemAuto))) obj.SelecionaItemAuto = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.OperacaoTroca__Codigo))) obj.OperacaoTroca__Codigo = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirObsCliente))) obj.ExibirObsCliente = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.PriorizarLogoPartner))) obj.PriorizarLogoPartner = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.OperacaoBaixaReserva__Codigo))) obj.OperacaoBaixaReservaPDV__Codigo = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.OperacaoRetornoReserva__Codigo))) obj.OperacaoRetornoReservaPDV__Codigo = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.PermiteZerarCaixa))) obj.PermiteZerarCaixa = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.AtivarDelivery))) obj.AtivarDelivery = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.HabilitaNfceDeliverySemCpf))) obj.HabilitaNfceDeliverySemCpf = Boolean.Parse(config.Valor);
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.TipoCobrancaTaxaEntrega))) obj.TipoCobrancaTaxaEntrega = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Decimal>(x => obj.ValorTaxaEntrega))) obj.ValorTaxaEntrega = config.Valor.toDecimal();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.TipoGerarSenhaPedido))) obj.TipoGerarSenhaPedido = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.VerificarEstoque))) obj.VerificarEstoque = config.Valor.toBool();
                else if (config.Config.Equals(Tool.GETNAME<Decimal>(x => obj.MargemErroBalanca))) obj.MargemErroBalanca = config.Valor.toDecimal();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(i => obj.QtdCopiasImpressaoCozinha))) obj.QtdCopiasImpressaoCozinha = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Boolean>(x => obj.ExibirCodigoProdutoNaLista))) obj.ExibirCodigoProdutoNaLista = config.Valor.toBool();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(i => obj.QtdViasEntradaRetiradaCaixa))) obj.QtdViasEntradaRetiradaCaixa = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(i => obj.QtdCopiasImpressaoNFCe))) obj.QtdCopiasImpressaoNFCe = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.TipoBaixaEstoqueDelivery))) obj.TipoBaixaEstoqueDelivery = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<Int32>(x => obj.VisualizarComandas))) obj.VisualizarComandas = config.Valor.toInt();
            }
            // When the exchange operation carries a nonzero code, it is replaced by the full
            // record from OperacaoBLL; a zero code leaves the object as the constructor made it.
            if (obj.OperacaoTroca.Codigo.isNotZero()) obj.OperacaoTroca = OperacaoBLL.get(obj.OperacaoTroca.Codigo);
            // The reserve codes come from the loop above, so the full operations are fetched only
            // after every row has been applied.
            if (obj.OperacaoBaixaReservaPDV__Codigo.isNotZero()) obj.OperacaoBaixaReservaPDV = OperacaoBLL.get(obj.OperacaoBaixaReservaPDV__Codigo);
            // Same lookup for the reserve-return operation; both lookups are database calls made
            // on every get().
            if (obj.OperacaoRetornoReservaPDV__Codigo.isNotZero()) obj.OperacaoRetornoReservaPDV = OperacaoBLL.get(obj.OperacaoRetornoReservaPDV__Codigo);
            //APOS EFETIVAR
            if (!Carregado_AposEfetivar)
            {
                // Runs only when the file had no AposEfetivar element. The value is looked up
                // under Gourmet_Config.TELA, not obj.TELA, for the logged-in Filial, using the key
                // from Tool.GETNAME of this object's member.
                var valorAposEfetivar = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<int>(x => obj.AposEfetivar), Gourmet_Config.TELA);
                // The value is accepted only when it parses as an int and names a defined
                // APOS_EFETIVAR member; for example, text that parses to a number outside that
                // enum keeps the default, so an arbitrary stored number cannot reach isValid or
                // the sale screen.
                if (int.TryParse(valorAposEfetivar, out int result_AposEfetivar) && Enum.IsDefined(typeof(Saida_Config.APOS_EFETIVAR), result_AposEfetivar))
                    obj.AposEfetivar = result_AposEfetivar;
            }
            // OPERACAO PADRAO
            if (!Carregado_OperacaoPadrao)
            {
                // Runs only when the file had no OperacaoPadrao element, again reading the
                // Gourmet_Config screen for the logged-in Filial.
                var valorOperacaoPadrao = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<Operacao>(x => obj.OperacaoPadrao), Gourmet_Config.TELA);
                // Only the code is set when it parses; unlike the operations above, no OperacaoBLL
                // lookup is made, so the rest of OperacaoPadrao keeps its constructor values.
                if (int.TryParse(valorOperacaoPadrao, out int result_OperacaoPadrao))
                    obj.OperacaoPadrao.Codigo = result_OperacaoPadrao;
            }
            // Não Imprimir NFCe Auto
            if (!Carregado_NaoImprimirNFCeAuto)
            {
                // Runs only when the file had no NaoImprimirNFCeAuto element; the row comes from
                // the Gourmet_Config screen.
                var valorNaoImprimirNFCe = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<bool>(x => obj.NaoImprimirNFCeAuto), Gourmet_Config.TELA);
                // TryParse leaves the current value in place when the row is absent or does not
                // read as a boolean, so a bad row never throws here.
                if (Boolean.TryParse(valorNaoImprimirNFCe, out bool result_NaoImprimirNFCeAuto))
                    obj.NaoImprimirNFCeAuto = result_NaoImprimirNFCeAuto;
            }
            // Solicitar CPF a partir de
            if (!carregadoSolicitarCPFApartirDe)
            {
                // Runs only when the file lacked the threshold. This assignment overwrites
                // whatever value the loop above took from an obj.TELA row of the same name, so in
                // that case the Gourmet_Config row decides the result.
                var valorSolicitar_CPF_APartir_De = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<decimal>(x => obj.Solicitar_CPF_APartir_De), Gourmet_Config.TELA);
                // Unlike the three blocks above there is no TryParse guard: the row text, possibly
                // null, is handed straight to toDecimal(), and whatever that returns becomes the
                // threshold.
                obj.Solicitar_CPF_APartir_De = valorSolicitar_CPF_APartir_De.toDecimal();
            }

            // The returned object is new on every call; nothing is cached, so each get() repeats
            // the file read and every database lookup.
            return obj;
        }
        /// <summary>
        /// Enforces the one cross-field rule checked before saving and throws a plain Exception
        /// whose message the caller can show.
        /// </summary>
        public static void isValid(Venda_Rapida_PDV_Config obj)
        {
            // Example: with Utiliza_Controle_Abastecimento false and AposEfetivar equal to
            // Limpar_Retornar_Venda_Abastecimento, this throws; with the control flag true, any
            // AposEfetivar value passes.
            if (!obj.Utiliza_Controle_Abastecimento && obj.AposEfetivar == (int)Saida_Config.APOS_EFETIVAR.Limpar_Retornar_Venda_Abastecimento)
                throw new Exception("Não é possivel retornar para a tela de abastecimentos após efetivar sem habilitar a utilização do Controle de Abastecimento");
        }
        /// <summary>
        /// Persists the configuration: one database row per setting for the logged-in Filial and
        /// obj.TELA, then the local file, then a reload into the session. A failure part way leaves
        /// the rows already written in place, since each save is a separate call.
        /// </summary>
        public static void save(Venda_Rapida_PDV_Config obj)
        {
            // Validation runs before any row is written, so a rejected object changes nothing in
            // the database or the file.
            isValid(obj);
            // Prod
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameProdSemEstoque, Valor = obj.ProdSemEstoque.ToString() }, true);
            // Every row is written with Tool.GETNAME of the same member get() matches on, or with
            // the same stored Name property, which is what lets get() find it again.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameProdAlteraPreco, Valor = obj.ProdAlteraPreco.ToString() }, true);
            // The Guid is stored as its ToString() text, which Guid.Parse in get() reads back.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<Guid>(x => obj.ClientePadrao), Valor = obj.ClientePadrao.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameBalancaUtiliza, Valor = obj.BalancaUtiliza.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameBalancaDigitos, Valor = obj.BalancaDigitos.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.BalancaEtiquetaTipoRetorno), Valor = obj.BalancaEtiquetaTipoRetorno.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExigeSenhaFecharTela), Valor = obj.ExigeSenhaFecharTela.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExigeSenhaFechar), Valor = obj.ExigeSenhaFechar.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExigeSenhaRemoverItem), Valor = obj.ExigeSenhaRemoverItem.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExigeSenhaRemoverItemExcetoUltimo), Valor = obj.ExigeSenhaRemoverItemExcetoUltimo.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.UsarSenhaBarras), Valor = obj.UsarSenhaBarras.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = obj.NameClienteAtraso, Valor = obj.ClienteAtraso.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.PermiteCredito), Valor = obj.PermiteCredito.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.TrocoEmCredito), Valor = obj.TrocoEmCredito.ToString() }, true);
            // Values are stored with ToString(); bool gives "True"/"False", which bool.Parse in
            // get() accepts regardless of case.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.Time_Modo_Contingencia), Valor = obj.Time_Modo_Contingencia.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.HabilitaLabelVendedor), Valor = obj.HabilitaLabelVendedor.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Nao_Solicita_Confirmacao_Fechar), Valor = obj.Nao_Solicita_Confirmacao_Fechar.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Qtde_Modo_Manual), Valor = obj.Qtde_Modo_Manual.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Utiliza_Controle_Abastecimento), Valor = obj.Utiliza_Controle_Abastecimento.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Solicita_Leitura_Comanda), Valor = obj.Solicita_Leitura_Comanda.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Solicita_Leitura_Comanda_Ao_Bipar), Valor = obj.Solicita_Leitura_Comanda_Ao_Bipar.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Solicita_Leitura_Sequencia), Valor = obj.Solicita_Leitura_Sequencia.ToString() }, true);
            // The threshold goes both to this row and to the file. decimal.ToString() and
            // Decimal.Parse both use the current culture, so a value such as 150.5 reads back the
            // same as long as that culture does not change.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<decimal>(x => obj.Solicitar_CPF_APartir_De), Valor = obj.Solicitar_CPF_APartir_De.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Solicitar_Senha_Vendedor), Valor = obj.Solicitar_Senha_Vendedor.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Leitura_Comanda_Vendedor_Na_Busca), Valor = obj.Leitura_Comanda_Vendedor_Na_Busca.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Solicita_Dados_Condutor_E_Veiculo), Valor = obj.Solicita_Dados_Condutor_E_Veiculo.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ManterVendedorDoMovimento), Valor = obj.ManterVendedorDoMovimento.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Recalcular_Produtos_Movimento), Valor = obj.Recalcular_Produtos_Movimento.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Exibir_Operacao), Valor = obj.Exibir_Operacao.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.GravarManual), Valor = obj.GravarManual.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ProdExibirPreco), Valor = obj.ProdExibirPreco.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.AlteraTabelaRecalcula), Valor = obj.AlteraTabelaRecalcula.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.MostrarTabelaCusto), Valor = obj.MostrarTabelaCusto.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.VerificarContasVencidas), Valor = obj.VerificarContasVencidas.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.Exibir_Estoque), Valor = obj.Exibir_Estoque.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirNumeroMesa), Valor = obj.ExibirNumeroMesa.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ImprimirDesefetivacao), Valor = obj.ImprimirDesefetivacao.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.VerificarLimiteCredito), Valor = obj.VerificarLimiteCredito.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.NaoVenderSemLimite), Valor = obj.NaoVenderSemLimite.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.SolicitarObservacao), Valor = obj.SolicitarObservacao.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirAlertaSpc), Valor = obj.ExibirAlertaSpc.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.FiltrarVendedoresDaFilial), Valor = obj.FiltrarVendedoresDaFilial.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.TrocoMomento), Valor = obj.TrocoMomento.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirSequencia), Valor = obj.ExibirSequencia.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirQtdeItens), Valor = obj.ExibirQtdeItens.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.EmiteNfceAoSolicitarCpf), Valor = obj.EmiteNfceAoSolicitarCpf.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.HabilitarAdicionais), Valor = obj.HabilitarAdicionais.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.SelecionaItemAuto), Valor = obj.SelecionaItemAuto.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.OperacaoTroca__Codigo), Valor = obj.OperacaoTroca__Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirObsCliente), Valor = obj.ExibirObsCliente.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.PriorizarLogoPartner), Valor = obj.PriorizarLogoPartner.ToString() }, true);
            // Stored under the name of OperacaoBaixaReserva__Codigo but taken from
            // OperacaoBaixaReservaPDV__Codigo; get() pairs them the same way, so the row
            // round-trips.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.OperacaoBaixaReserva__Codigo), Valor = obj.OperacaoBaixaReservaPDV__Codigo.ToString() }, true);
            // Same key and field pairing for the reserve-return operation code.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.OperacaoRetornoReserva__Codigo), Valor = obj.OperacaoRetornoReservaPDV__Codigo.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.PermiteZerarCaixa), Valor = obj.PermiteZerarCaixa.ToString() }, true);
            // ValorParaSangriaCaixa is not among these rows; it goes only to the file, although
            // get() still lets a database row of that name override the file value.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.AtivarDelivery), Valor = obj.AtivarDelivery.ToString() }, true);
            // A permission log entry is written only when the object being saved has the flag on
            // and get() reports it off. The get() call runs before the row below is saved, so it
            // reads the value stored until now.
            if (obj.HabilitaNfceDeliverySemCpf && !get().HabilitaNfceDeliverySemCpf) LogBLL.save(Tipo.Permitir, Tela.PermiteEmissaoNfceSemCpf.logPermitiu("Usuário: " + Login.get.User.getStrCodigoWithNome()), Tela.PermiteEmissaoNfceSemCpf);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.HabilitaNfceDeliverySemCpf), Valor = obj.HabilitaNfceDeliverySemCpf.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.TipoCobrancaTaxaEntrega), Valor = obj.TipoCobrancaTaxaEntrega.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<decimal>(x => obj.ValorTaxaEntrega), Valor = obj.ValorTaxaEntrega.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.TipoGerarSenhaPedido), Valor = obj.TipoGerarSenhaPedido.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.VerificarEstoque), Valor = obj.VerificarEstoque.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<decimal>(x => obj.MargemErroBalanca), Valor = obj.MargemErroBalanca.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(i => obj.QtdCopiasImpressaoCozinha), Valor = obj.QtdCopiasImpressaoCozinha.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<bool>(x => obj.ExibirCodigoProdutoNaLista), Valor = obj.ExibirCodigoProdutoNaLista.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(i => obj.QtdViasEntradaRetiradaCaixa), Valor = obj.QtdViasEntradaRetiradaCaixa.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(i => obj.QtdCopiasImpressaoNFCe), Valor = obj.QtdCopiasImpressaoNFCe.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.TipoBaixaEstoqueDelivery), Valor = obj.TipoBaixaEstoqueDelivery.ToString() }, true);
            // VisualizarComandas is written to both stores; in get() the database row, when
            // present, overrides the file value.
            ConfiguracaoBLL.save(new Configuracao { Filial = Login.get.Filial.Codigo, Tela = obj.TELA, Config = Tool.GETNAME<int>(x => obj.VisualizarComandas), Valor = obj.VisualizarComandas.ToString() }, true);
            // The file is rewritten after all rows, so the reload below sees both the new rows and
            // the new file contents.
            geraXmlPDV_Config(obj);
            // Must come last: it calls get(), which reads the file and rows just written, and
            // stores the result in the session.
            reloadPdvConfigs();
        }
        /// <summary>
        /// Replaces the session's PDV settings with a full fresh get(), including its file read and
        /// operation lookups.
        /// </summary>
        private static void reloadPdvConfigs() => Login.get.PDV = get();
        /// <summary>
        /// Reads the manual-quantity flag straight from the database for the logged-in Filial,
        /// without touching the file or building the whole configuration.
        /// </summary>
        public static bool getQdeModoManual()
        {
            int codfilial = Login.get.Filial.Codigo;
            // Throwaway instances supply only the key name and the screen; an absent row falls
            // back to "false".
            String valor = ConfiguracaoBLL.getValor(codfilial, Tool.GETNAME<bool>(x => new Venda_Rapida_PDV_Config().Qtde_Modo_Manual), new Venda_Rapida_PDV_Config().TELA) ?? "false";
            // Boolean.Parse accepts "True"/"False" in any case and throws on any other stored
            // text.
            return Boolean.Parse(valor);
        }
        /// <summary>
        /// Returns the last order password issued; the key comes from a member named
        /// LastSenhaPedido on Gourmet_Config, while saveLastSenha uses a member of the same name on
        /// this config under the same obj.TELA screen.
        /// </summary>
        public static int getLastSenhaPedido()
        {
            var lastSenha = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<int>(x => new Gourmet_Config().LastSenhaPedido), new Venda_Rapida_PDV_Config().TELA);
            // With no row yet the counter starts at 0, so the first password generated is 1.
            return lastSenha == null ? 0 : lastSenha.toInt();
        }
        /// <summary>
        /// Returns the day the last password was issued, stored under a DateLastSenhaPedido key as
        /// saveDateLastSenha writes it.
        /// </summary>
        public static DateTime getDateLastSenhaPedido()
        {
            var dateLastSenha = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Tool.GETNAME<DateTime>(x => new Gourmet_Config().DateLastSenhaPedido), new Venda_Rapida_PDV_Config().TELA);
            // When no row exists, Tool.getDefaultDateTime() stands in, and its date is then
            // compared with today in generateNewSenhaPedido.
            var result = dateLastSenha == null ? Tool.getDefaultDateTime() : dateLastSenha.toDateTime();
            // Only the date part is returned, so the time of day never affects the daily
            // comparison.
            return result.Date;
        }
        /// <summary>
        /// Issues the next order password, numbering from 1 again on each new calendar day.
        /// Example: last password 41 stored yesterday gives 1 today and saves today's date; a
        /// second call today gives 2. With 41 stored today, the result is 42.
        /// </summary>
        public static int generateNewSenhaPedido()
        {
            int lastSenha = getLastSenhaPedido();
            DateTime dateLastSenha = getDateLastSenhaPedido();

            // Any stored date other than today, earlier or later, triggers the reset.
            if (!dateLastSenha.Date.Equals(DateTime.Now.Date))
            {
                dateLastSenha = DateTime.Now.Date;
                lastSenha = 0;
                // The new date is saved before the counter, and only on the first call of a day;
                // later calls that day skip this write.
                saveDateLastSenha(dateLastSenha);
            }

            // The reset sets 0 first, so this increment makes the first password of the day 1.
            lastSenha++;
            // The new value is stored before it is returned, so the next call continues from it.
            saveLastSenha(lastSenha);

            return lastSenha;

        }
        /// <summary>
        /// Writes the counter row for the logged-in Filial under this config's screen key, with the
        /// number as plain int text.
        /// </summary>
        private static void saveLastSenha(int senha)
        {
            var config = new Configuracao
            {
                Filial = Login.get.Filial.Codigo,
                Tela = new Venda_Rapida_PDV_Config().TELA,
                Config = Tool.GETNAME<int>(i => new Venda_Rapida_PDV_Config().LastSenhaPedido),
                Valor = senha.ToString()
            };
            // Same save call and second argument as the settings rows in save().
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// Writes the day of the last password. DateTime.ToString() uses the current culture, and
        /// getDateLastSenhaPedido reads the text back with toDateTime().
        /// </summary>
        private static void saveDateLastSenha(DateTime data)
        {
            var config = new Configuracao
            {
                Filial = Login.get.Filial.Codigo,
                Tela = new Venda_Rapida_PDV_Config().TELA,
                Config = Tool.GETNAME<DateTime>(i => new Venda_Rapida_PDV_Config().DateLastSenhaPedido),
                Valor = data.ToString()
            };
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// Rewrites the whole settings file from conf: a root element named after conf.TELA, one
        /// child per setting, one Areas element per print area, and the function-key values. Any
        /// exception propagates to the caller, so in save() a write failure stops the session
        /// reload.
        /// </summary>
        public static void geraXmlPDV_Config(Venda_Rapida_PDV_Config conf)
        {
            try
            {
                if (!File.Exists(pathPDV_Config))
                    File.Create(pathPDV_Config).Close();

                // XmlTextWriter with a path creates or overwrites the file; a null encoding writes
                // UTF-8 without an encoding attribute in the declaration.
                var cWrite = new XmlTextWriter(pathPDV_Config, null);
                cWrite.WriteStartDocument();
                // Indentation applies to everything written from here on, which still includes the
                // whole root element.
                cWrite.Formatting = Formatting.Indented;

                cWrite.WriteComment("Arquivo utilizado para configurações padrão de abertura do PDV");

                // leXmlPDV_Config looks the root up by this same TELA name, so both must come from
                // the same type.
                cWrite.WriteStartElement(conf.TELA);
                // Filial
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.FilialPadrao), conf.FilialPadrao.ToString());
                // SetorPadrao
                cWrite.WriteElementString(Tool.GETNAME<Guid>(i => conf.SetorPadrao), conf.SetorPadrao.ToString());
                // HabilitarTotemInicial
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.HabilitarTotemInicial), conf.HabilitarTotemInicial.ToString());
                // TempoOciosidadeTotem
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.TempoOciosidadeTotem), conf.TempoOciosidadeTotem.ToString());
                // HabilitarDetalhesProdutosInicial
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.HabilitarDetalhesProdutosInicial), conf.HabilitarDetalhesProdutosInicial.ToString());
                // Após efetivar
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.AposEfetivar), conf.AposEfetivar.ToString());
                // Operação Padrão
                cWrite.WriteElementString(Tool.GETNAME<Operacao>(i => conf.OperacaoPadrao), conf.OperacaoPadrao.Codigo.ToString());
                // Forçar Renderizacao
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.Forcar_Renderizacao_Por_Software), conf.Forcar_Renderizacao_Por_Software.ToString());
                // ValorParaSangriaCaixa
                cWrite.WriteElementString(Tool.GETNAME<Decimal>(i => conf.ValorParaSangriaCaixa), conf.ValorParaSangriaCaixa.ToString());
                // Multiplas_Intancias
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.Multiplas_Intancias), conf.Multiplas_Intancias.ToString());
                // SolicVendLimparTela
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.SolicVendLimparTela), conf.SolicVendLimparTela.ToString());
                // Exibir_Tabela_Preco
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.Exibir_Tabela_Preco), conf.Exibir_Tabela_Preco.ToString());
                // Modo_AberturaPDV
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.Modo_AberturaPDV), conf.Modo_AberturaPDV.ToString());
                // TabelaPadrao
                cWrite.WriteElementString(Tool.GETNAME<Guid>(i => conf.TabelaPadrao), conf.TabelaPadrao.ToString());
                // CaixaPadrao
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.CaixaPadrao), conf.CaixaPadrao.ToString());
                /// Comandas/Ficha
                // Impressão em areas
                foreach (var item in conf.AreasImpressao)
                {
                    // One Areas element per print area, all directly under the root; the reader
                    // collects every Areas element in the document, in file order.
                    cWrite.WriteStartElement("Areas");
                    // nArea is the 1-based position found by IndexOf, so three areas get 1, 2 and
                    // 3; the reader ignores this attribute.
                    cWrite.WriteAttributeString("nArea", (conf.AreasImpressao.IndexOf(item) + 1).ToString());
                    cWrite.WriteElementString(Tool.GETNAME<Guid>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Ide), item.AreaImpressao__Ide.ToString());
                    // PrinterName.ToString() needs a non-null name; addAreaImpressao only adds
                    // entries whose printer name passed validAreaImpressao.
                    cWrite.WriteElementString(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().PrinterName), item.PrinterName.ToString());
                    cWrite.WriteElementString(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Nome), item.AreaImpressao__Nome.ToString());
                    cWrite.WriteEndElement();
                }
                // Realizar a impressão de iten_pedidos rallenormente
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.ImprimeItemAuto), conf.ImprimeItemAuto.ToString());
                // Imprimir no caso do cancelamento de itens
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.ImprimeCancelAuto), conf.ImprimeCancelAuto.ToString());
                // Conference printing flag; in leXmlPDV_Config it is parsed with Boolean.Parse, so
                // only boolean text should be written here.
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.ImprimeConferenciaAuto), conf.ImprimeConferenciaAuto.ToString());

                // Não Imprimir NFCe Auto
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.NaoImprimirNFCeAuto), conf.NaoImprimirNFCeAuto.ToString());

                /// Buttons
                // f4
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF4__CodigoOrIde), conf.FuncaoF4.getCodigoOrFormaPagamentoIde);
                // f6
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF6__CodigoOrIde), conf.FuncaoF6.getCodigoOrFormaPagamentoIde);
                // f7
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF7__CodigoOrIde), conf.FuncaoF7.getCodigoOrFormaPagamentoIde);
                // f8
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF8__CodigoOrIde), conf.FuncaoF8.getCodigoOrFormaPagamentoIde);
                // f9
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF9__CodigoOrIde), conf.FuncaoF9.getCodigoOrFormaPagamentoIde);
                // f10
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF10__CodigoOrIde), conf.FuncaoF10.getCodigoOrFormaPagamentoIde);
                // f11
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF11__CodigoOrIde), conf.FuncaoF11.getCodigoOrFormaPagamentoIde);
                // f12
                cWrite.WriteElementString(Tool.GETNAME<String>(i => conf.FuncaoF12__CodigoOrIde), conf.FuncaoF12.getCodigoOrFormaPagamentoIde);

                // ModeloLeitorDigital
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.ModeloLeitorDigital), conf.ModeloLeitorDigital.ToString());
                // TrabalharComMultiNf
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.TrabalharComMultiNf), conf.TrabalharComMultiNf.ToString());
                // IntervaloConsultaMultiNf
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.IntervaloConsultaMultiNf), conf.IntervaloConsultaMultiNf.ToString());
                // Integer timeout value written as plain text; the reader parses it with toInt().
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.TimeoutRetornoMultiNf), conf.TimeoutRetornoMultiNf.ToString());
                // Written as "True"/"False"; the reader uses toBool() for this one.
                cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => conf.NaoCobrarComissaoEmPedidos), conf.NaoCobrarComissaoEmPedidos.ToString());
                // Solicitar_CPF_APartir_De
                cWrite.WriteElementString(Tool.GETNAME<Decimal>(i => conf.Solicitar_CPF_APartir_De), conf.Solicitar_CPF_APartir_De.ToString());
                // VisualizarComandas
                cWrite.WriteElementString(Tool.GETNAME<Int32>(i => conf.VisualizarComandas), conf.VisualizarComandas.ToString());
                // Closes the root element opened with conf.TELA; every setting must be written
                // between that call and this one.
                cWrite.WriteEndElement();
                // Close flushes the writer and releases the file, which the next leXmlPDV_Config
                // call opens again.
                cWrite.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses the settings file into a new Venda_Rapida_PDV_Config, leaving constructor
        /// defaults for every element the file lacks. The file must hold an element named after
        /// TELA; function keys F4 and F6 to F12 are resolved into ButtonItem objects with their
        /// shortcuts set. As a side effect it sets the static load flags that get() uses to pick
        /// database fallbacks.
        /// </summary>
        public static Venda_Rapida_PDV_Config leXmlPDV_Config()
        {
            // The constructor values are the baseline: any element absent from the file keeps
            // them.
            Venda_Rapida_PDV_Config obj = new Venda_Rapida_PDV_Config();

            try
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    // XmlDocument.Load throws for a nonexistent file and for malformed XML,
                    // including an empty file with no root element.
                    doc.Load(pathPDV_Config);
                }
                catch (Exception ex)
                {
                    // File.Create truncates an existing file, so an unreadable settings file is
                    // replaced by the defaults written next.
                    File.Create(pathPDV_Config).Close();
                    geraXmlDefault();
                    // Returns the fresh instance without parsing the file just written, so values
                    // such as FilialPadrao "1" only appear on the next read, and the function keys
                    // and flags stay as the constructor left them.
                    return obj;
                }
                // Only the first element with the TELA name is used; without one, nodelist[0] is
                // null and the first lookup below throws, which reaches the caller.
                XmlNodeList nodelist = doc.GetElementsByTagName(obj.TELA);
                // Each setting follows one pattern: find the first descendant named by
                // Tool.GETNAME of the member and, if present, parse its InnerText. int.Parse,
                // Guid.Parse, Boolean.Parse and Decimal.Parse throw on bad text, and that
                // exception leaves the method, since only the Load call above has a fallback.
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.FilialPadrao))[0] != null) obj.FilialPadrao = int.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.FilialPadrao))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Guid>(i => obj.SetorPadrao))[0] != null) obj.SetorPadrao = Guid.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Guid>(i => obj.SetorPadrao))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.HabilitarTotemInicial))[0] != null) obj.HabilitarTotemInicial = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.HabilitarTotemInicial))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.HabilitarDetalhesProdutosInicial))[0] != null) obj.HabilitarDetalhesProdutosInicial = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.HabilitarDetalhesProdutosInicial))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.TempoOciosidadeTotem))[0] != null) obj.TempoOciosidadeTotem = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.TempoOciosidadeTotem))[0].InnerText.toInt();
                // AposEfetivar
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.AposEfetivar))[0] != null)
                {
                    // Records that the file supplied AposEfetivar, so get() keeps this value and
                    // skips its Gourmet_Config lookup.
                    Carregado_AposEfetivar = true;
                    obj.AposEfetivar = int.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.AposEfetivar))[0].InnerText);
                }
                // OPERAÇÃO padrão
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Operacao>(i => obj.OperacaoPadrao))[0] != null)
                {
                    // Records that the file supplied the default operation; only its code is read
                    // here, not the full operation.
                    Carregado_OperacaoPadrao = true;
                    obj.OperacaoPadrao.Codigo = int.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Operacao>(i => obj.OperacaoPadrao))[0].InnerText);
                }
                // Forçar Renderizacao
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Forcar_Renderizacao_Por_Software))[0] != null) obj.Forcar_Renderizacao_Por_Software = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Forcar_Renderizacao_Por_Software))[0].InnerText);
                // ValorParaSangriaCaixa
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Decimal>(i => obj.ValorParaSangriaCaixa))[0] != null) obj.ValorParaSangriaCaixa = Decimal.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Decimal>(i => obj.ValorParaSangriaCaixa))[0].InnerText);
                // Multiplas_Intancias
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Multiplas_Intancias))[0] != null) obj.Multiplas_Intancias = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Multiplas_Intancias))[0].InnerText);
                // CaixaPadrao
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.CaixaPadrao))[0] != null) obj.CaixaPadrao = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.CaixaPadrao))[0].InnerText.toInt();

                // Areas Impressão
                XmlNodeList areasNodelist = doc.GetElementsByTagName("Areas");
                // Every Areas element in the document is read, in order; a child element that is
                // absent leaves that field at its AreaImpressaoSaidaConfig default.
                foreach (XmlElement element in areasNodelist)
                {
                    var area = new AreaImpressaoSaidaConfig();
                    if (element.GetElementsByTagName(Tool.GETNAME<Guid>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Ide))[0] != null)
                        area.AreaImpressao__Ide = element.GetElementsByTagName(Tool.GETNAME<Guid>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Ide))[0].InnerText.toGuid();
                    if (element.GetElementsByTagName(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().PrinterName))[0] != null)
                        area.PrinterName = element.GetElementsByTagName(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().PrinterName))[0].InnerText;
                    if (element.GetElementsByTagName(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Nome))[0] != null)
                        area.AreaImpressao__Nome = element.GetElementsByTagName(Tool.GETNAME<String>(i => new AreaImpressaoSaidaConfig().AreaImpressao__Nome))[0].InnerText;
                    // An entry whose area identifier is empty is dropped, so a print area missing
                    // its Ide never reaches AreasImpressao.
                    if (area.AreaImpressao__Ide.isNotEmpty())
                        obj.AreasImpressao.Add(area);
                }
                // Realizar a impressão de iten_pedidos rallenormente
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.ImprimeItemAuto))[0] != null) obj.ImprimeItemAuto = int.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.ImprimeItemAuto))[0].InnerText);
                // Cancel printing flag read with Boolean.Parse; the default file writes "false".
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.ImprimeCancelAuto))[0] != null) obj.ImprimeCancelAuto = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.ImprimeCancelAuto))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.ImprimeConferenciaAuto))[0] != null) obj.ImprimeConferenciaAuto = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.ImprimeConferenciaAuto))[0].InnerText);
                // Não Imprimir NFCe Auto
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.NaoImprimirNFCeAuto))[0] != null)
                {
                    // Records that the file supplied NaoImprimirNFCeAuto, so get() leaves it as
                    // read.
                    Carregado_NaoImprimirNFCeAuto = true;
                    obj.NaoImprimirNFCeAuto = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.NaoImprimirNFCeAuto))[0].InnerText);
                }
                // Carrega Funções F4
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF4__CodigoOrIde))[0] != null)
                {
                    // Each function key is decoded the same way: a text that reads as a non-empty
                    // Guid becomes a payment-form button, otherwise a nonzero int is looked up by
                    // Codigo in ButtonItem.ButtonItens, otherwise the key gets its fallback. For
                    // example, an int text matching no entry in ButtonItens gives an empty
                    // ButtonItem for F4.
                    String valorFuncaoF4 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF4__CodigoOrIde))[0].InnerText;
                    // The Guid test comes first, so a payment form is chosen whenever the text
                    // reads as a non-empty Guid, before any int lookup.
                    if (valorFuncaoF4.toGuid().isNotEmpty()) obj.FuncaoF4 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF4.toGuid());
                    else if (valorFuncaoF4.toInt().isNotZero()) obj.FuncaoF4 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF4.toInt())) ?? new ButtonItem()).Clone();
                    else obj.FuncaoF4 = new ButtonItem();
                }
                else obj.FuncaoF4 = new ButtonItem();
                // Carrega Funções F6
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF6__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF6 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF6__CodigoOrIde))[0].InnerText;
                    if (valorFuncaoF6.toGuid().isNotEmpty()) obj.FuncaoF6 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF6.toGuid());
                    else if (valorFuncaoF6.toInt().isNotZero()) obj.FuncaoF6 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF6.toInt())) ?? new ButtonItem()).Clone();
                    else obj.FuncaoF6 = new ButtonItem();
                }
                else obj.FuncaoF6 = new ButtonItem();
                // Carrega Funções F7
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF7__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF7 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF7__CodigoOrIde))[0].InnerText;
                    if (valorFuncaoF7.toGuid().isNotEmpty()) obj.FuncaoF7 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF7.toGuid());
                    else if (valorFuncaoF7.toInt().isNotZero()) obj.FuncaoF7 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF7.toInt())) ?? new ButtonItem()).Clone();
                    else obj.FuncaoF7 = new ButtonItem();
                }
                else obj.FuncaoF7 = new ButtonItem();
                // Carrega Funções F8
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF8__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF8 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF8__CodigoOrIde))[0].InnerText;
                    if (valorFuncaoF8.toGuid().isNotEmpty()) obj.FuncaoF8 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF8.toGuid());
                    else if (valorFuncaoF8.toInt().isNotZero()) obj.FuncaoF8 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF8.toInt())) ?? new ButtonItem()).Clone();
                    else obj.FuncaoF8 = new ButtonItem();
                }
                else obj.FuncaoF8 = new ButtonItem();
                // Carrega Funções F9
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF9__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF9 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF9__CodigoOrIde))[0].InnerText;
                    // F9's fallback for an absent or zero value is OutrasFormas, but an unknown
                    // nonzero code still yields an empty ButtonItem, since the ?? default there is
                    // new ButtonItem().
                    if (valorFuncaoF9.toGuid().isNotEmpty()) obj.FuncaoF9 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF9.toGuid());
                    else if (valorFuncaoF9.toInt().isNotZero()) obj.FuncaoF9 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF9.toInt())) ?? new ButtonItem()).Clone();
                    else obj.FuncaoF9 = ButtonItem.OutrasFormas.Clone();
                }
                else obj.FuncaoF9 = ButtonItem.OutrasFormas.Clone();
                // Carrega Funções F10
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF10__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF10 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF10__CodigoOrIde))[0].InnerText;
                    // For F10 both an unknown code and an absent or zero value fall back to
                    // CancelarItem.
                    if (valorFuncaoF10.toGuid().isNotEmpty()) obj.FuncaoF10 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF10.toGuid());
                    else if (valorFuncaoF10.toInt().isNotZero()) obj.FuncaoF10 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF10.toInt())) ?? ButtonItem.CancelarItem).Clone();
                    else obj.FuncaoF10 = ButtonItem.CancelarItem.Clone();
                }
                else obj.FuncaoF10 = ButtonItem.CancelarItem.Clone();
                // Carrega Funções F11
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF11__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF11 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF11__CodigoOrIde))[0].InnerText;
                    // For F11 every fallback path leads to BuscaCliente.
                    if (valorFuncaoF11.toGuid().isNotEmpty()) obj.FuncaoF11 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF11.toGuid());
                    else if (valorFuncaoF11.toInt().isNotZero()) obj.FuncaoF11 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF11.toInt())) ?? ButtonItem.BuscaCliente).Clone();
                    else obj.FuncaoF11 = ButtonItem.BuscaCliente.Clone();
                }
                else obj.FuncaoF11 = ButtonItem.BuscaCliente.Clone();
                // Carrega Funções F12
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF12__CodigoOrIde))[0] != null)
                {
                    String valorFuncaoF12 = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<String>(i => obj.FuncaoF12__CodigoOrIde))[0].InnerText;
                    // For F12 every fallback path leads to OutrasOpcoes.
                    if (valorFuncaoF12.toGuid().isNotEmpty()) obj.FuncaoF12 = FormaPagamentoBLL.getFormaAndConvertToButtonItem(valorFuncaoF12.toGuid());
                    else if (valorFuncaoF12.toInt().isNotZero()) obj.FuncaoF12 = (ButtonItem.ButtonItens.FirstOrDefault(i => i.Codigo.Equals(valorFuncaoF12.toInt())) ?? ButtonItem.OutrasOpcoes).Clone();
                    else obj.FuncaoF12 = ButtonItem.OutrasOpcoes.Clone();
                }
                else obj.FuncaoF12 = ButtonItem.OutrasOpcoes.Clone();
                // Shortcuts are assigned after every key is resolved, on the Clone() result, the
                // new ButtonItem or the payment-form item, and not on the static ButtonItem fields
                // themselves.
                obj.FuncaoF4.Shortcut = "F4";
                obj.FuncaoF6.Shortcut = "F6";
                obj.FuncaoF7.Shortcut = "F7";
                obj.FuncaoF8.Shortcut = "F8";
                obj.FuncaoF9.Shortcut = "F9";
                obj.FuncaoF10.Shortcut = "F10";
                obj.FuncaoF11.Shortcut = "F11";
                obj.FuncaoF12.Shortcut = "F12";
                // The remaining settings follow the same present-then-parse pattern; several use
                // toInt(), toBool() or toGuid() instead of the framework Parse methods.
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.TrabalharComMultiNf))[0] != null) obj.TrabalharComMultiNf = Boolean.Parse(((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.TrabalharComMultiNf))[0].InnerText);
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.IntervaloConsultaMultiNf))[0] != null) obj.IntervaloConsultaMultiNf = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.IntervaloConsultaMultiNf))[0].InnerText.toInt();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.TimeoutRetornoMultiNf))[0] != null) obj.TimeoutRetornoMultiNf = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.TimeoutRetornoMultiNf))[0].InnerText.toInt();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.ModeloLeitorDigital))[0] != null) obj.ModeloLeitorDigital = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.ModeloLeitorDigital))[0].InnerText.toInt();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.NaoCobrarComissaoEmPedidos))[0] != null) obj.NaoCobrarComissaoEmPedidos = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.NaoCobrarComissaoEmPedidos))[0].InnerText.toBool();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.SolicVendLimparTela))[0] != null) obj.SolicVendLimparTela = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.SolicVendLimparTela))[0].InnerText.toBool();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Exibir_Tabela_Preco))[0] != null) obj.Exibir_Tabela_Preco = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Boolean>(i => obj.Exibir_Tabela_Preco))[0].InnerText.toBool();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.Modo_AberturaPDV))[0] != null) obj.Modo_AberturaPDV = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.Modo_AberturaPDV))[0].InnerText.toInt();
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Guid>(i => obj.TabelaPadrao))[0] != null) obj.TabelaPadrao = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Guid>(i => obj.TabelaPadrao))[0].InnerText.toGuid();
                // Solicitar_CPF_APartir_De also marks a load flag, because get() would otherwise
                // take it from Gourmet_Config.
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Decimal>(i => obj.Solicitar_CPF_APartir_De))[0] != null)
                {
                    // Once true, get() keeps this file value, unless an obj.TELA row of the same
                    // name overrides it in the loop.
                    carregadoSolicitarCPFApartirDe = true;
                    obj.Solicitar_CPF_APartir_De = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Decimal>(i => obj.Solicitar_CPF_APartir_De))[0].InnerText.toDecimal();
                }
                if (((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.VisualizarComandas))[0] != null) obj.VisualizarComandas = ((XmlElement)nodelist[0]).GetElementsByTagName(Tool.GETNAME<Int32>(i => obj.VisualizarComandas))[0].InnerText.toInt();
                // Normal exit: all file values applied; the load flags now reflect this read,
                // except that flags set by earlier reads stay true.
                return obj;
            }
            catch (XmlException xmle) { throw xmle; }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Writes the first-run file with hand-picked defaults. It writes no SetorPadrao, F6, F7,
        /// F8 or MultiNf elements, so those fall back to the constructor or to the function-key
        /// fallbacks when the file is read.
        /// </summary>
        private static void geraXmlDefault()
        {
            // criar na mão pois ao chamar algum metodo gera um loop
            var cWrite = new XmlTextWriter(pathPDV_Config, null);
            // Same writer setup as geraXmlPDV_Config: the path is created or overwritten and the
            // root is named by TELA.
            cWrite.WriteStartDocument();
            cWrite.Formatting = Formatting.Indented;

            cWrite.WriteComment("Arquivo utilizado para configurações padrão de abertura do PDV");

            cWrite.WriteStartElement(new Venda_Rapida_PDV_Config().TELA);
            // This instance only supplies member names to Tool.GETNAME; none of its values are
            // written.
            Venda_Rapida_PDV_Config defaultConfig = new Venda_Rapida_PDV_Config();
            // Filial
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.FilialPadrao), "1");
            // HabilitarTotemInicial
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.HabilitarTotemInicial), "false");
            // HabilitarDetalhesProdutosInicial
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.HabilitarDetalhesProdutosInicial), "false");
            // TempoOciosidadeTotem
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.TempoOciosidadeTotem), "0");
            // Após Efetivar
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.AposEfetivar), ((int)Saida_Config.APOS_EFETIVAR.Nenhum_Painel_Venda).ToString());
            // Forçar Renderizacao
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.Forcar_Renderizacao_Por_Software), "false");
            // ValorParaSangriaCaixa
            cWrite.WriteElementString(Tool.GETNAME<Decimal>(i => defaultConfig.ValorParaSangriaCaixa), "0");
            // Multiplas_Intancias
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.Multiplas_Intancias), "true");
            /// Comandas/Ficha
            // Realizar a impressão de iten_pedidos rallenormente
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.ImprimeItemAuto), ((int)Entity.Enumerators.TipoImpressaoRallenorItem.Mesa).ToString());
            // Imprimir no caso do cancelamento de itens
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.ImprimeCancelAuto), "false");
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.ImprimeConferenciaAuto), "false");

            // Não Imprimir NFCe Auto
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.NaoImprimirNFCeAuto), "false");
            /// Buttons
            cWrite.WriteElementString(Tool.GETNAME<String>(i => defaultConfig.FuncaoF4__CodigoOrIde), ButtonItem.Ticket.Codigo.ToString());
            // Keys are written as the int Codigo of static ButtonItem entries, which the reader
            // resolves through its int branch back to those entries.
            cWrite.WriteElementString(Tool.GETNAME<String>(i => defaultConfig.FuncaoF9__CodigoOrIde), ButtonItem.OutrasFormas.Codigo.ToString());
            cWrite.WriteElementString(Tool.GETNAME<String>(i => defaultConfig.FuncaoF10__CodigoOrIde), ButtonItem.CancelarItem.Codigo.ToString());
            cWrite.WriteElementString(Tool.GETNAME<String>(i => defaultConfig.FuncaoF11__CodigoOrIde), ButtonItem.BuscaCliente.Codigo.ToString());
            cWrite.WriteElementString(Tool.GETNAME<String>(i => defaultConfig.FuncaoF12__CodigoOrIde), ButtonItem.OutrasOpcoes.Codigo.ToString());
            // ModeloLeitorDigital
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.ModeloLeitorDigital), ((int)Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.Nenhum).ToString());
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.NaoCobrarComissaoEmPedidos), "false");
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.SolicVendLimparTela), "false");
            cWrite.WriteElementString(Tool.GETNAME<Boolean>(i => defaultConfig.Exibir_Tabela_Preco), "false");
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.Modo_AberturaPDV), "1");
            // TabelaPadrao is written as the empty Guid text, which the reader passes through
            // toGuid().
            cWrite.WriteElementString(Tool.GETNAME<Guid>(i => defaultConfig.TabelaPadrao), Guid.Empty.ToString());
            // CaixaPadrao
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.CaixaPadrao), "1");
            // Writing the threshold means the file supplies it on later reads, so get() uses the
            // Gourmet_Config row only if the element is later removed.
            cWrite.WriteElementString(Tool.GETNAME<Decimal>(i => defaultConfig.Solicitar_CPF_APartir_De), "0");
            cWrite.WriteElementString(Tool.GETNAME<Int32>(i => defaultConfig.VisualizarComandas), "0");
            // Closes the root; the file is then complete and readable by leXmlPDV_Config.
            cWrite.WriteEndElement();
            cWrite.Close();
        }
        /// <summary>
        /// Verificar se o obj já consta na Config
        /// Adiciona na Config
        /// </summary>
        public static void addAreaImpressao(Venda_Rapida_PDV_Config selObj, Area_Impressao selAreaImpressao, String PrinterName)
        {
            // Validation runs first, so an empty area or printer throws before the list is
            // touched.
            validAreaImpressao(selAreaImpressao, PrinterName);
            var obj = new AreaImpressaoSaidaConfig { AreaImpressao__Ide = selAreaImpressao.Ide, AreaImpressao__Nome = selAreaImpressao.Nome, PrinterName = PrinterName };
            // An entry is a duplicate only when both the area identifier and the printer name
            // match (string Equals is case-sensitive); the same area on two printers gives two
            // entries, while repeating a pair adds nothing.
            if (selObj.AreasImpressao.Any(i => i.AreaImpressao__Ide.Equals(obj.AreaImpressao__Ide)
                                               && i.PrinterName.Equals(obj.PrinterName))) return;
            // Only the in-memory list changes; the area reaches the file when save() rewrites it
            // through geraXmlPDV_Config.
            selObj.AreasImpressao.Add(obj);
        }
        /// <summary>
        /// Rejects an area with an empty identifier or an empty printer name with ExceptionFP, in
        /// that order, so an area and printer both empty report the area first.
        /// </summary>
        public static void validAreaImpressao(Area_Impressao selAreaImpressao, String PrinterName)
        {
            if (selAreaImpressao.Ide.isEmpty()) throw new ExceptionFP("Área de impressão não selecionada");
            if (PrinterName.isEmpty()) throw new ExceptionFP("Impressora não selecionada");
        }
    }
}
