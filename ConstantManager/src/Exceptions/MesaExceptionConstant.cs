namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for restaurant tables, order tabs and delivery-person tables. A table of the
    /// delivery-person type cannot be opened, must have an employee set, and its delivery person
    /// may be linked to only one table.
    /// </summary>
    public class MesaExceptionConstant
    {
        /// <summary>
        /// Não foi possível identificar a mesa selecionada.
        /// </summary>
        public const string MESA_NAO_ENCONTRADA = "Não foi possível identificar a mesa selecionada.";

        /// <summary>
        /// A mesa selecionada se encontra em conferência.
        /// </summary>
        public const string MESA_EM_CONFERENCIA = "A mesa selecionada se encontra em conferência.";

        /// <summary>
        /// Comanda associada nao encontrada
        /// </summary>
        public const string COMANDA_ASSOCIADA_NAO_ENCONTRADA = "Não foram encontradas comandas associadas";

        /// <summary>
        /// A mesa possui comandas associadas.
        /// </summary>
        public const string MESA_COM_COMANDAS_ASSOCIADAS = "A mesa selecionada possui comandas associadas.";

        /// <summary>
        /// Mesas/comandas pendentes nao encontradas
        /// </summary>
        public const string MESA_EM_ABERTO_NAO_ENCONTRADAS = "Não foram encontradas mesas/comandas pendentes.";

        /// <summary>
        /// Operação inválida para entregadores ou mesas com associação
        /// </summary>
        public const string OPERACAO_BLOQUEADA_PARA_ENTREGADORES_OU_MESA_ASSOCIADA = "Operação inválida para entregadores ou mesas com associação.";

        /// <summary>
        /// Não é possível associar uma mesa
        /// </summary>
        public const string IMPOSSIVEL_ASSOCIAR_MESA = "Não é possível associar uma mesa.";

        /// <summary>
        /// Não é possível associar à uma comanda
        /// </summary>
        public const string IMPOSSIVEL_ASSOCIAR_COMANDA = "Não é possivel associar à uma comanda.";

        /// <summary>
        /// Mesa já inserida
        /// </summary>
        public const string MESA_JA_ADICIONADA = "A mesa informada já foi adicionada.";

        /// <summary>
        /// Mesas de origem e destio iguais
        /// </summary>
        public const string MESA_ORIGEM_E_DESTINO_IGUAIS = "As mesas de origem e destino são as mesmas.";

        /// <summary>
        /// Nro de pessoas excedeu limite de lugares
        /// </summary>
        public const string QUANTIDADE_LUGARES_EXCEDIDO = "O número de pessoas excede o limite de lugares da mesa.";

        /// <summary>
        /// Entregador nao pode ser aberto
        /// </summary>
        public const string IMPOSSIVEL_ABRIR_ENTREGADOR = "Não é possível abrir mesas do tipo entregador";

        /// <summary>
        /// Número é obrigatório
        /// </summary>
        public const string NUMERO_OBRIGATORIO = "Número é obrigatório.";

        /// <summary>
        /// Funcionario obrigatorio em mesass entregador
        /// </summary>
        public const string FUNCIONARIO_OBRIGATORIO_ENTREGADOR = "Obrigatório o preenchimento do funcionário em mesas do tipo Entregador.";

        /// <summary>
        /// Entregador já cadastrado em outra mesa
        /// </summary>
        public const string ENTREGADOR_JA_VINCULADO_OUTRA_MESA = "Entregador já cadastrado em outra mesa.";

        /// <summary>
        /// Uma comanda precisa sera inserida no pedido
        /// </summary>
        public const string COMANDA_NO_PEDIDO = "Necessário inserir uma comanda no pedido";

        /// <summary>
        /// Shown when the value limit of a table or order tab is exceeded. Unlike the other
        /// members, it has no summary.
        /// </summary>
        public const string LIMITE_VALOR_EXCEDIDO = "Limite de valor da mesa/comanda excedido.";
    }
}
