/*
 * Holds the two alignment values for a group: Left or Right.
 */
namespace PDV {
    public enum GroupAlignment {
        Left, Right
    }
}
