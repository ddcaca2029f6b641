/*
 * Describes a serial key: its filial, serial text Serie, date, module number Tipo and change date,
 * with lookups from that number to the TIPO enum and to a display name. The serial-taking
 * constructor derives Tipo from the uppercased serial through Generator.Key.getTipoSerial, and
 * getTIPO and Tipo__Nome interpret it afterwards. Many enum names are aliases that share one
 * value, so compare values, not names. The getParte properties cut Serie into four five-character
 * groups at fixed positions, and STATUS, TIPO_SERIAL and KEYS_CONFIGS are further code sets kept
 * beside it.
 */
using Util.Enumerators;
using Util.Extensions;
using Util.Exceptions;
using System;
using System.ComponentModel;


namespace Entity
{
    public class Keys
    {
        /// <summary>
        /// Backing object for the int Filial property, which reads and writes its Codigo.
        /// </summary>
        public Filial FilialObj { get; set; }

        /// <summary>
        /// The setter creates FilialObj on demand but the getter does not, so Filial can be read
        /// only once FilialObj is assigned. The serial-taking constructor assigns its filial
        /// argument as given.
        /// </summary>
        public int Filial
        {
            get
            {
                return FilialObj.Codigo;
            }
            set
            {
                if (FilialObj == null) FilialObj = new Filial();
                FilialObj.Codigo = value;
            }
        }
        public string Serie { get; set; }
        public DateTime Data { get; set; }
        public short Tipo { get; set; }
        public DateTime Data_Alteracao { get; set; }
        /// <summary>
        /// Defaults describe an empty key: blank serial, today's date, type 0 (MIBEVIO).
        /// </summary>
        public Keys()
        {
            FilialObj = new Filial();
            Serie = string.Empty;
            Data = DateTime.Now.Date;
            Tipo = 0;
            Data_Alteracao = Util.Tool.getDefaultDateTime();
        }

        /// <summary>
        /// serie must not be null, since ToUpper is called on it; upper-casing first means
        /// lower-case input gives the same Tipo as its uppercase form. Data_Alteracao is not set
        /// here, so it keeps DateTime.MinValue instead of the value the parameterless constructor
        /// takes from Util.Tool.getDefaultDateTime.
        /// </summary>
        public Keys(string serie, Filial filial)
        {
            Serie = serie.ToUpper();
            Data = DateTime.Now.Date;
            Tipo = Generator.Key.getTipoSerial(Serie);
            FilialObj = filial;
        }

        /// <summary>
        /// Every alias after the first line equals one of the explicit numbers, so ToString on a
        /// TIPO value may return any of its names; for 0 these are MIBEVIO, SISTEMA_ERP, ECF, zero,
        /// COMERCIAL and Versao.
        /// </summary>
        public enum TIPO { MIBEVIO = 0, REDE = 1, PRODUÇÃO = 2, PDV = 3, GOURMET = 4, ORDEM_SERVICO = 5, HOTELARIA = 6, NFE = 7, BRIDGE = 9, FUEL = 10, PROMOCAO = 11, BRIDGE_VENDA_EXTERNA = 12, SPED = 13, SINTEGRA = 14, GOURMET_DROID = 15, MERCOS = 16, IFOOD = 17, CCM_PEDIDO = 18, NFSE = 19, GESTOR = 21, Imendes = 22, NuvemShop = 23,
            // Other names the callers give the same modules: the ERP and its network seats, the Gourmet and Droid seats, the PDV serial.
            SISTEMA_ERP = MIBEVIO, ECF = MIBEVIO, ECF_REDE = REDE, Responsavel_Tecnico = GOURMET, DROID = GOURMET_DROID, Serie_PDV_INI = PDV, Sped = SPED, Sintegra = SINTEGRA,
            // Further names of the same modules, read from the callers: the ERP serial (zero, the release screen's Versao, the E-Trade login),
            // the network seats (the ERP registers its users as ECF_REDE, which INTERNO and the sale screens then check), the production
            // screens, the PDV and Gourmet seats, the Droid login, the bridge token and licences, and the iFood, Mercos, promotion, NFS-e and iMendes serials.
            zero = MIBEVIO, COMERCIAL = MIBEVIO, Versao = MIBEVIO,
            SERVIDOR_MUXX = REDE, Rede = REDE, PONTO_REDE = REDE, INTERNO = REDE, VENDA = REDE, INSERIR = REDE,
            LICENSE = PRODUÇÃO, INDUSTRIA = PRODUÇÃO, ALL = PRODUÇÃO,
            CAIXA = PDV, MOVIMENTO = PDV, PDVGourmet = GOURMET, Erro = GOURMET_DROID, Configuracoes_Droid_Rede = GOURMET_DROID,
            CONNECTED = BRIDGE, SIGA = BRIDGE, VENDEDOR_EXTERNO = BRIDGE_VENDA_EXTERNA, SERIAL_PROMOCAO = PROMOCAO, SINCRONIA_MERCOS = MERCOS,
            ALMOFADA = IFOOD, EnvNfseMes = NFSE, CHAVES_API_PLUG_NOTAS = NFSE, SerialIMendes = Imendes,
            // Seats and sessions that nothing here numbers: each takes an unused number, so no serial is found for them until one is registered.
            NONE = -1, NENHUM = NONE, ESTACAO_TRABALHO = 8, ESTACAO_TRABALHO_2 = 20, ESTACAO_TRABALHO_5 = 24, ESTACAO_TRABALHO_9 = 25,
            Placa_de_Rede = 26, flutterAdmin = 27, manager = 28, joinScreenMobile = 29,
            // Modes that the finance screens pass each other; they are never stored, and take numbers from 100 so they meet no module.
            VISAO = 100, CAIXA_GERENCIAL = 101, CHEQUE_RECEBIVEIS = 102, RECEBIMENTO = 103, SaldoCliente = 104, ANALITICO = 105, Analitico = ANALITICO,
            SELECAO = 106, SAIDA = 107, Plano_Conta = 108, PlanoConta = Plano_Conta, PLANO_CONTA1 = Plano_Conta, Financeiro = 109, FinanceiroRecebiveis = 110,
            Rateio_Conta = 111, PAGAR = 112, CADASTRO = 113, FILTRO_CODIGO = 114, ENTIDADE = 115, CREATE = 116, V = 117, CADASTRO_FLUXO = 118, CADASTRO_SUPERVISAO = 119 }

