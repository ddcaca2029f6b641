/*
 * Describes one selectable print-layout field as a combobox item, using the inherited Text and
 * Value plus flags for showing size and alignment, an alignment code, a layout group and an object
 * type. The same class also carries named collections of fields, one per layout section, along
 * with font family and font style options.
 */
using System.Collections.ObjectModel;
using Entity.Fields;
using Util.CustomClasses;
using Entity;



namespace Entity
{
    public partial class Field : ItemCombobox
    {
        public bool showTam { get; set; }

        public bool showAlinhamento { get; set; }
        /// <summary>
        /// Both constructors default this alignment code to "E" unless a caller passes another.
        /// </summary>
        public string typeAlinhamento { get; set; }

        public LayoutImpressao.GRUPO Grupo { get; set; }

        public TypeObjetos Objeto { get; set; }

        /// <summary>
        /// Turns on both size and alignment, sets alignment "E" and group MIS_COL, and leaves Text,
        /// Value and Objeto unset.
        /// </summary>
        public Field()
        {
            showTam = true;
            showAlinhamento = true;
            typeAlinhamento = "E";
            Grupo = LayoutImpressao.GRUPO.MIS_COL;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one never assigns Grupo, so it keeps the
        /// enum's default value rather than MIS_COL; callers must set it afterwards if they need a
        /// group.
        /// </summary>
        public Field(string text, string value, TypeObjetos objeto, bool tam = true, bool alinhamento = true, string typealinhamento = "E")
        {
            this.Text = text;
            this.Value = value;
            Objeto = objeto;
            showTam = tam;
            this.typeAlinhamento = typealinhamento;
            showAlinhamento = alinhamento;
        }

        /// <summary>
        /// Neither constructor creates any of these collections, so each stays null until a caller
        /// assigns it.
        /// </summary>
        public ObservableCollection<Field> cabFields { get; set; }

        public ObservableCollection<Field> prodCabFields { get; set; }

        public ObservableCollection<Field> prodFields { get; set; }

        public ObservableCollection<Field> rodFields { get; set; }

        public ObservableCollection<Field> trocaCabFields { get; set; }

        public ObservableCollection<Field> trocaFields { get; set; }

        public ObservableCollection<Field> insumoCabFields { get; set; }

        public ObservableCollection<Field> insumoFields { get; set; }

        public ObservableCollection<Field> adicionaisInsumoCabFields { get; set; }

        public ObservableCollection<Field> adicionaisInsumoFields { get; set; }

        public ObservableCollection<Field> movFields { get; set; }

        public ObservableCollection<Field> recebiveisCabFields { get; set; }

        public ObservableCollection<Field> itensRecebiveisCabFields { get; set; }

        public ObservableCollection<Field> recebiveisFields { get; set; }

        public ObservableCollection<Field> recebiveisRodape { get; set; }

        public ObservableCollection<Field> canceladosCabFields { get; set; }

        public ObservableCollection<Field> canceladosFields { get; set; }

        public ObservableCollection<FieldFontFamily> fontFamilies { get; set; }

        public ObservableCollection<FieldFontStyle> fontStyles { get; set; }
    }
}
