/*
 * Gives IPDV the generic Repository operations for PDV entities, adding nothing.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class PDVRepository : Repository<PDV>, IPDV { }
}
