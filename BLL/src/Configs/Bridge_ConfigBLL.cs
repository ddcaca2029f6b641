/*
 * Validates a Bridge_Config, persists it, and rebuilds it. Each setting is stored as its own
 * Configuracao row keyed by filial 0, the object's TELA and the name Util.Tool.GETNAME returns for
 * a lambda over the property. save calls validConfig first, so any failed check throws ExceptionFP
 * before any row is written; get reverses the mapping by comparing each stored Config against the
 * same GETNAME expressions and parsing Valor back into the property's type, then loads related
 * entities. The saveLastSync*, saveOnlyFilial, saveAtivacao and token methods each write single
 * rows with the same key scheme, so get sees their values next to the ones save writes. Several
 * methods switch the shared Entity.Connection.Instance to the local database first, and that
 * switch stays in effect for whatever runs afterwards.
 */
using Entity.Configs;
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// Every member is static and the class holds no fields; all state lives in the configuration
    /// rows and in the shared connection instance that some methods switch.
    /// </summary>
    public class Bridge_ConfigBLL
    {
        /// <summary>
        /// Verificar se as configurações passadas estão totalmente conforme
        /// Se não, retornar um erro da forma correta
        /// </summary>
        public static void validConfig(Bridge_Config obj)
        {
            // FilialPadrao is required for every configuration, whichever modules are enabled, and
            // a zero here stops validation before any module check runs.
            if (obj.FilialPadrao.isZero()) throw new Util.Exceptions.ExceptionFP("Filial padrão é obrigatória.");
            // At least one of these nine flags must be true. isNuvemShop counts toward this rule,
            // but the calls below have no section of their own for it, so a configuration with
            // only that flag on passes with just FilialPadrao set.
            if (!obj.isBridge && !obj.isMultiNf && !obj.isIfood && !obj.isMercos && !obj.isScanntech && !obj.isCcmPedido && !obj.isMDe && !obj.isNuvemShop && !obj.isImendes) throw new Util.Exceptions.ExceptionFP("É necessário ativar ao menos uma funcionalidade do bridge.");

            // The module checks run in this fixed order and the first failure throws, so only one
            // message is reported per call; for example, a bridge interval of 3000 together with
            // an isIfood interval of 40 reports only the bridge message.
            validBridge(obj);
            validMultiNf(obj);
            validIfood(obj);
            validMercos(obj);
            validScanntech(obj);
            validCcmPedido(obj);
            validMDe(obj);
            validImendes(obj);
        }

        /// <summary>
        /// Applies only when isBridge is true; all other fields are ignored when the flag is off.
        /// </summary>
        private static void validBridge(Bridge_Config obj)
        {
            if (obj.isBridge)
            {
                // In multi-store mode the matriz and the sync branch must both be set and must
                // differ; for example, Matriz = 1 with FilialPadrao = 1 throws, while Matriz = 1
                // with FilialPadrao = 2 passes.
                if (obj.isMultiLoja)
                {
                    if (obj.FilialPadrao.isZero()) throw new Util.Exceptions.ExceptionFP("Filial de sincronia inválida");
                    if (obj.Matriz.isZero()) throw new Util.Exceptions.ExceptionFP("Matriz inválida");
                    if (obj.Matriz.Equals(obj.FilialPadrao)) throw new Util.Exceptions.ExceptionFP("Matriz e filial não podem ser iguais");
                }
                // The bound is inclusive: 2880 passes and 2881 throws. Values are treated as
                // minutes, as the message states.
                if (obj.IntervaloAtualizacaoBridge > 2880) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do bridge não pode ser maior que 2.880 minutos (48 horas)");
                // Only negatives are rejected, so zero is an accepted interval here, as in the
                // other module checks that use isLessThanZero.
                if (obj.IntervaloAtualizacaoBridge.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do bridge não pode ser menor que 0 minuto");
            }
        }

        /// <summary>
        /// Applies only when isMultiNf is true. This module has a lower bound on its interval but
        /// no upper one.
        /// </summary>
        private static void validMultiNf(Bridge_Config obj)
        {
            if (obj.isMultiNf)
            {
                if (obj.FilialPadrao.isZero()) throw new Util.Exceptions.ExceptionFP("Filial do Multi-NF inválida");
                // Zero passes and -1 throws; any positive value is accepted, and the message
                // treats the unit as seconds.
                if (obj.IntervaloAtualizacaoMultiNf.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Multi-NF não pode ser menor que 0 segundos");
            }
        }

        /// <summary>
        /// Reports whether tabelaIde is the price table stored under the TabelaPrecoIfood__Ide key.
        /// It reads through whatever connection is current, without switching, and returns false
        /// when no such row exists.
        /// </summary>
        public static bool isTabelaPadraoIfood(Guid tabelaIde)
        {
            DAL.ConfiguracaoDAL db = new DAL.ConfiguracaoDAL();
            Bridge_Config obj = new Bridge_Config();
            // Both the filter and its parameter come from the Config column, and the parameter
            // value is the GETNAME name of TabelaPrecoIfood__Ide. The lookup therefore targets the
            // key that save writes, but it filters on Config only, not on Tela or Filial.
            db.where = $"({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Config)})";
            var param = new List<System.Data.SqlClient.SqlParameter>() {
                        DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(()=> db.tbl.Config), System.Data.SqlDbType.VarChar, Util.Tool.GETNAME<Guid>(x => obj.TabelaPrecoIfood__Ide))
                    };
            db.param = param;
            // get yields a single record or null, and null is handled on the next line as "not the
            // default table".
            var r = db.get();
            // A found row is compared as text against tabelaIde.ToString(). save writes this value
            // with Guid.ToString() as well, so both sides use the same default format.
            if (r == null) return false;
            else return r.Valor.Equals(tabelaIde.ToString());
        }

        /// <summary>
        /// Applies only when isMercos is true: the interval must fall within 0 to 1440 inclusive,
        /// so 1440 passes and 1441 throws.
        /// </summary>
        private static void validMercos(Bridge_Config obj)
        {
            if (obj.isMercos)
            {
                if (obj.IntervaloAtualizacaoMercos > 1440) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Mercos não pode ser maior que 1.440 minutos (24 horas).");
                if (obj.IntervaloAtualizacaoMercos.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Mercos não pode ser menor que 0 minuto.");
            }
        }

        /// <summary>
        /// Verificar se as configurações passadas estão totalmente conforme
        /// Se não, retornar um erro da forma correta
        /// </summary>
        public static void validIfood(Bridge_Config obj)
        {
            // When isIfood is true, the interval must be within 0 to 30 and every listed reference
            // must be set; the first missing one throws.
            if (obj.isIfood)
            {
                // Inclusive upper bound: 30 passes, 31 throws.
                if (obj.IntervaloAtualizacaoIfood > 30) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do IFood não pode ser maior que 30 segundos.");
                if (obj.IntervaloAtualizacaoIfood.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do IFood não pode ser menor que 0 minuto.");
                // The Guid and string references are checked with isEmpty and the integer codes
                // with isZero, so each field uses the "unset" test that matches its type.
                if (obj.FuncionarioIfood__Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Funcionário obrigatório para o módulo do IFood.");
                if (obj.OperacaoIfood__Codigo.isZero()) throw new Util.Exceptions.ExceptionFP("Operação obrigatória para o módulo do IFood.");
                if (obj.ProdutoIfood__Codigo.isEmpty()) throw new Util.Exceptions.ExceptionFP("Produto obrigatório para o módulo do IFood.");
                if (obj.TabelaPrecoIfood__Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Tabela preço obrigatória para o módulo do IFood.");
                // One message covers three fields: an empty username, an empty password or a zero
                // restaurant id each fail with the same text.
                if ((obj.UsernameRestauranteIfood.isEmpty() || obj.PasswordRestauranteIfood.isEmpty()) || obj.IdRestauranteIfood.isZero()) throw new Util.Exceptions.ExceptionFP("Preencha as credenciais do restaurante nas configurações.");
                // Only the Outros and Cupom payment forms are required. IfoodOnline,
                // IfoodDinheiro, IfoodCreditoOffline and IfoodDebitoOffline may be left unset and
                // are still saved and loaded.
                if (obj.IfoodOutrosOffline.isEmpty()) throw new Util.Exceptions.ExceptionFP("Necessário preencher forma de pagamento Outros para o módulo do IFood.");
                if (obj.IfoodCupom.isEmpty()) throw new Util.Exceptions.ExceptionFP("Necessário preencher forma de pagamento Cupom para o módulo do IFood.");
            }
        }

        /// <summary>
        /// Applies only when isScanntech is true. It checks the company id, an interval from 0 to
        /// 30, the URLs, the promotion table and how old the last sync is.
        /// </summary>
        public static void validScanntech(Bridge_Config obj)
        {
            if (obj.isScanntech)
            {
                // A zero company id fails before any interval check runs.
                if (obj.IdEmpresaScanntech.isZero()) throw new Util.Exceptions.ExceptionFP("O id da empresa do Scanntech é obrigatório");
                // Inclusive bound: 30 passes and 31 throws; the message treats the unit as
                // minutes.
                if (obj.IntervaloAtualizacaoScanntech > 30) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Scanntech não pode ser maior que 30 minutos.");
                if (obj.IntervaloAtualizacaoScanntech.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Scanntech não pode ser menor que 0 minuto.");
                // UrlsScanntech is one string checked only for emptiness; its content or format is
                // not inspected here.
                if (obj.UrlsScanntech.isEmpty()) throw new Util.Exceptions.ExceptionFP("É necessário ao menos uma URL da Scanntech configurada");
                if (obj.TabelaPromocaoScanntech.isEmpty()) throw new Util.Exceptions.ExceptionFP("A tabela de preços para promoções do Scanntech é obrigatória");
                // Both dates are cut to their Date part, and the month difference comes from the
                // totalMonths extension. Any count above 2 throws, so a last sync that extension
                // counts as 3 or more months before today blocks saving.
                if (DateTime.Now.Date.totalMonths(obj.ScanntechLastSync.Date) > 2) throw new Util.Exceptions.ExceptionFP("Última sincronia do Scanntech deve estar no máximo 2 meses do mês atual.");
            }
        }
        /// <summary>
        /// Applies only when isCcmPedido is true: the interval must be within 0 to 30 and the
        /// token, seller, operation and price table must all be set.
        /// </summary>
        private static void validCcmPedido(Bridge_Config obj)
        {
            if (obj.isCcmPedido)
            {
                // Inclusive bound: 30 passes, 31 throws.
                if (obj.IntervaloAtualizacaoCcmPedido > 30) throw new Util.Exceptions.ExceptionFP("O intervalor está acima do permitido de 30 segundos.");
                // Despite the wording of the message, only negatives are rejected; zero passes
                // this check.
                if (obj.IntervaloAtualizacaoCcmPedido.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo deve ser superior a 0 segundos.");
                if (obj.TokenCcmPedido.isEmpty()) throw new Util.Exceptions.ExceptionFP("Deve configurar um Token válido.");
                if (obj.VendedorCcm__Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("É obrigatório informar um vendedor!");
                if (obj.OperacaoCcm__Codigo.isZero()) throw new Util.Exceptions.ExceptionFP("É obrigatório informar uma operação!");
                // ProdutoParteCcm__Codigo and the two payment-form codes are not checked, though
                // save writes them and get resolves them.
                if (obj.TabelaCcm__Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("É obrigatório informar uma tabela de preço!");
            }
        }


        /// <summary>
        /// Verificar se as configurações passadas estão totalmente conforme
        /// Se não, retornar um erro da forma correta
        /// </summary>
        public static void validMDe(Bridge_Config obj)
        {
            // Applies only when isMDe is true: the interval must be within 0 to 1440 inclusive.
            if (obj.isMDe)
            {
                if (obj.IntervaloAtualizacaoMDe > 1440) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Manifesto do destinatário não pode ser maior que 1.440 minutos (24 horas).");
                if (obj.IntervaloAtualizacaoMDe.isLessThanZero()) throw new Util.Exceptions.ExceptionFP("O intervalo de atualização do Manifesto do destinatário não pode ser menor que 0 minuto.");
            }
        }

        /// <summary>
        /// When isImendes is true, each of the four integer settings below must be strictly
        /// positive, so zero and negatives both throw.
        /// </summary>
        public static void validImendes(Bridge_Config obj)
        {
            if (obj.isImendes)
            {
                // isLessThanEqualToZero rejects 0 as well as negatives, unlike the interval checks
                // elsewhere, which accept 0.
                if (obj.LimiteItensImendes.isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Selecione o limite de itens para o IMendes");
                if (obj.UfsImendes.isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Selecione a UF para o IMendes.");
                if (obj.DiaSemanaSincronizarImendes.isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Selecione no minimo um dia da semana para sincronizar o IMendes.");
                // OperacaoCompraPadraoImendes, TimeoutImendes and HorarioSincronizarImendes are
                // not validated, so any value reaches save.
                if (obj.OperacaoVendaPadraoImendes.isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Selecione a operacao venda padrao para o IMendes.");
            }
        }

        /// <summary>
        /// Validation runs first, so nothing is written when any check throws. After that each
        /// property goes out through its own ConfiguracaoBLL.save call, and nothing here groups
        /// those calls, so an exception partway leaves the earlier rows already stored.
        /// </summary>
        public static void save(Bridge_Config obj)
        {
            // This method does not switch the connection, so it writes to whichever database is
            // current. The is* flags, Ativado, DataAtivacao and the NuvemShop token fields are not
            // written here.
            validConfig(obj);

            Entity.Configuracao config = new Entity.Configuracao();
            // Every row this class writes uses filial 0, which is the filial that get and del read
            // with listByTelaFilialPadrao(0, TELA).
            config.Filial = 0;
            config.Tela = obj.TELA;
            // The key is whatever GETNAME returns for this expression. save and get use the same
            // expressions, so they agree, but rows stored under a key the expressions no longer
            // produce would be ignored by get.
            config.Config = Util.Tool.GETNAME<int>(x => obj.Matriz);
            // Values are stored as text through ToString(); get parses them back with a parser
            // chosen for each property type.
            config.Valor = obj.Matriz.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.FilialPadrao);
            config.Valor = obj.FilialPadrao.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoBridge);
            config.Valor = obj.IntervaloAtualizacaoBridge.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            // The type argument must match the property's type for the lambda to compile, so
            // DateTime is used for the sync timestamps.
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.BridgeLastSync);
            // DateTime.ToString() uses the current culture, and get reads this key with
            // DateTime.Parse, which also uses the current culture. The round trip therefore holds
            // only while writer and reader share a culture.
            config.Valor = obj.BridgeLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.ModoAbertura);
            config.Valor = obj.ModoAbertura.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.ModoSincronizacao);
            config.Valor = obj.ModoSincronizacao.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMultiNf);
            config.Valor = obj.IntervaloAtualizacaoMultiNf.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoIfood);
            config.Valor = obj.IntervaloAtualizacaoIfood.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.IfoodLastSync);
            config.Valor = obj.IfoodLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMercos);
            config.Valor = obj.IntervaloAtualizacaoMercos.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.MercosLastSync);
            config.Valor = obj.MercosLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IdEmpresaScanntech);
            config.Valor = obj.IdEmpresaScanntech.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoScanntech);
            config.Valor = obj.IntervaloAtualizacaoScanntech.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.ScanntechLastSync);
            config.Valor = obj.ScanntechLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.UrlsScanntech);
            // The string properties are written through ToString(), so a null string field throws
            // NullReferenceException at its line and stops the save after the earlier rows are
            // stored. Validation only checks strings of enabled modules.
            config.Valor = obj.UrlsScanntech.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.TabelaPrecoIfood__Ide);
            // Written with Guid.ToString(), which is the text that isTabelaPadraoIfood compares
            // against.
            config.Valor = obj.TabelaPrecoIfood__Ide.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoIfood__Codigo);
            config.Valor = obj.OperacaoIfood__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IdRestauranteIfood);
            config.Valor = obj.IdRestauranteIfood.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.UsernameRestauranteIfood);
            config.Valor = obj.UsernameRestauranteIfood.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.PasswordRestauranteIfood);
            config.Valor = obj.PasswordRestauranteIfood.ToString();
            // Stored as the plain text of the property. Only the NuvemShop access token goes
            // through Entity.Crypto, in saveAuthorizationDataNuvemShop.
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodOnline);
            config.Valor = obj.IfoodOnline.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodDinheiro);
            config.Valor = obj.IfoodDinheiro.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodCreditoOffline);
            config.Valor = obj.IfoodCreditoOffline.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodDebitoOffline);
            config.Valor = obj.IfoodDebitoOffline.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodOutrosOffline);
            config.Valor = obj.IfoodOutrosOffline.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.TokenCcmPedido);
            config.Valor = obj.TokenCcmPedido.ToString();
            // The isCcmPedido fields are written whether or not that module is enabled, as are
            // those of every other module, so disabled modules keep their last values.
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoCcmPedido);
            config.Valor = obj.IntervaloAtualizacaoCcmPedido.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.CcmPedidoLastSync);
            config.Valor = obj.CcmPedidoLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.VendedorCcm__Ide);
            config.Valor = obj.VendedorCcm__Ide.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoCcm__Codigo);
            config.Valor = obj.OperacaoCcm__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.TabelaCcm__Ide);
            config.Valor = obj.TabelaCcm__Ide.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.TabelaPromocaoScanntech);
            config.Valor = obj.TabelaPromocaoScanntech.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.FuncionarioIfood__Ide);
            config.Valor = obj.FuncionarioIfood__Ide.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.ProdutoIfood__Codigo);
            config.Valor = obj.ProdutoIfood__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.ProdutoParteCcm__Codigo);
            config.Valor = obj.ProdutoParteCcm__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.IfoodCupom);
            config.Valor = obj.IfoodCupom.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.FormaPgtoOnlineCcm__Codigo);
            config.Valor = obj.FormaPgtoOnlineCcm__Codigo.ToString();
            // Payment-form settings for this module hold codes, not Guids, and get resolves them
            // with FormaPagamentoBLL.getCodigoIntegracao.
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.FormaPgtoOnlineCcm__Codigo);
            config.Valor = obj.FormaPgtoOnlineCcm__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<string>(x => obj.FormaPagamentoCreditoClienteCcmPedido__Codigo);
            config.Valor = obj.FormaPagamentoCreditoClienteCcmPedido__Codigo.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMDe);
            config.Valor = obj.IntervaloAtualizacaoMDe.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.MDeLastSync);
            config.Valor = obj.MDeLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            // These two NuvemShop rows are saved even though validConfig has no section for that
            // module.
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.NuvemShopLastSync);
            config.Valor = obj.NuvemShopLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<Guid>(x => obj.TabelaPrecoNuvemShop__Ide);
            config.Valor = obj.TabelaPrecoNuvemShop__Ide.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => obj.ImendesLastSync);
            config.Valor = obj.ImendesLastSync.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            // The time of day for the isImendes sync is stored as free text; neither this class
            // nor validImendes checks its format.
            config.Config = Util.Tool.GETNAME<string>(x => obj.HorarioSincronizarImendes);
            config.Valor = obj.HorarioSincronizarImendes.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.DiaSemanaSincronizarImendes);
            config.Valor = obj.DiaSemanaSincronizarImendes.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoVendaPadraoImendes);
            config.Valor = obj.OperacaoVendaPadraoImendes.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoCompraPadraoImendes);
            config.Valor = obj.OperacaoCompraPadraoImendes.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.LimiteItensImendes);
            // LimiteItensImendes has passed validImendes by this point when isImendes is on, so it
            // is at least 1.
            config.Valor = obj.LimiteItensImendes.ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.TimeoutImendes);
            config.Valor = obj.TimeoutImendes.ToString();
            // TimeoutImendes is stored as given, with no range check.
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME<int>(x => obj.UfsImendes);
            config.Valor = obj.UfsImendes.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Records when the bridge module last synced, always on the local database.
        /// </summary>
        public static void saveLastSync()
        {
            // The switch persists after this method returns, so later database calls in the
            // process also go to local.
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().BridgeLastSync);
            // If the sync range starts today, or its start equals the tool's default date, the
            // current time is stored; otherwise the end of the start day, as endOfDay computes it.
            // Example: a range starting on the 10th, run on the 15th, stores the end of the 10th,
            // not the current time.
            config.Valor = BridgeBLL.DateRangeToSync.StartDate.Date.Equals(DateTime.Now.Date) || BridgeBLL.DateRangeToSync.StartDate.Date.Equals(Util.Tool.getDefaultDateTime().Date) ? DateTime.Now.ToString() : BridgeBLL.DateRangeToSync.StartDate.endOfDay().ToString();
            ConfiguracaoBLL.save(config);
        }
        /// <summary>
        /// Unlike saveLastSync, this stamp and the other module-specific ones below always store
        /// the current time, whatever range was synced.
        /// </summary>
        public static void saveLastSyncMercos()
        {
            // Each of these stamp methods switches to local first, so they are written to the same
            // database regardless of the caller's connection.
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().MercosLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }
        /// <summary>
        /// Stamps IfoodLastSync with the current local time in current-culture text, which get
        /// reads back with toDateTime.
        /// </summary>
        public static void saveLastSyncIfood()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().IfoodLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }
        /// <summary>
        /// The stamp written here feeds the two-month check in validScanntech, so a recent call
        /// keeps a later save of the module passing that check.
        /// </summary>
        public static void saveLastSyncScanntech()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().ScanntechLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Stamps NuvemShopLastSync with the current time on the local database.
        /// </summary>
        public static void saveLastSyncNuvemShop()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().NuvemShopLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }
        /// <summary>
        /// Stamps CcmPedidoLastSync with the current time on the local database.
        /// </summary>
        public static void saveLastSyncCcmPedido()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().CcmPedidoLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Stamps MDeLastSync with the current time on the local database.
        /// </summary>
        public static void saveLastSyncMDe()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().MDeLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Stamps ImendesLastSync with the current time on the local database.
        /// </summary>
        public static void saveLastSyncImendes()
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().ImendesLastSync);
            config.Valor = DateTime.Now.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Writes only the FilialPadrao row and skips validConfig, so any integer, zero included,
        /// is stored. The other settings are left as they were.
        /// </summary>
        public static void saveOnlyFilial(int filial)
        {
            Entity.Connection.Instance.changeToLocal();
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<int>(x => new Bridge_Config().FilialPadrao);
            config.Valor = filial.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Toggles the stored activation state and returns the timestamp it recorded. situacaoAtual
        /// is the state before the call, and the opposite value is stored.
        /// </summary>
        public static DateTime saveAtivacao(bool situacaoAtual, bool primeiroLogin)
        {
            // The time is captured once, so the stored DataAtivacao and the returned value are
            // identical.
            DateTime dataAtivacao = DateTime.Now;
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<bool>(x => new Bridge_Config().Ativado);
            // situacaoAtual = true stores "False", and false stores "True". bool.ToString produces
            // exactly these strings, which bool.Parse in get accepts.
            config.Valor = (!situacaoAtual).ToString();
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            // DataAtivacao is rewritten on both activation and deactivation, so it holds the time
            // of the last toggle in either direction.
            config.Config = Util.Tool.GETNAME<DateTime>(x => new Bridge_Config().DataAtivacao);
            config.Valor = dataAtivacao.ToString();
            ConfiguracaoBLL.save(config);
            // On the first login the toggle is saved without a log entry.
            if (!primeiroLogin)
            {
                // The log text follows the previous state: true means the bridge was just turned
                // off.
                if (situacaoAtual)
                    LogBLL.save(Tipo.Permitir, "Desativou modo bridge", Entity.Tela.Configuracao_Bridge);
                else
                    LogBLL.save(Tipo.Permitir, "Ativou modo bridge", Entity.Tela.Configuracao_Bridge);
            }
            return dataAtivacao;
        }
        /// <summary>
        /// Stores the two fields of a NuvemShop token response without running validConfig.
        /// </summary>
        public static void saveAuthorizationDataNuvemShop(ApiNuvemShop.Response.TokenResponse response)
        {
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<string>(x => new Bridge_Config().AccessTokenNuvemShop);
            // The access token is encrypted before storage. get and getNuvemShopAccessToken return
            // Valor as stored, so their callers receive the encrypted text.
            config.Valor = Entity.Crypto.Criptografar(response.AccessToken.ToString());
            ConfiguracaoBLL.save(config);

            config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<string>(x => new Bridge_Config().UserIdNuvemShop);
            config.Valor = response.UserId.ToString();
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Pegar configs
        /// </summary>
        public static Bridge_Config get(bool server = false)
        {
            // By default the read is forced onto the local database and stays there afterwards.
            // Passing server = true reads through whatever connection is current.
            if (!server) Entity.Connection.Instance.changeToLocal();
            Bridge_Config obj = new Bridge_Config();
            // Starts from a fresh Bridge_Config, so any setting without a row keeps the
            // constructor's default.
            var list = ConfiguracaoBLL.listByTelaFilialPadrao(0, obj.TELA);
            // Rows whose Config matches no branch are ignored. If two rows share a key, the later
            // one in the list wins.
            foreach (var i in list)
            {
                // The first branches use int.Parse, DateTime.Parse and bool.Parse, which throw on
                // malformed text. Later branches use the toInt, toDateTime and toGuid extensions,
                // whose handling of bad text is defined in those extensions.
                if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.Matriz))) obj.Matriz = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.FilialPadrao))) obj.FilialPadrao = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoBridge))) obj.IntervaloAtualizacaoBridge = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.BridgeLastSync))) obj.BridgeLastSync = DateTime.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.ModoAbertura))) obj.ModoAbertura = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.DataAtivacao))) obj.DataAtivacao = DateTime.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.Ativado))) obj.Ativado = bool.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.ModoSincronizacao))) obj.ModoSincronizacao = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMultiNf))) obj.IntervaloAtualizacaoMultiNf = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoIfood))) obj.IntervaloAtualizacaoIfood = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMercos))) obj.IntervaloAtualizacaoMercos = int.Parse(i.Valor);
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.MercosLastSync))) obj.MercosLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.IfoodLastSync))) obj.IfoodLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IdEmpresaScanntech))) obj.IdEmpresaScanntech = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoScanntech))) obj.IntervaloAtualizacaoScanntech = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.ScanntechLastSync))) obj.ScanntechLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.UrlsScanntech))) obj.UrlsScanntech = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPrecoIfood__Ide))) obj.TabelaPrecoIfood__Ide = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoIfood__Codigo))) obj.OperacaoIfood__Codigo = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IdRestauranteIfood))) obj.IdRestauranteIfood = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.UsernameRestauranteIfood))) obj.UsernameRestauranteIfood = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.PasswordRestauranteIfood))) obj.PasswordRestauranteIfood = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.TokenCcmPedido))) obj.TokenCcmPedido = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoCcmPedido))) obj.IntervaloAtualizacaoCcmPedido = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.CcmPedidoLastSync))) obj.CcmPedidoLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.VendedorCcm__Ide))) obj.VendedorCcm__Ide = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoCcm__Codigo))) obj.OperacaoCcm__Codigo = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaCcm__Ide))) obj.TabelaCcm__Ide = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.ProdutoParteCcm__Codigo))) obj.ProdutoParteCcm__Codigo = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.FormaPgtoOnlineCcm__Codigo))) obj.FormaPgtoOnlineCcm__Codigo = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.FormaPagamentoCreditoClienteCcmPedido__Codigo))) obj.FormaPagamentoCreditoClienteCcmPedido__Codigo = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPromocaoScanntech))) obj.TabelaPromocaoScanntech = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodOnline))) obj.IfoodOnline = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodDinheiro))) obj.IfoodDinheiro = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodCreditoOffline))) obj.IfoodCreditoOffline = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodDebitoOffline))) obj.IfoodDebitoOffline = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodOutrosOffline))) obj.IfoodOutrosOffline = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.FuncionarioIfood__Ide))) obj.FuncionarioIfood__Ide = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.ProdutoIfood__Codigo))) obj.ProdutoIfood__Codigo = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.IfoodCupom))) obj.IfoodCupom = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.IntervaloAtualizacaoMDe))) obj.IntervaloAtualizacaoMDe = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.MDeLastSync))) obj.MDeLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.AccessTokenNuvemShop))) obj.AccessTokenNuvemShop = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.UserIdNuvemShop))) obj.UserIdNuvemShop = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.NuvemShopLastSync))) obj.NuvemShopLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPrecoNuvemShop__Ide))) obj.TabelaPrecoNuvemShop__Ide = i.Valor.toGuid();
                else if (i.Config.Equals(Util.Tool.GETNAME<DateTime>(x => obj.ImendesLastSync))) obj.ImendesLastSync = i.Valor.toDateTime();
                else if (i.Config.Equals(Util.Tool.GETNAME<string>(x => obj.HorarioSincronizarImendes))) obj.HorarioSincronizarImendes = i.Valor.ToString();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.DiaSemanaSincronizarImendes))) obj.DiaSemanaSincronizarImendes = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoVendaPadraoImendes))) obj.OperacaoVendaPadraoImendes = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoCompraPadraoImendes))) obj.OperacaoCompraPadraoImendes = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.LimiteItensImendes))) obj.LimiteItensImendes = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.TimeoutImendes))) obj.TimeoutImendes = i.Valor.toInt();
                else if (i.Config.Equals(Util.Tool.GETNAME<int>(x => obj.UfsImendes))) obj.UfsImendes = i.Valor.toInt();
            }
            // The lookups for this module always run, even when isCcmPedido is off, so unset codes
            // still go to the BLL getters.
            getConfigsCcm(obj);
            // FilialPadraoObj is loaded from FilialPadrao, which is 0 when no row exists.
            obj.FilialPadraoObj = FilialBLL.get(obj.FilialPadrao);
            // Runs last, after every field has been read, so the isIfood check and the Guids it
            // uses reflect the stored rows.
            fillIfoodDefault(obj);
            return obj;
        }

        /// <summary>
        /// Faz a busca dos defaults para o módulo do Ifood.
        /// </summary>
        private static Bridge_Config fillIfoodDefault(Bridge_Config config)
        {
            // Related entities are loaded only when isIfood is true; otherwise those object fields
            // keep their defaults.
            if (config.isIfood)
            {
                config.FuncionarioIfood = FuncionarioBLL.get(config.FuncionarioIfood__Ide);
                config.ProdutoIfood = ProdutoBLL.get(config.ProdutoIfood__Codigo);
                config.OperacaoIfood = OperacaoBLL.get(config.OperacaoIfood__Codigo);
                config.TabelaPrecoIfood = TabelaPrecoBLL.get(config.TabelaPrecoIfood__Ide);
                // Each payment-form Guid is resolved by its own FormaPagamentoBLL.get call. Unset
                // optional forms are still passed through and produce whatever get returns for
                // them.
                config.FormaPagamentoIfoodOnline = FormaPagamentoBLL.get(config.IfoodOnline);
                config.FormaPagamentoIfoodDinheiro = FormaPagamentoBLL.get(config.IfoodDinheiro);
                config.FormaPagamentoIfoodCredito = FormaPagamentoBLL.get(config.IfoodCreditoOffline);
                config.FormaPagamentoIfoodDebito = FormaPagamentoBLL.get(config.IfoodDebitoOffline);
                config.FormaPagamentoIfoodOutros = FormaPagamentoBLL.get(config.IfoodOutrosOffline);
                config.FormaPagamentoIfoodCupom = FormaPagamentoBLL.get(config.IfoodCupom);
            }
            return config;
        }

        private static void getConfigsCcm(Bridge_Config obj)
        {
            // Resolves the stored keys of this module into objects. The price table and seller are
            // looked up by Guid, and the operation and product by code.
            obj.TabelaCcm = TabelaPrecoBLL.get(obj.TabelaCcm__Ide);
            obj.VendedorCcm = FuncionarioBLL.get(obj.VendedorCcm__Ide);
            obj.OperacaoCcm = OperacaoBLL.get(obj.OperacaoCcm__Codigo);
            obj.ProdutoParteCcm = ProdutoBLL.get(obj.ProdutoParteCcm__Codigo);
            // Payment forms of this module are matched by integration code with
            // getCodigoIntegracao, not by the Guid lookup that fillIfoodDefault uses.
            obj.FormaPgtoOnlineCcm = FormaPagamentoBLL.getCodigoIntegracao(obj.FormaPgtoOnlineCcm__Codigo);
            obj.FormaPagamentoCreditoClienteCcmPedido = FormaPagamentoBLL.getCodigoIntegracao(obj.FormaPagamentoCreditoClienteCcmPedido__Codigo);
        }

        /// <summary>
        /// Deletes every row that get would read, one call per row, through the current connection.
        /// The token row is written under the literal tela "BRIDGE_CONFIG" and is removed here only
        /// if that equals TELA.
        /// </summary>
        public static void del()
        {
            Bridge_Config obj = new Bridge_Config();
            var list = ConfiguracaoBLL.listByTelaFilialPadrao(0, obj.TELA);
            list.ForEach(i => ConfiguracaoBLL.del(0, i.Tela, i.Config));
        }

        /*
         * CONFIGURAÇÕES DO BRIDGE 
         * QUE UTILIZAMOS PARA CONFIGURAÇÕES ADICIONAIS
         */
        public static Guid getToken()
        {
            // A missing or unparsable value yields Guid.Empty, which genTokenIfIsEmpty treats as
            // "no token".
            if (Guid.TryParse(ConfiguracaoBLL.getValor(0, "Token", "BRIDGE_CONFIG"), out Guid guid))
                return guid;
            return Guid.Empty;
        }
        public static string getNuvemShopAccessToken()
        {
            // Returns the stored text as-is: encrypted after saveAuthorizationDataNuvemShop, or
            // empty after resetNuvemShopAccessToken.
            return ConfiguracaoBLL.getValor(0, Util.Tool.GETNAME<string>(i => new Bridge_Config().AccessTokenNuvemShop), new Bridge_Config().TELA);
        }

        /// <summary>
        /// Keeps the row but sets its value to an empty string, so get then loads an empty
        /// AccessTokenNuvemShop.
        /// </summary>
        public static void resetNuvemShopAccessToken()
        {
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = 0;
            config.Tela = new Bridge_Config().TELA;
            config.Config = Util.Tool.GETNAME<string>(x => new Bridge_Config().AccessTokenNuvemShop);
            config.Valor = string.Empty;
            ConfiguracaoBLL.save(config);
        }

        /// <summary>
        /// Creates a token only when none parses from storage, so repeated calls keep the first
        /// one.
        /// </summary>
        public static void genTokenIfIsEmpty()
        {
            if (getToken().isEmpty())
            {
                Guid token = Guid.NewGuid();
                // Uses the same literal key pair that getToken reads, so the next getToken returns
                // this value. There is no connection switch, so it writes to the current database.
                ConfiguracaoBLL.save(new Entity.Configuracao() { Filial = 0, Tela = "BRIDGE_CONFIG", Config = "Token", Valor = token.ToString() });
                // Updates the in-memory login as well, so the running session uses the new token
                // without reloading it.
                Entity.Login.get.TokenBridge = token;
            }
        }

        /// <summary>
        /// Unlike genTokenIfIsEmpty, this always replaces any existing token.
        /// </summary>
        public static void resetToken()
        {
            /*
             * GERA NOVO TOKEN
             * SALVA O TOKEN
             * ATUALIZA UA REFERENCIA NO ARQUIVO DE LOGIN
             * MUDA O CONEXAO PARA _BRIDGE
             * ATUALIZA TOKEN NA usuarios_ativos_log PARA TODOS USUÁRIOS, POIS SERÁ UMA NOVA INSTALAÇÃO NO SERVIDOR
             * VOLTA PARA O PRIMARY, NO CASO DE BRIDGE É _LOCAL (*CHANGE TO LOCAL* NESSE CASO É NECESSÁRIO PQ É _Bridge)
             */
            Guid token = Guid.NewGuid();
            // The token is saved on local before switching, so it lands in the database that later
            // changes back to local will read.
            Entity.Connection.Instance.changeToLocal();
            ConfiguracaoBLL.save(new Entity.Configuracao() { Filial = 0, Tela = "BRIDGE_CONFIG", Config = "Token", Valor = token.ToString() });
            Entity.Login.get.TokenBridge = token;
            // From here until the finally block, calls run against the bridge database.
            Entity.Connection.Instance.changeToBridge();
            try
            {
                // Passes the machine and filial of the logged-in session, whose TokenBridge was
                // already updated above.
                Usuarios_Ativos_LogBLL.updateToken(Entity.Keys.TIPO.CONNECTED, Entity.Login.get.Machine_Mac, Entity.Login.get.Filial);
            }
            finally
            {
                // This returns to local as the primary connection for bridge installations, so later
                // calls do not stay on the bridge database, even when the update fails.
                Entity.Connection.Instance.changeToLocal();
            }
        }
    }
}
