/*
 * Usuarios_Ativos_Log repository contract adding get overloads that filter on the entity or on
 * Usuarios_Ativos_LogWrapper, getByMac by mac and filial, and listAll_PDVeBRIDGE over filtered
 * wrapper rows.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IUsuarios_Ativos_Log : IRepository<Usuarios_Ativos_Log> {
        Usuarios_Ativos_Log get(Expression<Func<Usuarios_Ativos_Log, bool>> expression);
        Usuarios_Ativos_Log getByMac(string mac, int filial);
        Usuarios_Ativos_Log get(Expression<Func<Usuarios_Ativos_LogWrapper, bool>> expression);
        IQueryable<Usuarios_Ativos_LogWrapper> listAll_PDVeBRIDGE(Expression<Func<Usuarios_Ativos_LogWrapper, bool>> expression);
    }
}
