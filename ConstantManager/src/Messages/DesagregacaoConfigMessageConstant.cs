/*
 * Holds the log text stating that the disaggregation screen settings were saved.
 */
namespace ConstantManager.Messages
{
    public class DesagregacaoConfigMessageConstant
    {
        public const string CONFIGURACAO_GRAVADA = "Gravou configurações da tela de desagregação";
    }
}
