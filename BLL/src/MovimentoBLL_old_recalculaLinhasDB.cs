using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Linq;
using Util;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Recalcula as linhas para o pedido presente na classe tanto no banco quanto no objeto atual
        /// </summary>
        /// <param name="o"></param>
        /// <param name="ultimaLinha"></param>
        /// <remarks>20/03/2019</remarks>
        /// <cref>11620 Comentando o savechanges que estava presente Utilizando o save teriamos o commit dentro de toda a transação 15/07/2022</cref>
        /// <cref>47554 - 30/05/2023 Alterado para ignorar produtos que possuem o tipo cancelado sendo que está cancelado.</cref>
        [Obsolete("Migrado para o recalculaLinhaDbTransaction que está em SQL.")]
        public static void old_recalculaLinhasDB(Movimento o, int ultimaLinha)
        {
            try
            {
                // This unit of work is created here, so its transaction belongs to this method
                // alone and is committed below.
                UnitOfWork unitOfWork = new UnitOfWork();
                unitOfWork.BeginTransaction();

                String CANCELADO = ((char)Movimento_Produto.TIPO.CANCELADO).ToString();

                // Lines from ultimaLinha onward are renumbered, and cancelled lines are skipped.
                foreach (Movimento_Produto i in o.Produtos.Where(i => i.Linha >= ultimaLinha && !i.Tipo.Equals(CANCELADO)))
                {
                    Movimento_ProdutoBLL.old_atualizaLinhasDB(i, unitOfWork);
                }

                // The catch only rethrows and has no rollback, so the uncommitted transaction is
                // left to the unit of work.
                unitOfWork.CommitAndSave();
            }
            catch (Exception)
            {
                throw;
            }
        }
    
    }
}
