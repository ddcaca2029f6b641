/*
 * Manages Post records through one static PostRepository and pulls new posts from a remote web
 * service. syncPost reads the last sync date from configuration, sends it encrypted in the query
 * string, parses the returned XML into Post objects and stores each one with save, which
 * validates, adds or updates and commits. After the loop the sync date is written back through
 * upLastSyncPost, so the next call is skipped for the rest of the day unless forced.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Util;

namespace BLL
{
    /// <summary>
    /// Classe implementada para controlar funções do Model {Post}
    /// </summary>
    public class PostBLL
    {
        /// <summary>
        /// One repository instance is shared by every static method, so all of them work on the
        /// same pending changes.
        /// </summary>
        private static PostRepository db = new PostRepository();
        /// <summary>
        /// Every failed check throws with a message naming the field, so the method only ever
        /// returns true; callers learn of invalid data through the exception.
        /// </summary>
        public static bool isValid(Post obj)
        {
            if (obj.Ide.Equals(Guid.Empty))
                throw new Exception("Id é obrigatório.");
            if (string.IsNullOrEmpty(obj.Titulo))
                throw new Exception("Titulo é obrigatório.");
            if (string.IsNullOrEmpty(obj.Conteudo))
                throw new Exception("Conteudo é obrigatório.");
            if (obj.Tipo == 0)
                throw new Exception("Tipo é obrigatório.");
            if (obj.Categoria == 0)
                throw new Exception("Categoria é obrigatório.");

            return true;
        }

        /// <summary>
        /// Salva o objeto Post
        /// </summary>
        public static void save(Post obj)
        {
            // The Ide is filled before validation, so within save the Ide check in isValid cannot
            // fail.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            isValid(obj);
            // get returns a blank Post when Find gives null, and an empty Ide on the result is
            // read as not stored, sending the object to Add.
            if (get(obj.Ide).Ide.Equals(Guid.Empty))
                db.Add(obj);
            else
                db.Update(obj);
            // Each save commits on its own, so in syncPost every post is written as it is parsed.
            db.Commit();
        }

        /// <summary>
        /// Retorna um objeto {Post} com o Id informado
        /// </summary>
        public static Post get(Guid id)
        {
            return db.Find(id) ?? new Post();
        }

        /// <summary>
        /// Retorna o ultimo post de acordo com a categoria
        /// </summary>
        public static Post getLastByCategoria(Post.CATEGORIA categoria)
        {
            // The highest Codigo in the category is taken as the latest; with no match a blank
            // Post is returned.
            return db.Get(i => i.Categoria.Equals((int)categoria)).OrderByDescending(i => i.Codigo).Take(1).FirstOrDefault() ?? new Post();
        }

        public static List<Post> listLatestNews()
        {
            // Returns at most six posts flagged News, highest Codigo first.
            return db.Get(i => i.News).OrderByDescending(i => i.Codigo).Take(6).ToList() ?? new List<Post>();
        }

        /// <summary>
        /// Retorna a ultima data de sincronização do Post
        /// </summary>
        public static DateTime getLastSyncPost()
        {
            // The value is stored per filial of the logged-in session.
            var a = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, Post.LAST_SYNC__STR);
            if (a == null)
                return new DateTime(1900, 1, 1);
            // The text is parsed with the current culture, matching the data.ToString() used when
            // it is written in upLastSyncPost.
            return DateTime.Parse(a);
        }

        /// <summary>
        /// Retorna a ultima data de sincronização do Post (Versão Entity Framework)
        /// </summary>
        public static DateTime getLastSyncPostEF()
        {
            // Reads the first setting of the LAST_SYNC_POST screen instead of the per-filial key
            // used by getLastSyncPost.
            var db_1 = ConfiguracaoBLL.listByTela("LAST_SYNC_POST").FirstOrDefault();
            if (db_1 == null)
                return new DateTime(1900, 1, 1);

            return DateTime.Parse(db_1.Valor);
        }

        /// <summary>
        /// Grava Ultima data do post sincronizado
        /// </summary>
        public static void upLastSyncPost(DateTime? data = null)
        {
            // With no argument, today's date at midnight is stored.
            if (data == null)
                data = DateTime.Now.Date;

            Configuracao conf = new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Config = Post.LAST_SYNC__STR,
                Valor = data.ToString(),
                Tela = "DEFAULT"
            };

            ConfiguracaoBLL.save(conf, true);
        }

        /// <summary>
        /// Realiza o sincronismo de Posts com a Nuvem a partir da ultima data sincronizada
        /// </summary>
        /// <param name="forceUpdate"></param>
        public static void syncPost(bool forceUpdate = false)
        {
            var lastSincTime = getLastSyncPost();
            // For example, a last sync earlier today skips the request unless forced, while a sync
            // dated yesterday sends yesterday's date.
            if (forceUpdate || lastSincTime.Date != DateTime.Now.Date)
            {
                var data = lastSincTime.ToShortDateString();
                // The short date string is encrypted and then made URL-safe before it becomes the
                // d query parameter.
                string parans = Tool.formataURL(Crypto.Criptografar(data));
                string url = Keys.URL_WERBSERVICE.ToString() + "/Service.svc/syncPost?d=" + parans;
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    string result = client.DownloadString(url);
                    // The response carries escaped markup, so the entities are turned back into
                    // angle brackets before the text is loaded as XML.
                    result = result.Replace("&lt;", "<").Replace("&gt;", ">");
                    if (result != null)
                    {
                        var xml = new XmlDocument();
                        // With no resolver, external DTDs and entities referenced by the response
                        // are not fetched.
                        xml.XmlResolver = null;
                        xml.LoadXml(result);

                        var xmlItens = xml.GetElementsByTagName("post");
                        if (xmlItens != null)
                        {
                            foreach (XmlNode item in xmlItens)
                            {
                                Post obj = new Post();
                                // Each child is read as the first element of that tag name; a
                                // missing child or an unparsable value throws, ending the loop,
                                // and the sync date is then not advanced although earlier posts
                                // are already saved.
                                obj.Ide = Guid.Parse(((XmlElement)item).GetElementsByTagName("Ide")[0].InnerText);
                                obj.Codigo = int.Parse(((XmlElement)item).GetElementsByTagName("Codigo")[0].InnerText);
                                obj.Data = DateTime.Parse(((XmlElement)item).GetElementsByTagName("Data")[0].InnerText);
                                obj.Titulo = ((XmlElement)item).GetElementsByTagName("Titulo")[0].InnerText;
                                obj.Conteudo = ((XmlElement)item).GetElementsByTagName("Conteudo")[0].InnerText;
                                obj.Tipo = int.Parse(((XmlElement)item).GetElementsByTagName("Tipo")[0].InnerText);
                                obj.Categoria = int.Parse(((XmlElement)item).GetElementsByTagName("Categoria")[0].InnerText);
                                obj.Resumo = ((XmlElement)item).GetElementsByTagName("Resumo")[0].InnerText;
                                obj.LinkAlternativo = ((XmlElement)item).GetElementsByTagName("LinkAlternativo")[0].InnerText;
                                obj.Versao = ((XmlElement)item).GetElementsByTagName("Versao")[0].InnerText;
                                obj.News = bool.Parse(((XmlElement)item).GetElementsByTagName("News")[0].InnerText);

                                save(obj);
                            }
                            // The date is advanced to today even when the response held no post
                            // elements.
                            upLastSyncPost();
                        }
                    }
                }
            }
        }
    }
}
