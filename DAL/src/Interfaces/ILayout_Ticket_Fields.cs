/*
 * Repository contract over LayoutImpressaoField entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ILayout_Ticket_Fields : IRepository<Entity.LayoutImpressaoField> { }
}
