/*
 * Declares reading and adding custom spell-check words, optionally per language ID.
 */
namespace Ultima
{
    public interface ISpellCheckService
    {
        string[] GetCustomWords(long? languageId = null);

        void AddWord(string word, long? languageId = null);
    }
}
