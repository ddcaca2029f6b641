using System;
using DAL.Repositorys;
using Entity;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>Cancela o item e seus derivados (kits).</summary>
        /// <param name="selObject">Pedido.</param>
        /// <param name="selMov_Prod">Produto selecionado.</param>
        /// <param name="func">Que efetuou a ação.</param>
        /// <param name="tela">Tela/Form da origem.</param>
        /// <param name="autosave">Persite na base de dados</param>
        /// <param name="tipo">67 => Cancelado | 77 => Cancelado por alerta(sem reservar novamente o produto).</param>
        /// <remarks>10/12/2012.</remarks>
        /// <cref>11620 Comentando o savechanges que estava presente Utilizando o save teriamos o commit dentro de toda a transação 15/07/2022</cref>
        /// <cref>11620 Alteração para recriar a transação caso o unitOfWorkExterno for nulo | 18/07/2022</cref>
        /// <cref>11898 - 19/07/2022 Checa se o botão cancelar está disponível</cref>
        /// <cref>
        /// 11620 Alteração para persistência dentro do método (em vez de deixar em 
        ///        processos superiores) | 22/07/2022
        /// </cref>
        /// <cref>11898 - Registro de log caso esteja cancelando para reservar | 26/07/2022</cref>
        [Obsolete("Migrado para a cancelaItem que está em SQL")]
        public static void old_cancelaItem(Movimento selObject, Movimento_Produto selMov_Prod, Funcionario func, Tela tela = null, Boolean autosave = true, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.C, UnitOfWork unitOfWorkExterno = null)
        {
            // Validation runs before any transaction opens, so a rejected cancellation has nothing
            // to roll back.
            old_isValidCancelaItem(selObject, selMov_Prod, unitOfWorkExterno);

            UnitOfWork unitOfWork = unitOfWorkExterno;

            try
            {
                // A transaction is opened only when the caller supplied none. Whoever opens it
                // must also commit or roll it back.
                if (unitOfWork == null)
                {
                    unitOfWork = new UnitOfWork();
                    unitOfWork.BeginTransaction();
                }
                   
#region cancela produtos
                //cancela produtos
                selMov_Prod.setCancelar(func, tipo);


                // Related lines are cancelled with their own types: a basket becomes Y or Q, a kit
                // N or O, and anything else L or D. The first of each pair applies when the
                // requested type is M.
                System.Collections.Generic.List<Movimento_Produto> produtos = selMov_Prod.getRelacionados(selObject);

                foreach (Movimento_Produto i in produtos)
                {
                    //cancela produtos relacionados
                    Movimento_Produto.TIPO cancelarTipo;

                    /*************************************************************************************
                     Cancela os produtos que foram relacionados (Por exemplo se for uma cesta básica o cancelamento será 
                    realizado para cada produto que está na cesta básica ao mesmo tempo). Se o cancelamento for Cancelar e Reservar novamente
                    devemos cancelar apenas a cesta e não os produtos nela.
                    *************************************************************************************/
                    if (i.Tipo.Equals(Movimento_Produto.TIPO.K.toStringDescription())) // Cesta Básica
                        cancelarTipo = tipo.Equals(Movimento_Produto.TIPO.M) ? Movimento_Produto.TIPO.Y : Movimento_Produto.TIPO.Q;
                    else if (i.Tipo.Equals(Movimento_Produto.TIPO.A.toStringDescription())) // Kits
                        cancelarTipo = tipo.Equals(Movimento_Produto.TIPO.M) ? Movimento_Produto.TIPO.N : Movimento_Produto.TIPO.O;
                    else
                        cancelarTipo = tipo.Equals(Movimento_Produto.TIPO.M) ? Movimento_Produto.TIPO.L : Movimento_Produto.TIPO.D;

                    i.setCancelar(func, cancelarTipo);

                    // cancela coisas relacionadas ou derivadas dos relacionados.
                    System.Collections.Generic.List<Movimento_Produto> relacionados = i.getRelacionados(selObject);
                    // Lines derived from related lines always get N or O, whatever their own type
                    // is.
                    Movimento_Produto.TIPO relTipo = tipo.Equals(Movimento_Produto.TIPO.M) ? Movimento_Produto.TIPO.N : Movimento_Produto.TIPO.O;
                    foreach (Movimento_Produto r in relacionados)
                        r.setCancelar(func, relTipo);
                }
#endregion


                //Recalcula os totais após cancelamentos.
                selObject.calcTotais();

                // Commission is redistributed after the totals reflect the cancelled lines, so the
                // expected value uses the reduced base.
                old_calcDiferencaComissaoParaItemDeMaiorValor(selObject, selMov_Prod, autosave, unitOfWork);

                // Line numbers are renumbered in memory first, and then in the database from the
                // line before the cancelled one.
                selObject.recalculeLinhas_Produtos();

                if (autosave)
                {

                    // Starting at Linha - 1 also includes the line just before the cancelled one.
                    old_recalculaLinhasDB(selObject, selMov_Prod.Linha - 1, unitOfWork);

                    //Salva o movimento e produtos após o cancelamento dos itens.
                    old_saveLight(selObject, selMov_Prod, unitOfWork, true, Movimento.LIBERAR_MOVIMENTO.AMBOS);

                }

                //Salva log de permitiu
                if (tipo.Equals(Movimento_Produto.TIPO.C) && tela != null) LogBLL.save(BLL.Tipo.Permitir, tela.logPermitiu($"Cancelou Item {selMov_Prod.Ide} + Filial {Entity.Login.get.Filial.Codigo.ToString()} Ide {selObject.Ide}"), tela, func, selObject.Ide, unitOfWork);

                //Caso o elemento tenha entrado apenas para cancelar os dados do mesmo.
                //Se entro pelo processo superior a sua responsabilidade de comercializar dar um commit ou rollback
                if (unitOfWorkExterno == null)
                    unitOfWork.CommitAndSave();
            }
            catch
            {
                // In-memory changes are undone before the rollback, so the object and the database
                // stay consistent.
                undoCancelaItem(selObject, selMov_Prod, tipo);

                //Caso o elemento tenha entrado apenas para cancelar os dados do mesmo.
                //Se entro pelo processo superior a sua responsabilidade de comercializar dar um commit ou rollback
                if (unitOfWorkExterno == null && unitOfWork != null)
                    unitOfWork.Rollback();

                // Rethrown after cleanup, so an external unit of work leaves the rollback decision
                // to the caller.
                throw;
            }
        }
    }
}