        public TIPO getTIPO
        {
            get
            {
                // Enum.ToObject does not check that the value is defined: a Tipo of 8 gives
                // ESTACAO_TRABALHO, while 30, which no member uses, gives a TIPO that prints as
                // 30.
                return (TIPO)Enum.ToObject(typeof(TIPO), Tipo);

            }
        }

        public static string URL_WERBSERVICE { get { return "http://webservice.example/wcf"; } }
        public static string URL_WERBSERVICE_BACKUP { get { return "http://backup.example:8856"; } }

        /// <summary>
        /// Runs Tipo__Nome on a fresh default Keys whose Serie is empty: getTipo__Nome(3) gives the
        /// PDV text with 0 users, and getTipo__Nome(1), REDE, throws because Substring(1, 4) cannot
        /// read an empty string.
        /// </summary>
        public static string getTipo__Nome(short tipo)
        {
            Keys obj = new Keys();
            obj.Tipo = tipo;
            return obj.Tipo__Nome;
        }

        /// <summary>
        /// Only the values 0 and 7 exist, so any other number converts to an unnamed TIPO_SERIAL.
        /// </summary>
        public enum TIPO_SERIAL { MIBEVIO = 0, NFE = 7,
            MODULO_NFE_PAF_ECF = NFE,
            // MibeVio's App.valCurrentUserActive refuses a REV1 screen to a GC serial: GC is the restricted NFe module,
            // REV1 (the default) and INTEGRADO the full product. Every other name a screen passes stands for REV1, so the check still applies there.
            REV1 = MIBEVIO, INTEGRADO = MIBEVIO, GC = NFE,
            GOURMET = REV1, ORIGINAL = REV1, NumeroSerieHD = REV1, MULTEMPRESARIAL = REV1, FREE = REV1, CRM = REV1, _0 = REV1, Variacao = REV1, PEDIDO = REV1, NORMAL = REV1,
            NONE = REV1, _01_Chave_Inicial = REV1, X = REV1, VENDA = REV1, UNICO = REV1, Saida = REV1, RODOANDO = REV1, QUALQUER = REV1, PRINT_LABEL = REV1, PDV = REV1,
            PADRAO = REV1, NUMERO = REV1, NENHUM = REV1, NAOVALIDA = REV1, MultiTempo = REV1, MASTER = REV1, Login = REV1, LICENCA = REV1, LAM = REV1, KITCHEN = REV1,
            Gourmet = REV1, Financeiro = REV1, ECF = REV1, EMPRESA = REV1, DESSERIALIZE_AND_VAL_TOKEN = REV1, DEFAULT = REV1, CREDITO = REV1, CORE = REV1, BASICO = REV1, AMBOS = REV1 }
        

        /// <summary>
        /// Accepts any int without checking: 7 gives the NFE value, which may print as NFE,
        /// MODULO_NFE_PAF_ECF or GC, and 3 gives a value that prints as 3.
        /// </summary>
        public static TIPO_SERIAL getTipoSerial(int tipoSerial)
        {
            return (TIPO_SERIAL)Enum.ToObject(typeof(TIPO_SERIAL), tipoSerial);
        }

        /// <summary>
        /// The four getParte properties read indices 0–4, 6–10, 12–16 and 18–22, so Serie must be
        /// at least 23 characters long, laid out like ATIVAR_LANMERA_INCORPORADO as four
        /// five-character groups with one separator between them. A shorter Serie makes Substring
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public string getParte1
        {
            get { return Serie.Substring(0, 5); }
        }

        public string getParte2
        {
            get { return Serie.Substring(6, 5); }
        }

        public string getParte3
        {
            get { return Serie.Substring(12, 5); }
        }

        public string getParte4
        {
            get { return Serie.Substring(18, 5); }
        }

