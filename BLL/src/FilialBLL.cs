/*
 * Holds the business rules for branch (Filial) records: validation before saving, insert-or-update
 * together with partners and logo, deletion, counter increments for fiscal documents, OS codes and
 * sequences, lookups, paged listings and Bridge synchronisation. Most database work goes through
 * FilialDAL by setting its where, field and param members and then calling one query method.
 * Parameter names come from SqlFilter.get on the same column expressions used to build the filter
 * text, so the two stay paired. Methods ending in Transaction wrap their work in DbHelper.get
 * BeginTransaction and Commit, and on any exception they roll back and rethrow. Many methods read
 * the logged-in session through Entity.Login.get, both for the default branch code and for the
 * IsSyncBridge and ModoBridge flags that turn checks or counters off.
 */
using DAL;
using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using DevExpress.XtraPrinting;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Util;
using Util.Exceptions;
using Util.Extensions;
using DAL.Repositorys;
using System.Linq.Expressions;
using System.Data.SqlClient;
using Entity.Configs;
using BLL.Configs;
using BLL.PlugNotas;
using DevExpress.Data;
using System.Xml.Serialization;

namespace BLL
{
    /// <summary>
    /// Every member is static and the class keeps no fields. Each call builds its own FilialDAL or
    /// FilialRepository, so no query state carries over between calls.
    /// </summary>
    public class FilialBLL
    {
        /// <summary>
        /// Throws ExceptionFP for the first rule that fails and returns normally when all pass.
        /// With create set to true it skips the city, QR code and Bridge password checks that apply
        /// on later edits. With firstSyncBridge set to true it skips the city/UF checks and the bot
        /// checks. The two print-layout checks at the end run in every mode.
        /// </summary>
        public static void isValid(Filial o, bool create = false, bool firstSyncBridge = false)
        {
            // Valida é eh um valor inteiro.
            var cryptoSenha = -1;
            // When the parse fails, TryParse writes 0 over the -1, so a non-numeric password
            // reaches the zero check further down. For example "12a4" gives 0 and "1234" gives
            // 1234.
            int.TryParse(o.CryptoSenhaBridge, out cryptoSenha);

            // Zero is tested before the range so that an unfilled code gets the required-field
            // message instead of the 1 to 99 message. A code of 100 or -3 fails the range check.
            if (o.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório");
            if (o.Codigo < 1 || o.Codigo > 99)
                throw new ExceptionFP("Código deve ser entre 1 e 99");
            if (o.Nome.isEmpty())
                throw new ExceptionFP("Nome filial é obrigatório");
            if (!create)
            {
                // City and UF are required only outside a Bridge session and not on the first
                // Bridge sync. The pair must also resolve through CidadesBLL.get, and any pair for
                // which it yields Cod_Cidade zero is rejected.
                if (!Entity.Login.get.IsSyncBridge && !firstSyncBridge)
                {
                    if (o.Cidade.isEmpty())
                        throw new ExceptionFP("Cidade da filial é obrigatório");
                    if (o.UF.isEmpty())
                        throw new ExceptionFP("UF da filial é obrigatório");
                    if (CidadesBLL.get(o.UF, o.Cidade).Cod_Cidade.isZero())
                        throw new ExceptionFP("Cidade da filial não encontrada na tabela IBGE");
                }

                // The NFC-e QR code size has a floor of 96, so 95 fails and 96 passes.
                if(o.NFCe_Tam_QrCode < 96)
                    throw new ExceptionFP("Tamanho do QrCode não pode ser menor que 96");

                // Both password checks apply only when a value is present. It must be exactly four
                // characters long and parse to a non-zero integer: "1234" passes, "123" fails on
                // length and "abcd" fails on format.
                if(o.CryptoSenhaBridge.isNotEmpty() && o.CryptoSenhaBridge.Length != 4)
                    throw new ExceptionFP("A senha Bridge deve conter 4 dígitos");

                if(o.CryptoSenhaBridge.isNotEmpty() && cryptoSenha.isZero())
                    throw new ExceptionFP("Formato incorreto da senha Bridge");
            }

            if (!firstSyncBridge)
            {
                if (!Entity.Login.get.IsSyncBridge)
                {
                    // The start-of-month setting is stored as an enum value and is exempt from the
                    // positive-period check. Any other period value must be greater than zero.
                    if (!o.Bot_Periodo.Equals((int)Filial.BOT_PERIODO.todo_inicio_do_mes))
                    {
                        if (o.Bot_Periodo.isLessThanEqualToZero())
                            throw new ExceptionFP("Período de envio do bot inválido");
                    }

                    // With the start-of-month setting, the pending-items window is capped at 30,
                    // so 31 is rejected.
                    if (o.Bot_Periodo.Equals((int)Filial.BOT_PERIODO.todo_inicio_do_mes) && o.BotVerificaPendencias > 30)
                        throw new ExceptionFP("Período de pendências não pode ser maior que 30 para periodicidade 'todo início de mês'");

                    // For any positive period the pending-items window cannot exceed it. For
                    // example, Bot_Periodo 7 allows BotVerificaPendencias up to 7, and 8 is
                    // rejected.
                    if (o.Bot_Periodo.isGreaterThanZero() && o.BotVerificaPendencias > o.Bot_Periodo)
                        throw new ExceptionFP("Período de pendências não pode ser maior que a periodicidade do bot");

                    // An active bot needs the branch e-mail plus the accountant's e-mail and name.
                    // Like the other bot rules, this is checked only outside Bridge sessions and
                    // not on the first sync.
                    if (o.Bot_Ativo && (o.Email.isEmpty() || o.Contador_Email.isEmpty() || o.Contador_Nome.isEmpty()))
                         throw new ExceptionFP("Para ativar o bot é preciso preencher o e-mail e nome da contabilidade e da filial");
                }
            }

            // Choosing the HTML print model for NFC-e, or the HTML summary model for CF-e,
            // requires a layout whose Ide is filled. These checks ignore the create and Bridge
            // flags.
            if(o.NFCe_ModeloImpressao.Equals((int)Filial.MODELO_IMPRESSAO_NFCE.DANFCE_HTML) && o.LayoutImpressaoNfce.Ide.isEmpty())
                throw new ExceptionFP("É necessário informar o modelo de layout para impressão de NFCe.");

            if (o.CFeModeloImpressao.Equals((int)Filial.MODELO_IMPRESSAO_CFE.CFE_NORMAL_RESUMIDO_HTML) && o.LayoutImpressaoCfe.Ide.isEmpty())
                throw new ExceptionFP("É necessário informar o modelo de layout para impressão de CFe.");
        }

        /// <summary>
        /// Runs CommonBLL.verifBlockedByModoBridge first, then rejects a code that already has a
        /// row. This makes create an insert-only path, unlike save, which updates when the row
        /// exists.
        /// </summary>
        public static void isValidCreateFilial(Filial filial)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (valExists(filial.Codigo))
                throw new ExceptionFP("Filial já existe.");
        }

