/*
 * Describes a product family with a code, name, status, an optional photo and NuvemShop sync
 * fields. It also turns the photo bytes into WPF layout strings and an image. Only Codigo and Nome
 * are marked for data-contract serialization. Each display property makes the same test, whether
 * Familia_Foto.Foto is non-null with a length above zero, and picks its value from that result.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using System.IO;
using Util.Extensions;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class Familia
    {
        #region constantes 
        /// <summary>
        /// These are the messages for refusing to delete a family that still has related products
        /// or related mercadological classifications.
        /// </summary>
        public const string EXCEPTION_PRODUTO_RELACIONADO = "Não é possível apagar a Família, pois existe produto relacionado";
        public const string EXCEPTION_CLASSIFICACAO_MERCADOLOGICA_RELACIONADA = "Não é possível apagar a família, pois existe classificação mercadológica relacionada.";
        #endregion

        [DataMember()]
        public int Codigo { get; set; }

        [DataMember()]
        public string Nome { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }
        public Familia_Foto Familia_Foto { get; set; }

        public int IdNuvemShop { get; set; }

        #region Construtor
        public Familia()
        {

            Codigo = 0;
            Nome = string.Empty;
            // DataAlteracao starts at the current local time when the object is built.
            DataAlteracao = DateTime.Now;
            Familia_Foto = new Familia_Foto();
            Status = 0;
            IdNuvemShop = 0;
        }
        #endregion


        #region String

        public bool AlreadySyncedNuvemShop { get; set; }

        /// <summary>
        /// Gives "auto" when a photo exists and "*" otherwise. getHeightImgClassifMercGourmet
        /// returns the opposite pair, so the two rows swap which one fills the space.
        /// </summary>
        public string getHeightClassifMercGourmet
        {
            get
            {
                var result = "*";

                if (Familia_Foto.Foto != null && Familia_Foto.Foto.Length > 0)
                    result = "auto";

                return result;
            }
        }

        public string getHeightImgClassifMercGourmet
        {
            get
            {
                var result = "auto";

                if (Familia_Foto.Foto != null && Familia_Foto.Foto.Length > 0)
                    result = "*";

                return result;
            }
        }

        public string getVisibilityClassifMercGourmetImg
        {
            get
            {
                var result = "Collapsed";

                if (Familia_Foto.Foto != null && Familia_Foto.Foto.Length > 0)
                    result = "Visible";

                return result;
            }
        }

        #endregion
        /// <summary>
        /// Returns null when there is no photo. OnLoad caching reads the whole image during
        /// EndInit, so the stream can be disposed when the using block ends. Freeze makes the
        /// bitmap read-only and usable across threads.
        /// </summary>
        public BitmapImage getBitmap
        {
            get
            {
                if (Familia_Foto.Foto == null || Familia_Foto.Foto.Length == 0)
                    return null;

                var bitmap = new BitmapImage();

                using (var ms = new MemoryStream(Familia_Foto.Foto))
                {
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
    }
}
