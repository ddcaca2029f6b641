/*
 * Maps view column names to table-qualified SQL fields for sorting, and saves a movement's MDFe
 * data inside one database transaction. The two order-by methods compare the incoming name with
 * names built from entity lambdas and return a column built from `MovimentoDR` navigation, or fall
 * back to the name as given or prefixed. The two save methods share one flow on `DbHelper.get`:
 * begin a transaction, save the movement, save each child row linked by the movement's `Ide`,
 * write a log entry, and commit. Any exception rolls back and is rethrown.
 */
using System;
using Entity;
using Util;
using DAL;
using System.Data;
using DALCore.Databases;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using System.Linq;
using Util.Exceptions;
using System.Windows.Forms;
using Util.Extensions;
using ConstantManager;
using Muxx.Lib;

namespace BLL
{
    public partial class MovimentoBLL
    {

        #region Get View Custom

        public static string getCustomOrderByName(string field)
        {
            // `tbl` is only used inside expression lambdas to name columns, so its field values
            // are never read.
            MovimentoDR tbl = new MovimentoDR();
            // Each branch compares against a property name from `SqlField.onlyField` and returns
            // on the first match. A null `field` throws here, because `Equals` is called on it.
            if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().MovimentoOS__DataCadastro)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Cadastro_Data);
            else if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().MovimentoOS__DataPrevisao)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Data_Prevista_Conclusao);
            else if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().MovimentoOS__DataConclusao)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Data_Conclusao);
            else if (field.Equals(SqlField.onlyField<int>(() => new Movimento().MovimentoOS__NumeroOS)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Codigo_OS);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().CliFor__Nome)))
                return SqlField.tableAndField<int>(() => tbl.Cli_ForDR.Nome);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().MovimentoOS__SituacaoSigla)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.OS_SituacaoDR.Sigla);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().MovimentoOS__TipoNome)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.OS_TipoDR.Nome);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().MovimentoOS__Campo1)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Campo1);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().MovimentoOS__SiglaPrioridade)))
                return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Prioridade);
            else if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().Data)))
                return SqlField.tableAndField<int>(() => tbl.Data);
            else if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().DataAcerto)))
                return SqlField.tableAndField<int>(() => tbl.DataAcerto);
            else if (field.Equals(SqlField.onlyField<System.Int32>(() => new Movimento().Sequencia)))
                return SqlField.tableAndField<int>(() => tbl.Sequencia);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().Observacao)))
                return SqlField.tableAndField<int>(() => tbl.Observacao);
            else if (field.Equals(SqlField.onlyField<System.DateTime>(() => new Movimento().Data_Alteracao)))
                return SqlField.tableAndField<int>(() => tbl.Data_Alteracao);
            else if (field.Equals(SqlField.onlyField<string>(() => new Movimento().Vendedor__Apelido)))
                return SqlField.tableAndField<int>(() => tbl.VendedorDR.Apelido);
            // Names that match no branch are returned unchanged, so they must already be valid in
            // the query.
            return field;
        }

        /// <summary>
        /// Only dotted names are mapped to joined-table columns. Any other name is prefixed, so
        /// "Data" becomes "MovimentoCoreDR.Data", and an unmatched dotted name such as "X.Y"
        /// becomes "MovimentoCoreDR.X.Y".
        /// </summary>
        public static string getCustomOrderBySaidasView(string field)
        {
            MovimentoDR tbl = new MovimentoDR();
            if (field.Contains("."))
            {
                // The suffix test for `getCfeNumeroNota` comes before the `NFe.` and `NFCe.`
                // tests. These three calls also pass an extra name argument to `tableAndField`,
                // which the other branches do not.
                if (field.Equals(Tool.GetFullName((string i) => new Cli_For().Nome)))
                    return SqlField.tableAndField<int>(() => tbl.Cli_ForDR.Nome);
                else if (field.Equals(Tool.GetFullName((string i) => new Operacao().Nome)))
                    return SqlField.tableAndField<int>(() => tbl.OperacaoDR.Nome);
                else if (
                        field.EndsWith("getCfeNumeroNota")
                        )
                    return SqlField.tableAndField<int>(() => tbl.CFeDR.Numero_Nota, "CFe");
                else if (field.StartsWith("NFe.") && field.EndsWith("Numero_Nota"))
                    return SqlField.tableAndField<int>(() => tbl.NFeDR.Numero_Nota, "NFe");
                else if (field.StartsWith("NFCe.") && field.EndsWith("Numero_Nota"))
                    return SqlField.tableAndField<int>(() => tbl.NFCeDR.Numero_Nota, "NFCe");

                // This second chain runs only when the first chain did not return. It maps the
                // service-order date and number fields.
                if (field.Equals(Tool.GetFullName((string i) => new Movimento_OS().getStr_DataCadastro)))
                    return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Cadastro_Data);
                else if (field.Equals(Tool.GetFullName((string i) => new Movimento_OS().getStr_DataPrevisao)))
                    return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Data_Prevista_Conclusao);
                else if (field.Equals(Tool.GetFullName((string i) => new Movimento_OS().getStr_DataConclusao)))
                    return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Data_Conclusao);
                else if (field.Equals(Tool.GetFullName((int i) => new Movimento_OS().Codigo_OS)))
                    return SqlField.tableAndField<int>(() => tbl.Movimento_OSDR.Codigo_OS);
            }
            return "MovimentoCoreDR." + field;
        }
        #endregion

        #region Save MDFe
        /// <summary>
        /// Checks MDFe rules in order and throws `ExceptionFP` at the first failure. The rules are:
        /// a vehicle must be set, at least one active driver must be present, the start and end UFs
        /// must appear among the loading and unloading UFs, and a destination city must be given.
        /// </summary>
        static void isValidMDFe(Movimento obj)
        {
            if (obj.Veiculo.Ide.isEmpty()) throw new ExceptionFP("Veículo é obrigatório.");
            if (obj.MDFeOnlyAtivosCondutor.Count == 0) throw new ExceptionFP("Condutor é obrigatório.");
            // For example, a start UF of "SP" with loading UFs of only "MG" and "RJ" fails here.
            if (!obj.MovMDFe.Select(i => i.UFCarregamento).Contains(obj.UFIniMDFe)) throw new ExceptionFP("UF de Origem não encontrado na lista de Carregamento");
            if (!obj.MovMDFe.Select(i => i.UFDescarregamento).Contains(obj.UFFimMDFe)) throw new ExceptionFP("UF de Destino não encontrado na lista de Descarregamento");

            if (obj.CidadeFimMDFe.isEmpty()) throw new ExceptionFP("Informe uma cidade de destino para a MFD-e");
        }

        public static Movimento saveMDFeTransaction(Movimento obj)
        {
            try
            {
                // Validation runs before any write, so invalid input is rejected before anything
                // is saved.
                isValidMDFe(obj);
                DbHelper.get.BeginTransaction();

                // Cargo weight, value and note count are copied from computed getters, so the
                // stored movement holds the totals at save time.
                obj.PesoTotalCargaMDFe = obj.getTotalPesoCargaMDFe;
                obj.ValorCargaMDFe = obj.getTotalValorCargaMDFe;
                obj.QtdeNFeRelMDFe = obj.QuantNotasMDFe;
                
                // The movement is saved before its children, because `obj.Ide` is read for each
                // child row below.
                saveOnlyMovimentoWithGenSeq(obj, false, false, Movimento.LIBERAR_MOVIMENTO.Nao, true);
                foreach (var item in obj.MovMDFe)
                {
                    // Links each cargo row to its parent movement before that row is saved.
                    item.Movimento__Ide = obj.Ide;
                    
                    MovimentoMDFeBLL.save(item);
                }
                

                LogBLL.save(Tipo.Gravar, Entity.Tela.MDFe.logGravou(obj.Ide.ToString()), Entity.Tela.MDFe);
                // Commit happens only after the movement, every child row and the log entry are
                // saved.
                DbHelper.get.Commit();
                return obj;
            }
            catch
            {
                // Any exception, validation errors included, leads to `Rollback`. The bare `throw`
                // then rethrows it with its original stack.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Follows the same flow as the cargo save but skips validation and total calculation. It
        /// saves the `MDFeCondutor` rows through the same `MovimentoMDFeBLL.save` call.
        /// </summary>
        public static Movimento saveMDFeCondutoresTransaction(Movimento obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                saveOnlyMovimentoWithGenSeq(obj, false, false, Movimento.LIBERAR_MOVIMENTO.Nao, true);
                foreach (var item in obj.MDFeCondutor)
                {
                    item.Movimento__Ide = obj.Ide;

                    MovimentoMDFeBLL.save(item);
                }


                // Writes the same log message as the cargo save, keyed by the movement's `Ide`.
                LogBLL.save(Tipo.Gravar, Entity.Tela.MDFe.logGravou(obj.Ide.ToString()), Entity.Tela.MDFe);
                DbHelper.get.Commit();
                return obj;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion
    }
}