        /// <summary>
        /// Tests Tipo against each named module in turn. PDV, GOURMET and GOURMET_DROID take the
        /// seat count from characters 3–4 of Serie as text, so a Serie beginning ABC05 yields a
        /// count of 05, and an empty Serie yields 0. Numbers with no branch, such as 8 or the
        /// finance modes from 100, throw ExceptionFP.
        /// </summary>
        public string Tipo__Nome
        {
            get
            {
                if (Tipo.Equals((TIPO.MIBEVIO).toShort()) == true)
                {
                    return "E-Trade";
                }
                else if (Tipo.Equals((TIPO.PRODUÇÃO).toShort()) == true)
                {
                    return "Produção";
                }
                else if (Tipo.Equals((TIPO.PDV).toShort()) == true)
                {
                    return "PDV para " + (string.IsNullOrEmpty(Serie) ? "0" : Serie.Substring(3, 2)) + " usuário(s)";
                }
                else if (Tipo.Equals((TIPO.GOURMET).toShort()) == true)
                {
                    return "Gourmet para " + (string.IsNullOrEmpty(Serie) ? "0" : Serie.Substring(3, 2)) + " usuário(s)";
                }
                else if (Tipo.Equals((TIPO.GOURMET_DROID).toShort()) == true)
                {
                    return "Gourmet Droid para " + (string.IsNullOrEmpty(Serie) ? "0" : Serie.Substring(3, 2)) + " usuário(s)";
                }
                else if (Tipo.Equals((TIPO.ORDEM_SERVICO).toShort()) == true)
                {
                    return "Ordem Serviço";
                }
                else if (Tipo.Equals((TIPO.HOTELARIA).toShort()) == true)
                {
                    return "Hotelaria";
                }
                else if (Tipo.Equals((TIPO.NFE).toShort()) == true)
                {
                    return "E-Trade NF-e";
                }
                else if (Tipo.Equals((TIPO.BRIDGE).toShort()) == true)
                {
                    return "Bridge";
                }
                else if (Tipo.Equals((TIPO.FUEL).toShort()) == true)
                {
                    return "Fuel";
                }
                else if (Tipo.Equals((TIPO.PROMOCAO).toShort()) == true)
                {
                    return "Promoção";
                }
                else if (Tipo.Equals((TIPO.SPED).toShort()) == true)
                {
                    return "SPED";
                }
                else if (Tipo.Equals((TIPO.SINTEGRA).toShort()) == true)
                {
                    return "SINTEGRA";
                }
                else if (Tipo.Equals((TIPO.MERCOS).toShort()) == true)
                {
                    return "MERCOS";
                }
                else if (Tipo.Equals((TIPO.IFOOD).toShort()) == true)
                {
                    return "IFood";
                }
                else if (Tipo.Equals((TIPO.CCM_PEDIDO).toShort()) == true)
                {
                    return "Ccm";
                }
                else if (Tipo.Equals((TIPO.NFSE).toShort()) == true)
                {
                    return "NFSe";
                }
                else if (Tipo.Equals((TIPO.GESTOR).toShort()) == true)
                {
                    return "Gestor";
                }
                else if (Tipo.Equals((TIPO.BRIDGE_VENDA_EXTERNA).toShort()) == true)
                {
                    return "Bridge - Venda Externa";
                }
                else if (Tipo.Equals((TIPO.CCM_PEDIDO).toShort()) == true)
                {
                    return "CCM Pedido";
                }
                else if (Tipo.Equals((TIPO.Imendes).toShort()) == true)
                {
                    return "IMendes";
                }
                else if (Tipo.Equals((TIPO.NuvemShop).toShort()) == true)
                {
                    return "Nuvem Shop";
                }
                else if (Tipo.Equals((TIPO.REDE).toShort()) == true)
                {
                    // REDE parses characters 1–4 as a number: a Serie starting R0012 gives 12,
                    // with the leading zeros dropped, and non-digits there make int.Parse throw
                    // FormatException.
                    int QTD_USUARIOS = int.Parse(Serie.Substring(1, 4));
                    return "Rede para " + QTD_USUARIOS.ToString() + " usuário(s)";
                }
                else
                {
                    throw new ExceptionFP("Erro ao identificar serial");
                }
            }
        }

        /// <summary>
        /// Char literals make the values the character codes: ATIVO is 65, PENDENTE 80 and INATIVO
        /// 73. Ativo, Inativo and Bloqueado share those values and letters, so Bloqueado cannot be
        /// told apart from INATIVO.
        /// </summary>
        public enum STATUS
        {
            [DescriptionAttribute("A")]
            ATIVO = 'A',
            [DescriptionAttribute("P")]
            PENDENTE = 'P',
            [DescriptionAttribute("I")]
            INATIVO = 'I',
            [DescriptionAttribute("A")] Ativo = ATIVO,
            [DescriptionAttribute("I")] Inativo = INATIVO,
            [DescriptionAttribute("I")] Bloqueado = INATIVO
        }

        public static string ATIVAR_LANMERA_INCORPORADO = "XXXXX-XXXXX-XXXXX-XXXXX";
        public enum KEYS_CONFIGS { REG, LIB  }

    }
}
