/*
 * Portuguese texts for the synchronisation bridge: progress lines, confirmation prompts,
 * configuration and licensing refusals, connection failures, and range messages for the refresh
 * intervals. Every member is a const string, so the C# compiler copies the text into each assembly
 * that reads it; after a value is edited, those assemblies must be rebuilt to show the new text.
 * The bounds named in the interval messages exist here only as words, not as numbers that a check
 * could read.
 */
namespace ConstantManager.Exceptions
{
    public class BridgeExceptionConstant
    {
        /// <summary>
        /// Worded as a yes/no question, so it fits a confirmation prompt before a running sync is
        /// interrupted, rather than a plain error.
        /// </summary>
        public const string SINCRONIA_EM_EXECUCAO_MENSAGEM = "Foi detectada uma sincronização no momento. Deseja realmente interrompe-la?";
        /// <summary>
        /// Ends with "dia" and a space, so it reads as a prefix that a date completes.
        /// </summary>
        public const string INICIO_DE_SINCRONIA_COM_DATA_MENSAGEM = "> Iniciando sincronia de registros referentes ao dia ";
        public const string INICIO_DE_SINCRONIA_CADASTROS_MENSAGEM = "> Iniciando sincronia de todos os registros ";
        public const string FINALIZACAO_DE_SINCRONIA_COM_DATA_MENSAGEM = "$> Finalizada sincronia de registros referentes ao dia ";
        public const string FINALIZACAO_DE_SINCRONIA_CADASTROS_MENSAGEM = "> Finalizada sincronia de todos os registros ";
        public const string CANNOT_MODO_BRIDGE = "Operação bloqueada no modo Bridge.";
        public const string MOVIMENTO_GERADO_EM_MODO_BRIDGE = "Operação bloqueada para movimentos gerados em modo bridge";
        public const string NECESSARIO_SETAR_TIPO_BRIDGE = "É necessário ativar ao menos uma funcionalidade do bridge.";
        public const string SYNC_BRIDGE_DESATIVADO = "A sincronia do bridge está desativada.";
        public const string SERVIDOR_OFFLINE = "Não foi possível se conectar ao servidor.";
        public const string BRIDGE_NAO_CONFIGURADO = "Necessário efetuar a configuração inicial do Bridge. Reinicie o módulo ou acesse o menu configurar.";
        public const string FINALIZAR_CONFIG_BRIDGE = "Necessário finalizar a configuração para utilizar o módulo Bridge.";
        public const string FILIAL_PADRAO_OBRIGATORIA = "Filial padrão é obrigatória.";
        public const string SERVIDOR_NAO_ACESSIVEL = "Servidor não acessível.";
        public const string SINCRONIA_BRIDGE_EM_EXECUCAO = "Uma sincronia do Bridge já está em execução no momento.";
        public const string MODO_BRIDGE_ATIVADO_SERVIDOR = "Modo bridge ativo no servidor! Desative para que a sincronização possa ocorrer.";
        public const string MODO_BRIDGE_DESATIVADO_ESTACAO = "Modo Bridge não está ativo no banco desta estação.";
        public const string DATABASE_OFFLINE = "O computador remoto recusou a conexão de rede";
        public const string BRIDGE_OUTRA_ATIVACAO = "Já existe uma ativação do bridge para essa máquina com outro modo de sincronia. Desative o outro registro para prosseguir.";
        public const string NAO_HA_LICENCAS_SUFICIENTES = "Não há licenças suficientes para usar o Bridge nesta máquina. Desautorize alguma máquina ou entre em contato com o suporte.";
        public const string VERSOES_DATABASE_DIFERENTES = "A versão do banco local não é a mesma do banco servidor!";
        public const string SERVIDOR_ESTACAO_SEM_COMUNICACAO = "Não foi possível se comunicar com o servidor ou estação.";
        public const string AUTORIZACAO_PENDENTE = "Computador pendente de autorização para uso do Bridge.";
        public const string NAO_AUTORIZADO = "Computador não autorizado para uso do Bridge.";
        public const string BRIDGE_NAO_ATIVADO = "Modo Bridge não está ativo nesse banco.";
        public const string SENHA_NAO_CADASTRADA = "Senha bridge não cadastrada na filial";
        public const string SENHA_INCORRETA = "Senha bridge incorreta";
        public const string MATRIZ_INVALIDA = "Matriz inválida";
        public const string FILIAL_BRIDGE_INVALIDA = "Filial de sincronia inválida";
        public const string MATRIZ_E_FILIAL_IGUAIS = "Matriz e filial não podem ser iguais";
        /// <summary>
        /// The figures use the Portuguese thousands separator, so "2.880" is 2880 minutes, and 2880
        /// / 60 = 48 hours, matching the text in parentheses.
        /// </summary>
        public const string INTERVALO_BRIDGE_SUPERIOR = "O intervalo de atualização do bridge não pode ser maior que 2.880 minutos (48 horas)";
        public const string INTERVALO_BRIDGE_INFERIOR = "O intervalo de atualização do bridge não pode ser menor que 0 minuto";
        /// <summary>
        /// Here "1.440" is 1440 minutes, and 1440 / 60 = 24 hours, half the bridge ceiling above.
        /// The manifest pair below states the same 24-hour ceiling.
        /// </summary>
        public const string INTERVALO_MERCOS_SUPERIOR = "O intervalo de atualização do Mercos não pode ser maior que 1.440 minutos (24 horas).";
        public const string INTERVALO_MERCOS_INFERIOR = "O intervalo de atualização do Mercos não pode ser menor que 0 minuto.";
        public const string INTERVALO_MDE_SUPERIOR = "O intervalo de atualização do Manifesto do destinatário não pode ser maior que 1.440 minutos (24 horas).";
        public const string INTERVALO_MDE_INFERIOR = "O intervalo de atualização do Manifesto do destinatário não pode ser menor que 0 minuto.";
        /// <summary>
        /// From here on the members use PascalCase names instead of upper snake case. Both styles
        /// are plain const strings and are read the same way.
        /// </summary>
        public const string CodigoNaoGeradoEmModoBridge = "Código não gerado enquanto em modo bridge";
        public const string SelecioneTabelaSincronizacao = "Selecione uma tabela para ser sincronizada!";
        /// <summary>
        /// This and the next three texts each ask for one missing setting of a scheduled sync:
        /// state, weekdays, default sale operation and item limit.
        /// </summary>
        public const string SelecioneUfImendes = "Selecione a UF para o IMendes.";
        public const string SelecioneDiaSemanaImendes = "Selecione no minimo um dia da semana para sincronizar o IMendes.";
        public const string SelecioneOperacaoVendaPadraoImendes = "Selecione a operacao venda padrao para o IMendes.";
        public const string SelecioneLimiteItensImendes = "Selecione o limite de itens para o IMendes";
    }
}
