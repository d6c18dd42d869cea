/*
 * Contract for turning an old name into a new one; the classes below prefix, number or blank
 * names.
 */
namespace ValdaRex.algorithm
{
    public interface IEditName
    {
        string GetNewName(string oldName);
    }
}