        /// <summary>
        /// Matches on Codigo alone. save uses the result to choose between insert and update, so a
        /// branch object with a different code is inserted as a new row.
        /// </summary>
        public static bool valNotExists(Filial obj)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo)
            };
            return db.notExists();
        }

        /// <summary>
        /// Uses the same filter as valNotExists but takes the key directly and calls
        /// FilialDAL.exists.
        /// </summary>
        public static bool valExists(int pk)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk)
            };
            return db.exists();
        }

        /// <summary>
        /// Order matters: validate, stamp the change date, upsert the branch row, then partners and
        /// logo. A validation failure therefore writes nothing. No transaction is opened here;
        /// saveTransaction and createNewFilial's transactional caller provide one.
        /// </summary>
        public static void save(Filial obj, bool create = false, bool firstSyncBridge = false)
        {
            isValid(obj, create, firstSyncBridge);
            // Outside a Bridge sync, the change date is stamped after validation so that the Bridge
            // date-range sync (getToBridge, listAllBridge) picks up this branch.
            if (!Entity.Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            var db = new FilialDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else db.update(obj);

            //Gravar Sócios  
            FilialSocioBLL.saveForFilial(obj.FilialSocios, obj.Codigo);

            // Gravação da Logo da Filial.
            if (obj.Logo == null)
                Filial_FotoBLL.del(obj.Codigo);
            else
            {
                // A null Logo deletes the stored photo instead of saving an empty one. Otherwise,
                // whatever Filial_FotoBLL.get returns for this code gets its key, image bytes and
                // change date set before Filial_FotoBLL.save.
                var logo = Filial_FotoBLL.get(obj.Codigo);
                logo.Filial = obj.Codigo;
                logo.Foto = obj.Logo;
                logo.Data_Alteracao = DateTime.Now;
                Filial_FotoBLL.save(logo);
            }
        }

        /// <summary>
        /// Calls save with create set to false, so the edit-time checks (city, QR size, Bridge
        /// password) apply. An exception from validation or any write rolls back the whole call and
        /// is rethrown to the caller.
        /// </summary>
        public static void saveTransaction(Filial obj, bool firstSyncBridge = false)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj, false, firstSyncBridge);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Entry point for branch data arriving from the server. It stamps the date outside sync
        /// sessions, overlays the values kept per station, then saves inside a transaction with
        /// firstSync passed through as firstSyncBridge.
        /// </summary>
        public static void saveFilialBridge(Filial o, bool firstSync = false)
        {
            if (!Entity.Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            // Must run before saveTransaction, because the save writes the local values that
            // keepEstacaoNFData copies over the server's.
            o = keepEstacaoNFData(o);

            saveTransaction(o, firstSync);
        }

        /// <summary>
        /// Returns the server copy with its certificate, NF-e, NFC-e, CF-e SAT, software house,
        /// bot, code-priority and TEF settings replaced by those of the local row with the same
        /// code. Each document number is then raised to the Bridge station log value when the
        /// series match.
        /// </summary>
        public static Filial keepEstacaoNFData(Filial filServer)
        {
            // Read before the connection switch below, while the local database is still active.
            var filLocal = get(filServer.Codigo);

            // Trocar para o banco do Bridge para pegar o ultimo numero de NFes da estação.
            Connection.Instance.changeToBridge();
            // getByMac looks up the log row by this machine's MAC address in upper case plus the
            // branch code. The finally block restores the local connection even when that lookup
            // throws, so later reads and saves do not run against the Bridge database.
            Usuarios_Ativos_Log filBridge;
            try
            {
                filBridge = Usuarios_Ativos_LogBLL.getByMac(Tool.getMACAdderess().ToUpper(), filServer.Codigo);
            }
            finally
            {
                // Trocar para o banco local.
                Connection.Instance.changeToLocal();
            }

            //CERTIFICADO
            filServer.NFe_Cert_Nome = filLocal.NFe_Cert_Nome;
            filServer.NFe_Cert_Validade = filLocal.NFe_Cert_Validade;
            filServer.NFe_Cert_Serie = filLocal.NFe_Cert_Serie;
            // NFE
            filServer.NFe_Ambiente = filLocal.NFe_Ambiente;
            filServer.NFe_Serie = filLocal.NFe_Serie;
            filServer.NFe_Modelo = filLocal.NFe_Modelo;
            filServer.NFe_Numero = filLocal.NFe_Numero;
            // NFCE
            filServer.NFCe_Ambiente = filLocal.NFCe_Ambiente;
            filServer.NFCe_Serie = filLocal.NFCe_Serie;
            filServer.NFCe_Modelo = filLocal.NFCe_Modelo;
            filServer.NFCe_Numero = filLocal.NFCe_Numero;
            filServer.NFCe_Cod_Seq = filLocal.NFCe_Cod_Seq;
            filServer.NFCe_Token = filLocal.NFCe_Token;
            filServer.NFCe_ModeloImpressao = filLocal.NFCe_ModeloImpressao;
            filServer.NFCe_Tam_QrCode = filLocal.NFCe_Tam_QrCode;
            //CFe-Sat
            filServer.CFeModeloEquipamento = filLocal.CFeModeloEquipamento;
            filServer.CFeCodigoVinculacaoSat = filLocal.CFeCodigoVinculacaoSat;
            filServer.CFeCodigoAtivacao = filLocal.CFeCodigoAtivacao;
            filServer.CFeNumeroSessaoSat = filLocal.CFeNumeroSessaoSat;
            filServer.CFeNumero = filLocal.CFeNumero;
            filServer.CFeSerie = filLocal.CFeSerie;
            filServer.CFeTamQrCode = filLocal.CFeTamQrCode;
            filServer.CfeVersaoLayout = filLocal.CfeVersaoLayout;
            //SoftwareHouse
            filServer.CnpjSoftwareHouse = filLocal.CnpjSoftwareHouse;
            // Bot
            filServer.Bot_Ativo = filLocal.Bot_Ativo;
            //Priorizar por código
            filServer.PriorizarCodigo = filLocal.PriorizarCodigo;
            // TEF
            filServer.Ativar_TEF = filLocal.Ativar_TEF;
            filServer.Caminho_TEF = filLocal.Caminho_TEF;
            filServer.Registro_Certificacao = filLocal.Registro_Certificacao;
            filServer.ModeloTEF = filLocal.ModeloTEF;

           // Numbers only move forward. With equal series, a local NFe_Numero of 120 against a
           // Bridge log value of 125 becomes 125, while 130 against 125 stays 130. A different
           // series keeps the local number. NFC-e and CF-e below follow the same rule.
           if (filServer.NFe_Serie.Equals(filBridge.NFe_Serie))
            {
                if (filServer.NFe_Numero < filBridge.NFe_Numero)
                {
                    filServer.NFe_Serie = filBridge.NFe_Serie;
                    filServer.NFe_Numero = filBridge.NFe_Numero;
                }
            }

            if (filServer.NFCe_Serie.Equals(filBridge.NFCe_Serie))
            {
                if (filServer.NFCe_Numero < filBridge.NFCe_Numero)
                {
                    filServer.NFCe_Serie = filBridge.NFCe_Serie;
                    filServer.NFCe_Numero = filBridge.NFCe_Numero;
                }
            }

            if (filServer.CFeSerie.Equals(filBridge.CFeSerie))
            {
                if (filServer.CFeNumero < filBridge.CFeNumero)
                {
                    filServer.CFeSerie = filBridge.CFeSerie;
                    filServer.CFeNumero = filBridge.CFeNumero;
                }
            }

            return filServer;
        }

        /// <summary>
        /// Deletes the branch row and then its photo inside one transaction, so a failure in either
        /// step rolls both back.
        /// </summary>
        public static void del(int pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                var db = new FilialDAL();
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
                db.param = new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk)
                };
                db.del();
                Filial_FotoBLL.del(pk);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Calls FilialDAL.delAll directly. Unlike del, it opens no transaction and does not call
        /// Filial_FotoBLL.
        /// </summary>
        public static void dellAll()
        {
            new FilialDAL().delAll();
        }

        /// <summary>
        /// Keeps only branch pk. The notEqual filter deletes every other branch row, and
        /// Filial_FotoBLL.delNotOnly removes the other photos, both in one transaction.
        /// </summary>
        public static void delAllNotOnly(int pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                var db = new FilialDAL();
                db.where = "(" + SqlFilter.notEqualOnlyField(() => db.tbl.Codigo) + ")";
                db.param = new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk)
                };
                db.del();
                Filial_FotoBLL.delNotOnly(pk);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns the next number, not the stored one: the model's stored counter plus one, so an
        /// NFCe_Numero of 41 gives 42. MDFE and NFCe read their own counters, and every other model
        /// falls back to NFe_Numero. It only reads; upLastNumeroDfe is the path that writes.
        /// </summary>
        public static int lastNFe(int filial, Movimento_NFe.MODELO modelo)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, filial)
            };

            var retorno = 0;

            if (modelo == Movimento_NFe.MODELO.MDFE)
               retorno = db.get().MDFe_Numero;
            else if (modelo == Movimento_NFe.MODELO.NFCe)
                retorno = db.get().NFCe_Numero;
            else
                retorno = db.get().NFe_Numero;

            return retorno + 1;
        }

        /// <summary>
        /// Returns the stored NfeUltimoNsu unchanged, without adding one.
        /// </summary>
        public static int lastNSU(int filial)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, filial)
            };
            return db.get().NfeUltimoNsu;
        }

        /// <summary>
        /// Increments Ultimo_Codigo_OS by reading the row, adding one in memory and writing only
        /// that column back. A stored value of 10 is written and returned as 11. In Bridge mode
        /// outside a sync it returns 0 and writes nothing, and a filial of 0 means the logged-in
        /// branch.
        /// </summary>
        public static int upLastCodigoOs(int filial = 0)
        {
            if (!Entity.Login.get.IsSyncBridge && Entity.Login.get.ModoBridge)
                return 0;

            filial = filial.isZero() ? Entity.Login.get.Filial.Codigo : filial;
            var fil = getOnlyFilial(filial);
            fil.Ultimo_Codigo_OS += 1;
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Ultimo_Codigo_OS) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultimo_Codigo_OS), SqlDbType.Int, fil.Ultimo_Codigo_OS),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, fil.Codigo)
            };
            db.updateField();
            return fil.Ultimo_Codigo_OS;
        }

        /// <summary>
        /// Uses the same read, add one, write pattern as upLastCodigoOs, but for Sequencia. The
        /// Bridge-mode guard and the default to the logged-in branch are the same.
        /// </summary>
        public static int upLastSequencia(int filial = 0)
        {
            if (!Entity.Login.get.IsSyncBridge && Entity.Login.get.ModoBridge)
                return 0;
            filial = filial.Equals(0) ? Entity.Login.get.Filial.Codigo : filial;
            var fil = getOnlyFilial(filial);
            fil.Sequencia += 1;
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Sequencia) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, fil.Sequencia),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, fil.Codigo)
            };
            db.updateField();
            return fil.Sequencia;
        }

        /// <summary>
        /// Writes selObj.NfeUltimoNsu to the row with the same Codigo and touches only that column.
        /// The caller must set the new value beforehand.
        /// </summary>
        public static void upLastNsu(Filial selObj)
        {
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.NfeUltimoNsu) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NfeUltimoNsu), SqlDbType.Int, selObj.NfeUltimoNsu),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, selObj.Codigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Updates only the NfseIdCertificado column of the row matching selObj.Codigo, sending the
        /// value as VarChar.
        /// </summary>
        public static void upIdCertificado(Filial selObj)
        {
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.NfseIdCertificado) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NfseIdCertificado), SqlDbType.VarChar, selObj.NfseIdCertificado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, selObj.Codigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Increments NfseRpsNumero like upLastSequencia, but without the Bridge-mode guard, so it
        /// writes in every session mode. A stored value of 5 becomes and returns 6.
        /// </summary>
        public static int upLastNfseRpsNumero(int filial = 0)
        {
            filial = filial.isZero() ? Entity.Login.get.Filial.Codigo : filial;
            var fil = getOnlyFilial(filial);
            fil.NfseRpsNumero += 1;
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.NfseRpsNumero) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NfseRpsNumero), SqlDbType.Int, fil.NfseRpsNumero),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, fil.Codigo)
            };
            db.updateField();
            return fil.NfseRpsNumero;
        }

        /// <summary>
        /// Same pattern as upLastNfseRpsNumero, applied to the RPS batch counter NfseRpsLote.
        /// </summary>
        public static int upLastNfseRpsLote(int filial = 0)
        {
            filial = filial.isZero() ? Entity.Login.get.Filial.Codigo : filial;
            var fil = getOnlyFilial(filial);
            fil.NfseRpsLote += 1;
            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.NfseRpsLote) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NfseRpsLote), SqlDbType.Int, fil.NfseRpsLote),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, fil.Codigo)
            };
            db.updateField();
            return fil.NfseRpsLote;
        }

        /// <summary>
        /// Partners are loaded only for a non-zero code, so a record whose Codigo is 0 comes back
        /// without a partner query.
        /// </summary>
        private static Filial fillForEdit(Filial obj)
        {
            if (obj.Codigo.isNotZero())
                obj.FilialSocios = FilialSocioBLL.listByFilialCodigo(obj.Codigo);
            return obj;
        }

        /// <summary>
        /// The edit path combines getWithLogo's full join with the partner list from fillForEdit.
        /// </summary>
        public static Filial getForEdit(int codigo) => fillForEdit(getWithLogo(codigo));

        /// <summary>
        /// Loads the branch together with its city record through an INNER join on the UF and
        /// Cidade pair. A branch whose pair has no matching city row yields no SQL row.
        /// </summary>
        public static Filial get(int codigo)
        {
            var db = new FilialDAL();
            db.select = db.tbl.allFields() + ", " +
                db.tbl.CidadesDR.allFields();
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.CidadesDR.TABLE_ALIAS,
                new List<Expression<Func<int>>> {
                    () => db.tbl.UF,
                    () => db.tbl.Cidade,
                },
                new List<Expression<Func<int>>> {
                    () => db.tbl.CidadesDR.UF,
                    () => db.tbl.CidadesDR.Cidade,
                }, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";

            db.param = new List<SqlParameter> {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo)
            };
            return db.getJoin();
        }

        /// <summary>
        /// Wraps get and treats a result with Codigo 0 as not found, throwing instead of returning
        /// it.
        /// </summary>
        public static Filial getAndValidFilial(int codigo)
        {
            var fil = get(codigo);
            if (fil.Codigo.Equals(0))
                throw new ExceptionFP("Não foi possível identificar a filial selecionada");

            return fil;
        }

        /// <summary>
        /// Returns the logged-in branch only when its Data_Alteracao falls inside
        /// BridgeBLL.DateRangeToSync; a branch outside that range yields no row.
        /// </summary>
        public static Filial getToBridge()
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ") AND " +
                        "(" + SqlFilter.between(() => db.tbl.Data_Alteracao) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.get();
        }

        /// <summary>
        /// True when any branch uses the given layout Ide for either NFC-e or CF-e printing. The
        /// same Guid is bound to two parameters, one per column.
        /// </summary>
        public static bool hasAnyByLayoutImpressao__Ide(Guid ide)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.LayoutImpressaoNfce__Ide) + ") OR " +
                        "(" + SqlFilter.equal(() => db.tbl.LayoutImpressaoCfe__Ide) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LayoutImpressaoNfce__Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LayoutImpressaoCfe__Ide), SqlDbType.UniqueIdentifier, ide)
            };
            return db.exists();
        }

        /// <summary>
        /// Lists branches changed inside the sync date range. Unless firstLogin is true, an OR also
        /// adds the logged-in branch whatever its change date. listJoinFull runs the query.
        /// </summary>
        public static List<Filial> listAllBridge(bool firstLogin = false)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            if (!firstLogin)
            {
                db.where += " OR (" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo));
            }
            return db.listJoinFull();
        }

        /// <summary>
        /// Plain single-table read by code with no joins. The SQL-based counter increments use it
        /// to read the current value.
        /// </summary>
        public static Filial getOnlyFilial(int pk)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk)
            };
            return db.get();
        }

        /// <summary>
        /// Unlike get, it builds the filter on a separate FilialDR instance and passes where and
        /// params to getJoinFull instead of setting them on the DAL.
        /// </summary>
        public static Filial getWithLogo(int pk)
        {
            var tbl = new DAL.DataRecords.FilialDR();
            var where = "(" + SqlFilter.equal(() => tbl.Codigo) + ")";
            var param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => tbl.Codigo), SqlDbType.Int, pk)
            };
            return new FilialDAL().getJoinFull(where, param);
        }

        /// <summary>
        /// Returns a 1x1 bitmap when the stored photo is null or has zero bytes, so callers receive
        /// an image even when no logo is saved.
        /// </summary>
        public static Image getLogo(int filial)
        {
            var logo = Filial_FotoBLL.getLogo(filial);
            if (logo != null && logo.Length > 0)
                return logo.toImage();
            return new Bitmap(1, 1);
        }

        public static Image getLogoForTicket(int filial)
        {
            var logo = Filial_FotoBLL.getLogo(filial);
            if (logo != null && logo.Length > 0)
                return logo.toImage();

            return logo.toImage();
        }

        /// <summary>
        /// Paged SQL listing that excludes code 0, optionally narrowed by criterio, ordered by Nome
        /// ascending unless orderby is given, with skip and take passed to listOrderByPagination.
        /// </summary>
        public static List<Filial> list(string criterio, string orderby, int skip, int take)
        {
            var db = new FilialDAL();
            // Code 0 is excluded through a parameter with the "zero" suffix, which keeps its name
            // apart from the Codigo parameter a numeric search adds.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Codigo, null, "zero") + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "zero" ), SqlDbType.Int, 0),
            };
            if (criterio.isNotEmpty())
            {
                int codigo;
                // Numeric text such as "12" matches Codigo 12 or a Nome exactly equal to "12".
                if (int.TryParse(criterio, out codigo))
                {
                    db.where += " AND ( " + SqlFilter.equal(() => db.tbl.Codigo) + " OR " + SqlFilter.equal(() => db.tbl.Nome) +" )";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, criterio));
                }
                else
                {
                    // With a leading '*', the text is upper-cased, its first character dropped and
                    // the rest split on '*'. For example, "*sul*centro" yields SUL and CENTRO for
                    // likeAll. Without the '*', like on Nome is used. The '%criterio%' parameter
                    // is added in both cases.
                    var listCriteria = criterio.ToUpper().Substring(1).Split('*').ToList();
                    db.where += (criterio.Substring(0, 1).Equals("*") ? " AND " + SqlFilter.likeAll(() => db.tbl.Nome, listCriteria) + " " : " AND " + SqlFilter.like(() => db.tbl.Nome, null, "") + " ");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, "%" + criterio + "%"));
                }
            }
            db.orderby = orderby.isEmpty() ? " " + SqlOrderBy.ascending(() => db.tbl.Nome) : orderby;
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        /// <summary>
        /// LINQ variant over FilialRepository, ordered by Codigo. It starts from Codigo &gt; 0,
        /// ANDs a name filter (a leading '*' means Contains on the rest, otherwise StartsWith), and
        /// ORs an exact code match when the text is an integer. "5" gives (Codigo &gt; 0 AND Nome
        /// starts with "5") OR Codigo == 5. Empty text keeps only Codigo &gt; 0.
        /// </summary>
        public static IQueryable<Filial> list(string criteria)
        {
            var rep = new FilialRepository();
            Expression<Func<Filial, bool>> where = null;
            Expression<Func<Filial, bool>> whereAdd = null;
            Expression<Func<Filial, bool>> whereCodigoInfinite = null;
            Expression<Func<Filial, bool>> whereCodigo = null;

            whereCodigoInfinite = i => i.Codigo > 0;
            where = whereCodigoInfinite;

            if (!string.IsNullOrEmpty(criteria))
            {
                if (criteria.Substring(0, 1).Equals("*"))
                    whereAdd = e => e.Nome.Contains(criteria.Substring(1));
                else
                    whereAdd = e => e.Nome.StartsWith(criteria);
                where = where.And(whereAdd);
            }

            var res = 0;
            if (int.TryParse(criteria, out res))
            {
                whereCodigo = e => e.Codigo.Equals(res);
                where = where.Or(whereCodigo);
            }
            return rep.Get(where).OrderBy(e => e.Codigo);
        }

        /// <summary>
        /// Returns every row through FilialDAL.listAll, with no filter or paging.
        /// </summary>
        public static List<Filial> listAll()
        {
            return new FilialDAL().listAll();
        }

        /// <summary>
        /// Takes getLast over Codigo among rows with Codigo below 9999 and adds one, so a last code
        /// of 7 gives 8. A zero result from getLast gives 1.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.less(() => db.tbl.Codigo) + ")";
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999)
            };
            var lastCodigo = db.getLast();
            return (lastCodigo.isZero() ? 1 : (int)lastCodigo + 1);
        }

        /// <summary>
        /// Increments CFeNumeroSessaoSat with wrap-around, keeping it within six digits: 41 becomes
        /// 42, and 999999 becomes 1 instead of 1000000. No Bridge-mode guard applies.
        /// </summary>
        public static int upLastNumeroSessaoSat(int filial = 0)
        {
            filial = filial == 0 ? Entity.Login.get.Filial.Codigo : filial;
            var fil = getOnlyFilial(filial);
            fil.CFeNumeroSessaoSat += 1;
            // Caso passe do tamanho retorna ao Número da Sessão SAT: 1
            if (fil.CFeNumeroSessaoSat > 999999)
                fil.CFeNumeroSessaoSat = 1;

            var db = new FilialDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.CFeNumeroSessaoSat) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeNumeroSessaoSat), SqlDbType.Int, fil.CFeNumeroSessaoSat),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, fil.Codigo)
            };
            db.updateField();
            return fil.CFeNumeroSessaoSat;
        }

        /// <summary>
        /// True only when the price-table configuration names a default cost table, that is, a
        /// Tabela_Padrao_Custo that is not Guid.Empty.
        /// </summary>
        public static bool checkExistsTabelaCustoPadrao()
        {
            if (Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo.Equals(Guid.Empty))
                return false;
            else
                return true;
        }
       
        /// <summary>
        /// Opens no transaction itself, and both callers here wrap it. It runs the creation checks,
        /// then save with create set to true (skipping the edit-time checks), then stock generation
        /// for all products of the new branch.
        /// </summary>
        internal static void createNewFilial(Filial filial)
        {
            FilialBLL.isValidCreateFilial(filial);
            save(filial, true);
            Estoque_AtualBLL.genEstoqueTodosProdutos(filial);
        }

        /// <summary>
        /// Any exception from the creation checks, the save or the stock generation triggers
        /// Rollback and is rethrown.
        /// </summary>
        public static void createNewFilialTransaction(Filial filial)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                createNewFilial(filial);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Sends the branch to the NFS-e service in this order: the IBGE city code check, the
        /// company record, the logo, and, only when updateRPS is true, the RPS settings. A failure
        /// in an earlier step stops the later ones.
        /// </summary>
        public static void sendFilialNFSe(Filial filial, bool updateRPS = false)
        {
            //Validar Cidade se existe na prefeitura.
            CidadePlugNotasBLL.validCidadeHomologadaByCodIBGE(filial.Cidades.Cod_Cidade);

            //enviar dados da filial ao plugnotas
            EmpresaPlugNotasBLL.saveEmpresa(filial);

            // Gravar Logo da Filial
            EmpresaPlugNotasBLL.saveLogoEmpresa(filial);

            if (updateRPS)
                // Envia o pacote de configurações NFSe MM e RPS ao PN
                EmpresaPlugNotasBLL.saveEmpresaRps(filial);
        }

        /// <summary>
        /// Checks the initial setup in order: branch name, user name, password, confirmation,
        /// equality of password and confirmation, then the serial. The serial must be non-empty
        /// after removing special characters, start with "CRXPA" and pass KeysBLL.validSerial.
        /// </summary>
        private static void validConfiguracaoInicial(Filial filial, Funcionario funcionario, string confirmacaoSenha, string serial)
        {
            if (filial.Nome.isEmpty())
                throw new ExceptionFP("Nome filial é obrigatório");
            if (funcionario.Nome.isEmpty())
                throw new ExceptionFP("Usuário 1 nome obrigatório.");
            if (funcionario.CryptoSenha.isEmpty())
                throw new ExceptionFP("Senha é obgrigatório.");
            if (confirmacaoSenha.isEmpty())
                throw new ExceptionFP("Confirmação de senha obrigatório.");
            if (!funcionario.CryptoSenha.Equals(confirmacaoSenha))
                throw new ExceptionFP("As senhas não conferem, verifique.");
            if (serial.removeCaracteresEspeciais().isEmpty())
                throw new ExceptionFP("Serial é obrigatório.");
            if (!serial.StartsWith("CRXPA"))
                throw new ExceptionFP("Não é um serial principal.");
            KeysBLL.validSerial(serial);
        }

        /// <summary>
        /// First-run setup. After validation, one transaction creates the branch with its stock,
        /// saves the first user through FuncionarioBLL.saveConfiguracaoInicial, and stores the key
        /// record built from the serial and the branch. A failure in any step rolls the writes back
        /// and rethrows.
        /// </summary>
        public static void criarFilialFuncionarioConfiguracaoInicialTransaction(Filial filial, Funcionario funcionario, string confirmacaoSenha, string serial)
        {
            try
            {
                validConfiguracaoInicial(filial, funcionario, confirmacaoSenha, serial);
                DbHelper.get.BeginTransaction();
                createNewFilial(filial);
                FuncionarioBLL.saveConfiguracaoInicial(funcionario);
                var keys = new Entity.Keys(serial, filial);
                KeysBLL.save(keys);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Unlike upLastSequencia, the increment happens inside the UPDATE itself: the SET text
        /// "col = (col + 1)" carries an OUTPUT INSERTED clause, and updateFieldOutput returns the
        /// new value. A stored NFe_Numero of 99 returns 100. Models other than NFe, NFCe, MDFE and
        /// CFe throw ExceptionFP.
        /// </summary>
        public static int upLastNumeroDfe(Filial filial, Movimento_NFe.MODELO modelo)
        {
            var db = new FilialDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";

            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, filial.Codigo)
            };

            db.field = SqlFilter.equalOnlyField(() => db.tbl.CFeNumeroSessaoSat) ?? "";

            if (modelo == Movimento_NFe.MODELO.NFe)
                db.field = SqlField.onlyField(() => db.tbl.NFe_Numero) + " = (" + SqlField.onlyField(() => db.tbl.NFe_Numero) + " + 1)\r\n" +
                              "OUTPUT INSERTED." + SqlField.onlyField(() => db.tbl.NFe_Numero);
            else if (modelo == Movimento_NFe.MODELO.NFCe)
                db.field = SqlField.onlyField(() => db.tbl.NFCe_Numero) + " = (" + SqlField.onlyField(() => db.tbl.NFCe_Numero) + " + 1)\r\n" +
                              "OUTPUT INSERTED." + SqlField.onlyField(() => db.tbl.NFCe_Numero);
            else if (modelo == Movimento_NFe.MODELO.MDFE)
                db.field = SqlField.onlyField(() => db.tbl.MDFe_Numero) + " = (" + SqlField.onlyField(() => db.tbl.MDFe_Numero) + " + 1)\r\n" +
                              "OUTPUT INSERTED." + SqlField.onlyField(() => db.tbl.MDFe_Numero);
            else if(modelo == Movimento_NFe.MODELO.CFe)
                db.field = SqlField.onlyField(() => db.tbl.CFeNumero) + " = (" + SqlField.onlyField(() => db.tbl.CFeNumero) + " + 1)\r\n" +
                              "OUTPUT INSERTED." + SqlField.onlyField(() => db.tbl.CFeNumero);
            else
                throw new ExceptionFP("Impossível identificar o tipo de Nota Eletrônica ao gravar o ultimo número no cadastro de filiais.");

            return db.updateFieldOutput();
        }

        /// <summary>
        /// Repository variant of upLastCodigoOs. Without a UnitOfWork it reads through
        /// getOnlyFilial; with one it reads through the unit's context.
        /// FilialRepository.upLastCodigo_OS then writes the value plus one, which is also returned.
        /// The Bridge guard returns 0 as in the SQL version.
        /// </summary>
        public static int linq_upLastCodigo_OS(UnitOfWork unitOfWork = null, int filial = 0)
        {
            if (!Entity.Login.get.IsSyncBridge && Entity.Login.get.ModoBridge)
                return 0;
            filial = filial == 0 ? Entity.Login.get.Filial.Codigo : filial;
            var fil = (unitOfWork == null) ? getOnlyFilial(filial) : linq_getOnlyFilial(filial, unitOfWork);
            fil.Ultimo_Codigo_OS += 1;
            var fDAL = new FilialRepository();
            fDAL.upLastCodigo_OS(fil, unitOfWork);
            return fil.Ultimo_Codigo_OS;
        }

        /// <summary>
        /// Returns a new empty Filial instead of null when no row has the code, so callers can
        /// increment its counters without a null check.
        /// </summary>
        public static Filial linq_getOnlyFilial(int codigo, UnitOfWork unitOfWork)
        {
            var fDAL = new FilialRepository();
            return fDAL.First(i => i.Codigo == codigo, unitOfWork.Context) ?? new Filial();
        }

        /// <summary>
        /// Requires a UnitOfWork, because linq_getOnlyFilial reads unitOfWork.Context. The
        /// Bridge-mode guard and the default branch match the other increments.
        /// </summary>
        public static int linq_upLastSequencia(UnitOfWork unitOfWork, int filial = 0)
        {
            var filDAL = new FilialRepository();
            if (!Entity.Login.get.IsSyncBridge && Entity.Login.get.ModoBridge)
                return 0;
            filial = filial == 0 ? Entity.Login.get.Filial.Codigo : filial;
            var fil = linq_getOnlyFilial(filial, unitOfWork);
            fil.Sequencia += 1;
            filDAL.upLastSequencia(fil, unitOfWork);
            return fil.Sequencia;
        }

        /// <summary>
        /// Rejects an empty value, then one already in the list (exact string match), then an
        /// invalid CPF/CNPJ, in that order.
        /// </summary>
        private static void validAutorizadoDefaultDownloadXml(string cnpj, List<string> autorizados)
        {
            if (cnpj.isEmpty())
                throw new ExceptionFP("CNPJ/CPF não pode ser em branco.");

            if (autorizados.Contains(cnpj))
                throw new ExceptionFP("CNPJ/CPF já cadastrado.");

            if (Tool.isNotValidCpfCnpj(cnpj))
                throw new ExceptionFP("CPF/CNPJ inválido!");
        }

        /// <summary>
        /// The list is kept as one comma-separated string. The first entry is stored alone and
        /// later ones are appended with a leading comma, so "A" then "A,B". Only the in-memory
        /// Filial changes, and saving is left to the caller.
        /// </summary>
        public static void insertNewAutorizadoDefaultDownloadXml(Filial filial, string cnpj)
        {
            var autorizados = filial.getAutorizadoDefaultDownloadXmlNfe;
            validAutorizadoDefaultDownloadXml(cnpj, autorizados);
            if (ListGeneric.isEmpty(filial.getAutorizadoDefaultDownloadXmlNfe))
                filial.AutorizadoDefaultDownloadXmlNfe = cnpj;
            else
                filial.AutorizadoDefaultDownloadXmlNfe = filial.AutorizadoDefaultDownloadXmlNfe + "," + cnpj;
        }

        /// <summary>
        /// Passes each stored CPF/CNPJ through Cli_ForBLL.getCpfCnpjFormatado and returns them in
        /// stored order.
        /// </summary>
        public static List<string> listAutorizadosDefualtDownloadXml(Filial filial)
        {
            var autorizados = filial.getAutorizadoDefaultDownloadXmlNfe;
            var retorno = new List<string>();
            foreach (var d in autorizados)
            {
                if (d.Length.Equals(14))
                    retorno.Add(Cli_ForBLL.getCpfCnpjFormatado(d));
                else
                    retorno.Add(Cli_ForBLL.getCpfCnpjFormatado(d));
            }
            return retorno;
        }

        /// <summary>
        /// Removes the first matching entry from the comma-separated string. The head entry goes
        /// together with its trailing comma, or alone when it is the only entry; any later entry
        /// goes together with its leading comma. "A,B,C" minus B gives "A,C", and minus A gives
        /// "B,C". Only the in-memory Filial changes.
        /// </summary>
        public static void deleteAutorizadoDefaultDownloadXml(string cnpj, Filial filial)
        {
            var autorizados = filial.getAutorizadoDefaultDownloadXmlNfe;
            foreach (var cnpjAutorizado in autorizados)
            {
                if (cnpjAutorizado.Equals(cnpj))
                {
                    if (cnpjAutorizado.Equals(autorizados.First()))
                        if (filial.AutorizadoDefaultDownloadXmlNfe.Contains(","))
                            filial.AutorizadoDefaultDownloadXmlNfe = filial.AutorizadoDefaultDownloadXmlNfe.Replace(cnpjAutorizado + ",", string.Empty);
                        else
                            filial.AutorizadoDefaultDownloadXmlNfe = filial.AutorizadoDefaultDownloadXmlNfe.Replace(cnpjAutorizado, string.Empty);
                    else
                        filial.AutorizadoDefaultDownloadXmlNfe = filial.AutorizadoDefaultDownloadXmlNfe.Replace("," + cnpjAutorizado, string.Empty);
                    // Only one matching entry is handled per call.
                    break;
                }
            }
        }
    }
}
