/*
 * Binds the generic repository to LayoutImpressao entities, exposed as ILayout_Ticket.
 */
namespace DAL.Repositorys
{
    public class Layout_TicketRepository : Repository<Entity.LayoutImpressao>, Interfaces.ILayout_Ticket
    {
    }
}
