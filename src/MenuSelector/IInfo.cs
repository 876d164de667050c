/*
 * Declares a single contract for types that can report an identifier string.
 */
namespace Renreza.MenuSelector
{
    public interface IInfo
    {
        string GetIdString();
    }
}
