/*
 * Exposes a record's table name, table alias and field list text, plus variants that take an
 * alias.
 */
using System;

namespace DALCore.Interfaces
{
    public interface IDataRecord
    {
        String TABLE_NAME { get; }
        String TABLE_ALIAS { get; }
        String allFields(String alias = null);

        String customTable_Alias(String alias);
        String customField_Alias(String alias);
    }
}
