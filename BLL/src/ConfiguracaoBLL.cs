/*
 * Reads and writes configuration rows in the Configuracao table through ConfiguracaoDAL, each
 * addressed by Filial, Tela and Config and carrying a string Valor. Every query builds a WHERE
 * string from SqlFilter helpers and a matching SqlParameter list before calling the DAL. Most
 * lookups skip rows whose Status is EXCLUIDO, which is how deletion works when the bridge is on.
 * save stamps Data_Alteracao unless the login is the sync bridge, and listAllBridge selects rows
 * by that timestamp. The registration and license entries are stored as Crypto.Criptografar output
 * under the GERAL screen.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DAL;
using Entity;
using DALCore.Databases;
using Util.Enumerators;
using Util.Extensions;
using Util;
using DALCore.Databases.SqlRecords;
using System.Security.Cryptography;
using static Entity.Keys;
using Entity.Configs;

namespace BLL {
    public class ConfiguracaoBLL {

        /// <summary>
        /// Matches on Valor alone, with no Status, Filial or Tela filter, so rows marked EXCLUIDO
        /// also count.
        /// </summary>
        public static bool valExistsByValor(string valor) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Valor) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Valor), SqlDbType.VarChar, valor)
            };
            return db.exists();
        }

        /// <summary>
        /// With recarrega true, obj is used as a key: the stored row for its Filial/Tela/Config is
        /// loaded and only Valor (plus the timestamp) is taken from obj. With recarrega false, obj
        /// itself is written, as del does after changing Status.
        /// </summary>
        public static void save(Configuracao obj, bool recarrega = true) {
            Configuracao objRecarregado = (recarrega ? ConfiguracaoBLL.get(obj) : obj);
            objRecarregado.Valor = obj.Valor;
            // The sync bridge skips this so rows it writes keep their incoming Data_Alteracao.
            // Local edits get the current time, which puts them inside listAllBridge's next date
            // range.
            if (!Login.get.IsSyncBridge) objRecarregado.Data_Alteracao = DateTime.Now;

            ConfiguracaoDAL db = new ConfiguracaoDAL();
            // An empty Config on the reloaded object means no stored row matched. The key fields
            // and Status are copied from obj and a row is inserted. Otherwise the existing row is
            // updated.
            if (string.IsNullOrEmpty(objRecarregado.Config)) {
                objRecarregado.Filial = obj.Filial;
                objRecarregado.Tela = obj.Tela;
                objRecarregado.Config = obj.Config;
                objRecarregado.Status = obj.Status;
                db.insert(objRecarregado);
            } else
                db.update(objRecarregado);
        }

        /// <summary>
        /// Finds the one non-deleted row for obj's Filial, Tela and Config. The overload below runs
        /// the same query from separate arguments.
        /// </summary>
        public static Configuracao get(Configuracao obj) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, obj.Tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, obj.Config),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            return db.get();
        }
        public static Configuracao get(int filial, string tela, string config) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, config),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            return db.get();
        }

        /// <summary>
        /// Compares the given table id with Tabela_Padrao_Custo from the price table config, so
        /// only the default cost table returns true.
        /// </summary>
        public static bool IsTabelaPadrao(Guid ideTabela) {
            Tabela_Preco_Config config = BLL.Configs.Tabela_Preco_ConfigBLL.get();
            return config.Tabela_Padrao_Custo.Equals(ideTabela);
        }

        /// <summary>
        /// Always uses the logged-in user's Filial. listByTelaFilialPadrao runs the same query for
        /// a Filial passed in.
        /// </summary>
        public static List<Configuracao> listByTela(string tela) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            return db.list();
        }
        /// <summary>
        /// Not limited to a Filial, so matching rows from every branch are returned.
        /// </summary>
        public static List<Configuracao> listByTelaAndValor(string tela, string valor) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Valor) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Valor), SqlDbType.VarChar, valor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            return db.list();
        }
        public static List<Configuracao> listByTelaFilialPadrao(int codFilial, string tela) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, codFilial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            return db.list();
        }

        /// <summary>
        /// Reads Valor of the Filial 0, GERAL, "Version" row with execScalar. There is no Status
        /// filter here.
        /// </summary>
        public static string getDatabaseVersion() {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Valor);
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, "Version"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, "GERAL")
            };
            return db.execScalar();
        }

        /// <summary>
        /// Reads the Filial 0, GERAL, "AutoUpdate" value. bool.TryParse leaves the result false for
        /// a missing, null or non-boolean value, so only text such as "true" or "True" turns it on.
        /// </summary>
        public static bool getAutoUpdate() {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Valor);
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ")";
            bool executar_downgrade;
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, "AutoUpdate"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, "GERAL")
            };
            bool.TryParse(db.execScalar(), out executar_downgrade);
            return executar_downgrade;
        }
        /// <summary>
        /// Has no Tela filter, so it matches the Config name on any screen of the Filial. An empty
        /// Valor comes back as null.
        /// </summary>
        public static string getValor__String(int filial, string config) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, config),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            string valor = db.get().Valor;
            // For example, a stored "" returns null, while "5" returns "5".
            return valor.Length > 0 ? valor : null;
        }

        /// <summary>
        /// Same as getValor__String but also restricted to one Tela. Empty Valor is likewise turned
        /// into null.
        /// </summary>
        public static string getValor(int filial, string config, string tela) {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Filial) + ") AND (" + SqlFilter.equal(() => db.tbl.Tela) + ") AND (" + SqlFilter.equal(() => db.tbl.Config) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, config),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO)
            };
            string valor = db.get().Valor;
            return valor.Length > 0 ? valor : null;
        }

        /// <summary>
        /// Stores the encrypted registration string as config REG under GERAL for the logged-in
        /// Filial. save reloads any existing REG row, so it is updated, not duplicated.
        /// </summary>
        public static void createRegistroConfig(string serialParte2, bool ativo_definitivo, Guid guid) {
            // The flag is inverted: a definitive activation is written as "0" and a non-definitive
            // one as "1".
            string ativo = ativo_definitivo ? "0" : "1";
            Configuracao objConfig = new Configuracao();
            objConfig.Filial = Login.get.Filial.Codigo;
            objConfig.Tela = "GERAL";
            objConfig.Config = KEYS_CONFIGS.REG.ToString();
            objConfig.Valor = getCryptoReg(serialParte2, ativo, guid);
            save(objConfig);
        }

        /// <summary>
        /// Stores the encrypted license string as config LIB under GERAL for the given Filial.
        /// empresa is passed into getCryptoLib's serialParte2 slot.
        /// </summary>
        public static void createLiberacaoUso(string empresa, string hd, Liberacao lib, Filial objFilial) {
            Configuracao objConfig = new Configuracao();
            objConfig.Filial = objFilial.Codigo;
            objConfig.Tela = "GERAL";
            objConfig.Config = KEYS_CONFIGS.LIB.ToString();
            objConfig.Valor = getCryptoLib(empresa, hd, lib);
            save(objConfig);
        }

        #region CryptoRange
        /// <summary>
        /// The plain text joins, with no separators: serialParte2, the date 15 days from now as
        /// eight digits yyyyMMdd, the one-character ativo flag, then the guid's default string
        /// form.
        /// </summary>
        public static string getCryptoReg(string serialParte2, string ativo, Guid guid) {
            DateTime time = DateTime.Now;
            time = time.AddDays(15);
            return Crypto.Criptografar(serialParte2 + time.ToString("yyyyMMdd") + ativo + guid.ToString());
        }
        /// <summary>
        /// The plain text joins seven fields with "|" in a fixed order: serialParte2, ValidadeFN
        /// and ValidadeIN as yyyyMMdd, Ide, hd, TipoSerial and Cnpj. Anything decoding it depends
        /// on this order.
        /// </summary>
        public static string getCryptoLib(string serialParte2, string hd, Entity.Liberacao lib) {
            return Crypto.Criptografar(serialParte2 + "|" +
                                        lib.ValidadeFN.ToString("yyyyMMdd") + "|" +
                                        lib.ValidadeIN.ToString("yyyyMMdd") + "|" +
                                        lib.Ide + "|" +
                                        hd + "|" +
                                        lib.TipoSerial + "|" +
                                        lib.Cnpj);
        }
        #endregion

        /// <summary>
        /// Returns every row, whatever its Filial or Status, whose Data_Alteracao falls in the
        /// bridge's current sync range. The "IN" and "FN" suffixes tie the two parameters to the
        /// start and end of the between filter.
        /// </summary>
        public static List<Configuracao> listAllBridge() {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "("+ SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") +")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// With the bridge on, the row is kept and marked EXCLUIDO. That way the change gets a new
        /// Data_Alteracao and reaches the other side through listAllBridge. Without the bridge,
        /// matching rows are deleted outright.
        /// </summary>
        public static void del(int filial, string tela, string config) {
            if (Login.get.BridgeOn) {
                Configuracao objRecarregado = ConfiguracaoBLL.get(filial, tela, config);
                objRecarregado.Status = Registro.Status.EXCLUIDO.toInt();
                // recarrega false writes the loaded object as is, keeping the EXCLUIDO status just
                // set instead of reloading the stored row.
                save(objRecarregado, false);
            } else {
                ConfiguracaoDAL db = new ConfiguracaoDAL();
                // This branch has no Status filter, so rows already marked EXCLUIDO are removed
                // too.
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Filial) + ") AND (" + SqlFilter.equalOnlyField(() => db.tbl.Tela) + ") AND (" + SqlFilter.equalOnlyField(() => db.tbl.Config) + ")";
                db.param = new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), SqlDbType.VarChar, tela),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Config), SqlDbType.VarChar, config)
                };
                db.del();
            }
        }
        /// <summary>
        /// Filial &gt;= 0 matches every branch, including the Filial 0 rows that hold Version and
        /// AutoUpdate, and it does this as a hard delete even when the bridge is on.
        /// </summary>
        public static void delAll() {
            ConfiguracaoDAL db = new ConfiguracaoDAL();
            db.where = "(" + SqlFilter.greaterEqualOnlyField(() => db.tbl.Filial) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, 0)
            };
            db.del();
        }

    }
}
