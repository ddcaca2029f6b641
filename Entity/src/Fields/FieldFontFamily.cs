/*
 * Builds the font-family choices for a combo box: each value of LayoutImpressaoField.FONT_FAMILY
 * becomes one item, with the enum's description as Text and its integer as IntValue, listed in
 * Enum.GetValues order.
 */
using System.Collections.Generic;
using System.Linq;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Fields {
    public class FieldFontFamily : ItemCombobox {
        public int IntValue { get; set; }

        public FieldFontFamily(string text, int value) {
            Text = text;
            IntValue = value;
        }

        public static List<FieldFontFamily> getFontFamilies() {
            var itens = new List<FieldFontFamily>();
            foreach (LayoutImpressaoField.FONT_FAMILY enumerador in System.Enum.GetValues(typeof(LayoutImpressaoField.FONT_FAMILY)).Cast<LayoutImpressaoField.FONT_FAMILY>()) {
                itens.Add(new FieldFontFamily(enumerador.toStringDescription(), enumerador.toInt()));
            }

            return itens;
        }
    }
}
