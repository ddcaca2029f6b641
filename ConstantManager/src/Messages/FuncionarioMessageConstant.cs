/*
 * Prompts for the three-pass fingerprint capture and status lines for syncing employee
 * fingerprints.
 */
namespace ConstantManager.Messages
{
    public class FuncionarioMessageConstant
    {
        /// <summary>
        /// Ends with a comma and a space, so a name can follow it directly.
        /// </summary>
        public const string SEJA_BEM_VINDO = "Seja bem-vindo, ";
        public const string CAPTURAR_1_DIGITAL = "Pressione 1ª vez o dedo sobre o leitor para capturar a  digital.";
        public const string CAPTURAR_2_DIGITAL = "Pressione 2ª vez o mesmo dedo sobre o leitor para confirmar a digital.";
        public const string CAPTURAR_3_DIGITAL = "Pressione 3ª vez o mesmo dedo sobre o leitor para confirmar a digital.";
        public const string ATUALIZAR_DIGITAL = "Faça uma nova captura para atualizar a digital cadastrada.";
        public const string SINCRONIZANDO_DIGITAIS = "Sincronizando as digitais de funcionários.";
        /// <summary>
        /// Ends with ': ', so the employee identifier is appended directly.
        /// </summary>
        public const string SINCRONIZANDO_DIGITAL_FUNCIONARIO = "Sincronizando a digital do funcionário: ";
        public const string DIGITAIS_SINCRONIZADAS = "Digitais de funcionários sincronizadas.";
    }
}
