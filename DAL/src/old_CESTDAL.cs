/*
 * Stores and reads CEST records through a LINQ to SQL data context, copying fields between the
 * CEST entity and the CESTORM row type in both directions. Writes stage a change on the context
 * and submit it at once.
 */
using System;
using System.Linq;
using System.Data.Linq;
using Entity;

namespace DAL
{
    public class old_CESTDAL : IDisposable
    {
        /// <summary>
        /// One context per instance, kept for the object's lifetime and released in Dispose, so the
        /// instance should be disposed after use.
        /// </summary>
        private ormDataContext context = new ormDataContext();

        public void Dispose()
        {
            context.Dispose();
        }

        public void set(CEST obj)
        {
            CESTORM orm = popule(obj);
            context.CESTORMs.InsertOnSubmit(orm);

            context.SubmitChanges();
        }

        public void up(CEST obj)
        {
            CESTORM orm = context.CESTORMs.SingleOrDefault(x => x.Ide.Equals(obj.Ide));
            // Fields are copied onto the row the context already tracks, so SubmitChanges issues
            // an update rather than an insert.
            orm = popule(obj, orm);

            context.SubmitChanges();
        }

        public void del(Guid ide)
        {
            CESTORM orm = context.CESTORMs.SingleOrDefault(x => x.Ide.Equals(ide));
            context.CESTORMs.DeleteOnSubmit(orm);

            context.SubmitChanges();
        }

        public CESTORM popule(CEST obj)
        {
            CESTORM orm = new CESTORM();
            return popule(obj, orm);
        }

        /// <summary>
        /// Writes all six fields into the given row and returns that same instance; the
        /// one-argument overload passes a new row here.
        /// </summary>
        public CESTORM popule(CEST obj, CESTORM orm)
        {
            orm.Ide = obj.Ide;
            orm.Codigo = obj.Codigo;
            orm.NCM = obj.NCM;
            orm.Nome = obj.Nome;
            orm.Inativo = obj.Inativo;
            orm.Data_Alteracao = obj.Data_Alteracao;

            return orm;
        }

        /// <summary>
        /// A null row yields a CEST with default field values, so get never returns null, even when
        /// no record matches.
        /// </summary>
        public CEST fill(CESTORM orm)
        {
            CEST obj = new CEST();

            if (orm != null)
            {
                obj.Ide = orm.Ide;
                obj.Codigo = orm.Codigo;
                obj.NCM = orm.NCM;
                obj.Nome = orm.Nome;
                obj.Inativo = orm.Inativo;
                obj.Data_Alteracao = orm.Data_Alteracao;
            }

            return obj;
        }

        public CEST get(Guid ide)
        {
            // SingleOrDefault throws if more than one row has this Ide.
            CEST obj = fill(context.CESTORMs.SingleOrDefault(x => x.Ide.Equals(ide)));
            return obj;
        }

        public CEST get(string codigo)
        {
            // Looks the record up by Codigo; more than one matching row throws, and no match gives
            // an empty CEST.
            CEST obj = fill(context.CESTORMs.SingleOrDefault(x => x.Codigo.Equals(codigo)));
            return obj;
        }
    }
}
