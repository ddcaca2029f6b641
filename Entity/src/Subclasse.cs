/*
 * Holds a product subclass and its photo, and exposes WPF layout strings and a frozen BitmapImage
 * built from the photo bytes. Only Codigo and Nome are DataMember, so a DataContract serializer
 * writes just those two.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    [DataContract, Serializable]
    public class Subclasse {

        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public Subclasse_Foto Subclasse_Foto { get; set; }
        public int IdNuvemShop{ get; set; }
        public Subclasse() {
            Codigo = 0;
            // DataAlteracao starts at the current time, and Nome starts as null.
            DataAlteracao = DateTime.Now;
            Subclasse_Foto = new Subclasse_Foto();
            Status = (int)Registro.Status.ATIVO;
            IdNuvemShop = 0;
        }
        public bool AlreadySyncedNuvemShop { get; set; }
        #region AUXILIARES CLASSIFICACAO MERC GOURMET
        /// <summary>
        /// Foto?.Length is null when Foto is null, and the comparison is then false, so a null or
        /// empty photo counts as none. With a photo the three members below give "auto", "*" and
        /// "Visible"; without one they give "*", "auto" and "Collapsed".
        /// </summary>
        public string getHeightClassifMercGourmet =>
            (Subclasse_Foto.Foto?.Length > 0) ? "auto" : "*";
        public string getHeightImgClassifMercGourmet =>
            (Subclasse_Foto.Foto?.Length > 0) ? "*" : "auto";
        public string getVisibilityClassifMercGourmetImg =>
            (Subclasse_Foto.Foto?.Length > 0) ? "Visible" : "Collapsed";
        /// <summary>
        /// Each read builds a new bitmap. OnLoad reads the whole stream during EndInit, so the
        /// MemoryStream can be disposed right after it. Freeze makes the image read-only and lets
        /// it be used from other threads. With no photo the getter returns null.
        /// </summary>
        public BitmapImage getBitmap {
            get {
                if (Subclasse_Foto.Foto == null || Subclasse_Foto.Foto.Length == 0) return null;
                var bitmap = new BitmapImage();
                using (var ms = new MemoryStream(Subclasse_Foto.Foto)) {
                    ms.Position = 0;
                    bitmap.BeginInit();

                    bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.UriSource = null;
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();
                }
                bitmap.Freeze();
                return bitmap;
            }
        }
        #endregion
    }

    [Serializable]
    public class Subclasse_Foto {
        public int CodigoSubclasse { get; set; }
        public byte[] Foto { get; set; }

        /// <summary>
        /// Foto starts as an empty array, so getBitmap returns null until bytes are set.
        /// </summary>
        public Subclasse_Foto() {
            CodigoSubclasse = 0;
            Foto = new byte[0];
        }
    }
}
