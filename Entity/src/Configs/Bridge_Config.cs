/*
 * Holds synchronization settings for the Bridge modes and for each integration named in ModoSync,
 * with ModoSincronizacao acting as a sum of ModoSync flags that the is… properties check one at a
 * time through containsBitwise. setModoSync rebuilds that value from zero, and each
 * reset…Properties method restores one integration's interval, last-sync date, identifiers and
 * related objects. The constructor sets the general fields, then runs all nine reset methods, so
 * the objects they create and the empty UrlsScanntech are in place for the forwarding __Codigo
 * property and getUrlsScanntech.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Util.Extensions;
using Util;

namespace Entity.Configs
{
    public class Bridge_Config
    {
        #region Atributos

        /// <summary>
        /// Each value is a distinct power of two, so a set of modes adds up to a unique number;
        /// e.g. Pdv + Ifood + Mde = 1 + 8 + 128 = 137. Cliente and Batch carry the same numbers as
        /// Pdv and MultiLoja, so they stand for the same flags.
        /// </summary>
        public enum ModoSync
        {
            None = 0, Pdv = 1, MultiLoja = 2, MultiNf = 4, Ifood = 8, Mercos = 16, ScannTech = 32, CcmPedido = 64, Mde = 128, NuvemShop = 256, Imendes = 512,
            // A single station (Cliente) and the all-branches sync (Batch).
            Cliente = Pdv, Batch = MultiLoja
        }

        public enum TabelaBridge
        {
            [Description("1")]
            Todos = 1,

            [Description("2")]
            Estoque = 2,

            [Description("4")]
            Produto = 4,

            [Description("1")] Todas = Todos,
            [Description("4")] Produtos = Produto
        }

        public int ModoAbertura { get; set; }

        /// <summary>
        /// Sum of ModoSync values, where 0 (None) means no mode; written by the constructor and
        /// setModoSync, read by the is… properties.
        /// </summary>
        public int ModoSincronizacao { get; set; }

        public DateTime DataAtivacao { get; set; }

        public int Matriz { get; set; }

        public int FilialPadrao { get; set; }

        public int IntervaloAtualizacaoBridge { get; set; }

        public DateTime BridgeLastSync { get; set; }
        
        public DateTime MercosLastSync { get; set; }

        public DateTime IfoodLastSync { get; set; }

        public DateTime CcmPedidoLastSync { get; set; }

        public DateTime MDeLastSync { get; set; }

        public DateTime NuvemShopLastSync { get; set; }

        public DateTime ImendesLastSync { get; set; }

        public bool Ativado { get; set; }

        public int IntervaloAtualizacaoMultiNf { get; set; }

        public int IntervaloAtualizacaoIfood { get; set; }
        
        public Guid TabelaPrecoIfood__Ide { get; set; }

        public Guid FuncionarioIfood__Ide { get; set; }

        public int OperacaoIfood__Codigo { get; set; }

        public string ProdutoIfood__Codigo { get; set; }

        public int IdRestauranteIfood { get; set; }

        public string UsernameRestauranteIfood { get; set; }

        public string PasswordRestauranteIfood { get; set; }

        public Guid IfoodOnline { get; set; }
        
        public Guid IfoodDinheiro { get; set; }

        public Guid IfoodCreditoOffline { get; set; }

        public Guid IfoodDebitoOffline { get; set; }

        public Guid IfoodOutrosOffline { get; set; }

        public Guid IfoodCupom { get; set; }

        public FormaPagamento FormaPagamentoIfoodOnline { get; set; }

        public FormaPagamento FormaPagamentoIfoodDinheiro { get; set; }

        public FormaPagamento FormaPagamentoIfoodCredito { get; set; }

        public FormaPagamento FormaPagamentoIfoodDebito { get; set; }

        public FormaPagamento FormaPagamentoIfoodOutros { get; set; }

        public FormaPagamento FormaPagamentoIfoodCupom { get; set; }

        public Filial FilialPadraoObj { get; set; }

        public Funcionario FuncionarioIfood { get; set; }

        public Produto ProdutoIfood { get; set; }

        public Operacao OperacaoIfood { get; set; }

        public TabelaPreco TabelaPrecoIfood { get; set; }

        public string TELA = "BRIDGE_CONFIG";

        public int IntervaloAtualizacaoMercos { get; set; }

        public int IdEmpresaScanntech { get; set; }

        public int IntervaloAtualizacaoScanntech { get; set; }

        public DateTime ScanntechLastSync { get; set; }

        public string UrlsScanntech { get; set; }

        public Guid TabelaPromocaoScanntech { get; set; }

        public int IntervaloAtualizacaoCcmPedido { get; set; }

        public string TokenCcmPedido { get; set; }

        public Guid VendedorCcm__Ide { get; set; }

        public int OperacaoCcm__Codigo { get; set; }

        public Guid TabelaCcm__Ide { get; set; }

        public string ProdutoParteCcm__Codigo { get; set; }

        public string FormaPgtoOnlineCcm__Codigo { get; set; }

        public FormaPagamento FormaPagamentoCreditoClienteCcmPedido { get; set; }

        /// <summary>
        /// Reads and writes the code through FormaPagamentoCreditoClienteCcmPedido, so it throws
        /// NullReferenceException if that object is null; resetCcmPedidoProperties, and therefore
        /// the constructor, assign a new instance.
        /// </summary>
        public string FormaPagamentoCreditoClienteCcmPedido__Codigo
        {
            get => FormaPagamentoCreditoClienteCcmPedido.Codigo;
            set => FormaPagamentoCreditoClienteCcmPedido.Codigo = value;
        }

        public Funcionario VendedorCcm { get; set; }

        public TabelaPreco TabelaCcm { get; set; }

        public Operacao OperacaoCcm { get; set; }

        public Produto ProdutoParteCcm { get; set; }

        public FormaPagamento FormaPgtoOnlineCcm { get; set; }

        public int IntervaloAtualizacaoMDe { get; set; }

        public string Url { get => "https://www.tiendanube.com/apps/APP_ID/authorize"; }

        public string AccessTokenNuvemShop { get; set; }

        public string UserIdNuvemShop { get; set; }

        public Guid TabelaPrecoNuvemShop__Ide { get; set; }

        public string HorarioSincronizarImendes { get; set; }

        public int DiaSemanaSincronizarImendes { get; set; }

        public int LimiteItensImendes { get; set; }

        public int TimeoutImendes { get; set; }

        public int UfsImendes { get; set; }

        public int OperacaoVendaPadraoImendes { get; set; }

        public int OperacaoCompraPadraoImendes { get; set; }
        #endregion Atributos

        #region Construtores

        public Bridge_Config()
        {
            FilialPadrao = 0;
            ModoAbertura = 0;
            Ativado = false;
            // Keeps only the date part of the default date, whereas the LastSync values set by the
            // resets keep the full value.
            DataAtivacao = Tool.getDefaultDateTime().Date;
            ModoSincronizacao = ModoSync.None.toInt();
            // FilialPadraoObj is set only here; no reset method touches it.
            FilialPadraoObj = new Filial();

            resetBridgeProperties();
            resetMultiNfProperties();
            resetIfoodProperties();
            resetMercosProperties();
            resetScanntechProperties();
            resetCcmPedidoProperties();
            resetMdeProperties();
            resetNuvemShopProperties();
            resetImendesProperties();

            TabelaSyncBridge = TabelaBridge.Todos.toInt();
        }

        #endregion Construtores

        #region Metodos

        public int TabelaSyncBridge { get; set; }

        /// <summary>
        /// Either the Pdv or the MultiLoja flag counts as Bridge, whereas isMultiLoja checks
        /// MultiLoja alone.
        /// </summary>
        public bool isBridge { get => ModoSincronizacao.containsBitwise(ModoSync.Pdv.toInt()) || ModoSincronizacao.containsBitwise(ModoSync.MultiLoja.toInt()); }

        public bool isMultiNf { get => ModoSincronizacao.containsBitwise(ModoSync.MultiNf.toInt()); }

        public bool isIfood { get => ModoSincronizacao.containsBitwise(ModoSync.Ifood.toInt()); }

        public bool isMultiLoja { get => ModoSincronizacao.containsBitwise(ModoSync.MultiLoja.toInt()); }

        public bool isMercos { get => ModoSincronizacao.containsBitwise(ModoSync.Mercos.toInt()); }

        public bool isScanntech { get => ModoSincronizacao.containsBitwise(ModoSync.ScannTech.toInt()); }

        public bool isCcmPedido { get => ModoSincronizacao.containsBitwise(ModoSync.CcmPedido.toInt()); }

        public bool isMDe { get => ModoSincronizacao.containsBitwise(ModoSync.Mde.toInt()); }

        public bool isNuvemShop { get => ModoSincronizacao.containsBitwise(ModoSync.NuvemShop.toInt()); }

        public bool isImendes { get => ModoSincronizacao.containsBitwise(ModoSync.Imendes.toInt()); }

        /// <summary>
        /// Starts from None, so every flag passed as false ends up cleared. modoBridge is added as
        /// given and each true flag adds its power of two; e.g. modoBridge 2 with multiNf and mde
        /// true gives 2 + 4 + 128 = 134. Because values are added rather than combined bitwise,
        /// modoBridge must not already contain a flag that a true argument adds, or the sum carries
        /// into another bit.
        /// </summary>
        public void setModoSync(int modoBridge, bool multiNf, bool iFood, bool mercos, bool scanntech, 
                                bool ccmPedido, bool mde, bool nuvemShop, bool imendes)
        {
            ModoSincronizacao = ModoSync.None.toInt();

            ModoSincronizacao += modoBridge;

            if (multiNf) ModoSincronizacao += ModoSync.MultiNf.toInt();
            if (iFood) ModoSincronizacao += ModoSync.Ifood.toInt();
            if (mercos) ModoSincronizacao += ModoSync.Mercos.toInt();
            if (scanntech) ModoSincronizacao += ModoSync.ScannTech.toInt();
            if (ccmPedido) ModoSincronizacao += ModoSync.CcmPedido.toInt();
            if (mde) ModoSincronizacao += ModoSync.Mde.toInt();
            if (nuvemShop) ModoSincronizacao += ModoSync.NuvemShop.toInt();
            if (imendes) ModoSincronizacao += ModoSync.Imendes.toInt();
        }

        /// <summary>
        /// Touches only Matriz, the Bridge interval and BridgeLastSync; FilialPadrao, ModoAbertura
        /// and TabelaSyncBridge keep their values.
        /// </summary>
        public void resetBridgeProperties()
        {
            Matriz = 0;
            IntervaloAtualizacaoBridge = 0;
            BridgeLastSync = Tool.getDefaultDateTime();
        }

        public void resetMultiNfProperties() => IntervaloAtualizacaoMultiNf = 0;

        public void resetMercosProperties()
        {
            IntervaloAtualizacaoMercos = 0;
            MercosLastSync = Tool.getDefaultDateTime();
        }

        /// <summary>
        /// Clears the interval, last sync, identifiers and credentials, and replaces the four
        /// related objects with new empty instances rather than null.
        /// </summary>
        public void resetIfoodProperties()
        {
            IntervaloAtualizacaoIfood = 0;

            IfoodLastSync = Tool.getDefaultDateTime();

            var EmptyGuid = Guid.Empty;

            // One chained assignment sets all eight Guid properties to Guid.Empty.
            FuncionarioIfood__Ide = TabelaPrecoIfood__Ide = IfoodOutrosOffline = IfoodCupom = IfoodDebitoOffline = IfoodCreditoOffline = IfoodDinheiro = IfoodOnline = EmptyGuid;

            OperacaoIfood__Codigo = 0;

            ProdutoIfood__Codigo = string.Empty;

            IdRestauranteIfood = 0;

            UsernameRestauranteIfood = PasswordRestauranteIfood = string.Empty;

            TabelaPrecoIfood = new TabelaPreco();

            FuncionarioIfood = new Funcionario();

            OperacaoIfood = new Operacao();

            ProdutoIfood = new Produto();
        }

        public void resetScanntechProperties()
        {
            IdEmpresaScanntech = 0;

            IntervaloAtualizacaoScanntech = 0;

            ScanntechLastSync = Tool.getDefaultDateTime();

            // An empty string rather than null keeps getUrlsScanntech from throwing on a reset
            // instance.
            UrlsScanntech = string.Empty;

            TabelaPromocaoScanntech = Guid.Empty;
        }

        public void resetCcmPedidoProperties()
        {
            // Chained assignments: both ints become 0, the three strings empty and, further down,
            // both Guids Guid.Empty.
            IntervaloAtualizacaoCcmPedido = OperacaoCcm__Codigo = 0;

            ProdutoParteCcm__Codigo = FormaPgtoOnlineCcm__Codigo = TokenCcmPedido = string.Empty;

            // This new instance is what FormaPagamentoCreditoClienteCcmPedido__Codigo reads and
            // writes through.
            FormaPagamentoCreditoClienteCcmPedido = new FormaPagamento();

            CcmPedidoLastSync = Tool.getDefaultDateTime();

            TabelaCcm__Ide = VendedorCcm__Ide = Guid.Empty;
        }

        public void resetMdeProperties()
        {
            IntervaloAtualizacaoMDe = 0;
            MDeLastSync = Tool.getDefaultDateTime();
        }

        public void resetNuvemShopProperties()
        {
            AccessTokenNuvemShop = string.Empty;
            UserIdNuvemShop = string.Empty;
            NuvemShopLastSync = Tool.getDefaultDateTime();
            TabelaPrecoNuvemShop__Ide = Guid.Empty;
        } 

        /// <summary>
        /// Splits on Environment.NewLine and keeps empty entries, so an empty UrlsScanntech gives a
        /// list with one empty string and a trailing newline gives a trailing empty entry; e.g. "a"
        /// + NewLine + "b" gives ["a", "b"].
        /// </summary>
        public List<string> getUrlsScanntech() => UrlsScanntech.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();

        /// <summary>
        /// Unlike the other resets, several defaults are non-zero: the sync time is the text
        /// "12:00", the item limit 500 and the timeout 5; weekday, UF value and both default
        /// operations go to 0.
        /// </summary>
        public void resetImendesProperties()
        {
            HorarioSincronizarImendes = $"12:00";
            LimiteItensImendes = 500;
            TimeoutImendes = 5;
            UfsImendes = 0;
            DiaSemanaSincronizarImendes = 0;
            OperacaoCompraPadraoImendes = 0;
            OperacaoVendaPadraoImendes = 0;
            ImendesLastSync = Tool.getDefaultDateTime();
        }

        #endregion Metodos
    }
}
