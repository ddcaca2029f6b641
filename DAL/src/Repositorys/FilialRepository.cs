/*
 * Writes single counter columns of a Filial back to the database through a unit of work's context.
 * Each method attaches the given object, marks exactly one property as modified and saves, so only
 * that column of obj is written. Any other changes on obj are ignored.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class FilialRepository : Repository<Filial>, IFilial
    {
        /// <summary>
        /// Taking the unit of work's context puts this save among that context's pending work.
        /// SaveChanges also writes whatever else the context is tracking.
        /// </summary>
        public void upLastSequencia(Filial obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;
            Context.Filial.Attach(obj);
            Context.Entry(obj).Property(i=>i.Sequencia).IsModified = true;
            Context.SaveChanges();
        }

       public void upLastCodigo_OS(Filial obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;
            Context.Filial.Attach(obj);
            Context.Entry(obj).Property(i => i.Ultimo_Codigo_OS).IsModified = true;
            Context.SaveChanges();
        }
        public void upLastNFe(Filial obj, Movimento_NFe.MODELO modelo,UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;
            Context.Filial.Attach(obj);
            
            // The model decides which number column is marked. A model not listed here marks
            // nothing, so no column of obj is written.
            if (modelo == Movimento_NFe.MODELO.MDFE)
                Context.Entry(obj).Property(i => i.MDFe_Numero).IsModified = true;
            else if(modelo == Movimento_NFe.MODELO.NFe)
                Context.Entry(obj).Property(i => i.NFe_Numero).IsModified = true;
            else if (modelo == Movimento_NFe.MODELO.CFe)
                Context.Entry(obj).Property(i => i.CFeNumero).IsModified = true;
            else if (modelo == Movimento_NFe.MODELO.NFCe)
                Context.Entry(obj).Property(i => i.NFCe_Numero).IsModified = true;
            Context.SaveChanges();
        }
    }
}
