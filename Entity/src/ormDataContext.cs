using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    /// <summary>
    /// LINQ to SQL data context over the *ORM tables, on the connection in use.
    /// </summary>
    public class ormDataContext : DataContext
    {
        private static readonly MappingSource mappingSource = new AttributeMappingSource();

        public ormDataContext() : base(Entity.Connection.getCon(), mappingSource)
        {
        }

        public Table<CESTORM> CESTORMs => GetTable<CESTORM>();
    }
}
