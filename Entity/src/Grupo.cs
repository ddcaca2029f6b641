/*
 * Holds a group record with an optional photo and derives layout strings and a WPF bitmap from
 * that photo. A photo counts as absent when Grupo_Foto.Foto is null or zero-length. In that case
 * the three layout getters swap their values and getBitmap returns null. Under DataContract
 * serialization only Codigo and Nome are data members.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Util;
using Util.Exceptions;
using Entity.Enumerators;
using Entity.Collections;
using Util.Extensions;
using System.Windows.Media.Imaging;
using System.IO;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class Grupo
    {
        public const string EXCEPTION_CODIGO_EMPTY = "Código é obrigatório.";
        public const string EXCEPTION_NOME_EMPTY = "Nome é obrigatório.";
        public const string EXCEPTION_PRODUTO_RELACIONADO = "Não é possível apagar o Grupo, pois existe produto relacionado";
        public const string EXCEPTION_CLASSIFICACAO_MERCADOLOGICA_RELACIONADA = "Não é possível apagar o grupo, pois existe classificação mercadológica relacionada.";

        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }

        public DateTime DataAlteracao { get; set; }
        public Grupo_Foto Grupo_Foto { get; set; }
        public int Status { get; set; }
        public bool AlreadySyncedNuvemShop { get; set; }
        public int IdNuvemShop { get; set; }

        /// <summary>
        /// DataAlteracao takes the current local time at construction. Grupo_Foto always starts
        /// with an empty byte array, so the getters below find a non-null Grupo_Foto on a fresh
        /// instance.
        /// </summary>
        public Grupo()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.DataAlteracao = DateTime.Now;
            this.Grupo_Foto = new Grupo_Foto();
            this.Status = 0;
            this.IdNuvemShop = 0;
        }

        /// <summary>
        /// With no photo these three return "*", "auto" and "Collapsed"; with one they return
        /// "auto", "*" and "Visible", as plain strings.
        /// </summary>
        public string getHeightClassifMercGourmet
        {
            get { return this.Grupo_Foto.Foto == null || this.Grupo_Foto.Foto.Length == 0 ? "*" : "auto"; }
        }
        public string getHeightImgClassifMercGourmet
        {
            get { return this.Grupo_Foto.Foto == null || this.Grupo_Foto.Foto.Length == 0 ? "auto" : "*"; }
        }
        public string getVisibilityClassifMercGourmetImg
        {
            get { return this.Grupo_Foto.Foto == null || this.Grupo_Foto.Foto.Length == 0 ? "Collapsed" : "Visible"; }
        }
        /// <summary>
        /// Decodes a new BitmapImage on every read. OnLoad caching makes EndInit read the whole
        /// stream, so the MemoryStream can be disposed right after. Freeze then makes the image
        /// read-only and usable from other threads.
        /// </summary>
        public BitmapImage getBitmap
        {
            get
            {
                if (this.Grupo_Foto.Foto == null || this.Grupo_Foto.Foto.Length == 0)
                {
                    return null;
                }
                else
                {
                    var bitmapImage = new BitmapImage();
                    using (var ms = new MemoryStream(this.Grupo_Foto.Foto))
                    {
                        ms.Position = 0;
                        bitmapImage.BeginInit();
                        bitmapImage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = null;
                        bitmapImage.StreamSource = ms;
                        bitmapImage.EndInit();
                    }
                    bitmapImage.Freeze();
                    return bitmapImage;
                }
            }
        }
    }

    [Serializable]
    public class Grupo_Foto
    {
        public int CodigoGrupo { get; set; }
        /// <summary>
        /// Raw image bytes; Grupo's getters treat an empty array as no photo.
        /// </summary>
        public byte[] Foto { get; set; }

        public Grupo_Foto()
        {
            this.CodigoGrupo = 0;
            this.Foto = new byte[0];
        }
    }
}
