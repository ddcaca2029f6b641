/*
 * Manages license serials stored per filial and tipo, and the license and registration checks
 * built on them. Serials are read and written through KeysDAL with parameterised filters, and save
 * acts as an upsert keyed on filial, tipo and serie. The license and registration state lives in
 * encrypted Configuracao values (LIB and REG), which are parsed by position or by '|' separators.
 * The web service methods build encrypted query strings, read a '|' separated reply and store the
 * result through ConfiguracaoBLL. Several methods read the current session from Login.get, so a
 * login with a filial must exist before they are called.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Core;
using Entity;
using Google.Authenticator;
using Generator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class KeysBLL
    {
        #region Basicos

        /// <summary>
        /// True when no row matches this filial, tipo and serie together; save uses it to choose
        /// between insert and update.
        /// </summary>
        public static bool valNotExists(Keys obj)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Filial)}) AND ({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.equal(() => db.tbl.Serie)})";
            db.param = new List<SqlParameter> {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, obj.Filial),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, obj.Tipo),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Serie), SqlDbType.VarChar, obj.Serie)
             };
            return db.notExists();
        }

        public static void save(Keys obj)
        {
            var db = new KeysDAL();
            // A sync-bridge session keeps the Data_Alteracao it was given, so rows copied by the
            // bridge keep their source timestamp and stay inside the date window that
            // listAllBridge filters on.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Bridge counterpart of insertSerial that never prompts or throws on duplicates. lo holds
        /// the keys already handled in this sync run and is extended here, so later calls see
        /// earlier ones.
        /// </summary>
        public static void saveToBridge(Keys obj, List<Keys> lo)
        {
            if (lo.Any())
            {
                // validSerieExisteBridge returns true when the serial belongs to another filial,
                // or when the filial already has keys and nothing mismatched; replaceSerie then
                // removes the serials it supersedes before saving.
                if (validSerieExisteBridge(obj, lo))
                    replaceSerie(obj);
                else
                    save(obj);
            }
            else
            {
                save(obj);
            }

            // Appends only unseen serials, so a serial processed twice in a run appears once in
            // lo.
            if (!lo.Any(i => i.Serie.Equals(obj.Serie)))
                lo.Add(obj);
        }

        /// <summary>
        /// Deletes every key of obj's filial whose serie differs from obj.Serie; replaceSerie calls
        /// this when a main serial is replaced.
        /// </summary>
        public static void delOutrosSeriaisFilhos(Keys obj)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.notEqualOnlyField(() => db.tbl.Serie)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Serie), SqlDbType.VarChar, obj.Serie),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, obj.Filial)
             };
            db.del();
        }

        public static void delOutrosSeriaisMesmoTipo(Keys obj)
        {
            var db = new KeysDAL();
            // SQL SUBSTRING is 1-based, so start 7 with length 5 covers the same characters as the
            // C# Substring(6,5) used for the parameter: characters 6 to 10 of the serial. Every
            // key of the same tipo with that segment is deleted, whatever its filial.
            db.where = $"({SqlFilter.subStringEqualOnlyField(() => db.tbl.Serie, 7, 5)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Tipo)})";
            db.param = new List<SqlParameter> {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Serie), SqlDbType.VarChar, obj.Serie.Substring(6,5)),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, obj.Tipo)
             };
            db.del();
        }

        public static void del(int tipo, int filial)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Tipo)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, tipo),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial)
             };
            db.del();
        }

        /// <summary>
        /// Deletes every key row whose Filial is not 0.
        /// </summary>
        public static void delAll()
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.notEqualOnlyField(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, 0)
             };
            db.del();
        }
        /// <summary>
        /// Returns the key for the tipo and filial, using the logged-in filial when none is given.
        /// The Serie of the result is read by callers even when nothing was found, so they rely on
        /// KeysDAL.get returning an object rather than null.
        /// </summary>
        public static Keys getSerial(Keys.TIPO tipo_key = Keys.TIPO.SISTEMA_ERP, Filial filial = null)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.equal(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, (short)tipo_key),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, (filial != null) ? filial.Codigo : Login.get.Filial.Codigo)
             };
            return db.get();
        }

        /// <summary>
        /// Picks the ERP key of the lowest filial code, for use when the filial is not yet known.
        /// </summary>
        public static Keys getMibeVioSerialUnknownFilial()
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, Keys.TIPO.SISTEMA_ERP.toInt())
             };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Filial);
            return db.getOrderBy();
        }

        public static string getComercial_CodEmpresa(Filial filial = null)
        {
            Keys key = (filial != null) ? KeysBLL.getSerial(Keys.TIPO.SISTEMA_ERP, filial) : KeysBLL.getSerial();
            // The company code is characters 6 to 10 of the ERP serial, so the serial must be at
            // least 11 characters long; countDiasParaRegistro compares this value with the stored
            // registration.
            return key.Serie.Substring(6, 5);
        }

        #endregion

        #region Metodos

        public static List<Keys> listByTipo(short tipo)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.SmallInt, tipo)
             };
            return db.list();
        }

        /// <summary>
        /// Reads the licensed count encoded in the serial. For SERVIDOR_MUXX it parses characters 1
        /// to 4, so "0012" there gives 12; for PDV and the workstation tipos it parses characters 3
        /// and 4. Other tipos, or an empty serial, give 0.
        /// </summary>
        public static int countRedes(Keys.TIPO tipo = Keys.TIPO.SERVIDOR_MUXX, int codfilial = 0)
        {
            Keys obj = new Keys();
            if (codfilial.isZero())
                obj = getSerial(tipo);
            else
                obj = getSerial(tipo, FilialBLL.get(codfilial));

           if (obj.Serie.isNotEmpty())
            {
                // Throws before parsing if the serial fails validation, so a malformed serial is
                // never counted.
                validSerial(obj.Serie);

                List<Keys.TIPO> lstNormal = new List<Keys.TIPO> { Keys.TIPO.PDV, Keys.TIPO.ESTACAO_TRABALHO, Keys.TIPO.ESTACAO_TRABALHO_2, Keys.TIPO.ESTACAO_TRABALHO_5, Keys.TIPO.ESTACAO_TRABALHO_9 };
                if (tipo.Equals(Keys.TIPO.SERVIDOR_MUXX))
                    return obj.Serie.Substring(1, 4).toInt();
                else if (lstNormal.Contains(tipo))
                    return obj.Serie.Substring(3, 2).toInt();
            }

            return 0;
        }

        public static List<Keys> listAllByFilial(Filial filial)
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial.Codigo)
             };
            return db.list();
        }

        public static List<Keys> listAll()
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Filial)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, 0)
             };
            return db.list();
        }

        public static List<Keys> listAllBridge()
        {
            var db = new KeysDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao,"IN",null), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN", null), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
             };
            return db.list();
        }
        #endregion

        #region Uso
        /// <summary>
        /// Reads the REG config of the logged-in filial. When missing, it creates an unused
        /// registration for the current company code and returns 7. When present, the decrypted
        /// text holds the company code in characters 0 to 4, a yyyyMMdd date in 5 to 12 and a flag
        /// in 13.
        /// </summary>
        public static int countDiasParaRegistro()
        {
            string serializedFilial = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, Keys.KEYS_CONFIGS.REG.ToString());

            string cmp = getComercial_CodEmpresa();
            if (string.IsNullOrEmpty(serializedFilial))
            {
                ConfiguracaoBLL.createRegistroConfig(cmp, false, Guid.Empty);
                return 7;
            }

            string deserializedTelafilial = Crypto.Descriptografar(serializedFilial);

            string cmpExistente = deserializedTelafilial.Substring(0, 5);
            DateTime dtExistente = new DateTime(int.Parse(deserializedTelafilial.Substring(5, 4)), int.Parse(deserializedTelafilial.Substring(9, 2)), int.Parse(deserializedTelafilial.Substring(11, 2)));
            bool isUso = deserializedTelafilial.Substring(13, 1).Equals("1");
            // A registration made for another company code is rejected.
            if (cmpExistente != cmp)
                throw new ExceptionFP("Registro inválido, entre em contato com o suporte");

            if (isUso)
            {
                // Days left until the stored date: a date 10 days ahead gives 10, today gives 0,
                // any past date gives -1. When the flag is not "1" the result is -2.
                TimeSpan ts = dtExistente - DateTime.Now.Date;
                if (ts.Days < 0)
                    return -1;

                return ts.Days;
            }

            return -2;
        }

        /// <summary>
        /// Throws with a message naming the tipo when the filial has no serial of that tipo, then
        /// validates the serial format.
        /// </summary>
        public static void validSerial(Keys.TIPO tipo = Keys.TIPO.SISTEMA_ERP, Filial filial = null)
        {
            string serial = KeysBLL.getSerial(tipo, filial).Serie;
            if (serial.isEmpty())
                throw new Exception("Não foi encontrado serial do " + Keys.getTipo__Nome((short)tipo) + ".\nEntre em contato com o setor comercial para regularizar a situação.");
            validSerial(serial);

        }

        /// <summary>
        /// Both checks are delegated to Key; the value returned by getTipoSerial is discarded, so
        /// only its exceptions matter here.
        /// </summary>
        public static void validSerial(string serial)
        {
            Key.getTipoSerial(serial);
            Key.validSerial(serial);
        }

        public static string gerarSerial(string parte1, int parte2)
        {
            return Key.gerarSerial(parte1, parte2);
        }

        public static string gerarContraSenha(int senha)
        {
            return Key.gerarContraSenha(senha);
        }

       
        /// <summary>
        /// Parses the filial's LIB config without validating it. The decrypted text is '|'
        /// separated: part 1 is the final validity date as yyyyMMdd, part 2 the initial one, part 3
        /// a Guid. Missing parts leave the Liberacao defaults, and an empty config returns an empty
        /// Liberacao.
        /// </summary>
        public static Liberacao getLiberacao(Filial objFilial)
        {
            Liberacao l = new Liberacao();

            string serializedFilial = ConfiguracaoBLL.getValor__String(objFilial.Codigo, Keys.KEYS_CONFIGS.LIB.ToString());

            if (!string.IsNullOrEmpty(serializedFilial))
            {
                string deserializedTelafilial = Crypto.Descriptografar(serializedFilial);

                string[] tempCrypt = deserializedTelafilial.Split(new char[] { '|' });
                string PE2ExistenteFilial = tempCrypt[0].ToString();

                if (tempCrypt.Length > 1)
                    l.ValidadeFN = new DateTime(int.Parse(tempCrypt[1].Substring(0, 4)), int.Parse(tempCrypt[1].Substring(4, 2)), int.Parse(tempCrypt[1].Substring(6, 2)));
                if (tempCrypt.Length > 2)
                    l.ValidadeIN = new DateTime(int.Parse(tempCrypt[2].Substring(0, 4)), int.Parse(tempCrypt[2].Substring(4, 2)), int.Parse(tempCrypt[2].Substring(6, 2)));
                if (tempCrypt.Length > 3)
                    l.Ide = Guid.Parse(tempCrypt[3].ToString());
            }

            return l;
        }


        /// <summary>
        /// Returns the days left on the usage license of the logged-in filial; the value is
        /// negative once it has expired. With no LIB config, it stores a trial license valid for 5
        /// days from today and returns 5.
        /// </summary>
        public static int countDias_Liberacao()
        {
            string serializedFilial = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, Keys.KEYS_CONFIGS.LIB.ToString());

            string serial = KeysBLL.getSerial().Serie;
            string mac = KeysBLL.getMAC_ADDRESS();

            Liberacao l = new Liberacao();

            if (string.IsNullOrEmpty(serializedFilial))
            {
                int diasSeteTrial = 5;

                l.ValidadeFN = DateTime.Now.Date.AddDays(diasSeteTrial);

                ConfiguracaoBLL.createLiberacaoUso(serial, mac, l, Login.get.Filial);
                return diasSeteTrial;
            }

            string deserializedTelafilial = Crypto.Descriptografar(serializedFilial);

            string[] tempCrypt = deserializedTelafilial.Split(new char[] { '|' });
            string PE2ExistenteFilial = tempCrypt[0].ToString();
            // Part 1 must exist and start with yyyyMMdd, otherwise indexing or parsing throws.
            DateTime dtExistente = new DateTime(int.Parse(tempCrypt[1].Substring(0, 4)), int.Parse(tempCrypt[1].Substring(4, 2)), int.Parse(tempCrypt[1].Substring(6, 2)));
            string cnpj = tempCrypt.Length > 6 ? tempCrypt[6].ToString() : string.Empty;

            // The license must belong to the current ERP serial and, when part 6 carries a CNPJ,
            // to the filial's formatted CNPJ; either mismatch is rejected with the same message.
            if (PE2ExistenteFilial != serial)
                throw new ExceptionFP("Registro inválido, entre em contato com o suporte!");
            if(cnpj.isNotEmpty() && !Login.get.Filial.getFormatCNPJ().Equals(cnpj))
                throw new ExceptionFP("Registro inválido, entre em contato com o suporte!");
            // Part 5, when present, sets the serial type for the whole session through Login.get.
            if (tempCrypt.Length >= 6)
                Login.get.TipoSerial = Keys.getTipoSerial(tempCrypt[5].ToString().toInt());

            return (dtExistente - DateTime.Now.Date).Days;
        }

        /// <summary>
        /// Downloads the license from the given URL. A reply with two or more '|' parts is read as
        /// final date, initial date, Guid, serial type and CNPJ, with quotes and backslashes
        /// stripped. A single-part reply is treated as a server message and thrown as ExceptionFP.
        /// </summary>
        private static Liberacao getLiberacaoServidor(string url)
        {
            Liberacao liberacaoFilial = new Liberacao();
            using (WebClient client = new WebClient())
            {
                string response = client.DownloadString(url);
                if (response != null)
                {
                    string[] dados = response.ToString().Split(new char[] { '|' });
                    if (dados.Length > 1)
                    {
                        liberacaoFilial.ValidadeFN = DateTime.Parse(dados[0].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));
                        if (dados.Length > 1)
                            liberacaoFilial.ValidadeIN = DateTime.Parse(dados[1].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));
                        if (dados.Length > 2)
                            liberacaoFilial.Ide = Guid.Parse(dados[2].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));
                        if (dados.Length > 3)
                        {
                            string serial = dados[3].Replace("\"", "");
                            liberacaoFilial.TipoSerial = serial.toInt();
                        }
                        if (dados.Length > 4)
                        {
                            string cnpj = dados[4].Replace("\"", "");
                            liberacaoFilial.Cnpj = cnpj.ToString();
                        }
                    }
                    else
                    {
                        // The message is turned back into bytes with the system default encoding
                        // and decoded as UTF-8, so accented text in the server message displays
                        // correctly.
                        byte[] bytes = Encoding.Default.GetBytes(dados[0].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));
                        string utf8String = Encoding.UTF8.GetString(bytes);

                        throw new ExceptionFP(utf8String);
                    }
                }
            }

            return liberacaoFilial;
        }

        /// <summary>
        /// serialPart2, mac and cnpj arrive already encrypted and URL-formatted; the certificate
        /// validity date and version are encrypted here.
        /// </summary>
        public static Liberacao getDataServidorWebService(string serialPart2, string mac, string version, string cnpj)
        {
            string ce = Tool.formataURL(Crypto.Criptografar(Login.get.Filial.NFe_Cert_Validade.ToShortDateString()));
            string ve = Tool.formataURL(Crypto.Criptografar(version));

            string hashParams = "/Service.svc/getUltimaValidade?s2=" + serialPart2 + "&m=1&c=" + mac + "&ce=" + ce + "&ve=" + ve + "&cn=" + cnpj;

            string url = Keys.URL_WERBSERVICE + hashParams;
            try
            {
                return getLiberacaoServidor(url);
            }
            catch (ExceptionFP)
            {
                // ExceptionFP carries the server's own message and is passed on unchanged, with no
                // retry.
                throw;
            }
            catch (Exception)
            {
                try
                {
                    // Any other failure, such as a network error, is retried once against the
                    // backup service with the same parameters.
                    url = Keys.URL_WERBSERVICE_BACKUP + hashParams;
                    return getLiberacaoServidor(url);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }


        /// <summary>
        /// Refreshes the license from the server and stores it, then rejects it unless the final
        /// date is after today: a license ending today gives 0 days and throws.
        /// </summary>
        public static Liberacao confirmarPagamentoLiberacao(Filial objFilial, string version)
        {
            Liberacao l = createPagamentoLiberacao(objFilial, version);
            TimeSpan ts = l.ValidadeFN - DateTime.Now.Date;

            if (ts.TotalDays <= 0)
                throw new ExceptionFP("Não consta Liberação de Uso válida registrada.\nGere a boleta no botão ao lado, se já gerou a boleta e efetuou o pagamento aguarde até que a confirmação seja realizada. \nO prazo para confirmação é de 2 dias úteis.");

            return l;
        }

        /// <summary>
        /// Fetches the license for the filial's ERP serial, this machine's MAC and the filial's
        /// CNPJ, and always stores the reply in the LIB config, even when it has already expired.
        /// </summary>
        public static Liberacao createPagamentoLiberacao(Filial objFilial, string version)
        {
            string serial = getSerial(Keys.TIPO.SISTEMA_ERP, objFilial).Serie;
            string serialCripto = Tool.formataURL(Crypto.Criptografar(serial));
            string mac = KeysBLL.getMAC_ADDRESS();
            string macCripto = Tool.formataURL(Crypto.Criptografar(mac));

            string cnpj = Tool.formataURL(Crypto.Criptografar(objFilial.getFormatCNPJ()));

            Liberacao l = getDataServidorWebService(serialCripto, macCripto, version, cnpj);

            ConfiguracaoBLL.createLiberacaoUso(serial.ToString(), mac, l, objFilial);
            return l;
        }

        /// <summary>
        /// Startup check shown on the splash screen. It returns true only when the refreshed
        /// license still has more than 7 days left; at 7 or fewer the user is asked to pay. Each
        /// branch waits 2 seconds so the message can be read.
        /// </summary>
        public static bool autoCheckPagamentoLiberacao()
        {
            DXSplashScreen.SetState("Aguarde estamos verificando se existe uma Liberação de Uso válida");
            Liberacao l = createPagamentoLiberacao(Login.get.Filial, Login.get.AppVersion);
            TimeSpan ts = l.ValidadeFN - DateTime.Now.Date;

            if (ts.TotalDays > 7)
            {
                DXSplashScreen.SetState("Sistema liberado até " + l.ValidadeFN.ToShortDateString());
                Thread.Sleep(2000);
                return true;
            }

            DXSplashScreen.SetState("Efetue o pagamento e clique em confirmar a liberação.");
            Thread.Sleep(2000);
            return false;
        }


        #endregion

        /// <summary>
        /// Registers this installation with the web service using encrypted machine name, serial,
        /// IP, MAC, CNPJ and timestamp. A reply whose first part is true stores a used REG config
        /// with the returned Guid, or Guid.Empty when none is given. Any other reply throws the
        /// message in part 2 as ExceptionFP.
        /// </summary>
        public static void insertRegistro(Filial filial)
        {
            string registroCripto = getComercial_CodEmpresa();
            string registroCripto2 = Tool.formataURL(Crypto.Criptografar(registroCripto));

            string computador = Tool.formataURL(Crypto.Criptografar(Login.get.Machine_Name)); //Machine Name CRIPTO
            string serial = Tool.formataURL(Crypto.Criptografar(getSerial().Serie)); //Serial que esta sendo usado no computador atual CRIPTO
            string ip = Tool.formataURL(Crypto.Criptografar(Tool.getIP_Local())); //IP
            string mac = Tool.formataURL(Crypto.Criptografar(Tool.getMACAdderess())); //Mac
            string cnpj = Tool.formataURL(Crypto.Criptografar(filial.CNPJ));
            string data = Tool.formataURL(Crypto.Criptografar(DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss")));
            string url = Keys.URL_WERBSERVICE + "/Service.svc/setRegister?s=" + serial + "&d=" + data + "&s2=" + registroCripto2 + "&i=" + ip + "&m=" + mac + "&c="+cnpj;
            using (WebClient client = new WebClient())
            {
                string response = client.DownloadString(url);
                if (response != null)
                {
                    string[] dados = response.ToString().Split(new char[] { '|' });
                    if (bool.Parse(dados[0].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty)))
                    {
                        Guid ide = Guid.Empty;
                        if (dados.Length > 1)
                            ide = Guid.Parse(dados[1].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));

                        ConfiguracaoBLL.createRegistroConfig(registroCripto, true, ide);
                    }
                    else
                    {
                        byte[] bytes = Encoding.Default.GetBytes(dados[1].ToString().Replace("\"", string.Empty).Replace("\\", string.Empty));
                        string utf8String = Encoding.UTF8.GetString(bytes);

                        throw new ExceptionFP(utf8String);
                    }
                }
            }
        }

        /// <summary>
        /// Tries the two DAL lookups in order and falls back to "ND", so callers always get a
        /// non-empty value.
        /// </summary>
        public static string getMAC_ADDRESS()
        {
            string mac = new KeysDAL().getMAC_Address_PT();
            if (string.IsNullOrEmpty(mac))
                mac = new KeysDAL().getMAC_Address_EN();
            if (string.IsNullOrEmpty(mac))
                mac = "ND";
            return mac.ToString();
        }

        /// <summary>
        /// Validates the serial and stores it. When keys of the same tipo exist, validSerieExiste
        /// either throws or decides whether the user is asked to replace; declining saves nothing.
        /// With none, it is saved as a module after a range check.
        /// </summary>
        public static bool insertSerial(Keys key)
        {
            validSerial(key.Serie);
            List<Keys> lst = listByTipo(key.Tipo);
            if (lst.Count > 0)
            {
                if (validSerieExiste(key, lst))
                {
                    MessageBoxResult result = MessageBox.Show("Já existe uma série desse tipo inserida deseja substituir?", "Confirmação substituição", MessageBoxButton.YesNo);

                    if (result == MessageBoxResult.Yes)
                    {
                        replaceSerie(key);
                        // Returns true only when a "CRXPA" serial of the logged-in filial was
                        // replaced, telling the caller the application must close; every other
                        // path returns false.
                        if (key.Serie.StartsWith("CRXPA"))
                        {
                            if (key.FilialObj.Codigo == Login.get.Filial.Codigo)
                            {
                                MessageBox.Show("Série principal alterada o sistema será encerrado, você poderá abrir novamente com o novo serial");
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    save(key);
                }
            }
            else
            {
                insertSerieModulo(key);
            }
            return false;
        }

        /// <summary>
        /// Throws when the same serial already exists in any filial, or when a non-"CRXPA" serial
        /// differs in characters 7 to 11 from a key of the same filial. Otherwise it returns true
        /// when the filial already has a key of this tipo, which leads to replacement.
        /// </summary>
        public static bool validSerieExiste(Keys key, List<Keys> listTemp)
        {
            foreach (Keys k in listTemp)
            {
                if (k.Serie.Equals(key.Serie))
                {
                    if (k.FilialObj.Codigo == key.FilialObj.Codigo)
                        throw new ExceptionFP("Essa Série já foi informada");
                    else
                        throw new ExceptionFP("Essa Série já foi informada na filial " + k.FilialObj.Codigo);
                }
                else
                {
                    // Substring(7,5) requires both serials to be at least 12 characters long.
                    if (!k.Serie.Substring(7, 5).Equals(key.Serie.Substring(7, 5)) && !key.Serie.StartsWith("CRXPA") && k.FilialObj.Codigo == key.FilialObj.Codigo)
                        throw new ExceptionFP("Essa Série não confere com a faixa da série principal");
                }
            }
            return listTemp.Exists(x => x.FilialObj.Codigo == key.FilialObj.Codigo);
        }

        /// <summary>
        /// Same checks as validSerieExiste, but it returns a value instead of throwing: a duplicate
        /// in the same filial gives false, so saveToBridge updates it; a duplicate in another
        /// filial gives true; a range mismatch gives false.
        /// </summary>
        public static bool validSerieExisteBridge(Keys key, List<Keys> listTemp)
        {
            foreach (Keys k in listTemp)
            {
                if (k.Serie.Equals(key.Serie))
                {
                    if (k.FilialObj.Codigo == key.FilialObj.Codigo)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (!k.Serie.Substring(7, 5).Equals(key.Serie.Substring(7, 5)) && !key.Serie.StartsWith("CRXPA") && k.FilialObj.Codigo == key.FilialObj.Codigo)
                        return false;
                }
            }
            return listTemp.Exists(x => x.FilialObj.Codigo == key.FilialObj.Codigo);
        }

        /// <summary>
        /// A "CRXPA" serial removes every other serial of its filial and clears its LIB and REG
        /// configs. After that, countDias_Liberacao starts a new trial and countDiasParaRegistro
        /// creates a new registration. Any other serial removes the serials of its tipo that share
        /// characters 6 to 10. The key is saved in both cases.
        /// </summary>
        public static void replaceSerie(Keys key)
        {
            if (key.Serie.StartsWith("CRXPA"))
            {
                KeysBLL.delOutrosSeriaisFilhos(key);
                ConfiguracaoBLL.save(new Configuracao { Filial = key.FilialObj.Codigo, Tela = "GERAL", Config = Keys.KEYS_CONFIGS.LIB.ToString(), Valor = string.Empty }, true);
                ConfiguracaoBLL.save(new Configuracao { Filial = key.FilialObj.Codigo, Tela = "GERAL", Config = Keys.KEYS_CONFIGS.REG.ToString(), Valor = string.Empty }, true);
            }
            else
            {
                KeysBLL.delOutrosSeriaisMesmoTipo(key);
            }

            KeysBLL.save(key);
        }

        /// <summary>
        /// The filial must already have an ERP serial at least 12 characters long, because its
        /// characters 7 to 11 are compared with the new serial. "CRXPA" serials skip this check.
        /// </summary>
        public static void insertSerieModulo(Keys key)
        {
            Keys c = KeysBLL.getSerial(Keys.TIPO.SISTEMA_ERP, key.FilialObj);
            if (!c.Serie.Substring(7, 5).Equals(key.Serie.Substring(7, 5)) && !key.Serie.StartsWith("CRXPA"))
                throw new ExceptionFP("Essa Série não confere com a faixa da série principal");

            KeysBLL.save(key);
        }

        /// <summary>
        /// Builds the payment slip URL from encrypted serial, company code, both MAC lookups, IP,
        /// user code, machine name, certificate validity date and version. Values are not
        /// URL-formatted here, unlike the web service calls.
        /// </summary>
        public static string getURL_Boleto(string version)
        {
            string serial = Crypto.Criptografar(KeysBLL.getSerial(Keys.TIPO.SISTEMA_ERP, Login.get.copyFilial).Serie);
            string empresa = Crypto.Criptografar(getComercial_CodEmpresa(Login.get.copyFilial));
            string mac = Crypto.Criptografar(KeysBLL.getMAC_ADDRESS());
            string macLocal = Crypto.Criptografar(Tool.getMACAdderess());
            string ipLocal = Crypto.Criptografar(Tool.getIP_Local());
            string codUser = Crypto.Criptografar(Login.get.User.Codigo.ToString());
            string machineName = Crypto.Criptografar(Login.get.Machine_Name);
            string cnpjHash = Crypto.Criptografar(Login.get.Filial.NFe_Cert_Validade.ToShortDateString());
            string versionHash = Crypto.Criptografar(version);
            string url = "http://licenciamento.example/generate_boleta.aspx?s=" + serial +
                                                                       "&e=" + empresa +
                                                                       "&r=" + mac +
                                                                       "&m=" + macLocal +
                                                                       "&i=" + ipLocal +
                                                                       "&u=" + codUser +
                                                                       "&n=" + machineName +
                                                                       "&c=" + cnpjHash +
                                                                       "&uv=" + versionHash +
                                                                       "&v=1";
            return url;
        }

        /// <summary>
        /// Derives a time-based PIN from parts 2 and 4 of the key, joined by "#".
        /// </summary>
        public static string generateTwoFactor(Keys key)
        {
            string chave = key.getParte2 + "#" + key.getParte4;
            DateTime dtHoraBrasilia = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById("E. South America Standard Time"));
            TwoFactorAuthenticator tfa = new TwoFactorAuthenticator();
            // Minutes and seconds are set to zero, so every call within the same clock hour in
            // that time zone gives the same PIN.
            string pin = tfa.GetCurrentPIN(chave, new DateTime(dtHoraBrasilia.Year, dtHoraBrasilia.Month, dtHoraBrasilia.Day, dtHoraBrasilia.Hour, 0, 0));
            return pin;
        }
    }
}
