namespace Entity
{
    /// <summary>
    /// A reversed sale item together with the movement it was launched on, as the cancellation
    /// tickets print it (TicketBLL.printItens).
    /// </summary>
    public class Movimento_Produto_Estorno
    {
        public Movimento_Produto Mov_Produto { get; set; }
        public Movimento Movimento_Origem { get; set; }
    }
}
