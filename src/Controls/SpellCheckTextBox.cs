using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NHunspell;

namespace TeamEXPRO.Controls
{
    /// <summary>
    /// Multi-line text box that shows misspelled words in red as the user types and
    /// offers suggestions on right-click, using Hunspell with the en_US dictionary. Without the
    /// dictionary it is a plain text box.
    /// </summary>
    public class SpellCheckTextBox : RichTextBox
    {
        private const string AffFile = "/usr/share/hunspell/en_US.aff";
        private const string DicFile = "/usr/share/hunspell/en_US.dic";
        private static readonly Regex WordPattern = new Regex(@"\p{L}+(?:'\p{L}+)*");

        private readonly ContextMenuStrip _suggestions = new ContextMenuStrip();
        private Hunspell _hunspell;
        private bool _dictionaryTried;
        private bool _marking;

        /// <summary>
        /// Loaded at first use, so a box that stays empty never reads the dictionary.
        /// </summary>
        private Hunspell Speller
        {
            get
            {
                if (!_dictionaryTried)
                {
                    _dictionaryTried = true;
                    if (File.Exists(AffFile) && File.Exists(DicFile))
                        _hunspell = new Hunspell(AffFile, DicFile);
                }
                return _hunspell;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!_marking && TextLength > 0 && Speller != null)
                MarkMisspelledWords();
        }

        /// <summary>
        /// Resets the whole text to the plain colour, then marks each word the dictionary rejects;
        /// the user's selection is put back afterwards.
        /// </summary>
        private void MarkMisspelledWords()
        {
            _marking = true;
            int start = SelectionStart;
            int length = SelectionLength;
            SelectAll();
            SelectionColor = ForeColor;
            foreach (Match word in WordPattern.Matches(Text))
            {
                if (Speller.Spell(word.Value))
                    continue;
                Select(word.Index, word.Length);
                SelectionColor = Color.Red;
            }
            Select(start, length);
            _marking = false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && Speller != null)
                ShowSuggestions(GetCharIndexFromPosition(e.Location), e.Location);
        }

        /// <summary>
        /// Offers the dictionary's suggestions for the misspelled word under the mouse; picking one
        /// replaces the word.
        /// </summary>
        private void ShowSuggestions(int index, Point location)
        {
            foreach (Match word in WordPattern.Matches(Text))
            {
                if (index < word.Index || index > word.Index + word.Length)
                    continue;
                if (Speller.Spell(word.Value))
                    return;

                _suggestions.Items.Clear();
                foreach (string suggestion in Speller.Suggest(word.Value))
                {
                    ToolStripItem item = _suggestions.Items.Add(suggestion);
                    item.Click += (sender, e) =>
                    {
                        Select(word.Index, word.Length);
                        SelectedText = ((ToolStripItem)sender).Text;
                    };
                }
                if (_suggestions.Items.Count == 0)
                    _suggestions.Items.Add("(no suggestions)").Enabled = false;
                _suggestions.Show(this, location);
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_hunspell != null)
                    _hunspell.Dispose();
                _suggestions.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
