/*
 * A serializable Classe record with an optional photo, exposing layout strings and a decoded image
 * for WPF binding. Only Codigo and Nome carry DataMember, so a DataContractSerializer writes just
 * those two. Binary serialization under Serializable covers every field.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Util.Extensions;

namespace Entity
{
    [DataContract, Serializable]
    public class Classe
    {
        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }

        public DateTime DataAlteracao { get; set; }
        public Entity.Classe_Foto Classe_Foto { get; set; }
        public int Status { get; set; }
        public int IdMercos { get; set; }
        public int IdNuvemShop { get; set; }

        public Classe()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.DataAlteracao = DateTime.Now;
            this.Classe_Foto = new Classe_Foto();
            this.Status = 0;
            this.IdMercos = 0;
            this.IdNuvemShop = 0;
        }

        public bool AlreadySyncedNuvemShop { get; set; }
        /// <summary>
        /// The three layout getters share one test: Foto is non-null and non-empty. With a photo,
        /// the row sizes to content, the image takes the remaining space and is Visible. Without
        /// one, the row takes the space and the image is Collapsed.
        /// </summary>
        public string getHeightClassifMercGourmet
        {
            get
            {
                return (Classe_Foto.Foto != null && Classe_Foto.Foto.Length > 0) ? "auto" : "*";
            }
        }
        public string getHeightImgClassifMercGourmet
        {
            get
            {
                return (Classe_Foto.Foto != null && Classe_Foto.Foto.Length > 0) ? "*" : "auto";
            }
        }
        
        public string getVisibilityClassifMercGourmetImg
        {
            get
            {
                return (Classe_Foto.Foto != null && Classe_Foto.Foto.Length > 0) ? "Visible" : "Collapsed";
            }
        }
        
        /// <summary>
        /// OnLoad caching reads the whole stream during EndInit, which lets the using block dispose
        /// it afterwards. Freeze makes the bitmap immutable so it can be used across threads.
        /// Returns null when there is no photo.
        /// </summary>
        public BitmapImage getBitmap
        {
            get
            { 
                if (Classe_Foto.Foto == null || Classe_Foto.Foto.Length == 0) return null;
                var bi = new BitmapImage();

                using (MemoryStream stream = new MemoryStream(Classe_Foto.Foto))
                {
                    stream.Position = 0;
                    bi.BeginInit();
                    bi.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.UriSource = null;
                    bi.StreamSource = stream;
                    bi.EndInit();
                }

                bi.Freeze();
                return bi;
            }
        }
    }
}
