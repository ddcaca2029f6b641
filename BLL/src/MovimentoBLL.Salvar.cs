/*
 * Saves a movement and its child records (products, financial entries and referenced documents),
 * with sequence numbering, validation, tax calculation and log entries. The public wrappers open a
 * DbHelper transaction, call an inner save method, and then commit or roll back. The inner methods
 * do not manage the transaction themselves, and they expect the caller to have opened one. When an
 * inner method fails, it puts back the Sequencia, and in some methods the OS code, that it had
 * changed on the in-memory object, and then rethrows. The Obsolete variants do the same work
 * through a UnitOfWork and a repository, and two small methods update a single column by Ide.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data;

using Entity;
using DAL;
using Util;
using Util.Extensions;
using Util.Enumerators;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL.Repositorys;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Chooses which movement to save first: obj itself, or obj.Troca when isNotOnlyTroca is
        /// false. Both saves run inside one DbHelper transaction, so a failure in either one rolls
        /// back the writes of both. The method returns obj, not the movement that was actually
        /// saved.
        /// </summary>
        public static Movimento saveTransaction(Movimento obj, Boolean saveProdutos = true, Boolean bypassForCancelation = false, Boolean validaValor = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Boolean verifEstoque = true, Boolean validFator = false)
        {
            try
            {
                var mov = obj.isNotOnlyTroca() ? obj : obj.Troca;
                // This check runs only when value validation is turned off, and it runs before
                // BeginTransaction is called.
                if (!validaValor)
                    isEfetivadoDb(mov.Ide);
                DbHelper.get.BeginTransaction();
                // Stock is checked only when the caller asked for it and the primary save is not
                // the Troca. save returns the same instance it was given.
                mov = save(mov, saveProdutos, bypassForCancelation, validaValor, liberarMov, verifEstoque && obj.isNotOnlyTroca(), validFator);
                // The Troca is saved a second time with stock verification and factor validation
                // forced off, whatever arguments were passed in.
                if (obj.hasMovimentoWithTroca())
                    save(obj.Troca, saveProdutos, bypassForCancelation, validaValor, liberarMov, false, false);
                DbHelper.get.Commit();
                return obj;
            }
            catch
            {
                // The rollback undoes the database writes only. In-memory changes made by save,
                // such as a new Ide, Data or SenhaPedido, stay on the object.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Fills in defaults, validates, assigns a sequence, computes tax, and then upserts the
        /// movement row before its children. Products, the log entry and the stock write-off happen
        /// only when saveProdutos is true. Financial entries and referenced documents are always
        /// saved. The method opens no transaction, so callers such as saveTransaction must provide
        /// one.
        /// </summary>
        public static Movimento save(Movimento movimento, Boolean saveProdutos = true, Boolean bypassForCancelation = false, Boolean validaValor = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Boolean verifEstoque = true, Boolean validFator = false,Boolean validDadosOs = true)
        {
            // These values are captured before anything runs so the catch block can restore them.
            // The OS save and the sequence generation may change them before a later step throws.
            int codigoOSOriginal = movimento.Movimento_OS.Codigo_OS;
            int sequenciaOriginal = movimento.Sequencia;
            try
            {
                // Totals are computed here so that isValid and calcImposto further down see
                // up-to-date amounts.
                movimento.setSaveProperties();
                movimento.calcTotais();

                // The service order is written before the movement row, so it is already saved
                // even if validation fails afterwards. Only the enclosing transaction can undo it.
                if (movimento.isOrdemServico())
                    Movimento_OSBLL.save(movimento.Movimento_OS, validDadosOs);

                // The Ide must be set before the children are processed, because each child copies
                // it into Movimento__Ide.
                movimento.Ide = movimento.Ide.genGuidIfEmpty();
                if (movimento.Data.isDefaultDate())
                    movimento.Data = System.DateTime.Now;

                // A movement that already has an order password keeps it when it is saved again. A
                // new one is generated only while the value is zero.
                if (movimento.SenhaPedido.isZero())
                    movimento.SenhaPedido = geraSenhaPedido(movimento);

                isValid(movimento, validaValor, bypassForCancelation);

                // Liberar_Movimento is overwritten only outside the sync bridge, with the bridge
                // on, and when a value other than NAO was requested. In every other case the
                // stored value is kept.
                if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !liberarMov.Equals(Movimento.LIBERAR_MOVIMENTO.NAO))
                    movimento.Liberar_Movimento = liberarMov.toInt();

                // The sequence is generated and then checked before tax is computed. calcImposto
                // takes the movement by ref, so it may replace the reference.
                genSequenciaSql(movimento);
                isValidSequencia(movimento);
                calcImposto(ref movimento);

                var dbMov = new MovimentoDAL();
                // The method inserts or updates depending on whether a row with this Ide already
                // exists.
                if (valNotExists(movimento.Ide))
                    dbMov.insert(movimento);
                else
                    dbMov.update(movimento);

                if (saveProdutos)
                {
                    foreach (var pp in movimento.Produtos)
                    {
                        pp.Movimento__Ide = movimento.Ide;
                        pp.Liberar_Movimento = movimento.Liberar_Movimento;
                        // Each product is linked to this movement and inherits its release status.
                        // The sixth flag is false only for CONDICIONAL movements.
                        Movimento_ProdutoBLL.save(pp, false, true, false, false, !movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.CONDICIONAL.toStringDescription()), validFator);
                    }

                    // The movement type decides whether the log entry is written under the Entrada
                    // screen or the Saida screen.
                    if (movimento.Tipo.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()))
                        LogBLL.save(Tipo.Gravar, Tela.Entrada.logGravou("Filial " + movimento.Filial.Codigo + " Mov " + movimento.getSeqOrIde), Tela.Entrada);
                    else
                        LogBLL.save(Tipo.Gravar, Tela.Saida.logGravou("Filial " + movimento.Filial.Codigo + " Mov " + movimento.getSeqOrIde), Tela.Saida);

                    // Stock is written off only after all products have been saved, and only on
                    // this saveProdutos path.
                    baixaEstoqueAoGravar(movimento, verifEstoque);
                }

                // A discount release is logged once under the releasing user, and then the flag is
                // cleared so a later save of the same object does not log it again.
                if (movimento.Liberou_Desc)
                {
                    if (movimento.Tipo.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()))
                        LogBLL.save(Tipo.Permitir, Tela.Entrada.logPermitiu("Usuário: " + movimento.Usuario_Liberou_Desc.Codigo + " - " + movimento.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + movimento.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + " % para a Entrada " + movimento.getSeqOrIde + " da Filial " + movimento.Filial.Codigo), Tela.Entrada, movimento.Usuario_Liberou_Desc, movimento.Ide);
                    else
                        LogBLL.save(Tipo.Permitir, Tela.Saida.logPermitiu("Usuário: " + movimento.Usuario_Liberou_Desc.Codigo + " - " + movimento.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + movimento.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + " % para a Saída " + movimento.getSeqOrIde + " da Filial " + movimento.Filial.Codigo), Tela.Saida, movimento.Usuario_Liberou_Desc, movimento.Ide);

                    movimento.Liberou_Desc = false;
                }

                // Financial entries are saved on every call, even when saveProdutos is false.
                foreach (var mf in movimento.Financeiro)
                {
                    mf.Movimento__Ide = movimento.Ide;
                    mf.Liberar_Movimento = movimento.Liberar_Movimento;
                    Movimento_FinanceiroBLL.save(mf, false, false);
                }

                foreach (var md in movimento.DocumentosReferenciados)
                {
                    md.Movimento__Ide = movimento.Ide;
                    MovimentoDocumentoReferenciadoBLL.save(md);
                }

                // The linked table is closed only when one is attached (its Ide is not empty) and
                // the movement is efetivado.
                if (movimento.Movimento_Mesa.Ide.isNotEmpty() && movimento.Efetivado)
                    Movimento_MesaBLL.fechar(movimento.Movimento_Mesa);

                return movimento;
            }
            catch
            {
                // The pre-save values are restored so the object does not keep an OS code or
                // sequence from the failed attempt.
                movimento.Movimento_OS.Codigo_OS = codigoOSOriginal;
                movimento.Sequencia = sequenciaOriginal;
                throw;
            }
        }

        /// <summary>
        /// Older flow that goes through a UnitOfWork. Tax is computed before validation. The
        /// sequence comes from FilialBLL.linq_upLastSequencia and is assigned only when it is zero.
        /// Products are saved before the movement row. Financial entries depend on saveFinanceiro.
        /// The method does not begin or commit the unit itself.
        /// </summary>
        [Obsolete("Migramos para o saveTransaction")]
        public static Movimento save_old(Movimento o, UnitOfWork unitOfWork, Boolean validaValor = true, Boolean saveProdutos = true, Boolean saveFinanceiro = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Boolean verifEstoque = true, Boolean validFator = false)
        {
            var rep = new MovimentoRepository();
            var sequenciaOriginal = o.Sequencia;
            var codigoOSOriginal = o.Movimento_OS.Codigo_OS;

            o.setSaveProperties();
            o.calcTotais();

            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            // A date in the year 1900 is treated as unset and replaced with the current time.
            if (o.Data.Year.Equals(1900))
                o.Data = DateTime.Now;

            calcImposto(ref o);

            try
            {
                isValid_old(o, validaValor, unitOfWork, false);

                if (o.isOrdemServico())
                    Movimento_OSBLL.old_save(o.Movimento_OS, unitOfWork);

                if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !liberarMov.Equals(Movimento.LIBERAR_MOVIMENTO.NAO))
                    o.Liberar_Movimento = liberarMov.toInt();

                if (o.Sequencia.Equals(0))
                    o.Sequencia = FilialBLL.linq_upLastSequencia(unitOfWork, 0);

                isValidSequencia(o);

                if (saveProdutos)
                {
                    foreach (var pp in o.Produtos)
                    {
                        // Products receive the movement's DataAcerto only when one is set, so
                        // products keep their own value otherwise.
                        if (!o.DataAcerto.isDefaultDate())
                            pp.DataAcerto = o.DataAcerto;

                        pp.Movimento__Ide = o.Ide;
                        pp.Liberar_Movimento = o.Liberar_Movimento;
                        Movimento_ProdutoBLL.old_save(pp, unitOfWork, false, true, false, false, true, validFator);
                    }

                    if (o.Tipo.Equals('E'.ToString()))
                        LogBLL.saveUnitOfWork(Tipo.Gravar, Tela.Entrada.logGravou("Filial " + o.Filial.Codigo + " Entrada " + o.getSeqOrIde), Tela.Entrada, unitOfWork);
                    else
                        LogBLL.saveUnitOfWork(Tipo.Gravar, Tela.Saida.logGravou("Filial " + o.Filial.Codigo + " Saída " + o.getSeqOrIde), Tela.Saida, unitOfWork);

                    old_baixaEstoqueAoGravar(o, verifEstoque, unitOfWork);
                }

                // val returns a record whose Ide is Guid.Empty when no row exists for this Ide,
                // and that selects Add over Update.
                if (val(o.Ide, unitOfWork).Ide.Equals(Guid.Empty))
                    rep.Add(o, unitOfWork.Context);
                else
                    rep.Update(o, unitOfWork.Context);

                // The repository is committed right after the movement row is added or updated,
                // before the discount log and financial entries are written.
                rep.Commit();

                if (o.Liberou_Desc)
                {
                    if (o.Tipo.Equals('E'.ToString()))
                        LogBLL.save(Tipo.Permitir, Tela.Entrada.logPermitiu("Usuário: " + o.Usuario_Liberou_Desc.Codigo + " - " + o.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + o.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Entrada " + o.getSeqOrIde + " da Filial " + o.Filial.Codigo), Tela.Entrada, o.Usuario_Liberou_Desc, o.Ide, unitOfWork);
                    else
                        LogBLL.save(Tipo.Permitir, Tela.Saida.logPermitiu("Usuário: " + o.Usuario_Liberou_Desc.Codigo + " - " + o.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + o.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Saída " + o.getSeqOrIde + " da Filial " + o.Filial.Codigo), Tela.Saida, o.Usuario_Liberou_Desc, o.Ide, unitOfWork);

                    o.Liberou_Desc = false;
                }

                if (saveFinanceiro)
                {
                    foreach (var mf in o.Financeiro)
                    {
                        mf.Movimento__Ide = o.Ide;
                        mf.Liberar_Movimento = o.Liberar_Movimento;
                        Movimento_FinanceiroBLL.old_save(mf, unitOfWork, false, false);
                    }
                }

                foreach (var md in o.DocumentosReferenciados)
                {
                    md.Movimento__Ide = o.Ide;
                    MovimentoDocumentoReferenciadoBLL.save(md);
                }
            }
            catch
            {
                // The same restore as in save: a failed attempt leaves the object's sequence and
                // OS code as they were before the call.
                o.Sequencia = sequenciaOriginal;
                o.Movimento_OS.Codigo_OS = codigoOSOriginal;
                throw;
            }

            return o;
        }

        /// <summary>
        /// Updates only the Romaneio__Ide column of the row whose Ide matches obj.Ide. Both
        /// parameters are sent as UniqueIdentifier values.
        /// </summary>
        public static void saveRomaneio(Movimento obj)
        {
            var db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField<Int32>((() => db.tbl.Romaneio__Ide)) ?? "";
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>((() => db.tbl.Romaneio__Ide)), System.Data.SqlDbType.UniqueIdentifier, obj.Romaneio.Ide));
            db.where = "(" + SqlFilter.equalOnlyField<Int32>((() => db.tbl.Ide)) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>((() => db.tbl.Ide)), System.Data.SqlDbType.UniqueIdentifier, obj.Ide));
            db.updateField();
        }

        /// <summary>
        /// Updates only the SituacaoMovimento column of the row whose Ide matches, using an Int
        /// parameter for the status and a UniqueIdentifier for the Ide.
        /// </summary>
        public static void updateSituacaomovimento(Movimento obj)
        {
            var db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField<Int32>((() => db.tbl.SituacaoMovimento)) ?? "";
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>((() => db.tbl.SituacaoMovimento)), System.Data.SqlDbType.Int, obj.SituacaoMovimento));
            db.where = "(" + SqlFilter.equalOnlyField<Int32>((() => db.tbl.Ide)) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get<Int32>((() => db.tbl.Ide)), System.Data.SqlDbType.UniqueIdentifier, obj.Ide));
            db.updateField();
        }

        /// <summary>
        /// Trims the product list back to its earlier length and then recomputes totals and tax.
        /// For example, with 5 products and totProdAnt 3, RemoveRange(3, 2) drops the last two. If
        /// the count is less than or equal to totProdAnt, nothing changes. The Troca is trimmed
        /// when the movement is in exchange mode.
        /// </summary>
        public static void rollbackMovProdAdicionado(Movimento movimento, Int32 totProdAnt)
        {
            var mov = movimento.isNotModoTroca() ? movimento : movimento.Troca;
            if (mov.Produtos.Count > totProdAnt)
            {
                mov.Produtos.RemoveRange(totProdAnt, mov.Produtos.Count - totProdAnt);
                mov.calcTotais();
                calcImposto(ref mov);
            }
        }

        /// <summary>
        /// Saves the movement row, one product and that product's combo items two levels deep, all
        /// through a UnitOfWork. The method owns the unit, beginning, committing and rolling it
        /// back, only when unitExterno is null. With an external unit, the caller decides the
        /// outcome.
        /// </summary>
        [Obsolete("Metodo migrado para o saveLight sem o UnitOfWork como parametro")]
        public static Movimento old_saveLight(Movimento o, Movimento_Produto mp, UnitOfWork unitExterno = null, Boolean validaValor = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Movimento_Produto mpCombinadoRelacionado = null)
        {
            var rep = new MovimentoRepository();

            o.setSaveProperties();

            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            if (o.Data.Year.Equals(1900))
                o.Data = DateTime.Now;

            o.calcTotais();

            // When no external unit is given, a private unit is created here and the method is
            // responsible for it.
            var unit = unitExterno == null ? new UnitOfWork() : unitExterno;
            var sequenciaOriginal = o.Sequencia;
            try
            {
                if (unitExterno == null)
                    unit.BeginTransaction();

                isValid_old(o, true, unit, false);

                if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !liberarMov.Equals(Movimento.LIBERAR_MOVIMENTO.NAO))
                    o.Liberar_Movimento = liberarMov.toInt();

                if (o.Sequencia.Equals(0))
                    o.Sequencia = FilialBLL.linq_upLastSequencia(unit, 0);

                isValidSequencia(o);
                calcImposto(ref o);

                if (val(o.Ide, unit).Ide.Equals(Guid.Empty))
                    rep.Add(o, unit.Context);
                else
                    rep.Update(o, unit.Context);

                rep.Commit();

                mp.Movimento__Ide = o.Ide;
                mp.Liberar_Movimento = o.Liberar_Movimento;
                // The product is saved after the movement row has been committed to the
                // repository, so its Movimento__Ide already refers to a stored movement.
                Movimento_ProdutoBLL.old_save(mp, unit, false, true, false, false, true, false);

                if (mpCombinadoRelacionado != null)
                    Movimento_ProdutoBLL.old_save(mpCombinadoRelacionado, unit, false, true, false, false, true, false);

                // First-level combo items are the products whose Relacionado__Ide points at mp.
                // Inside the loop, their own related items are saved as a second level. Anything
                // deeper than that is not saved here.
                var produtosDeCombo = o.Produtos
                                        .Where(i => i.Relacionado__Ide.Equals(mp.Ide))
                                        .ToList();

                foreach (var item in produtosDeCombo)
                {
                    item.Movimento__Ide = o.Ide;
                    item.Liberar_Movimento = o.Liberar_Movimento;
                    Movimento_ProdutoBLL.old_save(item, unit, false, true, false, false, true, false);

                    var produtosDoCombo = o.Produtos
                                        .Where(i => i.Relacionado__Ide.Equals(item.Ide))
                                        .ToList();

                    foreach (var item_2 in produtosDoCombo)
                    {
                        item_2.Movimento__Ide = o.Ide;
                        item_2.Liberar_Movimento = o.Liberar_Movimento;
                        Movimento_ProdutoBLL.old_save(item_2, unit, false, true, false, false, true, false);
                    }
                }

                // The Gravou entry is logged only while the movement holds at most one product,
                // which is typically when its first product is added.
                if (o.Produtos.Count <= 1)
                {
                    if (o.Tipo.Equals('E'.ToString()))
                        LogBLL.saveUnitOfWork(Tipo.Gravar, Tela.Entrada.logGravou("Filial " + o.Filial.Codigo + " Entrada " + o.getSeqOrIde), Tela.Entrada, unit);
                    else
                        LogBLL.saveUnitOfWork(Tipo.Gravar, Tela.Saida.logGravou("Filial " + o.Filial.Codigo + " Saída " + o.getSeqOrIde), Tela.Saida, unit);
                }

                if (o.Liberou_Desc)
                {
                    if (o.Tipo.Equals('E'.ToString()))
                        LogBLL.save(Tipo.Permitir, Tela.Entrada.logPermitiu("Usuário: " + o.Usuario_Liberou_Desc.Codigo + " - " + o.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + o.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Entrada " + o.getSeqOrIde + " da Filial " + o.Filial.Codigo), Tela.Entrada, o.Usuario_Liberou_Desc, o.Ide, unit);
                    else
                        LogBLL.save(Tipo.Permitir, Tela.Saida.logPermitiu("Usuário: " + o.Usuario_Liberou_Desc.Codigo + " - " + o.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + o.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Saída " + o.getSeqOrIde + " da Filial " + o.Filial.Codigo), Tela.Saida, o.Usuario_Liberou_Desc, o.Ide, unit);

                    o.Liberou_Desc = false;
                }

                // A unit supplied by the caller is left open so the caller can keep adding work to
                // it.
                if (unitExterno == null)
                    unit.CommitAndSave();
            }
            catch
            {
                o.Sequencia = sequenciaOriginal;
                // Only a unit created by this method is rolled back. An external unit's fate is
                // left to its owner.
                if (unit != null && unitExterno == null)
                    unit.Rollback();
                throw;
            }

            return o;
        }

        /// <summary>
        /// Saves either obj or its Troca in one transaction, depending on exchange mode. If neither
        /// condition holds, nothing is saved and the method returns a new, empty Movimento.
        /// </summary>
        public static Movimento saveLightTransaction(Movimento obj, Movimento_Produto mp, Boolean validaValor = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Movimento_Produto mpCombinadoRelacionado = null, Boolean validFator = false)
        {
            try
            {
                var m = new Movimento();
                DbHelper.get.BeginTransaction();
                if (obj.isNotModoTroca())
                    m = saveLight(obj, mp, validaValor, liberarMov, mpCombinadoRelacionado, validFator);
                else if (obj.ModoTroca)
                    m = saveLight(obj.Troca, mp, validaValor, liberarMov, mpCombinadoRelacionado, validFator);
                DbHelper.get.Commit();
                return m;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// A lighter form of save. It writes only the movement row and one product with its combo
        /// items, with no financial entries, referenced documents or stock write-off. When the
        /// sequence is zero, it comes from FilialBLL.upLastSequencia rather than genSequenciaSql.
        /// Only Sequencia is restored if the save fails.
        /// </summary>
        public static Movimento saveLight(Movimento obj, Movimento_Produto mp, Boolean validaValor = true, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Movimento_Produto mpCombinadoRelacionado = null, Boolean validFator = false)
        {
            obj.setSaveProperties();
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (obj.Data.isDefaultDate())
                obj.Data = DateTime.Now;

            if (obj.SenhaPedido.isZero())
                obj.SenhaPedido = geraSenhaPedido(obj);

            obj.calcTotais();
            var sequenciaOriginal = obj.Sequencia;
            try
            {
                isValid(obj, validaValor, false);

                if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !liberarMov.Equals(Movimento.LIBERAR_MOVIMENTO.NAO))
                    obj.Liberar_Movimento = liberarMov.toInt();

                if (obj.Sequencia.isZero())
                    obj.Sequencia = FilialBLL.upLastSequencia(0);

                isValidSequencia(obj);
                calcImposto(ref obj);
                saveOnlyMovimento(obj);

                mp.Movimento__Ide = obj.Ide;
                mp.Liberar_Movimento = obj.Liberar_Movimento;
                // Factor validation applies only to the main product. The combined product and the
                // combo items are always saved with it turned off.
                Movimento_ProdutoBLL.save(mp, false, true, false, false, true, validFator);

                if (mpCombinadoRelacionado != null)
                    Movimento_ProdutoBLL.save(mpCombinadoRelacionado, false, true, false, false, true, false);

                var produtosDeCombo = obj.Produtos
                                        .Where(i => i.Relacionado__Ide.Equals(mp.Ide))
                                        .ToList();

                foreach (var item in produtosDeCombo)
                {
                    item.Movimento__Ide = obj.Ide;
                    item.Liberar_Movimento = obj.Liberar_Movimento;
                    Movimento_ProdutoBLL.save(item, false, true, false, false, true, false);

                    var produtosDoCombo = obj.Produtos
                                        .Where(i => i.Relacionado__Ide.Equals(item.Ide))
                                        .ToList();

                    foreach (var item_2 in produtosDoCombo)
                    {
                        item_2.Movimento__Ide = obj.Ide;
                        item_2.Liberar_Movimento = obj.Liberar_Movimento;
                        Movimento_ProdutoBLL.save(item_2, false, true, false, false, true, false);
                    }
                }

                // The Gravou log entry is written only while the movement has at most one product.
                if (obj.Produtos.Count <= 1)
                {
                    if (obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                        LogBLL.save(Tipo.Gravar, Tela.Entrada.logGravou("Filial " + obj.Filial.Codigo + " Entrada " + obj.getSeqOrIde), Tela.Entrada);
                    else
                        LogBLL.save(Tipo.Gravar, Tela.Saida.logGravou("Filial " + obj.Filial.Codigo + " Saída " + obj.getSeqOrIde), Tela.Saida);
                }

                if (obj.Liberou_Desc)
                {
                    if (obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                        LogBLL.save(Tipo.Permitir, Tela.Entrada.logPermitiu("Usuário: " + obj.Usuario_Liberou_Desc.Codigo + " - " + obj.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + obj.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Entrada " + obj.getSeqOrIde + " da Filial " + obj.Filial.Codigo), Tela.Entrada, obj.Usuario_Liberou_Desc, obj.Ide);
                    else
                        LogBLL.save(Tipo.Permitir, Tela.Saida.logPermitiu("Usuário: " + obj.Usuario_Liberou_Desc.Codigo + " - " + obj.Usuario_Liberou_Desc.Apelido + " liberou desconto máximo de " + obj.Usuario_Liberou_Desc.DescontoMaximo.ToString("n") + "% para a Saída " + obj.getSeqOrIde + " da Filial " + obj.Filial.Codigo), Tela.Saida, obj.Usuario_Liberou_Desc, obj.Ide);

                    obj.Liberou_Desc = false;
                }

                return obj;
            }
            catch
            {
                obj.Sequencia = sequenciaOriginal;
                throw;
            }
        }

        /// <summary>
        /// Turns off exchange mode. The Troca is discarded and its links cleared only when it has
        /// no entry or exit products. A null Troca gives false from the ?? operator, so it is also
        /// reset. When autoSave is on and the movement itself has such products, only its row is
        /// saved, together with a sequence.
        /// </summary>
        public static void cancelaModoTroca(Movimento movimento, Boolean autoSave)
        {
            movimento.ModoTroca = false;
            if (!(movimento.Troca?.ProdutosOnlyEntradaSaida.Any() ?? false))
            {
                movimento.Troca = new Movimento();
                movimento.Troca__Ide = Guid.Empty;
                movimento.Troca_Sequencia = 0;
            }
            if (autoSave && movimento.ProdutosOnlyEntradaSaida.Any())
                saveOnlyMovimentoWithGenSeq(movimento, false, false, Movimento.LIBERAR_MOVIMENTO.NAO);
        }

        /// <summary>
        /// Upserts the movement row alone. It does no validation and no defaulting, and it does not
        /// touch any child records.
        /// </summary>
        public static void saveOnlyMovimento(Movimento obj)
        {
            var dbMov = new MovimentoDAL();
            if (valNotExists(obj.Ide))
                dbMov.insert(obj);
            else
                dbMov.update(obj);
        }

        /// <summary>
        /// Saves only the movement row. Outside the sync bridge, it generates and checks a
        /// sequence. On the bridge, the incoming sequence is kept and a CANCELADO_LIBERACAO status
        /// is stored as BLOQUEADO. On an update with validarLiberacao set, the row is written only
        /// if checkLiberacaoMovimento accepts the change. Otherwise the update is skipped without
        /// an error, and o is still returned.
        /// </summary>
        public static Movimento saveOnlyMovimentoWithGenSeq(Movimento o, Boolean validarLiberacao = false, Boolean fromServerBridge = false, Movimento.LIBERAR_MOVIMENTO liberarMov = Movimento.LIBERAR_MOVIMENTO.NAO, Boolean validaClienteBloqueado = true)
        {
            o.setSaveProperties();
            if (!Login.get.IsSyncBridge)
            {
                genSequenciaSql(o);
                isValidSequencia(o);
            }
            if (o.Data.isDefaultDate())
                o.Data = DateTime.Now;

            isValidBasico(o, validaClienteBloqueado);

            if (Login.get.IsSyncBridge && o.Liberar_Movimento.Equals(Movimento.LIBERAR_MOVIMENTO.CANCELADO_LIBERACAO.toInt()))
                o.Liberar_Movimento = Movimento.LIBERAR_MOVIMENTO.BLOQUEADO.toInt();
            else if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !liberarMov.Equals(Movimento.LIBERAR_MOVIMENTO.NAO))
                o.Liberar_Movimento = liberarMov.toInt();

            var dbMov = new MovimentoDAL();
            if (valNotExists(o.Ide))
                dbMov.insert(o);
            else
            {
                if (validarLiberacao)
                {
                    // The stored row is read even if it has been deleted, so its release status
                    // can be compared with the incoming one.
                    var mov = getOnlyMovimentoMesmoApagado(o.Ide);
                    if (checkLiberacaoMovimento(o.Liberar_Movimento,mov.Liberar_Movimento,fromServerBridge))
                        dbMov.update(o);
                }
                else              
                    dbMov.update(o);
            }
                

            return o;
        }

        /// <summary>
        /// Saves a movement and its products for the bridge in one transaction. Locally made
        /// changes (when fromServer is false) are marked Alterado, given a sequence and have their
        /// stock adjusted before the row is saved with release validation. Changes coming from the
        /// server skip those three steps.
        /// </summary>
        public static void saveToBridge(Movimento mov, Boolean fromServer = false)
        {
            var sequenciaOriginal = mov.Sequencia;
            try
            {
                DbHelper.get.BeginTransaction();

                mov.Ide = mov.Ide.genGuidIfEmpty();

                if (!fromServer)
                {
                    mov.Status = Registro.Status.Alterado.toInt();
                    genSequenciaSql(mov);
                    ajustaEstoqueBridge(mov);
                }

                saveOnlyMovimentoWithGenSeq(mov, true, fromServer);

                mov.Produtos.ForEach(i =>
                {
                    i.Liberar_Movimento = mov.Liberar_Movimento;
                    // Movements of type 'T' or 'C' save their products with the first flag set to
                    // true. All other types pass false.
                    if (mov.Tipo.Equals('T'.ToString()) || mov.Tipo.Equals('C'.ToString()))
                        Movimento_ProdutoBLL.save(i, true, true, true, fromServer);
                    else
                        Movimento_ProdutoBLL.save(i, false, true, true, fromServer);
                });

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // Only the sequence is restored. Status, Ide and the other fields set earlier stay
                // on the object after the rollback.
                mov.Sequencia = sequenciaOriginal;
                DbHelper.get.Rollback();
                throw;
            }
        }

    }
}
