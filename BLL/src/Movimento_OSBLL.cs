/*
 * Validates, numbers, closes, reopens, soft-deletes and reads service-order records
 * (Entity.Movimento_OS) through two data paths. DAL.Movimento_OSDAL builders serve the current
 * save, delete, counts and fetches. The static repository in linq, optionally bound to a
 * UnitOfWork context, serves the bridge save and bridge listing. Both save paths run isValid,
 * assign a code when it is zero, check the code, then insert or update depending on whether the
 * Ide already exists, and they restore the caller's code on failure. Closing and reopening check
 * permission, validate, write three columns and log the action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Extensions;
using System.Data.Entity;
using BLL.Configs;
using DALCore.Databases.SqlRecords;
using DAL.Repositorys;
using DAL.DataRecords;
using Util;
using Util.Exceptions;
using System.Data.Entity.Validation;
using Enumerators = Util.Enumerators;

namespace BLL
{
    public class Movimento_OSBLL
    {
        /// <summary>
        /// Shared repository behind every LINQ-based method. It is static, so all callers in the
        /// process use the same instance.
        /// </summary>
        private static DAL.Repositorys.Movimento_OSRepository linq = new DAL.Repositorys.Movimento_OSRepository();
        /// <summary>
        /// The custom-field configuration is read once, on first use of the class. No method here
        /// reloads it, so isValid keeps the settings loaded at that moment.
        /// </summary>
        private static Entity.MovimentoOsConfig osConfig = DadosOSConfigBLL.get();

        /// <summary>
        /// Throws ExceptionFP at the first broken rule. Only the Ide check always runs. With
        /// validDadosOs false, any record with an Ide passes. The closed check reads the stored
        /// row, so editing an order already closed in the database is refused unless the session is
        /// a sync bridge.
        /// </summary>
        private static void isValid(Entity.Movimento_OS o, bool validDadosOs)
        {
            if (o.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado identificador para o Movimento OS.");

            if (validDadosOs)
            {
                if (string.IsNullOrEmpty(o.Problema_Relatado)) throw new ExceptionFP("Problema relatado é obrigatório.");
                if (o.OS_Situacao__Ide.Equals(Guid.Empty)) throw new ExceptionFP("Situação da OS é obrigatória.");
                if (o.OS_Tipo__Ide.Equals(Guid.Empty)) throw new ExceptionFP("Tipo da OS é obrigatória.");
                if (!Enum.IsDefined(typeof(Entity.Movimento_OS.PRIORIDADE), o.Prioridade)) throw new ExceptionFP("Prioridade da OS é obrigatória.");
                if (!Entity.Login.get.IsSyncBridge && isFechadaDb(o)) throw new ExceptionFP("Não é possível alterar ordem de serviço fechada");

                // Each of the ten custom values is checked against its own configuration slot:
                // Campo1 against osConfig.Campo1, and so on.
                isValidValorCampo(o.Campo1, osConfig.Campo1.Tipo, osConfig.Campo1.CampoObrigatorio, osConfig.Campo1.CampoNome);
                isValidValorCampo(o.Campo2, osConfig.Campo2.Tipo, osConfig.Campo2.CampoObrigatorio, osConfig.Campo2.CampoNome);
                isValidValorCampo(o.Campo3, osConfig.Campo3.Tipo, osConfig.Campo3.CampoObrigatorio, osConfig.Campo3.CampoNome);
                isValidValorCampo(o.Campo4, osConfig.Campo4.Tipo, osConfig.Campo4.CampoObrigatorio, osConfig.Campo4.CampoNome);
                isValidValorCampo(o.Campo5, osConfig.Campo5.Tipo, osConfig.Campo5.CampoObrigatorio, osConfig.Campo5.CampoNome);
                isValidValorCampo(o.Campo6, osConfig.Campo6.Tipo, osConfig.Campo6.CampoObrigatorio, osConfig.Campo6.CampoNome);
                isValidValorCampo(o.Campo7, osConfig.Campo7.Tipo, osConfig.Campo7.CampoObrigatorio, osConfig.Campo7.CampoNome);
                isValidValorCampo(o.Campo8, osConfig.Campo8.Tipo, osConfig.Campo8.CampoObrigatorio, osConfig.Campo8.CampoNome);
                isValidValorCampo(o.Campo9, osConfig.Campo9.Tipo, osConfig.Campo9.CampoObrigatorio, osConfig.Campo9.CampoNome);
                isValidValorCampo(o.Campo10, osConfig.Campo10.Tipo, osConfig.Campo10.CampoObrigatorio, osConfig.Campo10.CampoNome);
            }
        }
        /// <summary>
        /// A slot whose configured name is empty is skipped entirely. Otherwise an empty value
        /// fails only when the slot is required, and a non-empty value must parse as the configured
        /// type. For example, type INTEIRO with "12a" fails, and with "" it passes unless required.
        /// A type text other than the four listed accepts any value.
        /// </summary>
        private static void isValidValorCampo(string valor, string tipo, bool obrigatorio, string nome)
        {
            if (nome.isNotEmpty() & obrigatorio && valor.isEmpty()) throw new ExceptionFP("O campo personalizado foi marcado como obrigatório.");
            int i;
            // The TryParse calls use the current culture, so whether a decimal or date string is
            // accepted depends on the machine's regional settings.
            if (nome.isNotEmpty() && tipo.Equals(Entity.CampoConfigOs.CAMPO_TIPO.INTEIRO.toStringDescription()) && !int.TryParse(valor, out i) && valor.isNotEmpty() ) throw new ExceptionFP("O tipo do campo personalizado está inválido.");
            decimal dec;
            if (nome.isNotEmpty() && tipo.Equals(Entity.CampoConfigOs.CAMPO_TIPO.DESIMAL.toStringDescription()) && !decimal.TryParse(valor, out dec) && valor.isNotEmpty() ) throw new ExceptionFP("O tipo do campo personalizado está inválido.");
            DateTime date;
            if (nome.isNotEmpty() && (tipo.Equals(Entity.CampoConfigOs.CAMPO_TIPO.DATA.toStringDescription()) || tipo.Equals(Entity.CampoConfigOs.CAMPO_TIPO.DATA_COM_HORA.toStringDescription()) ) && !DateTime.TryParse(valor,out date) && valor.isNotEmpty() ) throw new ExceptionFP("O tipo do campo personalizado está inválido.");
        }
        private static void isValidCodigoOS(Entity.Movimento_OS o)
        {
            // A zero code is accepted only in Bridge mode. Elsewhere the save path must already
            // have assigned one before this runs.
            if (o.Codigo_OS == 0 && !Entity.Login.get.ModoBridge) throw new ExceptionFP("Código de OS é obrigatório fora do modo Bridge.");
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so the message reports the earliest
        /// broken rule.
        /// </summary>
        private static void validFecharOS(Entity.Movimento mov, Guid sitFechamento, DateTime fechamento)
        {
            MovimentoBLL.validOperacaoBloqueadaModoBridge(mov, false);
            // Throws only when the movement is efetivado in the database and the in-memory order
            // is also marked closed.
            if (MovimentoBLL.isEfetivadoDb(mov.Ide) && mov.Movimento_OS.Fechada) throw new ExceptionFP("Movimento já efetivado.");
            // getLinq returns an empty entity when no row exists, so an empty Ide here means the
            // order was never saved.
            if (getLinq(mov.Movimento_OS.Ide).Ide.Equals(Guid.Empty)) throw new ExceptionFP("Encontre ou grave um movimento de ordem de serviço antes");
            if (!mov.isOrdemServico()) throw new ExceptionFP("A operação selecionada não é de ordem de serviço");
            if (mov.Movimento_OS.Fechada) throw new ExceptionFP("Ordem de serviço já se encontra fechada.");
            if (fechamento.isDefaultDate()) throw new ExceptionFP("Informe uma data para fechamento da O.S.");
            if (sitFechamento.Equals(Guid.Empty)) throw new ExceptionFP("É necessário configurar uma situação padrão para fechamento de O.S.");
        }
        /// <summary>
        /// Unlike closing, this passes the efetivado check to MovimentoBLL.validEfetivadoDb with no
        /// condition on Fechada.
        /// </summary>
        private static void validReaberturaOS(Entity.Movimento mov, Guid sitReabertura)
        {
            MovimentoBLL.validOperacaoBloqueadaModoBridge(mov, false);
            MovimentoBLL.validEfetivadoDb(mov.Ide);
            if (getLinq(mov.Movimento_OS.Ide).Ide.Equals(Guid.Empty)) throw new ExceptionFP("Encontre ou grave um movimento de ordem de serviço antes");
            if (!mov.isOrdemServico()) throw new ExceptionFP("A operação selecionada não é de ordem de serviço");
            if (!mov.Movimento_OS.Fechada) throw new ExceptionFP("Ordem de serviço não se encontra fechada");
            if (sitReabertura.Equals(Guid.Empty)) throw new ExceptionFP("É necessário configurar uma situação padrão para fechamento de OS");
        }

        //===================
        // OS BRIDGE
        //===================
        public static void saveToBridge(Entity.Movimento_OS o,bool fromServer = false)
        {
            // One unit of work wraps the code increment and the row write, so both commit or roll
            // back together.
            var unitOfWork = new UnitOfWork();
            try
            {
                unitOfWork.BeginTransaction();

                // The Ide is set before genCodigoOS, which looks the stored row up by it.
                if (o.Ide.Equals(Guid.Empty)) o.Ide = Guid.NewGuid();
                // Records coming from the server keep their incoming Status and code. Local
                // records are marked CADASTRADO and get a code chosen by genCodigoOS.
                if (!fromServer)
                {
                    o.Status = Enumerators.Registro.Status.CADASTRADO.toInt();
                    genCodigoOS(o, unitOfWork);
                }
                // old_save still runs full validation and assigns a code if it is still zero.
                old_save(o, unitOfWork);

                unitOfWork.CommitAndSave();
            }
            catch (Exception)
            {
                // Rollback runs first, then the original exception is rethrown unchanged.
                unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// True when no row has this Ide, whatever its Status. A row soft-deleted by del still
        /// counts as existing, so a later save updates it instead of inserting.
        /// </summary>
        public static bool valNotExists(Entity.Movimento_OS obj)
        {
            var db = new DAL.Movimento_OSDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        public static void save(Entity.Movimento_OS o, bool validDadosOs)
        {
            // The caller's code is kept so that any failure below restores it, and the object
            // never carries an unsaved generated code.
            var codigoOs = o.Codigo_OS;
            o.setSaveProperties();
            if (o.Ide.isEmpty()) o.Ide = Guid.NewGuid();
            // Cadastro_Data is set only when it still holds the default date, so re-saving keeps
            // the first registration time.
            if (o.Cadastro_Data.isDefaultDate()) o.Cadastro_Data = DateTime.Now;
            try
            {
                isValid(o, validDadosOs);
                // Generates a code only when the object has none. In a sync bridge session,
                // genCodigoOsSql may instead copy the stored code.
                if (o.Codigo_OS.isZero()) genCodigoOsSql(o);
                isValidCodigoOS(o);

                var db = new DAL.Movimento_OSDAL();
                // Insert or update is decided by a separate existence query on Ide.
                if (valNotExists(o))
                {
                    db.insert(o);
                    return;
                }
                db.update(o);
            }
            catch(Exception)
            {
                o.Codigo_OS = codigoOs;
                throw;
            }
        }
        /// <summary>
        ///     Módulo de OS
        /// </summary>
        public static void old_save(Entity.Movimento_OS o, UnitOfWork unitOfWork = default(UnitOfWork))
        {
            // Same flow as save, but it always validates custom data, and the registration date is
            // compared literally to 1900-01-01.
            var codigoOs = o.Codigo_OS;
            o.setSaveProperties();
            if (o.Ide.Equals(Guid.Empty)) o.Ide = Guid.NewGuid();
            if (o.Cadastro_Data.Equals(new DateTime(1900,1,1))) o.Cadastro_Data = DateTime.Now;
            try
            {
                isValid(o, true);
                // The next code is taken through unitOfWork when one is given, so the counter
                // change joins that transaction.
                if (o.Codigo_OS == 0) o.Codigo_OS = FilialBLL.linq_upLastCodigo_OS(unitOfWork);
                isValidCodigoOS(o);

                // With a unit of work, the lookup and the write use its context and join its
                // transaction. Commit is left to the caller, as saveToBridge does.
                if (unitOfWork != null)
                {
                    if (linq.Find(unitOfWork.Context, o.Ide) == null) linq.Add(o, unitOfWork.Context);
                    else linq.Update(o, unitOfWork.Context);
                    return;
                }
                
                if (linq.Find(o.Ide) == null) linq.Add(o);
                else linq.Update(o);
            }
            catch(Exception)
            {
                o.Codigo_OS = codigoOs;
                throw;
            }
        }
        /// <summary>
        /// Soft delete: sets Status to -1 on the matching row and removes nothing. An empty Ide
        /// returns without touching the database. Open-order counting and getByCodigoOS exclude
        /// Status -1.
        /// </summary>
        public static void del(Guid ideMovimentoOs)
        {
            if (ideMovimentoOs.isEmpty()) return;
            var db = new DAL.Movimento_OSDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Status) ?? "";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Enumerators.Registro.Status)(-1)).toInt() ),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideMovimentoOs )
            };
            db.updateField();
        }
        /// <summary>
        /// Decision table: in a sync bridge session with a stored code of zero, or outside sync
        /// bridge with an object code of zero, a new code is taken. In sync bridge with a non-zero
        /// stored code, that code overwrites the object's. For example, object code 57 and stored
        /// code 12 give 12. Otherwise the code is unchanged.
        /// </summary>
        public static void genCodigoOsSql(Entity.Movimento_OS o)
        {
            var movOsDb = getOnlyMovimentoOs(o.Ide);
            // The stored row is read even outside sync bridge, where only the object's own code
            // decides.
            if ((Entity.Login.get.IsSyncBridge && movOsDb.Codigo_OS.isZero()) | (!Entity.Login.get.IsSyncBridge && o.Codigo_OS.isZero()))
                o.Codigo_OS = FilialBLL.upLastCodigoOs(0);
            else if (Entity.Login.get.IsSyncBridge)
                o.Codigo_OS = movOsDb.Codigo_OS;
        }
        /// <summary>
        /// Matches rows of any Status, soft-deleted ones included.
        /// </summary>
        public static bool hasAnyByTipo(Guid tipoIde)
        {
            return linq.Get(i => i.OS_Tipo__Ide.Equals(tipoIde)).Any();
        }
        /// <summary>
        /// Open means Status is not -1 and Fechada is false.
        /// </summary>
        public static int countTotalOsEmAberto()
        {
            var db = new DAL.Movimento_OSDAL();
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)}) AND ({SqlFilter.equal(() => db.tbl.Fechada)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Enumerators.Registro.Status)(-1)).toInt() ),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechada), SqlDbType.Bit, false)
            };
            return db.count();
        }
        /// <summary>
        /// Despite the parameter name, the match is on the situation Ide. Rows of any Status count.
        /// </summary>
        public static bool hasAnyBySituacao(Guid tipoIde)
        {
            return linq.Get(i => i.OS_Situacao__Ide.Equals(tipoIde)).Any();
        }
        /// <summary>
        /// Same decision table as genCodigoOsSql, but read through the unit of work's context. A
        /// missing row counts as code 0 through the empty-entity fallback. unitOfWork must not be
        /// null.
        /// </summary>
        public static void genCodigoOS(Entity.Movimento_OS o, UnitOfWork unitOfWork)
        {
            if ((Entity.Login.get.IsSyncBridge && (linq.Find(unitOfWork.Context, o.Ide) ?? new Entity.Movimento_OS()).Codigo_OS == 0) | (!Entity.Login.get.IsSyncBridge && o.Codigo_OS == 0))
                o.Codigo_OS = FilialBLL.linq_upLastCodigo_OS(unitOfWork);
            else if (Entity.Login.get.IsSyncBridge)
                o.Codigo_OS = (linq.Find(unitOfWork.Context, o.Ide) ?? new Entity.Movimento_OS()).Codigo_OS;
        }
        /// <summary>
        /// Order: permission, load the situation, validate, change the object in memory, write,
        /// log. Validation receives the Ide of the loaded situation, not the argument.
        /// </summary>
        public static void fechar(Entity.Movimento movimento, Guid ideSituacaoFechamento, DateTime dataFechamento)
        {
            var movimentoOs = movimento.Movimento_OS;
            CommonBLL.valPermissao(Entity.Tela.Fechar_OS, Tipo.Permitir);
            var fechamento = OS_SituacaoBLL.get(ideSituacaoFechamento);
            validFecharOS(movimento, fechamento.Ide, dataFechamento);
            
            // These changes happen only after validation passes. If the update below throws, the
            // object stays marked closed in memory.
            movimentoOs.Fechada = true;
            movimentoOs.Data_Conclusao = dataFechamento;
            movimentoOs.OS_Situacao = fechamento;

            updateOsFecharOuReabrir(movimento);
            LogBLL.save(Tipo.Gravar, string.Format("Fechou O.S. {0} da sequência {1}", movimentoOs.Codigo_OS, movimento.Sequencia), Entity.Tela.Fechar_OS, Entity.Login.get.User, movimentoOs.Ide);
        }

        /// <summary>
        /// Writes only Fechada, Data_Conclusao and OS_Situacao__Ide for the row with this Ide. All
        /// other columns stay as stored. OS_Situacao must not be null.
        /// </summary>
        private static void updateOsFecharOuReabrir(Entity.Movimento movimento)
        {
            var db = new DAL.Movimento_OSDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Fechada)},
                              {SqlFilter.equalOnlyField(() => db.tbl.Data_Conclusao)},
                              {SqlFilter.equalOnlyField(() => db.tbl.OS_Situacao__Ide)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, movimento.Movimento_OS.Ide ),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechada), SqlDbType.Bit, movimento.Movimento_OS.Fechada),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Conclusao), SqlDbType.DateTime, movimento.Movimento_OS.Data_Conclusao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OS_Situacao__Ide), SqlDbType.UniqueIdentifier, movimento.Movimento_OS.OS_Situacao.Ide)
            };
            db.updateField();
        }
        /// <summary>
        /// Mirror of fechar: the conclusion date goes back to Tool.getDefaultDateTime, and the
        /// reopening situation replaces the closing one.
        /// </summary>
        public static void reabrir(Entity.Movimento movimento, Guid ideSituacaoReabertura)
        {
            var movimentoOs = movimento.Movimento_OS;
            CommonBLL.valPermissao(Entity.Tela.Reabrir_OS, Tipo.Permitir);
            var situacaoReabertura = OS_SituacaoBLL.get(ideSituacaoReabertura);
            validReaberturaOS(movimento, situacaoReabertura.Ide);

            movimentoOs.Fechada = false;
            movimentoOs.Data_Conclusao = Tool.getDefaultDateTime();
            movimentoOs.OS_Situacao = situacaoReabertura;

            updateOsFecharOuReabrir(movimento);
            LogBLL.save(Tipo.Gravar, string.Format("Reabriu O.S. {0} da sequência {1}", movimentoOs.Codigo_OS, movimento.Sequencia), Entity.Tela.Reabrir_OS, Entity.Login.get.User, movimentoOs.Ide);
        }

        //===================================
        // Informations
        //===================================
        public static bool isFechadaDb(Entity.Movimento_OS obj) => getOnlyMovimentoOs(obj.Ide).Fechada;
        /// <summary>
        /// Repository-based form. A missing row reads as an empty entity, so the result is false.
        /// </summary>
        [Obsolete("Migrado para o isFechadaDb que está em Sql.")]
        public static bool old_isFechadaDB(Entity.Movimento_OS o, UnitOfWork unitOfWork = null)
        {
            var mov = unitOfWork != null ? linq.Find(unitOfWork.Context,o.Ide) ?? new Entity.Movimento_OS() 
                : linq.Find(o.Ide) ?? new Entity.Movimento_OS();
            return mov.Fechada;
        }
        /// <summary>
        /// Counts rows whose Data_Alteracao lies inside the bridge sync window, both ends
        /// inclusive.
        /// </summary>
        public static int countMovimentoOS()
        {
            return linq.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate &&
                                         i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).Count();
        }
        /// <summary>
        /// Returns one page of the same window, ordered by Data_Alteracao and sliced by
        /// BridgeBLL.SKIP and TAKE.
        /// </summary>
        public static List<Entity.Movimento_OS> listByBridge()
        {
            Expression<Func<Entity.Movimento_OS, bool>> p = null;
            p = i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate &&
                                         i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate;
            return linq.Get(p).OrderBy(i => i.Data_Alteracao).Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList();
        }
        /*=========================*/
        /*     END OS BRIDGE       */
        /************************ */
        public static List<Entity.Movimento> listHistoricoSQL(string orderby, int skip, int take, Guid cliente = default(Guid), string campo1 = "")
        {
            // Column and join lists come from MovimentoDR's history helpers. Only the filter and
            // the ordering vary per call.
            var tbl = new DAL.DataRecords.MovimentoDR();
            string cols = tbl.allFieldsForHistoricoOS();
            string join = tbl.joinForHistoricoOS();
            string where;
            var param = new List<SqlParameter>();
            // A client filter takes precedence. campo1 is used only when no client Ide is given,
            // and only one of the two filters applies.
            if (!cliente.isEmpty())
            {
                where = SqlFilter.equal(() => tbl.Cli_ForDR.Ide) ?? "";
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Cli_ForDR.Ide), SqlDbType.UniqueIdentifier, cliente));
            }
            else
            {
                where = SqlFilter.equal(() => tbl.Movimento_OSDR.Campo1) ?? "";
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Movimento_OSDR.Campo1), SqlDbType.VarChar, campo1));
            }
            // Without an explicit ordering, the newest Cadastro_Data comes first.
            var order = !string.IsNullOrEmpty(orderby) ? orderby : SqlOrderBy.descending(() => tbl.Movimento_OSDR.Cadastro_Data) ?? "";
            return new DAL.MovimentoDAL().listJoinOS(cols, join, where, order, skip, take, param);
        }
        /// <summary>
        /// The repository call updates the sequence and status of this record.
        /// </summary>
        public static void upMovimento_OSEstacao(Entity.Movimento_OS o)
        {
            linq.upSequenciaAndStatus(o);
        }
        /// <summary>
        /// Loads the row together with its type, situation, registering employee and altering
        /// employee. The joins are INNER, so the row appears only when all four references resolve.
        /// FunCadOS and FunAltOS keep the two joins on the employee table apart.
        /// </summary>
        public static Entity.Movimento_OS get(Guid ide)
        {
            try
            {
                var db = new DAL.Movimento_OSDAL();
                db.select = db.tbl.allFields() + ", " + db.tbl.OS_TipoDR.allFields() + ", " + db.tbl.OS_SituacaoDR.allFields() + ", " + db.tbl.Cadastro_FuncionarioDR.allFields("FunCadOS") + ", " + db.tbl.Alteracao_FuncionarioDR.allFields("FunAltOS");
                db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.OS_TipoDR.TABLE_ALIAS, () => db.tbl.OS_Tipo__Ide, () => db.tbl.OS_TipoDR.Ide, db.tbl.TABLE_ALIAS)}
                             {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.OS_SituacaoDR.TABLE_ALIAS, () => db.tbl.OS_Situacao__Ide, () => db.tbl.OS_SituacaoDR.Ide, "")}
                             {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cadastro_FuncionarioDR.TABLE_ALIAS, () => db.tbl.Cadastro_Funcionario__Ide, () => db.tbl.Cadastro_FuncionarioDR.Ide, "", null, "FunCadOS")}
                             {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Alteracao_FuncionarioDR.TABLE_ALIAS, () => db.tbl.Alteracao_Funcionario__Ide, () => db.tbl.Alteracao_FuncionarioDR.Ide, "", null, "FunAltOS")}";
                db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide )
                };

                var it = db.getJoin();
                return it;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Plain column read with no joins, used by the closed check and code generation where the
        /// related data is not needed.
        /// </summary>
        public static Entity.Movimento_OS getOnlyMovimentoOs(Guid ideMovimentoOs)
        {
            var db = new DAL.Movimento_OSDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideMovimentoOs)
            };
            return db.get();
        }
        /// <summary>
        /// Returns an empty entity instead of null, so callers test Ide for Guid.Empty.
        /// </summary>
        public static Entity.Movimento_OS getLinq(Guid ide)
        {
            return linq.Find(ide) ?? new Entity.Movimento_OS();
        }
        /// <summary>
        /// Preenche o objeto Movimento e o objeto Movimento_OS caso o mesmo exista, caso contrário, somente o Movimento será preenchido.
        /// </summary>
        public static Entity.Movimento getByCodigoOS(int filial, int codigoOS)
        {
            // This instance is replaced by the result of MovimentoBLL.fill.
            var obj = new Entity.Movimento();
            
            var dal = MovimentoBLL.createDalForMovimentoComplete();
            // The INNER join keeps only movements that have a linked service-order row.
            dal.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, dal.tbl.Movimento_OSDR.TABLE_ALIAS, () => dal.tbl.Movimento_OS__Ide, () => dal.tbl.Movimento_OSDR.Ide, "");
            // A code is matched within a branch, only for SAIDA movements, and rows soft-deleted
            // with Status -1 are excluded.
            dal.where = $@"{SqlFilter.equal(() => dal.tbl.Filial__Codigo)} AND
                          {SqlFilter.equal(() => dal.tbl.Movimento_OSDR.Codigo_OS)} AND
                          {SqlFilter.equal(() => dal.tbl.Tipo)} AND
                          {SqlFilter.notEqual(() => dal.tbl.Status)}";
            dal.param.AddRange(new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Movimento_OSDR.Codigo_OS), SqlDbType.Int, codigoOS),
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Tipo), SqlDbType.VarChar, Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Status), SqlDbType.Int, ((Enumerators.Registro.Status)(-1)).toInt())
            });
            obj = MovimentoBLL.fill(dal.getJoin());
            return obj;
        }
    }
}
