namespace Entity.Enumerators {
    /// <summary>
    /// Color themes, stored by their numeric value.
    /// </summary>
    public enum Theme {
        Blue = 0,
        White = 1,
        Yellow = 2,
        Black = 3,
        Green = 4
    }
}
