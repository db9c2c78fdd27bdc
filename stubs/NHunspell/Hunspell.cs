// Stands in for the NHunspell library (Hunspell spell checker for .NET): only the members that
// SpellCheckTextBox calls, handing the work on to the WeCantSpell.Hunspell package.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    /// <summary>
    /// A spell checker loaded from a Hunspell affix file and dictionary file.
    /// </summary>
    public class Hunspell : IDisposable
    {
        private WordList _wordList;

        public Hunspell(string affFile, string dictFile)
        {
            _wordList = WordList.CreateFromFiles(dictFile, affFile);
        }

        /// <summary>True when the word is spelled correctly.</summary>
        public bool Spell(string word)
        {
            if (_wordList == null)
                throw new ObjectDisposedException("Hunspell");
            return _wordList.Check(word);
        }

        /// <summary>Suggested spellings for the word, best first.</summary>
        public List<string> Suggest(string word)
        {
            if (_wordList == null)
                throw new ObjectDisposedException("Hunspell");
            return _wordList.Suggest(word).ToList();
        }

        public void Dispose()
        {
            _wordList = null;
        }
    }
}
