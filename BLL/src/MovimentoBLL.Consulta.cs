using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
using Entity;
using DAL;
using Util.Exceptions;
using System.Data.SqlClient;
using System.Data;
using static Entity.Movimento;

using DALCore;
using DALCore.Databases.SqlRecords;
using _DALFilter = DALCore.Databases.SqlRecords.SqlFilter;
using static Entity.Movimento._Filtro;
namespace BLL
{
    public partial class MovimentoBLL
    {
        public static Entity.Movimento getByReferenceIfood(string referenceIfood)
        {
            var obj = new Entity.Movimento();
            if (referenceIfood.isNotEmpty())
            {
                var db = createDalForMovimentoComplete();
                db.where = $@"({_DALFilter.equal(() => db.tbl.ReferenceIfood)})";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ReferenceIfood),
                    SqlDbType.VarChar, referenceIfood));
                obj = db.getJoin();
            }
            return obj;
        }
        /// <summary>
        /// The movement header alone, enough to add an item to it from the mobile app; a deleted
        /// movement comes back empty.
        /// </summary>
        public static Entity.Movimento getToAddiItemDroid(Guid ide)
        {
            var db = new MovimentoDAL();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Ide)}) AND
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            return db.get() ?? new Entity.Movimento();
        }
        /// <summary>
        /// The movement of this iFood order loaded in full (items, payments, table), or an empty
        /// movement when there is none.
        /// </summary>
        public static Entity.Movimento getByReferenceIfoodWithFill(string referenceIfood)
        {
            return fill(getByReferenceIfood(referenceIfood) ?? new Entity.Movimento());
        }

        /// <summary>
        /// Open (not effected, not deleted) movements of one kind in the logged branch, for the
        /// home screen cards.
        /// </summary>
        private static int countEmAbertoByTipo(TIPO_MOVIMENTO tipo)
        {
            var db = new MovimentoDAL();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Tipo)}) AND ({_DALFilter.equal(() => db.tbl.Efetivado)}) AND
                          ({_DALFilter.equal(() => db.tbl.Filial__Codigo)}) AND ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, false),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            return db.count();
        }

        public static int countTotalVendasEmAberto() => countEmAbertoByTipo(TIPO_MOVIMENTO.SAIDA);

        public static int countContagemEmAberto() => countEmAbertoByTipo(TIPO_MOVIMENTO.CONTAGEM);

        public static Entity.Movimento getAndValidMovimento(Guid ide, bool complete = false)
        {
            var obj = complete ? MovimentoBLL.get(ide) : MovimentoBLL.getToAddiItemDroid(ide);
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o movimento selecionado.");
            return obj;
        }
        public static Entity.Movimento getMDFe(Guid ide)
        {
            var obj = get(ide);
            obj.MovMDFe = MovimentoMDFeBLL.listByMovimento(obj.Ide, true);
            return obj;
        }
        public static List<Entity.Movimento> getByTransferencia(Guid transferenciaIde)
        {
            var objs = new List<Entity.Movimento>();
            if (transferenciaIde.isNotEmpty())
            {
                var db = createDalForMovimentoComplete();
                db.where = $@"{_DALFilter.equal(() => db.tbl.Transferencia__Ide)} AND
                              {_DALFilter.notEqual(() => db.tbl.Status)}";
                db.param.AddRange(new List<SqlParameter>
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Transferencia__Ide), SqlDbType.UniqueIdentifier, transferenciaIde),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)_FiltrarPorStatus.Todos).toInt())
                });
                objs = db.listJoin();
                objs.ForEach(i => i = MovimentoBLL.fill(i));
            }
            return objs;
        }
        public static List<Entity.Movimento> listMovimentosWithComandas(Movimento_Mesa obj)
        {
            var db = new MovimentoDAL();
            List<int> lstStatusMesas = new List<int>
            {
                Movimento_Mesa.STATUS_MESA.ABERTA.toInt(),
                Movimento_Mesa.STATUS_MESA.CHAMANDO_GARCOM.toInt()
            };

            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.Movimento_MesaDR.allFields()},
                           {db.tbl.Movimento_MesaDR.MesaDR.allFields()}";
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide)}";
            db.where = $@"{_DALFilter.equal(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide)} AND 
                          {_DALFilter.inForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, lstStatusMesas)}";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.listJoinMovimentosWithComandas();
        }
        public static Entity.Movimento get(int filial, int sequencia)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Filial__Codigo)}) AND
                          ({_DALFilter.equal(() => db.tbl.Sequencia)}) AND 
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)_FiltrarPorStatus.Todos).toInt())
            });
            return MovimentoBLL.fill(db.getJoin());
        }
        /// <summary>
        /// The complete movement of this Ide (items, table, payments), read again from the
        /// database; a deleted one is not returned (getOnlyMovimentoMesmoApagado reads those).
        /// </summary>
        public static Entity.Movimento get(Guid ide)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Ide)}) AND
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            });
            return MovimentoBLL.fill(db.getJoin());
        }
        public static Entity.Movimento getSaida(int filial, int sequencia)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Filial__Codigo)}) AND
                          ({_DALFilter.equal(() => db.tbl.Sequencia)}) AND 
                          ({_DALFilter.equal(() => db.tbl.Tipo)}) AND 
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)_FiltrarPorStatus.Todos).toInt())
            });
            return MovimentoBLL.fill(db.getJoin());
        }
        public static Entity.Movimento getSaida(int id)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Id)}) AND 
                          ({_DALFilter.equal(() => db.tbl.Tipo)}) AND 
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Id), SqlDbType.Int, id),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)_FiltrarPorStatus.Todos).toInt())
            });
            return MovimentoBLL.fill(db.getJoin());
        }
        /// <summary>
        /// The PDV's arrows: the movement of this branch and operation just before (anterior) or
        /// after (próximo) the given Id, read complete. From a new sale (Id 0) the one before is
        /// the last movement.
        /// </summary>
        public static Entity.Movimento loadMovimentoAnterior(int filial, int id, int operacao) => loadMovimentoVizinho(filial, id, operacao, false);
        public static Entity.Movimento loadProximoMovimento(int filial, int id, int operacao) => loadMovimentoVizinho(filial, id, operacao, true);

        private static Entity.Movimento loadMovimentoVizinho(int filial, int id, int operacao, bool proximo)
        {
            var db = new MovimentoDAL();
            db.field = (proximo ? "MIN(" : "MAX(") + SqlField.tableAndField(() => db.tbl.Id) + ")";
            db.where = $@"({_DALFilter.equal(() => db.tbl.Filial__Codigo)}) AND
                          ({_DALFilter.equal(() => db.tbl.Operacao__Codigo)}) AND
                          ({(proximo ? _DALFilter.greater(() => db.tbl.Id) : _DALFilter.less(() => db.tbl.Id))}) AND
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Operacao__Codigo), SqlDbType.Int, operacao),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Id), SqlDbType.Int, !proximo && id == 0 ? int.MaxValue : id),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            int vizinho = db.execScalar().toInt();
            if (vizinho == 0) throw new ExceptionFP(proximo ? "Não há movimento posterior" : "Não há movimento anterior");

            var dbMov = createDalForMovimentoComplete();
            dbMov.where = $@"({_DALFilter.equal(() => dbMov.tbl.Id)})";
            dbMov.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => dbMov.tbl.Id), SqlDbType.Int, vizinho));
            return MovimentoBLL.fill(dbMov.getJoin());
        }
        public static Entity.Movimento getEntrada(int filial, int sequencia)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Filial__Codigo)}) AND
                          ({_DALFilter.equal(() => db.tbl.Sequencia)}) AND 
                          ({_DALFilter.equal(() => db.tbl.Tipo)}) AND 
                          ({_DALFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, TIPO_MOVIMENTO.ENTRADA.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)_FiltrarPorStatus.Todos).toInt())
            });
            return MovimentoBLL.fill(db.getJoin());
        }
        public static Entity.Movimento getOnlyMovimentoMesmoApagado(Guid ideMovimento)
        {
            var db = new MovimentoDAL();
            db.where = $@"({_DALFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideMovimento)
            };
            return db.get();
        }
        public static Entity.Movimento getMovimentoByContagemEstoque(Guid ideMovimento)
        {
            var db = new MovimentoDAL();
            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.Funcionario_Efetivacao_EstoqueDR.allFields("AbertoPor")},
                           {db.tbl.VendedorDR.allFields("EfetivadoPor")}";
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, db.tbl.TABLE_ALIAS, aliasForeignKey: "AbertoPor")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Funcionario_Efetivacao_EstoqueDR.TABLE_ALIAS, () => db.tbl.Efetivado_Por__Ide, () => db.tbl.Funcionario_Efetivacao_EstoqueDR.Ide, aliasForeignKey: "EfetivadoPor")}
                        ";
            db.where = $@"({_DALFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideMovimento)
            };
            return db.getJoinContagemEstoque();
        }
        public static Entity.Movimento getMovimentoLightToGourmet(Guid ide, bool carregarItens = true)
        {
            var objMovimento = get(ide);
            objMovimento.Items_Carregados = carregarItens;
            return loadProdutosToGourmet(objMovimento);
        }

        public static Entity.Movimento getLastByTransferencia__Ide(Guid transfIde)
        {
            var tbl = new DAL.DataRecords.MovimentoDR();
            var columns = $"{tbl.allFields()}, " + $"{tbl.NFeDR.allFields()}";
            var join = $"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, tbl.NFeDR.TABLE_ALIAS, () => tbl.NFe_Identificador, () => tbl.NFeDR.Ide, tbl.TABLE_ALIAS)}" ?? "";
            var where = $"({SqlFilter.equal(() => tbl.Transferencia__Ide)}) AND " + $"({SqlFilter.equal(() => tbl.Tipo)})";
            var order = $"{SqlOrderBy.descending(() => tbl.Data)}";
            var param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => tbl.Transferencia__Ide), SqlDbType.UniqueIdentifier, transfIde),
                SqlDbParameter.create(SqlFilter.get(() => tbl.Tipo), SqlDbType.VarChar, ((char)TIPO_MOVIMENTO.SAIDA).ToString())
            };

            return new DAL.MovimentoDAL().getJoinNF(columns, join, where, param, order);
        }
    }
}
