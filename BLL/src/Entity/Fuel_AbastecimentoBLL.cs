/*
 * Stores fueling records. saveFuelAbastecimento pulls history strings from the pump controller
 * until one comes back empty, createNewAbastecimento cuts each fixed-position string into nozzle,
 * channel, date, amount and volume, and save writes it in its own transaction. list builds a
 * filtered query for the logged-in branch.
 */
using BLL;
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Regras da Classe referente a Fuel_AbastecimentoBLL
    /// </summary>
    public class Fuel_AbastecimentoBLL
    {
        private static Fuel_AbastecimentoRepository db = new Fuel_AbastecimentoRepository();

        public static void save(Fuel_Abastecimento obj)
        {
            UnitOfWork unitOfWork = new UnitOfWork();
            try
            {
                unitOfWork.BeginTransaction();
                // An id is assigned only when none is set, so the Find below decides between
                // insert and update.
                if (obj.Ide.Equals(Guid.Empty))
                    obj.Ide = Guid.NewGuid();

                if (db.Find(unitOfWork.Context, obj.Ide) == null)
                {
                    db.Add(obj, unitOfWork.Context);
                    // Nozzle values are updated only for a new record, so re-saving an existing
                    // one leaves them untouched.
                    BLL.Canal_Abastecimento_BicoBLL.atualizaValoresBicos(obj, unitOfWork);
                }
                else
                {
                    db.Update(obj, unitOfWork.Context);
                }
                db.Commit();
                unitOfWork.CommitAndSave();
                // Clearing the reference after commit keeps the catch block from rolling back
                // committed work.
                unitOfWork = null;
            }
            catch (Exception)
            {
                if (unitOfWork != null)
                    unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Caller-owned variant: it neither begins nor commits the unit of work and skips the
        /// nozzle value update.
        /// </summary>
        public static void save(Fuel_Abastecimento obj, UnitOfWork unitOfWork)
        {
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

            if (db.Find(unitOfWork.Context, obj.Ide) == null)
                db.Add(obj, unitOfWork.Context);
            else
                db.Update(obj, unitOfWork.Context);
            db.Commit();
        }

        public static void saveFuelAbastecimento()
        {
            bool vai = true;
            while (vai)
            {
                string str = BLL.Companytec.Companytec.getHistoricoAbastecimento();
                // Each history entry is saved in its own transaction; a parse or save exception
                // stops the loop and propagates.
                if (str != string.Empty)
                    save(createNewAbastecimento(str));
                else
                    vai = false;
            }
        }

        public static Fuel_Abastecimento get(Guid ide)
        {
            // Never returns null: a missing id yields a new empty entity.
            return db.First(i => i.Ide == ide) ?? new Fuel_Abastecimento();
        }

        public static Fuel_Abastecimento createNewAbastecimento(string strAbast)
        {
            // Offsets are fixed: nozzle at 34 (2 chars), amount at 12 and volume at 18 (6 digits,
            // two implied decimals, so "001234" becomes 12.34); a shorter string makes Substring
            // throw.
            string bico = strAbast.Substring(34, 2);
            Canal_Abastecimento canal = BLL.Canal_AbastecimentoBLL.getByBico(bico);
            Fuel_Abastecimento obj = new Fuel_Abastecimento();
            obj.Data = tratarData(strAbast);
            obj.Canal_Abastecimento = canal;
            obj.Canal = obj.Canal_Abastecimento.Codigo;
            obj.Bico = bico;
            obj.Filial = canal.Filial;
            obj.Valor = decimal.Parse(strAbast.Substring(12, 6)) / 100;
            obj.Volume = decimal.Parse(strAbast.Substring(18, 6)) / 100;
            return obj;
        }

        public static DateTime tratarData(string strAbast)
        {
            string str = strAbast.Substring(36, 10);
            // The 10 characters at offset 36 are split with splitString(2) and read as day, hour,
            // minute, month and two-digit year plus 2000, so a year part of 24 gives 2024; seconds
            // are always 0.
            List<string> split = str.splitString(2);
            int day = int.Parse(split[0]);
            int month = int.Parse(split[3]);
            int year = int.Parse(split[4]) + 2000;
            int hour = int.Parse(split[1]);
            int minure = int.Parse(split[2]);

            return new DateTime(year, month, day, hour, minure, 0);
        }

        public static IQueryable<Fuel_Abastecimento> list(string search_criteria, bool onlyDesefetivado = true, bool onlyToday = false, bool botaoClicado = false)
        {
            System.Linq.Expressions.Expression<Func<Fuel_Abastecimento, bool>> predicate = null;
            predicate = i => i.Filial__Codigo == Login.get.Filial.Codigo;
            predicate = predicate.And(i => (i.Valor > 0 && i.Volume > 0));
            if (onlyDesefetivado)
                predicate = predicate.And(i => !i.Efetivado);
         
            if (onlyToday)
            {
                DateTime today = DateTime.Now.Date;
                predicate = predicate.And(i => i.Data >= today);
            }

            // With onlyToday and no button click the search text is ignored; a comma becomes a dot
            // so "1,5" is compared as "1.5".
            if ((!onlyToday) && !string.IsNullOrEmpty(search_criteria) && !botaoClicado)
            {
                if (search_criteria.Contains(","))
                    search_criteria = search_criteria.Replace(',', '.');

                predicate = predicate.And(i => i.Canal.ToString().Equals(search_criteria) || i.Valor.ToString().StartsWith(search_criteria) || i.Volume.ToString().StartsWith(search_criteria));
            }
            else if (botaoClicado)
            {
                // A button click matches only the exact channel number, even when onlyToday is
                // set.
                predicate = predicate.And(i => i.Canal.ToString().Equals(search_criteria));
            }

            return db.Get(predicate);
        }

    }
}
