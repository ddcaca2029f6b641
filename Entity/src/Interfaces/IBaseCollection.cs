/*
 * isValid returns void, so it can signal failure only through side effects such as exceptions.
 */
namespace Entity.Interfaces {
    public interface IBaseCollection {
        void isValid();
    }
}
