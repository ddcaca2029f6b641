/*
 * Binds the generic repository to LayoutImpressaoField entities, exposed as ILayout_Ticket_Fields.
 */
namespace DAL.Repositorys
{
    public class Layout_Ticket_FieldsRepository : Repository<Entity.LayoutImpressaoField>, Interfaces.ILayout_Ticket_Fields
    {
    }
}
