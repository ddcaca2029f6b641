/*
 * Checks, saves, deletes and reads fuel channels together with their nozzles. Saving validates the
 * channel and every active nozzle, then writes the channel and each nozzle inside one transaction,
 * deleting the nozzles marked EXCLUIDO; any failure rolls all of it back. The get and getByBico
 * reads load the nozzles, each with its product and price table, through
 * Canal_Abastecimento_BicoBLL. Channel codes are unique per branch among channels not marked
 * Apagado, and nextCodigo proposes the next code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorys;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the fuel channels of the pump controller and their nozzles.
    /// </summary>
    public class Canal_AbastecimentoBLL
    {
        /// <summary>
        /// Shared repository for the reads; the writes create their own repositories and pass the
        /// unit-of-work context instead.
        /// </summary>
        private static Canal_AbastecimentoRepository db = new Canal_AbastecimentoRepository();

        /// <summary>
        /// Throws ExceptionFP at the first broken rule. The code check ignores the channel itself
        /// (same Ide) and deleted channels, so saving an existing channel again passes. Nozzles
        /// marked EXCLUIDO are skipped by both nozzle checks: two active nozzles coded 01 fail, but
        /// one active and one EXCLUIDO nozzle pass.
        /// </summary>
        public static void isValid(Canal_Abastecimento obj)
        {
            if (obj.Codigo <= 0) throw new ExceptionFP("Código do canal inválido");
            if (obj.Filial__Codigo.isZero()) throw new ExceptionFP("Não foi possível identificar a filial.");
            int filial = obj.Filial__Codigo;
            int codigo = obj.Codigo;
            Guid ide = obj.Ide;
            int apagado = Registro.Status.Apagado.toInt();
            if (new Canal_AbastecimentoRepository().Get(i => i.Codigo == codigo && i.Filial__Codigo == filial && i.Ide != ide && i.Status != apagado).Any())
                throw new ExceptionFP("Já existe um canal com este código.");
            foreach (var bico in obj.Bicos.Where(i => i.Status != STATUS_BICO.EXCLUIDO.toInt()))
                Canal_Abastecimento_BicoBLL.isValid(bico);
            if (obj.Bicos.Where(i => i.Status != STATUS_BICO.EXCLUIDO.toInt()).GroupBy(i => i.Codigo).Any(g => g.Count() > 1))
                throw new ExceptionFP("Bico informado mais de uma vez.");
        }

        /// <summary>
        /// Saves the channel with its nozzles in one unit of work; nozzles marked EXCLUIDO are
        /// removed.
        /// </summary>
        public static void save(Canal_Abastecimento obj)
        {
            // The Ide is fixed first, because the insert-or-update decision and every nozzle's
            // Canal__Ide depend on it.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            obj.Data_Alteracao = DateTime.Now;

            UnitOfWork unitOfWork = new UnitOfWork();
            try
            {
                unitOfWork.BeginTransaction();
                var repo = new Canal_AbastecimentoRepository();
                // Looked up in the transaction's context: no row means a new channel.
                if (repo.Find(unitOfWork.Context, obj.Ide) == null)
                    repo.Add(obj, unitOfWork.Context);
                else
                    repo.Update(obj, unitOfWork.Context);
                // Iterates over a copy, because removing from obj.Bicos while enumerating that
                // same list would fail.
                foreach (var bico in obj.Bicos.ToList())
                {
                    bico.Canal__Ide = obj.Ide;
                    if (bico.Status == STATUS_BICO.EXCLUIDO.toInt())
                    {
                        Canal_Abastecimento_BicoBLL.del(bico, unitOfWork);
                        // Also dropped from the in-memory list, so after saving obj.Bicos holds
                        // only the kept nozzles.
                        obj.Bicos.Remove(bico);
                    }
                    else
                        Canal_Abastecimento_BicoBLL.save(bico, unitOfWork);
                }
                // Changes are saved and then committed; on any exception the transaction is rolled
                // back and the exception rethrown, and the unit of work is disposed in every case.
                unitOfWork.Save();
                unitOfWork.Commit();
            }
            catch
            {
                unitOfWork.Rollback();
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }
        }

        /// <summary>
        /// Deletes the channel and its nozzles.
        /// </summary>
        public static void delWithUnitOfWork(Guid ide)
        {
            UnitOfWork unitOfWork = new UnitOfWork();
            try
            {
                unitOfWork.BeginTransaction();
                // The nozzles and the channel are removed in the same transaction, so either both
                // go or neither does; the rows are deleted, not given a status.
                new Canal_Abastecimento_BicoRepository().Delete(i => i.Canal__Ide == ide, unitOfWork.Context);
                new Canal_AbastecimentoRepository().Delete(i => i.Ide == ide, unitOfWork.Context);
                unitOfWork.Save();
                unitOfWork.Commit();
            }
            catch
            {
                unitOfWork.Rollback();
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }
        }

        /// <summary>
        /// Takes every channel of the branch, deleted ones included, so a deleted code is not
        /// handed out again: codes 1, 2 and 5 give 6, and a branch with no channels gives 1.
        /// </summary>
        public static int nextCodigo()
        {
            int filial = Login.get.Filial.Codigo;
            var codigos = db.Get(i => i.Filial__Codigo == filial).Select(i => i.Codigo).ToList();
            return codigos.Any() ? codigos.Max() + 1 : 1;
        }

        /// <summary>
        /// The channel with its nozzles, an empty one when there is none.
        /// </summary>
        public static Canal_Abastecimento get(Guid ide)
        {
            // fillBicos turns a result with no match into the empty channel.
            return fillBicos(db.First(i => i.Ide == ide));
        }

        /// <summary>
        /// The channel of the logged-in branch with that code.
        /// </summary>
        public static Canal_Abastecimento get(int codigo)
        {
            int filial = Login.get.Filial.Codigo;
            int apagado = Registro.Status.Apagado.toInt();
            // Channels marked Apagado are not found here and give an empty channel.
            return fillBicos(db.First(i => i.Codigo == codigo && i.Filial__Codigo == filial && i.Status != apagado));
        }

        /// <summary>
        /// The channel that holds the nozzle with that code.
        /// </summary>
        public static Canal_Abastecimento getByBico(string codigoBico)
        {
            // The nozzle code is looked up across all branches and channels, and the first match
            // is used.
            Canal_Abastecimento_Bico bico = new Canal_Abastecimento_BicoRepository().First(i => i.Codigo == codigoBico);
            if (bico == null)
                throw new ExceptionFP(string.Format("Bico {0} não cadastrado.", codigoBico));
            Canal_Abastecimento canal = get(bico.Canal__Ide);
            // The branch is loaded only when the channel carries a nonzero branch code.
            if (canal.Filial__Codigo.isNotZero())
                canal.Filial = FilialBLL.get(canal.Filial__Codigo);
            return canal;
        }

        /// <summary>
        /// The channels of the logged-in branch; a numeric search_criteria filters by code.
        /// </summary>
        public static IQueryable<Canal_Abastecimento> list(string search_criteria)
        {
            int filial = Login.get.Filial.Codigo;
            int apagado = Registro.Status.Apagado.toInt();
            int codigo;
            // Text that is not a whole number is ignored and all channels of the branch come back:
            // 12 filters to code 12, while abc lists them all.
            if (search_criteria.isNotEmpty() && int.TryParse(search_criteria, out codigo))
                return db.Get(i => i.Filial__Codigo == filial && i.Status != apagado && i.Codigo == codigo);
            return db.Get(i => i.Filial__Codigo == filial && i.Status != apagado);
        }

        private static Canal_Abastecimento fillBicos(Canal_Abastecimento canal)
        {
            if (canal == null) return new Canal_Abastecimento();
            // Each nozzle gets a reference back to its channel, so callers can go from a nozzle to
            // its channel.
            canal.Bicos = Canal_Abastecimento_BicoBLL.listByCanal(canal.Ide);
            canal.Bicos.ForEach(i => i.Canal = canal);
            return canal;
        }
    }
}
