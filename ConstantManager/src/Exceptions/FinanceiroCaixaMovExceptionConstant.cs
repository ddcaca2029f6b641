namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for the cash register flows. Being const, each text is copied into calling
    /// assemblies at compile time, so a changed message only shows up after those assemblies are
    /// rebuilt.
    /// </summary>
    public class FinanceiroCaixaMovExceptionConstant
    {
        /// <summary>
        /// Não existe caixa aberto
        /// </summary>
        public const string NAO_TEM_CAIXA_ABERTO = "Não tem caixa aberto!";

        /// <summary>
        /// É necessário abrir o caixa do usuário para efetuar o recebimento de vendas
        /// </summary>
        public const string NECESSARIO_ABRIR_CAIXA = "É necessário abrir o caixa do usuário para efetuar o recebimento de vendas";

        /// <summary>
        /// Selecionar caixa
        /// </summary>
        public const string SELECIONAR_CAIXA = "Selecione um caixa.";

        /// <summary>
        /// Caixa já fechado ou sem valores
        /// </summary>
        public const string CAIXA_FECHADO_OU_SEM_VALORES = "Caixa já fechado ou sem valores.";

        /// <summary>
        /// Caixa destino não encontrado
        /// </summary>
        public const string CAIXA_DESTINO_NAO_CONFIGURADO = "Caixa informado não possui caixa destino configurado";
    }
}
