/*
 * Declares SongData in this namespace as a class with no members.
 */
namespace AssemblyCSharp
{
    public class SongData
    {
    }
}
