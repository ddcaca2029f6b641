using Entity.Enumerators;
using static Util.Extensions.EnumExtension;
using static Entity.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Define o comportamento dos botões da Tela com base no momento.
    /// </summary>
    public enum COMPORTAMENTO_BOTOES
    {
        /// <summary>
        /// Habilita somente botão SAIR
        /// </summary>
        SOMENTE_BOTOES_SAIR,
        /// <summary>
        /// Mesa não possui itens comanda
        /// </summary>
        MESA_SEM_ITENS,
        /// <summary>
        /// Mesa possui itens comanda.
        /// </summary>
        MESA_COM_ITENS,
        /// <summary>
        /// Mesa está em processo de conferência.
        /// </summary>
        MESA_EM_CONFERENCIA,
        /// <summary>
        /// Mesa está no processo de recebimento.
        /// </summary>
        RECEBIMENTO,
        /// <summary>
        /// Mesa está no processo de desmembramento.
        /// </summary>
        DESMEMBRAMENTO_MESA,
        /// <summary>
        /// Mesa está com o movimento efetivado.
        /// </summary>
        MOVIMENTO_EFETIVADO,
        /// <summary>
        /// Condição para mostrar o botão de voltar na tela de lançamento
        /// </summary>
        MESA_COM_ITENS_BTN_VOLTAR,
        /// <summary>
        /// Mesa associada, desabilitar certos comandos
        /// </summary>
        MESA_ASSOCIADA,
        /// <summary>
        /// Caso necessitar selecionar uma mesa para começar um lançamento
        /// </summary>
        SELECIONAR_MESA,
        /// <summary>
        /// Histórico de pedidos do cliente
        /// </summary>
        HISTORICO_PEDIDOS_CLIENTE,
        /// <summary>
        /// Exibe botão para exibir os pedidos em espera
        /// </summary>
        PEDIDOS_EM_ESPERA,
        /// <summary>
        /// Selecionar entregador
        /// </summary>
        SELECIONAR_ENTREGADOR,
        /// <summary>
        /// Pedidos do entregador
        /// </summary>
        LISTA_PEDIDOS_DO_ENTREGADOR,
        /// <summary>
        /// Item do Delivery
        /// </summary>
        LISTA_ITENS_DO_DELIVERY,
        /// <summary>
        /// Gerenciar delivery
        /// </summary>
        GERENCIAR_DELIVERY,
        /// <summary>
        /// Selecionar entregador sem filtros
        /// </summary>
        SELECIONAR_ENTREGADOR_SEM_FILTROS,
        /// <summary>
        /// Selecionar no delivery as opções da baixa ou pronto pra entrega
        /// </summary>
        CHANGE_STATUS_DELIVERY
    }

    /// <summary>
    /// Define a alteração de status a aplicar no delivery
    /// </summary>
    public enum DELIVERY_CHANGE_STATUS
    {
        /// <summary>
        /// Nenhum
        /// </summary>
        NONE,
        /// <summary>
        /// Opção para colocar o delivery pronto pra entrega
        /// </summary>
        PRONTO_PRA_ENTREGA,
        /// <summary>
        /// Opção para dar baixa no delivery
        /// </summary>
        BAIXA
    }

    /// <summary>
    /// Define o modo de seleção de mesa da tela de "Selecionar Mesa"
    /// </summary>
    public enum MODO_SELECAO_MESA
    {
        /// <summary>
        /// Caso seja a opção de mover itens
        /// </summary>
        MOVER_ITENS = 1,
        /// <summary>
        /// Caso seja a opção de mesclar
        /// </summary>
        MESCLAR_MESAS = 2,
        /// <summary>
        /// Caso seja a opção de associar mesa
        /// </summary>
        ASSOCIAR_MESA = 3,
        /// <summary>
        /// Caso seja a opção de associar entregador
        /// </summary>
        ASSOCIAR_ENTREGADOR = 4,
        /// <summary>
        /// Associar entregador a pedido já criado
        /// </summary>
        ASSOCIAR_ENTREGADOR_GERENCIAMENTO = 5,
        /// <summary>
        /// Associar entregador a pedidos (somente usado em processos na recepção)
        /// </summary>
        ASSOCIAR_ENTREGADOR_PEDIDO = 6
    }

    /// <summary>
    /// Essa tela é chamada em diversos períodos e momentos,
    /// desse modo, para ela saber qual comportamento ela deve
    /// reagir nesses possíveis momentos, temos os tipos de 
    /// telas para ela reagir de acordo.
    /// </summary>
    public enum COMPORTAMENTO_TELA
    {
        /// <summary>
        /// Mesa
        /// </summary>
        MESA,
        /// <summary>
        /// Pedido
        /// </summary>
        PEDIDO,
        /// <summary>
        /// Pedidos Em Espera
        /// </summary>
        PEDIDOS_EM_ESPERA,
        /// <summary>
        /// Deliverys Em Andamento
        /// </summary>
        DELIVERYS_EM_ANDAMENTO,
        /// <summary>
        /// Entregador
        /// </summary>
        ENTREGADOR
    }

    /// <summary>
    /// Lista que o cabeçalho da tela de venda mostra.
    /// </summary>
    public enum TIPO_HEADER
    {
        ITENS,
        COMANDAS,
        PEDIDOS,
        DELIVERYS
    }

    /// <summary>
    /// Tela de onde partiu o cancelamento da NFC-e / CF-e.
    /// </summary>
    public enum ORIGEM_CANCELAMENTO_NFCE
    {
        Movimento,
        VendaRapida
    }
}
