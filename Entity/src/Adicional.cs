/*
 * Holds one add-on entry for a sale item in two parts. The first part is the add-on product with
 * its type, order and prompt flags; these five are the only members marked for DataContract
 * serialization. The second part links a product to a classification and carries the model, price,
 * limit and status. Wrapper properties such as Adicional__Codigo reach into the nested Produto or
 * Classificacao_Mercadologica, creating an empty one first when it is null. The display getters
 * read the add-on product's main photo and turn it into layout strings, brushes and a frozen WPF
 * bitmap for binding. Tipo and TipoAdc store enum values as plain integers.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable, DataContract]
    public class Adicional
    {
        public Guid Ide { get; set; }
        /// <summary>
        /// Reads and writes ProdutoAdicional's code. A null ProdutoAdicional is first replaced with
        /// an empty Produto, so the access always goes to an object that exists.
        /// </summary>
        public String Adicional__Codigo
        {
            get
            {
                if (ProdutoAdicional == null) ProdutoAdicional = new Produto();
                return ProdutoAdicional.Codigo;
            }
            set
            {
                if (ProdutoAdicional == null) ProdutoAdicional = new Produto();
                ProdutoAdicional.Codigo = value;
            }
        }
        public Guid Produto__Ide { get { return ProdutoAdicional.Ide; } set { ProdutoAdicional.Ide = value; } }
        /// <summary>
        /// Because the class carries DataContract, a DataContractSerializer writes only this and
        /// the next four DataMember properties. The link section below is left out.
        /// </summary>
        [DataMember] public Produto ProdutoAdicional { get; set; }
        [DataMember] public Boolean SolicitarObservacao { get; set; }
        [DataMember] public Boolean SolicitarQtde { get; set; }
        [DataMember] public Int32 Ordem { get; set; }
        /// <summary>
        /// Holds a TIPO_ADICIONAL number as an int, which isTipoComSem, isTipoCom and getStringTipo
        /// read.
        /// </summary>
        [DataMember] public Int32 Tipo { get; set; }

        /// <summary>
        /// Every alias below equals ADICIONAL (0), so KIT (1) is the only other model. The
        /// constructor stores ADICIONAL in TipoAdc.
        /// </summary>
        public enum MODELO_ADICIONAL
        {
            [Description("Adicional")] ADICIONAL = 0,
            [Description("Kit")] KIT = 1,
            [Description("Adicional")] AdicionalComplemento = ADICIONAL,
            [Description("Adicional")] ModeloAdicional = ADICIONAL,
            // The add-ons a classification holds are saved with the default model.
            [Description("Adicional")] UM_REGISTRO = ADICIONAL,
            [Description("Adicional")] OUTROS = ADICIONAL
        }
        /// <summary>
        /// There are seven distinct values, 0 to 6. Each alias shares both the number and the
        /// Description of the value it equals, so the description text is the same whichever name
        /// an int resolves to.
        /// </summary>
        public enum TIPO_ADICIONAL
        {
            [Description("Com/Sem")] COM_SEM = 0,
            [Description("Com")] COM = 1,
            [Description("Sem")] SEM = 2,
            [Description("Quantidade")] Quantidade = 3,
            [Description("Adicionais")] ADICIONAIS = 4,
            [Description("Venda direta")] VENDA_DIRETA = 5,
            [Description("Adicionais")] OPCIONAL = ADICIONAIS,
            // AdicionalBLL: a single-choice add-on, which may not be auto-included.
            [Description("Único")] UNICO = 6,
            [Description("Adicionais")] ADICIONAL = ADICIONAIS,
            [Description("Com/Sem")] INGREDIENTE = COM_SEM,
            [Description("Sem")] ADICIONAL_ELIMINADO = SEM,
            [Description("Quantidade")] QUANTIDADE = Quantidade,
            // An add-on whose price enters the item's final value (the sum of the Com add-ons).
            [Description("Com")] VALOR_FINAL = COM,
            // The PDV's add-on dialog: a Com/Sem add-on asks which (SIM is Com, NAO is Sem); only Com add-ons count toward the item's maximum.
            [Description("Com/Sem")] COMPLEMENTO = COM_SEM,
            [Description("Com")] SIM = COM,
            [Description("Sem")] NAO = SEM,
            [Description("Com")] INCLUSO = COM
        }

        //---------------------PONTE DE PRODUTO
        public Int32 Id { get; set; }
        /// <summary>
        /// Same lazy creation as Adicional__Codigo, but on the separate Produto object of the link
        /// section, not on ProdutoAdicional.
        /// </summary>
        public String Produto__Codigo
        {
            get
            {
                if (Produto == null) Produto = new Produto();
                return Produto.Codigo;
            }
            set
            {
                if(Produto == null) Produto = new Produto();
                Produto.Codigo = value;
            }
        }
        public Produto Produto { get; set; }

        /// <summary>
        /// Lazy wrapper over the classification's Ide, so a caller can read or set the key without
        /// building the object first.
        /// </summary>
        public Guid ClassificacaoMercadologica__Ide
        {
            get
            {
                if (ClassificacaoMercadologica == null) ClassificacaoMercadologica = new Classificacao_Mercadologica();
                return ClassificacaoMercadologica.Ide;
            }
            set
            {
                if (ClassificacaoMercadologica == null) ClassificacaoMercadologica = new Classificacao_Mercadologica();
                ClassificacaoMercadologica.Ide = value;
            }
        }
        public Classificacao_Mercadologica ClassificacaoMercadologica { get; set; }
        public Int32 TipoAdc { get; set; }
        public Int32 QtdeMax { get; set; }
        public Decimal Valor { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }
        public Boolean AutoIncluir { get; set; }
        public Boolean PermiteRemover { get; set; }

        /// <summary>
        /// Every nested object is created here, so the wrappers' null checks only matter after a
        /// caller sets one to null. DataAlteracao takes Tool's default date and Status takes the
        /// active value.
        /// </summary>
        public Adicional()
        {
            Ide = Guid.Empty;
            ProdutoAdicional = new Produto();
            SolicitarObservacao = false;
            SolicitarQtde = false;
            Ordem = 0;
            Tipo = 0;

            Produto = new Produto();
            ClassificacaoMercadologica__Ide = Guid.Empty;
            ClassificacaoMercadologica = new Classificacao_Mercadologica();
            // TipoAdc holds the MODELO_ADICIONAL number, here 0.
            TipoAdc = (MODELO_ADICIONAL.ADICIONAL).toInt();
            QtdeMax = 0;
            Valor = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = (Registro.Status.Ativo).toInt();
            AutoIncluir = false;
            PermiteRemover = false;
        }

        public Foto AdicionalFoto { get; set; }
        /// <summary>
        /// Row heights for a layout. With photo bytes, this row sizes to content ("auto") and the
        /// image row in the next getter takes the remaining space ("*"). Without a photo the two
        /// swap.
        /// </summary>
        public String getHeightClassifMercGourmet { get { return (getFoto != null && !(getFoto.Length.isZero())) ? "auto" : "*"; } }
        public String getHeightImgClassifMercGourmet { get { return (getFoto != null && !(getFoto.Length.isZero())) ? "*" : "auto"; } }
        /// <summary>
        /// Visibility names that WPF parses from a string: the image is shown only when getFoto
        /// returns a non-empty array.
        /// </summary>
        public String getVisibilitytImage { get { return (getFoto != null && !(getFoto.Length.isZero())) ? "Visible" : "Collapsed"; } }
        /// <summary>
        /// Each read converts the hex string into a new SolidColorBrush; nothing is cached, and the
        /// three getters below work the same way.
        /// </summary>
        public Brush getBackgroundColor { get { return (SolidColorBrush)(new BrushConverter().ConvertFromString("#ffffff")); } }
        public Brush getForegroundColor { get { return (SolidColorBrush)(new BrushConverter().ConvertFromString("#4e4d4d")); } }
        public Brush getBackgroundColorMouseOver { get { return (SolidColorBrush)(new BrushConverter().ConvertFromString("#008542")); } }
        public Brush getForegroundColorMouseOver { get { return (SolidColorBrush)(new BrushConverter().ConvertFromString("#ffffff")); } }

        public BitmapImage getBitmap
        {
            get
            {
                Byte[] foto = getFoto;
                // Returning null when there are no photo bytes leaves the bound image empty
                // instead of failing to decode.
                if (foto == null || foto.Length == 0) return null;
                BitmapImage objBitmap = new BitmapImage();
                using (System.IO.MemoryStream objStream = new System.IO.MemoryStream(foto))
                {
                    objStream.Position = 0;
                    objBitmap.BeginInit();
                    objBitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    // OnLoad makes EndInit decode all the bytes at once. That is what lets the
                    // stream be disposed at the end of the using block while the image stays
                    // usable.
                    objBitmap.CacheOption = BitmapCacheOption.OnLoad;
                    objBitmap.UriSource = null;
                    objBitmap.StreamSource = objStream;
                    objBitmap.EndInit();
                }
                // Freezing makes the bitmap read-only, so it can be used from a thread other than
                // the one that built it.
                objBitmap.Freeze();
                return objBitmap;
            }
        }
        /// <summary>
        /// Null when the add-on product has no main photo, through the null-conditional operator.
        /// Every photo-based getter above goes through here.
        /// </summary>
        public Byte[] getFoto { get { return ProdutoAdicional.FotoPrincipal?.Imagem; } }
        /// <summary>
        /// Compares numbers only, so a Tipo stored through any alias of the same value also counts.
        /// For example, INGREDIENTE and COMPLEMENTO are both 0 and both make this true.
        /// </summary>
        public bool isTipoComSem()
        {
            return Tipo.Equals(TIPO_ADICIONAL.COM_SEM.toInt());
        }
        public bool isTipoCom()
        {
            return Tipo.Equals(TIPO_ADICIONAL.COM.toInt());
        }
        /// <summary>
        /// Casts the stored int back to TIPO_ADICIONAL, for example 5 becomes VENDA_DIRETA, and
        /// returns the text that the toStringDescription extension gives for it.
        /// </summary>
        public String getStringTipo { get { return ((TIPO_ADICIONAL)Tipo).toStringDescription(); } }
    }

}
