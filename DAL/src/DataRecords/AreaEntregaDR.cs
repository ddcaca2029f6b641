/*
 * Extends the core AreaEntrega record with a one-column read: buildIndexAreasValor stores the
 * index of Valor, and fillAreasValor then reads that decimal from the same reader.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords;

public class AreaEntregaDR : AreaEntregaCoreDR
{
    public void buildIndexAreasValor(SqlDataReader dr, string? alias = null) =>
        Valor = SqlFunction.getIndex(() => Valor, dr, alias);

    public Entity.AreaEntrega fillAreasValor(SqlDataReader dr) => new Entity.AreaEntrega
    {
        Valor = dr.toDecimal(Valor),
    };
}
