namespace Util.CustomClasses
{
    /// <summary>
    /// One choice of a combo box: the text shown and the value kept (enum numbers and codes as text).
    /// </summary>
    public class ItemCombobox
    {
        public string Text { get; set; }
        public string Value { get; set; }
        // A row of two amounts (MibeVio's sale totals: base and tax).
        public decimal Valor1 { get; set; }
        public decimal Valor2 { get; set; }
        // Combos filled in code show the item itself: its text.
        public override string ToString() => Text;
    }
}
