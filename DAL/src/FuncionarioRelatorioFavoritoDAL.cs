/*
 * Repository for FuncionarioRelatorioFavorito records mapped by FuncionarioRelatorioFavoritoDR; no
 * members of its own.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class FuncionarioRelatorioFavoritoDAL: DbRepository<FuncionarioRelatorioFavorito,
                                                   FuncionarioRelatorioFavoritoDR>
    {
    }
}
