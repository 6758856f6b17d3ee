/*
 * Declares two interfaces that have no members.
 */
namespace DORDEBEXWCS_ISystemRepository
{
    public interface ISys_DictionaryRepository
    {
    }

    public interface ISys_DictionaryListRepository
    {
    }
}
