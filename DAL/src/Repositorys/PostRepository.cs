/*
 * Gives IPost the generic Repository operations for Post entities, adding nothing.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class PostRepository : Repository<Entity.Post>, IPost { }
}
