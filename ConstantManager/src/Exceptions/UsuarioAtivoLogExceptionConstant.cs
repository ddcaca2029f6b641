/*
 * Holds Portuguese texts for device licensing and activation: an invalid option, missing,
 * insufficient or exhausted licenses, unauthorized or unactivated devices, and a device or token
 * already active elsewhere.
 */
namespace ConstantManager.Exceptions
{
    public class UsuarioAtivoLogExceptionConstant
    {
        public const string OPCAO_INVALIDA = "Opção inválida para este registro.";
        public const string LICENCAS_DROID_INEXISTENTES = "Não existem licenças de gourmet droid cadastradas na filial.";
        /// <summary>
        /// Its prefix is spelled LECENCAS, unlike the neighbouring constants, and references must
        /// use that spelling.
        /// </summary>
        public const string LECENCAS_DROID_INSUFICIENTES = "Não há licenças suficientes para usar o Gourmet Droid neste dispositivo. Desautorize algum ou entre em contato com o suporte.";
        public const string LICENCAS_DROID_EXCEDIDAS = "O limite de licenças foi alcançado. Desative um micro para poder ativar outro.";
        public const string HOST_NAO_AUTORIZADO_DROID = "Este dispositivo não está autorizado a utilizar o Gourmet Droid";
        public const string HOST_NAO_ATIVADO_DROID = "Este dispositivo não está ativado para usar o Gourmet Droid!";
        public const string DISPOSITIVO_JA_ATIVADO = "Já existe uma ativação vigente para este dispositivo";
        public const string TOKEN_JA_ATIVADO = "Este token já está ativo para outra estação";
    }
}
