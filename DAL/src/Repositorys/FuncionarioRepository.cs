/*
 * Repository for Funcionario whose one addition writes just the employee's Codigo column.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class FuncionarioRepository : Repository<Funcionario>, IFuncionario
    {
        public void upCodigo(Funcionario selObj)
        {
            Context = new dbEntities();
            // Attach marks selObj unchanged, so only the flagged Codigo is sent in the UPDATE for
            // selObj's key.
            Context.Funcionario.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Codigo).IsModified = true;
           
            Context.SaveChanges();
        } 
    }
}
