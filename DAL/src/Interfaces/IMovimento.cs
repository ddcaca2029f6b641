/*
 * Repository contract for Movimento. It adds updates on one Movimento and several queries that
 * each take a MovimentoWrapper predicate and return wrapper rows; listNFe_BySituacao also takes a
 * Movimento_NFe.MODELO, and listAll takes a Movimento.TIPO_TRATAMENTO_MOVIMENTO.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DAL.Repositorys;
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento : IRepository<Movimento> {
        /// <summary>
        /// saveChanges defaults to false, so a call that omits it passes false; efetivar and saveCF
        /// both use the caller's UnitOfWork.
        /// </summary>
        void efetivar(Movimento selObj, UnitOfWork unitOfWork, bool saveChanges = false);
        void saveCF(Movimento selObj, UnitOfWork unitOfWork);
        void upSequenciaAndStatus(Movimento selObj);
        void upLiberarMovimento(Movimento selObj);
        IQueryable<MovimentoWrapper> listByContingencia(Expression<Func<MovimentoWrapper, bool>> expression);
        IQueryable<MovimentoWrapper> listNFe_BySituacao(Expression<Func<MovimentoWrapper, bool>> expression, Movimento_NFe.MODELO modelo);
        IQueryable<MovimentoWrapper> listFull(Expression<Func<MovimentoWrapper, bool>> expression);
        IQueryable<MovimentoWrapper> listAll(Movimento.TIPO_TRATAMENTO_MOVIMENTO tratamento, Expression<Func<MovimentoWrapper, bool>> expression);
    }
}
