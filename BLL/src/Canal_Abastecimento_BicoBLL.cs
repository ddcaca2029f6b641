/*
 * Validates, saves and deletes single nozzles inside a unit of work owned by the caller, adds each
 * dispensing to the running totals of its nozzle, and reads nozzles with their product and price
 * table loaded. None of these methods begins or commits a transaction, so the caller must call
 * Save and Commit on the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorys;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the nozzles of the fuel channels: product, price table and the
    /// running totals (litres and value) of what they dispensed.
    /// </summary>
    public class Canal_Abastecimento_BicoBLL
    {
        public static void isValid(Canal_Abastecimento_Bico obj)
        {
            if (obj.Codigo.isEmpty()) throw new ExceptionFP("Código do bico inválido");
            // Both the loaded object and its key must be present; a nozzle with only the key or
            // only the object is rejected.
            if (obj.Produto == null || obj.Produto__Codigo.isEmpty()) throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
            if (obj.Tabela_Preco == null || obj.Tabela_Preco__Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar a tabela de preço selecionada.");
        }

        public static void save(Canal_Abastecimento_Bico obj, UnitOfWork unitOfWork)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            obj.Data_Alteracao = DateTime.Now;
            var repo = new Canal_Abastecimento_BicoRepository();
            // No row with this Ide in the shared context means an insert; otherwise the nozzle is
            // updated.
            if (repo.Find(unitOfWork.Context, obj.Ide) == null)
                repo.Add(obj, unitOfWork.Context);
            else
                repo.Update(obj, unitOfWork.Context);
        }

        public static void del(Canal_Abastecimento_Bico obj, UnitOfWork unitOfWork)
        {
            // A nozzle with an empty Ide has no row to delete, so nothing is done.
            if (obj.Ide.isEmpty()) return;
            Guid ide = obj.Ide;
            new Canal_Abastecimento_BicoRepository().Delete(i => i.Ide == ide, unitOfWork.Context);
        }

        /// <summary>
        /// Adds the litres and value of the dispensing to the totals of its nozzle.
        /// </summary>
        public static void atualizaValoresBicos(Fuel_Abastecimento abastecimento, UnitOfWork unitOfWork)
        {
            string codigo = abastecimento.Bico;
            Guid canal = abastecimento.Canal__Ide;
            var repo = new Canal_Abastecimento_BicoRepository();
            // Matches by nozzle code, and by channel only when the dispensing names one; an empty
            // Canal__Ide accepts that code in any channel and takes the first match.
            Canal_Abastecimento_Bico bico = repo.First(i => i.Codigo == codigo && (canal == Guid.Empty || i.Canal__Ide == canal), unitOfWork.Context);
            // An unknown nozzle is skipped without error and its totals are not touched.
            if (bico == null) return;
            // Totals grow with each dispensing: 1000 L and 5000, plus a dispensing of 20.5 L worth
            // 120, give 1020.5 L and 5120.
            bico.Encerramento_Litro += abastecimento.Volume;
            bico.Encerramento_Valor += abastecimento.Valor;
            bico.Data_Alteracao = DateTime.Now;
            repo.Update(bico, unitOfWork.Context);
        }

        /// <summary>
        /// The nozzle with that code, with its product (and prices) and price table.
        /// </summary>
        public static Canal_Abastecimento_Bico get(string codigo)
        {
            Canal_Abastecimento_Bico bico = new Canal_Abastecimento_BicoRepository().First(i => i.Codigo == codigo);
            if (bico == null)
                throw new ExceptionFP(string.Format("Bico {0} não cadastrado.", codigo));
            return fill(bico);
        }

        public static List<Canal_Abastecimento_Bico> listAll()
        {
            // Rows are loaded first and fill then runs on them in memory, because fill calls other
            // BLL methods for each nozzle.
            return new Canal_Abastecimento_BicoRepository().GetAll().ToList().Select(fill).ToList();
        }

        public static List<Canal_Abastecimento_Bico> listByCanal(Guid canalIde)
        {
            return new Canal_Abastecimento_BicoRepository().Get(i => i.Canal__Ide == canalIde).ToList().Select(fill).ToList();
        }

        private static Canal_Abastecimento_Bico fill(Canal_Abastecimento_Bico bico)
        {
            // One product lookup and one price-table lookup are made for each nozzle.
            bico.Produto = ProdutoBLL.get(bico.Produto__Codigo);
            bico.Tabela_Preco = TabelaPrecoBLL.get(bico.Tabela_Preco__Ide);
            return bico;
        }
    }
}
