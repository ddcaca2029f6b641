/*
 * Entity record for a person, with contact, document, commission and payroll fields plus links to
 * a default Caixa, a Veiculo, a Permissao_Grupo, a FuncionarioFuncao, a FuncionarioSetor and a
 * JornadaTrabalho. Several flat Guid and int properties read and write into those linked objects.
 * The constructor gives each linked object and string property a value so those proxies and the
 * getters work on a fresh instance. The int Theme drives a family of getters that return paired
 * color strings. checkFilial decides branch access from the permission group and throws
 * ExceptionFP on refusal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using Util;
using Util.Exceptions;
using Entity.Enumerators;
using Entity.Enumerators.ConfiguracaoEnumerators;
using System.ComponentModel.DataAnnotations;
using Util.Extensions;
using System.Xml.Serialization;
using System.Windows.Documents;
using ThemeFuncionario = Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.ThemeFuncionario;
using PermissaoAcessoFilial = Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial;

namespace Entity
{
    /// <summary>
    /// Under [DataContract], DataContractSerializer handles only the four [DataMember] properties
    /// (Ide, Codigo, Nome, Apelido). Formatters that honour [Serializable] copy every backing field
    /// instead, Senha included.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Funcionario
    {
        /// <summary>
        /// Color strings returned by the theme getters below. Each getter returns its Dark* value
        /// when Theme equals ThemeFuncionario.Dark.toInt() and the matching White* value otherwise.
        /// </summary>
        public const string DarkAlternativeRowBackgroundColor = "#FF2D2D30";
        public const string WhiteAlternativeRowBackgroundColor = "#FFEFF0EF";
        public const string WhiteBackgroundColor = "#FFeeedf2";
        public const string WhiteBackgroundHeaderColor = "#FF007acd";
        public const string WhiteBackgroundThemedWindowColor = "#FFEEEDF2";
        public const string DarkBackgroundColorLinha = "#FF434346";
        public const string WhiteBackgroundColorLinha = "#00FFFFFF";
        public const string DarkBackgroundBrushColorLinha = "#FF434346";
        public const string WhiteBackgroundBrushColorLinha = "#FFD9D9D9";
        public const string DarkBackgroundBrushColorSearch = "#FF434346";
        public const string WhiteBackgroundBrushColorSearch = "#FFABABAB";

        public const string WhiteColorForTitle = "#FF0173C7";
        public const string DarkColorForTitle = "#FFF8F8F8";

        public const string DarkBackgroundTile = "#181016";
        public const string WhiteBackgroundTile = "#FFFFFF";
        public const string DarkForegroundColorTile = "#FFFFFF";
        public const string WhiteForegroundColorTile = "#02111B";
        public const string DarkBackgroundBrushColorLinhaTile = "#FF434346";
        [DataMember]
        public Guid Ide { get; set; }
        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }
        [DataMember]
        public string Apelido { get; set; }
        /// <summary>
        /// When it is written through CryptoSenha, this holds the output of Crypto.Criptografar.
        /// Assigning it directly skips that step, and CryptoSenha will later hand the raw value to
        /// Crypto.Descriptografar.
        /// </summary>
        public string Senha { get; set; }
        public string Endereco { get; set; }
        public string Num { get; set; }
        public string Comp { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string CPF { get; set; }
        public string RG { get; set; }
        public string Telefone { get; set; }
        public string Cargo { get; set; }
        public Boolean Liberado { get; set; }
        public Boolean Vendedor { get; set; }
        public Boolean Tecnico { get; set; }
        public Boolean Inativo { get; set; }
        public decimal ComissaoVenda { get; set; }
        public decimal ComissaoServico { get; set; }
        public decimal DescontoMaximo { get; set; }
        public Boolean AutorizaDesconto { get; set; }

        /// <summary>
        /// Flat int view of CaixaPadrao.Codigo. The setter creates a Caixa when none is set, but
        /// the getter has no guard, so CaixaPadrao must be non-null when it is read.
        /// </summary>
        public int Caixa_Padrao
        {
            get
            {
                return this.CaixaPadrao.Codigo;
            }
            set
            {
                if (this.CaixaPadrao == null)
                    this.CaixaPadrao = new Caixa();

                this.CaixaPadrao.Codigo = value;
            }
        }
        public Caixa CaixaPadrao { get; set; }
        public Boolean Garcom { get; set; }        
        public Boolean Caixa { get; set; }
        public DateTime Data_Alteracao { get; set; }
        /// <summary>
        /// Both accessors create a Veiculo on demand, so even a read replaces a null Veiculo with a
        /// new one whose Ide is then returned.
        /// </summary>
        public Guid Veiculo__Ide
        {
            get { if (this.Veiculo == null)
                    this.Veiculo = new Veiculo();
                return this.Veiculo.Ide;
            }
            set
            {
                if (this.Veiculo == null)
                    this.Veiculo = new Veiculo();
                this.Veiculo.Ide = value;
            }
        }
        public Veiculo Veiculo { get; set; }
        public Boolean Entregador { get; set; }
        public Permissao_Grupo Permissao_Grupo { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Same on-demand pattern as Veiculo__Ide: reading or writing with no group creates a new
        /// Permissao_Grupo first.
        /// </summary>
        public Guid Permissao_Grupo__Ide
        {
            get
            {
                if (this.Permissao_Grupo == null)
                    this.Permissao_Grupo = new Permissao_Grupo();
                return this.Permissao_Grupo.Ide;
            }
            set
            {
                if (this.Permissao_Grupo == null)
                    this.Permissao_Grupo = new Permissao_Grupo();
                this.Permissao_Grupo.Ide = value;
            }
        }
        public int Status { get; set; }

        public int NumeroEntregas { get; set; }
        /// <summary>
        /// Starts at 50 in the constructor.
        /// </summary>
        public int Linhas { get; set; }
        /// <summary>
        /// Stores a ThemeFuncionario as an int. Only equality with Dark changes what the color
        /// getters return.
        /// </summary>
        public int Theme { get; set; }
        public int DefaultShortcutData { get; set; }
        public bool ExibirAgendaInicial { get; set; }

        public string TemplateDigital { get; set; }
        public int IdMercos { get; set; }
        public string UserMercos { get; set; }


        public DateTime Nascimento { get; set; }
        public int Sexo { get; set; }
        public string Pis { get; set; }
        public string TituloEleitor { get; set; }
        public string Cnh { get; set; }
        public string CnhCategoria { get; set; }
        public DateTime CnhValidade { get; set; }
        public string Ctps { get; set; }
        public string CtpsSerie { get; set; }
        public string CtpsUf { get; set; }
        public string Email { get; set; }
        public int FormaPagamentoSalario { get; set; }
        public string BancoSalario { get; set; }
        public int TipoContaSalario { get; set; }
        public string AgenciaSalario { get; set; }
        public string ContaSalario { get; set; }
        public string CartaoPonto { get; set; }

        public FuncionarioFuncao FuncionarioFuncao { get; set; }
        /// <summary>
        /// Unlike Veiculo__Ide, these three proxies have no null guard. They depend on
        /// FuncionarioFuncao, FuncionarioSetor and JornadaTrabalho staying non-null, as the
        /// constructor leaves them.
        /// </summary>
        public Guid FuncionarioFuncao__Ide { get => FuncionarioFuncao.Ide; set => FuncionarioFuncao.Ide = value; }
        public FuncionarioSetor FuncionarioSetor { get; set; }
        public Guid FuncionarioSetor__Ide { get => FuncionarioSetor.Ide; set => FuncionarioSetor.Ide = value; }
        public JornadaTrabalho JornadaTrabalho { get; set; }
        public Guid JornadaTrabalho__Ide { get => JornadaTrabalho.Ide; set => JornadaTrabalho.Ide = value; }

        /// <summary>
        /// Every linked object and list is created here because Caixa_Padrao's getter,
        /// Permissao_Grupo__Codigo, checkFilial and the FuncionarioFuncao, Setor and Jornada
        /// proxies dereference them without checks.
        /// </summary>
        public Funcionario()
        {
            this.Ide = Guid.Empty;
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.Apelido = string.Empty;
            this.Endereco = string.Empty;
            this.Num = string.Empty;
            this.Comp = string.Empty;
            this.Bairro = string.Empty;
            this.Cidade = string.Empty;
            this.UF = string.Empty;
            this.CEP = string.Empty;
            this.CPF = string.Empty;
            this.RG = string.Empty;
            this.Telefone = string.Empty;
            this.Cargo = string.Empty;
            // A new record starts with Liberado and Vendedor true; Tecnico, Inativo,
            // AutorizaDesconto and Entregador start false.
            this.Liberado = true;
            this.Vendedor = true;
            this.Tecnico = false;
            this.Inativo = false;
            this.ComissaoVenda = decimal.Zero;
            this.ComissaoServico = decimal.Zero;
            this.DescontoMaximo = decimal.Zero;
            this.AutorizaDesconto = false;
            this.CaixaPadrao = new Caixa();
            // A fixed sentinel date rather than the current time, so a fresh instance carries no
            // real change time.
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Veiculo = new Veiculo();
            // Writes through to the Veiculo created on the line above, leaving its Ide at
            // Guid.Empty.
            this.Veiculo__Ide = Guid.Empty;
            this.Entregador = false;
            this.NumeroEntregas = 0;
            this.Id = 0;
            this.Permissao_Grupo = new Permissao_Grupo();
            this.Status = 0;
            this.Linhas = 50;
            // Defaults to Light, so every color getter returns its White* constant until Theme is
            // set to Dark's int value.
            this.Theme = ThemeFuncionario.Light.toInt();
            this.Senha = string.Empty;
            this.ExibirAgendaInicial = false;
            this.TemplateDigital = string.Empty;
            this.IdMercos = 0;
            this.UserMercos = string.Empty;
            // Enum-typed settings are kept as ints via toInt(). The getters cast or compare them
            // back, as getTheme does with Theme.
            this.DefaultShortcutData = AtalhoData.Hoje.toInt();
            this.Nascimento = Tool.getDefaultDateTime();
            this.Sexo = Util.Enumerators.Sexo.Indefinido.toInt();
            this.Pis = string.Empty;
            this.TituloEleitor = string.Empty;
            this.Cnh = string.Empty;
            this.CnhCategoria = string.Empty;
            this.CnhValidade = Tool.getDefaultDateTime();
            this.Ctps = string.Empty;
            this.CtpsSerie = string.Empty;
            this.CtpsUf = string.Empty;
            this.Email = string.Empty;
            this.FormaPagamentoSalario = FormaPagamentoFuncionario.None.toInt();
            this.BancoSalario = string.Empty;
            this.TipoContaSalario = TipoContaFuncionario.None.toInt();
            this.AgenciaSalario = string.Empty;
            this.ContaSalario = string.Empty;
            this.CartaoPonto = string.Empty;
            this.FuncionarioFuncao = new FuncionarioFuncao();
            this.FuncionarioSetor = new FuncionarioSetor();
            this.JornadaTrabalho = new JornadaTrabalho();
            // The obsolete flags and lists still get defaults (Acessa_Todas_Filiais true, empty
            // lists). checkFilial reads the matching flags on Permissao_Grupo instead, so these
            // values do not affect it.
            this.Superusuario = false;
            this.Permissoes = new List<FuncionarioPermissao>();
            this.Acessa_Todas_Filiais = true;
            this.PermissaoFilial = new List<Funcionario_Filial>();
            this.PermissaoOperacao = new List<Funcionario_Operacao>();
        }

        /// <summary>
        /// Kept as an int in FormaPagamentoSalario. The Description attributes carry display text,
        /// and None's text is empty.
        /// </summary>
        public enum FormaPagamentoFuncionario
        {
            [Description("")]
            None = 0,
            [Description("Conta")]
            Conta = 1,
            [Description("Dinheiro")]
            Dinheiro = 2,
            [Description("Cheque")]
            Cheque = 3,
            [Description("Pix")]
            Pix = 4
        }

        /// <summary>
        /// Kept as an int in TipoContaSalario. Description holds a one-letter code per account kind
        /// and is empty for None.
        /// </summary>
        public enum TipoContaFuncionario
        {
            [Description("")]
            None = 0,
            [Description("C")]
            Corrente = 1,
            [Description("P")]
            Poupanca = 2

        }

        /// <summary>
        /// Reads Permissao_Grupo.Codigo with no null check, relying on the group object the
        /// constructor creates.
        /// </summary>
        public int Permissao_Grupo__Codigo => this.Permissao_Grupo.Codigo;

        /// <summary>
        /// True when the linked Caixa's Codigo is non-zero. Like Caixa_Padrao's getter, it needs a
        /// non-null CaixaPadrao.
        /// </summary>
        public bool hasCaixaPadrao() => Caixa_Padrao != 0;

        /// <summary>
        /// Recomputed on every read by passing the current CPF to Tool.valCPF_CNPJ; nothing is
        /// cached.
        /// </summary>
        public bool isValidCPF => Tool.valCPF_CNPJ(CPF);
        /// <summary>
        /// The getter returns an empty string for an empty Senha instead of calling
        /// Crypto.Descriptografar. The setter always passes value to Crypto.Criptografar, an empty
        /// string included.
        /// </summary>
        public string CryptoSenha
        {
            get => this.Senha.isNotEmpty() ? Crypto.Descriptografar(Senha) : string.Empty;
            set => this.Senha = Crypto.Criptografar(value);
        }

        [Obsolete("Campo obsoleto, use o permissão grupo para isso.")]
        public Boolean Superusuario { get; set; }
        [Obsolete("Campo obsoleto, use o permissão grupo para isso.")]
        public Boolean Acessa_Todas_Filiais { get; set; }
        [Obsolete("Campo obsoleto, use o permissão grupo para isso.")]
        public List<FuncionarioPermissao> Permissoes { get; set; }
        [Obsolete("Campo obsoleto, use o permissão grupo para isso.")]
        public List<Funcionario_Filial> PermissaoFilial { get; set; }
        [Obsolete("Campo obsoleto, use o permissão grupo para isso.")]
        public List<Funcionario_Operacao> PermissaoOperacao { get; set; }

        /// <summary>
        /// Example: NumeroEntregas 3 gives "3 - entregas". Zero or a negative count gives an empty
        /// string.
        /// </summary>
        public string getNumeroEntregasStr
        {
            get
            {
                if (NumeroEntregas > 0)
                    return $"{NumeroEntregas.ToString()} - entregas";
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty string when Ide.isEmpty() is true. Otherwise Codigo 7 gives "7 - "
        /// followed by Nome.
        /// </summary>
        public string getStrCodigoWithNome() => Ide.isEmpty() ? string.Empty : $"{Codigo} - {Nome}";

        /// <summary>
        /// Casts the stored int straight to ThemeFuncionario and returns its description. The cast
        /// does not check that the int is a defined member.
        /// </summary>
        public string getTheme() => ((ThemeFuncionario)Theme).toStringDescription();

        /// <summary>
        /// Every getter below compares Theme with ThemeFuncionario.Dark.toInt(). Any other value,
        /// Light included, selects the White* side.
        /// </summary>
        public string getAlternateRowBackgroundColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkAlternativeRowBackgroundColor : WhiteAlternativeRowBackgroundColor;
        }
        public string getColorForTitle
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkColorForTitle : WhiteColorForTitle;
        }
        /// <summary>
        /// The dark side of this getter, of getBackgroundHeaderColor, getBackgroundColorThemed and
        /// getBackgroundSplashScreenColor reuses DarkAlternativeRowBackgroundColor rather than a
        /// dedicated constant.
        /// </summary>
        public string getBackgroundColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkAlternativeRowBackgroundColor : WhiteBackgroundColor;
        }
        public string getBackgroundHeaderColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkAlternativeRowBackgroundColor : WhiteBackgroundHeaderColor;
        }
        public string getTileBackgroundColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkBackgroundTile : WhiteBackgroundTile;
        }
        public string getTileForegroundColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkForegroundColorTile : WhiteForegroundColorTile;
        }
        public string getBackgroundColorThemed
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkAlternativeRowBackgroundColor : WhiteBackgroundThemedWindowColor;
        }
        public string getBackgroundColorLinha
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkBackgroundColorLinha : WhiteBackgroundColorLinha;
        }
        public string getBorderBrushColorLinha
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkBackgroundBrushColorLinha : WhiteBackgroundBrushColorLinha;
        }
        public string getBorderBrushColorSearch
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkBackgroundBrushColorSearch : WhiteBackgroundBrushColorSearch;
        }
        public string getBackgroundSplashScreenColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? DarkAlternativeRowBackgroundColor : WhiteBackgroundColor;
        }

        /// <summary>
        /// Inverted against the theme: Dark returns the light WhiteBackgroundColor and Light
        /// returns the dark constant. This gives a border opposite to
        /// getBackgroundSplashScreenColor.
        /// </summary>
        public string getBackgroundSplashScreenBorderColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? WhiteBackgroundColor : DarkAlternativeRowBackgroundColor;
        }
        /// <summary>
        /// Also inverted: WhiteAlternativeRowBackgroundColor under Dark,
        /// DarkAlternativeRowBackgroundColor otherwise.
        /// </summary>
        public string getForegroundSplashScreenBorderColor
        {
            get => Theme.Equals(ThemeFuncionario.Dark.toInt()) ? WhiteAlternativeRowBackgroundColor : DarkAlternativeRowBackgroundColor;
        }

        /// <summary>
        /// Returns without effect when the permission group has Superusuario or
        /// Acessa_Todas_Filiais set. Otherwise it needs a Filiais entry whose Filial__Codigo equals
        /// filial.Codigo and whose Status is not -1, and throws ExceptionFP when none qualifies.
        /// </summary>
        public void checkFilial(PermissaoAcessoFilial permissao, Filial filial = null)
        {
            // With no argument, the check targets the branch held by Login.get, so the default is
            // the current session's branch.
            filial = filial == null ? Login.get.Filial : filial;
            // Acessar also rejects entries flagged Apenas_Relatorio, while any other
            // PermissaoAcessoFilial value accepts them. Example: if a group's only entry for
            // branch 2 has Apenas_Relatorio true, Acessar throws but the else path passes.
            if (permissao == PermissaoAcessoFilial.Acessar)
            {
                if (!Permissao_Grupo.Superusuario && !Permissao_Grupo.Acessa_Todas_Filiais && !Permissao_Grupo.Filiais.Where(i => i.Filial__Codigo == filial.Codigo && !i.Apenas_Relatorio && !i.Status.Equals(-1)).Any())
                    throw new ExceptionFP("Funcionário não tem permissão para entrar nessa filial");
            }
            else
            {
                if (!Permissao_Grupo.Superusuario && !Permissao_Grupo.Acessa_Todas_Filiais && !Permissao_Grupo.Filiais.Where(i => i.Filial__Codigo == filial.Codigo && !i.Status.Equals(-1)).Any())
                    throw new ExceptionFP("Funcionário não tem permissão para relatórios desta filial");

            }
        }

        /// <summary>
        /// Uses Apelido, not Nome, so an empty Apelido yields "Seja bem-vindo, !".
        /// </summary>
        public string getSejaBemVindo() => "Seja bem-vindo, " + Apelido + "!";

    }
}
