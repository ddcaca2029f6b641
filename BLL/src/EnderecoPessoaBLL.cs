/*
 * Implements business rules and data access for person addresses on top of EnderecoPessoaDAL. save
 * validates an address, stamps its change time and then inserts or updates it depending on whether
 * its Ide already exists. Deletion depends on Login.get.BridgeOn: when it is off the row is
 * physically removed, and when it is on the row is marked Apagado and saved again, so the change
 * is picked up by the DataAlteracao-based sync queries. Read queries hide Apagado rows, while the
 * bridge count and paging queries do not. The last two helpers attach an incoming address to a
 * client or movement in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

using DAL;
using Util;
using Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;

using Entity;
using DAL.DataRecords;
using static Entity.EnderecoPessoa;
using DALCore.Databases;

using System.Linq.Expressions;

namespace BLL
{
    /// <summary>
    /// Static facade. Each method builds its own EnderecoPessoaDAL, so no state is shared between
    /// calls.
    /// </summary>
    public class EnderecoPessoaBLL
    {
        /// <summary>
        /// Full validation used by save. It requires the key and the owning person, then runs the
        /// same city/UF check used for additions.
        /// </summary>
        public static void isValid(Entity.EnderecoPessoa obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Pessoa__Ide.isEmpty()) throw new ExceptionFP("Pessoa do endereço é obrigatória.");
            isValidAdd(obj);
        }

        public static void isValidAdd(Entity.EnderecoPessoa obj)
        {
            if (obj.Cidade.isEmpty() || obj.Uf.isEmpty()) throw new ExceptionFP("Cidade e UF são campos obrigatórios.");
        }

        /// <summary>
        /// Blocks deletion while any movement references this address, either as its delivery
        /// address or as its billing address.
        /// </summary>
        public static void isValidDelete(Guid pk)
        {
            if (MovimentoBLL.hasAnyByEntregaEndereco__Ide(pk) || MovimentoBLL.hasAnyByCobrancaEndereco__Ide(pk)) throw new ExceptionFP("Não é possível apagar o endereço pois há movimentos relacionados.");
        }

        public static void isValidSelecionar(Entity.EnderecoPessoa obj)
        {
            if (obj.Inativo) throw new ExceptionFP("Não é possível selecionar endereços inativos.");
        }

        /// <summary>
        /// Looks up the Ide without the Status filter that get uses. A row already marked Apagado
        /// still counts as existing, so save updates that row instead of inserting a duplicate key.
        /// </summary>
        public static bool valNotExists(Entity.EnderecoPessoa obj)
        {
            var db = new EnderecoPessoaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }

        public static void save(Entity.EnderecoPessoa obj)
        {
            // When the bridge is off, an incoming Apagado status becomes a physical delete and
            // skips validation entirely.
            if (!Login.get.BridgeOn && obj.Status.isApagado())
            {
                del(obj.Ide);
                return;
            }

            // The Guid is generated before validation, so a new address passes the Ide check in
            // isValid.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);

            // Sync imports keep the DataAlteracao they already carry. Every other save refreshes
            // it, so the row falls inside the next bridge date range.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            var db = new EnderecoPessoaDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        public static void del(Guid pk)
        {
            isValidDelete(pk);
            // Without the bridge the row is removed for good. With the bridge the method falls
            // through to a soft delete.
            if (!Login.get.BridgeOn)
            {
                var db = new EnderecoPessoaDAL();
                db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
                db.del();
                return;
            }

            // get excludes Apagado rows. The record is reloaded, flagged Apagado and passed back
            // through save, which takes the update path because BridgeOn is set.
            var obj = get(pk);
            obj.Status = Registro.Status.Apagado.toInt();
            BLL.EnderecoPessoaBLL.save(obj);
        }

        public static void delAll() => new EnderecoPessoaDAL().delAll();

        public static Entity.EnderecoPessoa get(Guid pk)
        {
            var db = new EnderecoPessoaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };

            return db.get();
        }

        public static List<Entity.EnderecoPessoa> list(List<Guid> ideEnderecoPessoa)
        {
            var db = new EnderecoPessoaDAL();
            // The id list goes to SqlFilter.inForGuid, and only the Status value is passed as a
            // parameter.
            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Ide, ideEnderecoPessoa) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            return db.list();
        }

        public static List<Entity.EnderecoPessoa> listByCliFor(Guid clienteIde, TIPO_ENDERECO tipoEndereco)
        {
            var db = new EnderecoPessoaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Pessoa__Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pessoa__Ide), SqlDbType.UniqueIdentifier, clienteIde), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            if (!tipoEndereco.Equals(TIPO_ENDERECO.TODOS))
            {
                db.where += " AND (" + SqlFilter.notEqual(() => db.tbl.Descricao) + ")";
                if (tipoEndereco.Equals(EnderecoPessoa.TIPO_ENDERECO.PRINCIPAL)) db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), SqlDbType.VarChar, EnderecoPessoa.TIPO_ENDERECO.ENTREGA.toStringDescription()));
                else if (tipoEndereco.Equals(EnderecoPessoa.TIPO_ENDERECO.ENTREGA)) db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), SqlDbType.VarChar, EnderecoPessoa.TIPO_ENDERECO.PRINCIPAL.toStringDescription()));
            }

            return db.list();
        }

        public static int countEnderecoPessoa()
        {
            var db = new EnderecoPessoaDAL();
            // The between filter uses the suffixed parameter names IN and FN for the start and end
            // of BridgeBLL.DateRangeToSync. There is no Status filter, so soft-deleted rows are
            // counted too.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate), SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate) };
            return db.count();
        }

        public static List<Entity.EnderecoPessoa> listByBridge()
        {
            var db = new EnderecoPessoaDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate), SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate) };
            // Ordering by Id keeps pages stable between calls while BridgeBLL.SKIP and TAKE
            // advance through the result.
            db.orderby = SqlField.onlyField(() => db.tbl.Id) ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }

        public static void addEnderecoPrincipalOrConfiguraEnderecoEntrega(Entity.Movimento movimento, Entity.EnderecoPessoa endereco)
        {
            // The incoming address becomes the principal address in three cases: the current
            // principal is blank after special characters are removed, it reports
            // isLogradouroCompletoAndBairroIsEmpty, or it matches the incoming address.
            if (!(!movimento.Cli_For.EnderecoPrincipal.getEnderecoCompletoForValidate().removeCaracteresEspeciais().isEmpty() && !movimento.Cli_For.EnderecoPrincipal.isLogradouroCompletoAndBairroIsEmpty()) || movimento.Cli_For.EnderecoPrincipal.isMesmoEndereco(endereco))
                movimento.Cli_For.EnderecoPrincipal = endereco;
            else {
                // The stored addresses are loaded only when the in-memory list is empty, so
                // addresses already gathered in memory are not replaced.
                if (movimento.Cli_For.Enderecos.Any() == false)
                    movimento.Cli_For.Enderecos = listByCliFor(movimento.Cli_For.Ide, TIPO_ENDERECO.TODOS);

                // An equivalent stored address is reused, keeping its Ide, so the movement points
                // at the existing record instead of a duplicate.
                endereco = movimento.Cli_For.Enderecos.FirstOrDefault(i => i.isMesmoEndereco(endereco)) ?? endereco;
                movimento.EnderecoEntrega = endereco;

                // After the substitution above, this check adds the address only when no
                // equivalent entry was found.
                if (movimento.Cli_For.Enderecos.Any(i => i.isMesmoEndereco(endereco)) == false)
                    movimento.Cli_For.Enderecos.Add(endereco);
            }
        }

        /// <summary>
        /// Uses the same rule as the movement variant for replacing the principal address, but sets
        /// no delivery address.
        /// </summary>
        public static void addEnderecoPrincipalIfEmpty(Entity.Cli_For cliente, Entity.EnderecoPessoa endereco)
        {
            if (!(!cliente.EnderecoPrincipal.getEnderecoCompletoForValidate().removeCaracteresEspeciais().isEmpty() && !cliente.EnderecoPrincipal.isLogradouroCompletoAndBairroIsEmpty()) || cliente.EnderecoPrincipal.isMesmoEndereco(endereco))
                cliente.EnderecoPrincipal = endereco;
            else {
                if (cliente.Enderecos.Any() == false)
                    cliente.Enderecos = listByCliFor(cliente.Ide, TIPO_ENDERECO.TODOS);

                endereco = cliente.Enderecos.FirstOrDefault(i => i.isMesmoEndereco(endereco)) ?? endereco;
                // The address is appended only when the list is still empty after loading. A
                // client that already has stored addresses gets nothing added.
                if (cliente.Enderecos.Any() == false) cliente.Enderecos.Add(endereco);
            }
        }
    }
}
