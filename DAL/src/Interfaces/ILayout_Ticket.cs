/*
 * Repository contract over LayoutImpressao entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ILayout_Ticket : IRepository<Entity.LayoutImpressao> { }
}
