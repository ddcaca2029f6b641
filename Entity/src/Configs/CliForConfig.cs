/*
 * Holds the Cli_For record rules: one flag per required field, an SPC query validity and a salary
 * percentage, receituário options, whether a repeated CNPJ is allowed and whether the code
 * generator is blocked. The constructor turns every requirement and option off, sets the numbers
 * to 0 and makes the FISICA value the default type.
 */
using Util.Extensions;

namespace Entity.Configs
{
    public class CliForConfig
    {
        #region Atributos

        public bool ObrigatorioFantasia { get; set; }

        public bool ObrigatorioEnderecoAndNumero { get; set; }

        public bool ObrigatorioBairro { get; set; }

        public bool ObrigatorioCidade { get; set; }

        public bool ObrigatorioUf { get; set; }

        public bool ObrigatorioCep { get; set; }

		public bool ObrigatorioCpfOrCnpj { get; set; }

        public bool ObrigatorioInscricao { get; set; }

        public bool ObrigatorioTelefone { get; set; }

        public bool ObrigatorioEmail { get; set; }

        public bool ObrigatorioNascimento { get; set; }

        public bool ObrigatorioCelular { get; set; }

        public bool ObrigatorioDiaBase { get; set; }

        public bool ObrigatorioLimiteCredito { get; set; }

        public bool ObrigatorioInformacoesSpc { get; set; }

        public int ValidadeConsultaSpc { get; set; }

        public int PercentualSalario { get; set; }

        public bool HabilitarReceituario { get; set; }

        public string PadraoFisicaJuridica { get; set; }

        public bool PermiteCnpjRepetido { get; set; }

        public bool ReceituarioHabilitarPreenchimentoAutomatico { get; set; }

        public bool BloquearGeradorCodigo { get; set; }

        public string TELA = "CLI_FOR_CONFIG";

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// Every bool is set false explicitly, the same as the language default, so the
        /// constructor's only non-default value is PadraoFisicaJuridica.
        /// </summary>
        public CliForConfig()
        {
            ObrigatorioFantasia = false;
            ObrigatorioEnderecoAndNumero = false;
            ObrigatorioBairro = false;
            ObrigatorioCidade = false;
            ObrigatorioUf = false;
            ObrigatorioCep = false;
            ObrigatorioCpfOrCnpj = false;
            ObrigatorioInscricao = false;
            ObrigatorioTelefone = false;
            ObrigatorioEmail = false;
            ObrigatorioNascimento = false;
            ObrigatorioCelular = false;
            ObrigatorioDiaBase = false;
            ObrigatorioLimiteCredito = false;
            ObrigatorioInformacoesSpc = false;
            ValidadeConsultaSpc = 0;
            PercentualSalario = 0;
            HabilitarReceituario = false;
            // Stores the text that toStringDescription produces for
            // Cli_For.FISICA_JURIDICA.FISICA, so the property holds a string rather than the enum
            // and comparisons must use the same conversion.
            PadraoFisicaJuridica = Cli_For.FISICA_JURIDICA.FISICA.toStringDescription();
            PermiteCnpjRepetido = false;
            ReceituarioHabilitarPreenchimentoAutomatico = false;
            BloquearGeradorCodigo = false;
        }
        #endregion Construtores
    }
}
