/*
 * Builds the font-style choices for a combo box: each LayoutImpressaoField.FONT_STYLE value
 * becomes one item pairing its description, shown as Text, with its integer code in IntValue, in
 * Enum.GetValues order.
 */
using System.Collections.Generic;
using System.Linq;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Fields {
    public class FieldFontStyle : ItemCombobox {
        public int IntValue { get; set; }

        public FieldFontStyle(string text, int value) {
            Text = text;
            IntValue = value;
        }

        public static List<FieldFontStyle> getFontStyles() {
            var itens = new List<FieldFontStyle>();
            foreach (LayoutImpressaoField.FONT_STYLE enumerador in System.Enum.GetValues(typeof(LayoutImpressaoField.FONT_STYLE)).Cast<LayoutImpressaoField.FONT_STYLE>()) {
                itens.Add(new FieldFontStyle(enumerador.toStringDescription(), enumerador.toInt()));
            }

            return itens;
        }
    }
}
