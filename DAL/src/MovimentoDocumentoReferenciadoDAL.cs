/*
 * Declares a repository for MovimentoDocumentoReferenciado that adds no members to DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class MovimentoDocumentoReferenciadoDAL : DbRepository<MovimentoDocumentoReferenciado, MovimentoDocumentoReferenciadoDR>
    {
    }
}
