/*
 * Business rules for units of measure: validation, saving through the repository or through
 * old_UnidadeDAL, deletion, mapping free-text unit abbreviations to registered units, importing
 * delimited lines, and queries. Every repository call goes through one static repository shared by
 * all methods. Lookups return a new empty Unidades instead of null, so callers test its Ide
 * against Guid.Empty. Data_Alteracao is left unchanged during bridge sync, and listAllBridge
 * selects rows by that same date.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using DAL;
using DAL.Repositorys;
using System.Net;
using System.IO;
using Util.Exceptions;

namespace BLL
{
    public class UnidadeBLL
    {
        /// <summary>
        /// One instance for the whole class; every static method and caller shares it. listByIde
        /// declares its own local db that hides this field.
        /// </summary>
        static UnidadeRepository db = new UnidadeRepository();

        #region OPERAÇÕES

        /// <summary>
        /// Never returns false: any failure throws ExceptionFP. The duplicate check runs only when
        /// atualizacao is false. A unit whose code matches case-insensitively but has a different
        /// Ide is rejected, while re-saving the same Ide passes.
        /// </summary>
        public static bool isValid(Unidades o, bool atualizacao = false)
        {
            if (string.IsNullOrEmpty(o.Descricao))
                throw new Util.Exceptions.ExceptionFP("Descrição é obrigatória");

            if (string.IsNullOrEmpty(o.Unidade))
                throw new Util.Exceptions.ExceptionFP("Unidade é obrigatória");

            if (!atualizacao && getUnidade(o.Unidade).Ide != Guid.Empty && getUnidade(o.Unidade).Ide != o.Ide)
                throw new Util.Exceptions.ExceptionFP("Unidade já cadastrada");

            return true;
        }

        public static void save(Unidades o, bool atualizacao = false)
        {
            // The Ide is assigned before validation, so the duplicate check compares against the
            // new Ide.
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            isValid(o, atualizacao);

            //So irá atualizar o Data_Alteração caso não seja uma chamada do Bridge
            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = System.DateTime.Now;

            // Only new records saved outside bridge sync go through the permission check and the
            // log entry, and the log is written before the unit is persisted. Updates skip both.
            if (!atualizacao)
            {
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Entity.Tela.Unidade, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Unidade.logGravou(o.Ide.ToString()), Tela.Unidade);
                }
            }

            // Whether the Ide is already stored decides between Add and Update; nothing reaches
            // the database until Commit.
            if (db.Find(o.Ide) == null)
                db.Add(o);
            else db.Update(o);

            db.Commit();
        }

        /// <summary>
        /// Unlike save, a new Ide is assigned after validation, and empty-Ide status picks insert
        /// (set) versus update (up) on the old DAL. No permission check or log is done.
        /// </summary>
        public static void saveWithoutEntity(Unidades o, bool atualizacao = false)
        {
            isValid(o, atualizacao);

            //So irá atualizar o Data_Alteração caso não seja uma chamada do Bridge
            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = System.DateTime.Now;

            if (o.Ide.Equals(Guid.Empty))
            {
                o.Ide = Guid.NewGuid();
                DAL.old_UnidadeDAL.set(o);
            }
            else
                DAL.old_UnidadeDAL.up(o);
        }

        /// <summary>
        /// The order is usage check, then permission, then log, then delete, so a unit still used
        /// by a product throws before anything is logged.
        /// </summary>
        public static void del(Guid guid)
        {
            isValidDelete(guid);

            CommonBLL.valPermissao(Entity.Tela.Unidade, Tipo.Apagar);
            LogBLL.save(Tipo.Apagar, Entity.Tela.Unidade.logApagou(guid.ToString()), Entity.Tela.Unidade);

            db.Delete(i => i.Ide == guid);
            db.Commit();
        }

        /// <summary>
        /// Deletes by code, case-insensitively, with no usage check, permission check or log.
        /// </summary>
        public static void del(string unidade)
        {
            db.Delete(i => i.Unidade.Equals(unidade, StringComparison.CurrentCultureIgnoreCase));
            db.Commit();
        }

        /// <summary>
        /// Removes every unit whose Ide is not empty.
        /// </summary>
        public static void delAll()
        {
            db.Delete(i => !i.Ide.Equals(Guid.Empty));
            db.Commit();
        }

        #endregion

        #region VALIDAÇÕES

        /// <summary>
        /// Maps aliases to a canonical code after upper-casing, e.g. "kgs" → "KGS" →
        /// getUnidade("KG"). Unknown text is looked up as typed, and a leading "*" turns that into
        /// a contains search. texto must not be null, since ToUpper is called on it.
        /// </summary>
        public static Unidades checkPossibilidadesUNs(string texto)
        {
            Unidades unid = new Unidades();

            // AMP
            if (texto.ToUpper().Equals("AMP") || texto.ToUpper().Equals("AMPOLA"))
                unid = getUnidade("AMPOLA");
            // XX
            else if (texto.ToUpper().Equals("CAI") || texto.ToUpper().Equals("CAIX") || texto.ToUpper().Equals("CAIXA") || texto.ToUpper().Equals("CX"))
                unid = getUnidade("CX");
            // DZ
            else if (texto.ToUpper().Equals("DZ") || texto.ToUpper().Equals("DUZIA"))
                unid = getUnidade("DUZIA");
            // EMB
            else if (texto.ToUpper().Equals("EMB") || texto.ToUpper().Equals("EMBAL"))
                unid = getUnidade("EMBAL");
            // FAR
            else if (texto.ToUpper().Equals("FAR") || texto.ToUpper().Equals("FRD") || texto.ToUpper().Equals("FARDO"))
                unid = getUnidade("FARDO");
            // G
            else if (texto.ToUpper().Equals("GRAMA") || texto.ToUpper().Equals("G") || texto.ToUpper().Equals("GR") || texto.ToUpper().Equals("GRAMAS"))
                unid = getUnidade("GRAMAS");
            // KGs
            else if (texto.ToUpper().Equals("KILO") || texto.ToUpper().Equals("QUILO") || texto.ToUpper().Equals("KGS") || texto.ToUpper().Equals("KG"))
                unid = getUnidade("KG");
            // LT
            else if (texto.ToUpper().Equals("LT") || texto.ToUpper().Equals("LIT") || texto.ToUpper().Equals("LITRO"))
                unid = getUnidade("LITRO");
            // MT's
            else if (texto.ToUpper().Equals("MT") || texto.ToUpper().Equals("METRO") || texto.ToUpper().Equals("MTS") || texto.ToUpper().Equals("M"))
                unid = getUnidade("M");
            // PACOTES
            else if (texto.ToUpper().Equals("PAC") || texto.ToUpper().Equals("PCT") || texto.ToUpper().Equals("PACOTE"))
            {
                // O sistema está forçando para que todos os itens PC passem a existir como PACOTE.
                // Em preferência de colaborador este farei esta troca de PCT para PACOTE, mas realmente me parece algo errado.
                // em primeiro lugar não deveria haver a troca na importação do XML e estaria predefinido o padrão de unidade de comercialização na configuração de filtro
                // em segundo lugar o barramento com Mastersaf faz conversoes internas no cliente mas ao que parece está dependendo disto o colaborador o que me parece errado.
                unid = getUnidade("PACOTE");
            }
            // UNs
            else if (texto.ToUpper().Equals("PÇ") || texto.ToUpper().Equals("PECA") || texto.ToUpper().Equals("PEÇA") || texto.ToUpper().Equals("PC"))
                unid = getUnidade("PC");
            // UNIDADE
            else if (texto.ToUpper().Equals("UN") || texto.ToUpper().Equals("UNI") || texto.ToUpper().Equals("UND") || texto.ToUpper().Equals("UNID"))
                unid = getUnidade("UNID");
            else unid = getUnidade(texto);
            

            // Any failed lookup falls back to "UNID". If "UNID" is not registered either, an empty
            // Unidades is returned.
            if (unid.Ide.isEmpty())
                unid = getUnidade("UNID");

            return unid;
        } 

        /// <summary>
        /// Downloads the file, reads the whole body and returns its lines as an array.
        /// </summary>
        public static string[] GetCSV()
        {
            string csvFile = "http://units.example/files/unidades.csv";
            var myRequest = (HttpWebRequest)WebRequest.Create(csvFile);

            var myResponse = (HttpWebResponse)myRequest.GetResponse();

            var sr = new StreamReader(myResponse.GetResponseStream());
            // Splits on each character of Environment.NewLine; RemoveEmptyEntries drops the empty
            // piece left between '\r' and '\n', as well as blank lines.
            var lineCount = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            sr.Close();

            return lineCount;
        }

        /// <summary>
        /// Expects "code;description", e.g. "KG;Quilograma". Codes longer than 10 characters are
        /// skipped silently. The line needs at least two fields, or values[1] throws.
        /// </summary>
        public static void importUnidade(string line, bool adicionaFracionados = false)
        {
            var values = line.Split(';');

            if (values[0].ToString().Length <= 10)
            {
                Unidades unid;

                if (adicionaFracionados)
                    unid = DAL.old_UnidadeDAL.getByUnidade(values[0].ToString());
                else unid = BLL.UnidadeBLL.getUnidade(values[0].ToString());

                // When no unit was found, the empty Ide later makes save add the unit or
                // saveWithoutEntity insert it. The code is always stored upper-cased and the
                // description is overwritten.
                unid.Unidade = values[0].ToString().ToUpper();
                unid.Descricao = values[1].ToString();

                // Only in this mode are KG, MT and LT marked as fractional. Both save paths pass
                // atualizacao=true, so the duplicate check, permission check and log are skipped.
                if (adicionaFracionados)
                    if (unid.Unidade.Equals("KG") || unid.Unidade.Equals("MT") || unid.Unidade.Equals("LT"))
                        unid.QtdeFracionada = true;

                if (adicionaFracionados)
                    saveWithoutEntity(unid, true);
                else save(unid, true);
            }
        }

        /// <summary>
        /// With a leading "*", all asterisks are removed and the first unit whose code contains the
        /// rest matches. Otherwise the code must equal v ignoring case.
        /// </summary>
        public static Unidades getUnidade(string v)
        {
            if (!string.IsNullOrEmpty(v) && v.StartsWith("*"))
                return db.First(un => un.Unidade.ToUpper().Contains(v.Replace("*", "").ToUpper())) ?? new Unidades();
            else
                return db.First(un => un.Unidade.ToUpper().Equals(v.ToUpper())) ?? new Unidades();
        }

        /// <summary>
        /// Throws with the code of a product that uses the unit, so del stops before deleting
        /// anything.
        /// </summary>
        public static void isValidDelete(Guid guid)
        {
            //verifica se a unidade esta sendo utilizada em algum produto
            if (ProdutoBLL.ValExistsUnidade(guid))
                throw new ExceptionFP("A unidade é usada em um produto: " + ProdutoBLL.getByUnidade(guid).Codigo);
        }

        #endregion

        #region OBTENÇÃO DE DADOS

        /// <summary>
        /// Returns an empty Unidades rather than null when the Ide is not stored.
        /// </summary>
        public static Unidades get(Guid ide)
        {
            return db.Find(ide) ?? new Unidades();
        }

        /// <summary>
        /// Both description and code must match exactly; the first match wins.
        /// </summary>
        public static Unidades get(string desc, string unidade)
        {
            return db.Get(i => i.Descricao == desc && i.Unidade == unidade).FirstOrDefault() ?? new Unidades();
        }

        /// <summary>
        /// Without criteria, every unit with a non-empty Ide is returned. Criteria give a prefix
        /// match on description or code, while a leading "*" (first character only stripped) gives
        /// a contains match, e.g. "*kg" matches any code containing "KG". The result is a deferred
        /// query.
        /// </summary>
        public static IQueryable<Unidades> list(string search_criteria)
        {
            System.Linq.Expressions.Expression<Func<Unidades, bool>> predicate;
            System.Linq.Expressions.Expression<Func<Unidades, bool>> predicate1 = null;
            System.Linq.Expressions.Expression<Func<Unidades, bool>> predicate2 = null;

            predicate = e => !e.Ide.Equals(Guid.Empty);

            if (!string.IsNullOrEmpty(search_criteria))
            {
                predicate1 = e => e.Descricao.ToUpper().StartsWith(search_criteria.ToUpper());
                predicate2 = e => e.Unidade.ToUpper().StartsWith(search_criteria.ToUpper());

                if (search_criteria.StartsWith("*"))
                {
                    // The lambdas below capture the variable after the "*" is stripped, so they
                    // search for the text without it.
                    search_criteria = search_criteria.Substring(1);
                    predicate1 = e => e.Descricao.ToUpper().Contains(search_criteria.ToUpper());
                    predicate2 = e => e.Unidade.ToUpper().Contains(search_criteria.ToUpper());
                }

                predicate = predicate.And(predicate1).Or(predicate2);
            }


            return db.Get(predicate);
        }

        public static List<Unidades> listAllBridge()
        {
            // Both ends of the sync window are inclusive.
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).ToList();
        }

        public static List<Unidades> listByIde(List<Guid> ideUnidade)
        {
            // Returns early on an empty list, so no IN filter is built from zero values.
            if (!ideUnidade.Any())
                return new List<Unidades>();

            UnidadesDAL db = new UnidadesDAL();
            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Ide, ideUnidade) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> { };
            return db.list();
        }

        #endregion
    }
}
