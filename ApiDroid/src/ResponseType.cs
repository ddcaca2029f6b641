/*
 * Names response formats; JSON, its only member, has the value 0.
 */
namespace ApiDroid
{
    public enum ResponseType
    {
        JSON
    }

}
