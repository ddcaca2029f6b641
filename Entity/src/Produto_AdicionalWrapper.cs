/*
 * Presents an add-on entry to a WPF view by joining a merchandise classification with an Adicional
 * record. It exposes their parts as flat properties and supplies ready-made display values: a
 * breadcrumb name, layout strings, brushes and a frozen bitmap of the product photo. Only Ide and
 * Produto create their backing object when it is missing, so the classification pass-throughs and
 * getNome expect Classificacao_Mercadologica and its parts to be set already. Ide and
 * Produto_Adicional are the members marked for data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class Produto_AdicionalWrapper
    {
        #region Variaveis Propridades
        /// <summary>
        /// Reads and writes the classification's Ide, creating an empty classification first when
        /// none is set, so reading Ide on a new wrapper returns that new object's Ide.
        /// </summary>
        [DataMember]
        public System.Guid Ide
        {
            get
            {
                if (this.Classificacao_Mercadologica == null) this.Classificacao_Mercadologica = new Entity.Classificacao_Mercadologica();
                return this.Classificacao_Mercadologica.Ide;
            }
            set
            {
                if (this.Classificacao_Mercadologica == null) this.Classificacao_Mercadologica = new Entity.Classificacao_Mercadologica();
                this.Classificacao_Mercadologica.Ide = value;
            }
        }

        public string CampoOrdenacao { get; set; }

        public Entity.Classificacao_Mercadologica Classificacao_Mercadologica { get; set; }

        public Entity.Classe Classe
        {
            get
            {
                return this.Classificacao_Mercadologica.Classe;
            }
            set
            {
                this.Classificacao_Mercadologica.Classe = value;
            }
        }

        public Entity.Subclasse Subclasse
        {
            get
            {
                return this.Classificacao_Mercadologica.Subclasse;
            }
            set
            {
                this.Classificacao_Mercadologica.Subclasse = value;
            }
        }

        public Entity.Familia Familia
        {
            get
            {
                return this.Classificacao_Mercadologica.Familia;
            }
            set
            {
                this.Classificacao_Mercadologica.Familia = value;
            }
        }

        public Entity.Grupo Grupo
        {
            get
            {
                return this.Classificacao_Mercadologica.Grupo;
            }
            set
            {
                this.Classificacao_Mercadologica.Grupo = value;
            }
        }

        /// <summary>
        /// Builds a path starting from Classe, adding each further level only while the one before
        /// it had a name, in the order Subclasse, Grupo, Familia. Example: Classe "A", Subclasse
        /// "B", Grupo empty and Familia "D" give "A &gt; B"; Familia is skipped because Grupo was
        /// empty.
        /// </summary>
        public string getNome
        {
            get
            {
                string nome = this.Classe.Nome;

                if (!string.IsNullOrEmpty(this.Subclasse.Nome))
                {
                    nome += " > " + this.Subclasse.Nome;

                    if (!string.IsNullOrEmpty(this.Grupo.Nome))
                    {
                        nome += " > " + this.Grupo.Nome;

                        if (!string.IsNullOrEmpty(this.Familia.Nome))
                        {
                            nome += " > " + this.Familia.Nome;
                        }
                    }
                }

                return nome;
            }
        }

        [DataMember]
        public Entity.Adicional Produto_Adicional { get; set; }

        /// <summary>
        /// Creates an empty Adicional when none is set, but returns its ProdutoAdicional as it
        /// stands, which can still be null.
        /// </summary>
        public Entity.Produto Produto
        {
            get
            {
                if (Produto_Adicional == null) Produto_Adicional = new Entity.Adicional();
                return Produto_Adicional.ProdutoAdicional;
            }

            set
            {
                if (Produto_Adicional == null) Produto_Adicional = new Entity.Adicional();
                Produto_Adicional.ProdutoAdicional = value;
            }
        }

        public Foto Foto
        {
            get { return this.Produto.FotoPrincipal; }
        }

        /// <summary>
        /// The three layout values use one photo test: when getFoto is non-null with at least one
        /// byte, the heights are "auto" and "*" and the image is visible; otherwise the heights
        /// swap and the image is collapsed.
        /// </summary>
        public string getHeightClassifMercGourmet
        {
            get { return ((getFoto != null && getFoto.Length > 0) ? "auto" : "*"); }
        }

        public string getHeightImgClassifMercGourmet
        {
            get { return ((getFoto != null && getFoto.Length > 0) ? "*" : "auto"); }
        }

        public string getVisibilitytImage
        {
            get
            {
                return (getFoto != null && getFoto.Length > 0 ? "Visible" : "Collapsed");
            }
        }

        /// <summary>
        /// Each of the four brush getters parses its fixed color string into a new SolidColorBrush
        /// on every read.
        /// </summary>
        public System.Windows.Media.Brush getBackgroundColor
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff");
            }
        }

        public System.Windows.Media.Brush getForegroundColor
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#4e4d4d");
            }
        }

        public System.Windows.Media.Brush getBackgroundColorMouseOver
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#008542");
            }
        }

        public System.Windows.Media.Brush getForegroundColorMouseOver
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff");
            }
        }

        /// <summary>
        /// Returns null when there is no photo data; otherwise decodes the bytes into a
        /// BitmapImage.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage getBitmap
        {
            get
            {
                byte[] data = getFoto;

                if (data == null || data.Length == 0) return null;

                var image = new System.Windows.Media.Imaging.BitmapImage();
                using (var mem = new System.IO.MemoryStream(data))
                {
                    mem.Position = 0;
                    image.BeginInit();
                    image.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat;
                    // OnLoad makes EndInit read the whole stream at once, so the bitmap stays
                    // usable after the using block disposes the MemoryStream.
                    image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    image.UriSource = null;
                    image.StreamSource = mem;
                    image.EndInit();
                }
                // Freezing makes the bitmap read-only, which lets WPF use it from threads other
                // than the one that created it.
                image.Freeze();

                return image;
            }
        }

        /// <summary>
        /// Null when Foto is null; Foto itself reads Produto.FotoPrincipal, so Produto must be set.
        /// </summary>
        public byte[] getFoto
        {
            get { return this.Foto?.Imagem; }
        }

        public int TipoAdc { get; set; }
        #endregion
    }
}
