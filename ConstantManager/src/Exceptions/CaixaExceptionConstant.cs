/*
 * Portuguese messages for cash registers. They cover transfer-destination rules, deletes blocked
 * by linked movements or accounts, missing registers, a second open default bridge register, and
 * closing blocked by open tables, orders or deliveries.
 */
namespace ConstantManager.Exceptions
{
    public class CaixaExceptionConstant
    {
        /// <summary>
        /// Covers a destination that points back at the origin. The next constant covers the case
        /// where destination and origin are the same register.
        /// </summary>
        public const string CAIXA_DESTINO_COM_MESMO_DESTINO_DA_ORIGEM = "Caixa destino não pode ter como destino esse mesmo caixa";
        public const string CAIXA_DESTINO_MESMO_ORIGEM = "Caixa destino não pode ser o mesmo caixa";
        public const string CAIXA_MOV_REGISTRADA = "Não é possível apagar o Caixa, pois existe movimentação de caixa registrada";
        public const string CAIXA_CONTA_RELACIONADA = "Não é possível apagar o Caixa, pois existe conta relacionada a ele";
        /// <summary>
        /// Ends with a colon and a space, so it reads as a prefix, and the other register's
        /// identification is appended to finish the sentence.
        /// </summary>
        public const string CAIXA_COMO_DESTINO = "Este caixa não pode ser excluído pois está configurado como caixa destino do caixa: ";
        public const string SEM_CAIXA_DESTINO = "Caixa informado não possui caixa destino configurado";
        public const string SEM_CAIXA = "O caixa é obrigatório.";
        public const string CAIXA_PADRAO_BRIDGE_JA_ABERTO = "Já existe um outro caixa padrão do Bridge(Caixa integração) aberto.";
        public const string CAIXA_PADRAO_BRIDGE_JA_ABERTO_NO_SERVIDOR = "Já existe um outro caixa padrão do Bridge(Caixa integração) aberto no servidor.";
        public const string CAIXA_BLOQUEADO_MESA_ABERTO = "Não é possível fechar o caixa. Existem mesas/comandas em aberto.";
        public const string CAIXA_BLOQUEADO_PEDIDO_ABERTO = "Não é possível fechar o caixa. Existem pedidos em aberto.";
        public const string CAIXA_BLOQUEADO_DELIVERY_ABERTO = "Não é possível fechar o caixa. Existe delivery em aberto.";
    }
}
