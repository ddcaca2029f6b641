/*
 * Models a product classification as a four-level path, Classe > Subclasse > Grupo > Familia,
 * along with an ordered list of Adicional entries. The path helpers descend level by level and
 * stop at the first missing one. The add-on helpers keep Ordem contiguous, 1 to n, across live
 * entries after each removal. Classificacao_MercadologicaWrapper is a WPF tile model. Its Tipo
 * picks which level or product supplies the name, photo and colors, and a price is shown only for
 * product and favorite tiles that pass every price condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Extensions;
using System.Runtime.Serialization;
using static Util.Enumerators.Registro;

namespace Entity
{
    /// <summary>
    /// Under DataContract, only Ide carries DataMember here, so a DataContractSerializer writes
    /// only that member of this class.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class Classificacao_Mercadologica
    {
        [DataMember]
        public Guid Ide { get; set; }

        public DateTime DataAlteracao { get; set; }

        public Classe Classe { get; set; }
        public Subclasse Subclasse { get; set; }
        public Grupo Grupo { get; set; }
        public Familia Familia { get; set; }

        public List<Adicional> Adicionais { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// The setter creates the level object when it is null before storing the code. The getter
        /// does not, so reading requires Classe to be non-null. The other three Id properties
        /// follow the same rule.
        /// </summary>
        public int ClasseId
        {
            get
            {
                return Classe.Codigo;
            }
            set
            {
                if (Classe == null) Classe = new Classe();
                Classe.Codigo = value;
            }
        }

        public int SubclasseId
        {
            get
            {
                return Subclasse.Codigo;
            }
            set
            {
                if (Subclasse == null) Subclasse = new Subclasse();
                Subclasse.Codigo = value;
            }
        }

        public int GrupoId
        {
            get
            {
                return Grupo.Codigo;
            }
            set
            {
                if (Grupo == null) Grupo = new Grupo();
                Grupo.Codigo = value;
            }
        }

        public int FamiliaId
        {
            get
            {
                return Familia.Codigo;
            }
            set
            {
                if (Familia == null) Familia = new Familia();
                Familia.Codigo = value;
            }
        }

        public Guid IdIfood { get; set; }
        public int IdNuvemShop { get; set; }

        /// <summary>
        /// Creates all four levels and the add-on list, so the name and type getters can read them
        /// without null checks.
        /// </summary>
        public Classificacao_Mercadologica()
        {
            this.Ide = System.Guid.Empty;
            this.Classe = new Classe();
            this.Subclasse = new Subclasse();
            this.Grupo = new Grupo();
            this.Familia = new Familia();
            this.DataAlteracao = new DateTime(1900, 01, 01);
            this.Adicionais = new List<Adicional>();
            this.Status = 0;

            this.IdIfood = System.Guid.Empty;
            this.IdNuvemShop = 0;
        }

        public string getNome
        {
            get
            {
                // Descends only while each name is non-empty and stops at the first empty one. For
                // example, Classe "Bebidas", Subclasse "Sucos", an empty Grupo and Familia "Uva"
                // yield "Bebidas > Sucos".
                string Nome = Classe.Nome;
                if (!String.IsNullOrEmpty(Subclasse.Nome))
                {
                    Nome += " > " + Subclasse.Nome;
                    if (!String.IsNullOrEmpty(Grupo.Nome))
                    {
                        Nome += " > " + Grupo.Nome;
                        if (!String.IsNullOrEmpty(Familia.Nome)) Nome += " > " + Familia.Nome;
                    }
                }
                return Nome;
            }
        }

        public string getNomeForIfood
        {
            get
            {
                // Decides whether to descend by a non-zero Codigo rather than by name. A level
                // with a code but an empty name still appends " > " followed by nothing.
                string Nome = Classe.Nome;
                if (Subclasse.Codigo.isNotZero())
                {
                    Nome += " > " + Subclasse.Nome;
                    if (Grupo.Codigo.isNotZero())
                    {
                        Nome += " > " + Grupo.Nome;
                        if (Familia.Codigo.isNotZero()) Nome += " > " + Familia.Nome;
                    }
                }
                return Nome;
            }
        }

        public TIPO getTipo
        {
            get
            {
                // Yields the deepest level whose name is neither empty nor the literal "Não
                // especificado". The first level that fails stops the descent, even when deeper
                // levels have names.
                TIPO Tipo = TIPO.CLASSE;
                if (!String.IsNullOrEmpty(Subclasse.Nome) && !Subclasse.Nome.Equals("Não especificado"))
                {
                    Tipo = TIPO.SUBCLASSE;
                    if (!String.IsNullOrEmpty(Grupo.Nome) && !Grupo.Nome.Equals("Não especificado"))
                    {
                        Tipo = TIPO.GRUPO;
                        if (!String.IsNullOrEmpty(Familia.Nome) && !Familia.Nome.Equals("Não especificado")) Tipo = TIPO.FAMILIA;
                    }
                }
                return Tipo;
            }
        }

        /// <summary>
        /// The mixed-case members alias the upper-case ones, so TIPO.Grupo and TIPO.GRUPO are the
        /// same value.
        /// </summary>
        public enum TIPO
        {
            CLASSE,
            SUBCLASSE,
            GRUPO,
            FAMILIA,
            PRODUTO,
            FAVORITO,
            // Gourmet's kit browsing.
            Subclasse = SUBCLASSE, Grupo = GRUPO, Familia = FAMILIA, Produto = PRODUTO
        }

        public int getNextOrdemParaAdicional()
        {
            // With three live add-ons this returns 4.
            return AdicionaisNaoApagados.Count+1;
        }

        public void recalculeOrdemAdicionais()
        {
            // Numbers the live add-ons 1 to n in list order. Deleted entries and entries without a
            // code are skipped and keep their old Ordem.
            int ordem = 0;
            AdicionaisNaoApagados.ForEach(i => 
            {
                ordem++;
                i.Ordem = ordem;
            });
        }

        public int QtdeMax { get; set; }
        public decimal Valor { get; set; }
        public int Ordem { get; set; }
        public List<Adicional> AdicionaisNaoApagados {
            get
            {
                // Builds a new list on each read, keeping entries that have a non-empty
                // Adicional__Codigo and a Status other than Apagado.
                return Adicionais.Where(i => i.Adicional__Codigo.isNotEmpty() && !i.Status.Equals(((int)Util.Enumerators.Registro.Status.Apagado))).ToList();
            }
        }

        public void removeAdicionais(int ordem)
        {
            // The guard compares against the count of all entries, deleted ones included. An ordem
            // of 0 deletes every entry.
            if (ordem <= Adicionais.Count)
            {
                if (ordem.isZero())
                {
                    foreach (var item in Adicionais)
                        item.Status = (int)Util.Enumerators.Registro.Status.Apagado;
                }
                else
                    Adicionais.First(i => i.Ordem.Equals(ordem) && !i.Status.Equals((int)Util.Enumerators.Registro.Status.Apagado)).Status = (int)Util.Enumerators.Registro.Status.Apagado;

                recalculeOrdemAdicionais();
            }
        }
    }

    /// <summary>
    /// Only Tipo, the four levels, Produto and Nome carry DataMember, so photos, price and favorite
    /// stay out of data-contract serialization.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class Classificacao_MercadologicaWrapper
    {
        [DataMember]
        public Classificacao_Mercadologica.TIPO Tipo { get; set; }
        [DataMember]
        public Classe Classe { get; set; }
        public Classe_Foto Classe_Foto { get; set; }
        [DataMember]
        public Subclasse Subclasse { get; set; }
        public Subclasse_Foto Subclasse_Foto { get; set; }
        [DataMember]
        public Grupo Grupo { get; set; }
        public Grupo_Foto Grupo_Foto { get; set; }
        [DataMember]
        public Familia Familia { get; set; }
        public Familia_Foto Familia_Foto { get; set; }
        [DataMember]
        public Produto Produto { get; set; }
        public Favorito_Produto Favorito { get; set; }
        public ProdutoPreco Produto_Preco { get; set; }
        public Classificacao_Mercadologica ClassificacaoMercadologica { get; set; }

        public List<Foto> Fotos { get; set; }
        public Foto Produto_Foto
        {
            // Uses the first photo that is marked Principal and is not deleted. When none matches
            // it falls back to a new empty Foto, so the value is never null.
            get => Fotos.Where(i => i.Principal && i.Status.isNotApagado()).FirstOrDefault() ?? new Foto();
        }

        /// <summary>
        /// Creates every dependency except ClassificacaoMercadologica, which stays null until
        /// assigned.
        /// </summary>
        public Classificacao_MercadologicaWrapper()
        {
            Classe = new Classe();
            Classe_Foto = new Classe_Foto();
            Subclasse = new Subclasse();
            Subclasse_Foto = new Subclasse_Foto();
            Grupo = new Grupo();
            Grupo_Foto = new Grupo_Foto();
            Familia = new Familia();
            Familia_Foto = new Familia_Foto();
            Produto = new Produto();
            Favorito = new Favorito_Produto();
            Produto_Preco = new ProdutoPreco();
            Fotos = new List<Foto>();
        }

        public Guid Produto_Classificacao__Ide { get; set; }
        /// <summary>
        /// These five properties read and write the product's own level and brand objects, so
        /// Produto must be non-null.
        /// </summary>
        public Classe Produto__Classe { get => this.Produto.objClasse; set => this.Produto.objClasse = value; }
        public Subclasse Produto__Subclasse { get => this.Produto.objSubclasse; set => this.Produto.objSubclasse = value; }
        public Grupo Produto__Grupo { get => this.Produto.objGrupo; set => this.Produto.objGrupo = value; }
        public Familia Produto__Familia { get => this.Produto.objFamilia; set => this.Produto.objFamilia = value; }
        public Marca Produto__Marca { get => this.Produto.objMarca; set => this.Produto.objMarca = value; }

        public string getHeightClassifMercGourmet
        {
            get
            {
                // The text row and image row sizes mirror each other. With no photo the text row
                // takes the star size and the image row auto-sizes, and with a photo the two swap.
                if (getFoto == null || getFoto.Length == 0)
                    return "*";
                else
                    return "auto";
            }
        }

        public string getHeightImgClassifMercGourmet
        {
            get
            {
                if (getFoto == null || getFoto.Length == 0)
                    return "auto";
                else
                    return "*";
            }
        }

        public string getHeightClassifMercGourmetPreco
        {
            get
            {
                // "0" collapses the price row when no price is shown.
                if (showPreco)
                    return "auto";
                else
                    return "0";
            }
        }

        public string getVisibilityClassifMercGourmetImg
        {
            get
            {
                if (getFoto == null || getFoto.Length == 0)
                    return "Collapsed";
                else
                    return "Visible";
            }
        }

        public Thickness getMarginClassMercNome
        {
            get
            {
                // The margin leaves more vertical space around the name when no price line follows
                // it.
                if (showPreco)
                    return new Thickness(1, 5, 1, 0);
                else
                    return new Thickness(1, 10, 1, 10);
            }
        }

        public System.Windows.Media.Brush getBackgroundColor
        {
            get
            {
                // Product and favorite tiles share one color set, and all other levels use
                // another. Each read converts the hex string into a new brush.
                if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO)
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff") as System.Windows.Media.SolidColorBrush;
                else
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#1b4478") as System.Windows.Media.SolidColorBrush;
            }
        }

        public System.Windows.Media.Brush getForegroundColor
        {
            get
            {
                if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO)
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#4e4d4d") as System.Windows.Media.SolidColorBrush;
                else
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff") as System.Windows.Media.SolidColorBrush;
            }
        }

        public System.Windows.Media.Brush getBackgroundColorMouseOver
        {
            get
            {
                if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO)
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#008542") as System.Windows.Media.SolidColorBrush;
                else
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff") as System.Windows.Media.SolidColorBrush;
            }
        }

        public System.Windows.Media.Brush getForegroundColorMouseOver
        {
            get
            {
                if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO)
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#ffffff")as System.Windows.Media.SolidColorBrush;
                else
                    return new System.Windows.Media.BrushConverter().ConvertFromString("#4e4d4d") as System.Windows.Media.SolidColorBrush;
            }
        }

        public System.Windows.Media.Imaging.BitmapImage getBitmap
        {
            get
            {
                byte[] ByteToImage = getFoto;
                // Returns null when there is no photo or the photo is empty.
                if (ByteToImage == null || ByteToImage.Length == 0) return null;
                else
                {
                    var Bitmap = new System.Windows.Media.Imaging.BitmapImage();

                    using (System.IO.MemoryStream Stream = new System.IO.MemoryStream(ByteToImage))
                    {
                        Stream.Position = 0;
                        Bitmap.BeginInit();
                        Bitmap.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat;
                        // OnLoad decodes the image during EndInit, so the bitmap stays usable
                        // after the using block disposes the stream. Freeze then makes it
                        // read-only and usable from other threads.
                        Bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        Bitmap.UriSource = null;
                        Bitmap.StreamSource = Stream;
                        Bitmap.EndInit();
                    }
                    Bitmap.Freeze();

                    return Bitmap;
                }
            }
        }

        public byte[] getFoto
        {
            get
            {
                // For the four levels the result is null when the photo object is null. Product
                // and favorite tiles fall back to an empty array, and any other Tipo gives null.
                if (Tipo == Classificacao_Mercadologica.TIPO.CLASSE) return Classe_Foto?.Foto;
                else if (Tipo == Classificacao_Mercadologica.TIPO.SUBCLASSE) return Subclasse_Foto?.Foto;
                else if (Tipo == Classificacao_Mercadologica.TIPO.GRUPO) return Grupo_Foto?.Foto;
                else if (Tipo == Classificacao_Mercadologica.TIPO.FAMILIA) return Familia_Foto?.Foto;
                else if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO) return Produto_Foto.getFotoArray() ?? new byte[0];
                else return null;
            }
        }

        [DataMember]
        public string Nome
        {
            get
            {
                if (Tipo == Classificacao_Mercadologica.TIPO.CLASSE) return Classe.Nome;
                else if (Tipo == Classificacao_Mercadologica.TIPO.SUBCLASSE) return Subclasse.Nome;
                else if (Tipo == Classificacao_Mercadologica.TIPO.GRUPO) return Grupo.Nome;
                else if (Tipo == Classificacao_Mercadologica.TIPO.FAMILIA) return Familia.Nome;
                else if (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO) return Produto.Nome;
                else return string.Empty;
            }
            // The setter discards its value, so Nome always derives from Tipo.
            set { }
        }

        public string getPreco
        {
            get
            {
                // Formats the price with the product's getMaskValor format string and prefixes it
                // with "R$ ".
                if (showPreco)
                    return "R$ " + Produto_Preco.Preco.ToString(Produto.getMaskValor);
                else
                    return string.Empty;
            }
        }

        public bool showPreco
        {
            get
            {
                // The price shows only when the global tile-price setting is on, the price is
                // non-zero, the product is neither a kit nor combinado, and the tile is a product
                // or favorite.
                if (Login.get.Gourmet.Exibe_Preco_Produtos_Nos_Tiles) if (!Produto_Preco.Preco.Equals(0.00M) && !Produto.UtilizaKit && !Produto.Combinado && (Tipo == Classificacao_Mercadologica.TIPO.FAVORITO || Tipo == Classificacao_Mercadologica.TIPO.PRODUTO))
                        return true;
                return false;
            }
        }

    }
}
