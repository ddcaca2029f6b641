/*
 * Portal post (manual, news, page or video) with display helpers for title and text. StatusRelease
 * compares the post's Versao with the running release. getTituloAvisoVersao and
 * getImageAvisoVersao turn that result into an up-to-date or outdated title and icon.
 */
using System;
using Util.Extensions;
using Util;

namespace Entity
{
    [Serializable]
    public class Post
    {
        #region ENUMS

        /// <summary>
        /// Static and not readonly, so the value is shared by the whole process and can be
        /// reassigned.
        /// </summary>
        public static string LAST_SYNC__STR = "LAST_SYNC_POST";

        public enum TIPO
        {
            MANUAL = 1, NEWS = 2, PAGINA = 3, VIDEO = 4
        }

        public enum CATEGORIA
        {
            ESTOQUE = 1, COMERCIAL = 2, FINANCEIRO = 3, CRM = 4, CONFIGURACOES = 5, OUTROS = 6, RELEASE = 7, NOTICIA = 8,
            /// <summary>
            /// Has the same value as RELEASE, so both names compare equal.
            /// </summary>
            AvisoVersao = RELEASE
        }

        #endregion

        public Int32 Codigo { get; set; }
        public Guid Ide { get; set; }
        public string Titulo { get; set; }
        public string Conteudo { get; set; }
        public Int32 Tipo { get; set; }
        public Int32 Categoria { get; set; }
        public DateTime Data { get; set; }
        public Int32 Criado_Por__UserId { get; set; }
        public string Resumo { get; set; }
        public string Versao { get; set; }
        public string LinkAlternativo { get; set; }
        public Boolean News { get; set; }

        public Post()
        {
            Codigo = 0;
            Ide = Guid.Empty;
            Titulo = string.Empty;
            Conteudo = string.Empty;
            Tipo = 0;
            Categoria = 0;
            Data = new DateTime(1900, 1, 1);
            Resumo = string.Empty;
            Versao = string.Empty;
            Criado_Por__UserId = 0;
            LinkAlternativo = string.Empty;
            News = false;
        }

        public string getLink
        {
            get { return "http://portal.example/publico/post.aspx?Id=" + Ide.ToString(); }
        }

        public string getTitulo
        {
            // A title that is empty or starts with a dot gives an empty prefix. Otherwise the
            // result is the title followed by " - ".
            get { return (Titulo.StartsWith(".") || Titulo.isEmpty()) ? string.Empty : Titulo + " - "; }
        }       

        public string getTituloAvisoVersao(String releaseAtual)
        {
            // Only result 0 counts as current, so both 1 and 2 select the outdated title; the icon
            // choice below works the same way.
            if (StatusRelease(releaseAtual).Equals(0))
                return getTituloAvisoVersaoAtualizado();
            else
                return getTituloAvisoVersaoDesatualizado();
        }

        private String getTituloAvisoVersaoAtualizado()
        {
            return "Parabéns, seu E-Trade está atualizado.";
        }

        private String getTituloAvisoVersaoDesatualizado()
        {
            return "Atenção, seu E-Trade está desatualizado. Existem correções e melhorias na nova versão.";
        }

        public string getImageAvisoVersao(String releaseAtual)
        {
            if (StatusRelease(releaseAtual).Equals(0))
                return "Images/Actions/Apply_16x16.png";

            return "Images/Programming/BugReport_16x16.png";
        }

        /// <summary>
        /// Compares the first three dot-separated numbers and ignores any further parts. It returns
        /// 0 when the post is not newer. It returns 1 when the post's major or minor number is
        /// higher, or when either string has fewer than three parts. It returns 2 when only the
        /// third number is higher. For example, Versao 2.5.1 against 2.4.9 gives 1, 2.4.10 against
        /// 2.4.9 gives 2, and 2.4.9 against 3.0.0 gives 0.
        /// </summary>
        public int StatusRelease(string releaseAtual)
        {
            string[] postRelease = Versao.Split('.');
            string[] releaseAppAtual = releaseAtual.Split('.');
            int statusRelease = 0; 

            // An empty Versao splits into a single part, so a new post with no version reports 1.
            if (postRelease.Length > 2 && releaseAppAtual.Length > 2)
            {
                // int.Parse throws FormatException on a non-numeric part.
                if (int.Parse(postRelease[0]) != int.Parse(releaseAppAtual[0]))
                    return int.Parse(postRelease[0]) > int.Parse(releaseAppAtual[0]) ? 1 : 0;
                if (int.Parse(postRelease[1]) != int.Parse(releaseAppAtual[1]))
                    return int.Parse(postRelease[1]) > int.Parse(releaseAppAtual[1]) ? 1 : 0;
                else if (int.Parse(postRelease[2]) > int.Parse(releaseAppAtual[2]))
                    return 2;                
            }
            else
                statusRelease = 1;

            return statusRelease;
        }  

        public string getConteudo
        {
            get
            {
                string strQuebraLinha = Environment.NewLine;
                // Shows Resumo unless it is empty or starts with a dot; in that case it falls back
                // to Conteudo, which is hidden only when it starts with a dot. Either text has its
                // br, br/ and "br /" tags turned into Environment.NewLine.
                return (Resumo.StartsWith(".") || Resumo.isEmpty()) ? Conteudo.StartsWith(".") ? string.Empty : Conteudo.Replace("<br>",strQuebraLinha).Replace("<br/>", strQuebraLinha).Replace("<br />", strQuebraLinha) : Resumo.Replace("<br>", strQuebraLinha).Replace("<br/>", strQuebraLinha).Replace("<br />", strQuebraLinha); 
            }
        }
    }
}
