/*
 * A single request kind, Tributos, for the Imendes client.
 */
namespace ApiImendes.Enums
{
    public enum RequestType
    {
        Tributos
    }
}
