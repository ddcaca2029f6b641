/*
 * Holds the progress texts logged while generating the Sintegra file, from starting the module and
 * loading settings to the final success line.
 */
namespace ConstantManager.Messages
{
    public class SintegraMessageConstant
    {
        public const string CARREGANDO_DADOS_LOG = "Carregando dados para a geração do Sintegra";
        public const string GERANDO_SINTEGRA_LOG = "Gerando Sintegra";
        /// <summary>
        /// Ends with "Tempo: ", so the caller appends the elapsed time.
        /// </summary>
        public const string GERADO_COM_SUCESSO_LOG = "Sintegra gerado com sucesso. Tempo: ";
        public const string INICIALIZANDO_COMPONENTES_LOG = "Inicializando componentes...";
        public const string CARREGANDO_CONFIGS_LOG = "Carregando configurações...";
        public const string INICIALIZANDO_SINTEGRA_LOG = "Iniciando módulo Sintegra...";
    }
}
