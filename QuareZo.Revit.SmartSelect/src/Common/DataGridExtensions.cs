using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuareZo.Common.ExtensionMethods
{
    public static class DataGridExtensions
    {
        /// <summary>
        /// A letter or digit key selects the next row whose text starts with it, and scrolls to it.
        /// </summary>
        public static void SelectRowByKeyPress(this DataGrid dataGrid, Key key)
        {
            char? letter = KeyPressRowFinder.ToCharacter(key);
            if (letter == null)
                return;
            List<string> rowTexts = dataGrid.Items.Cast<object>().Select(item => item?.ToString()).ToList();
            int index = KeyPressRowFinder.FindRow(rowTexts, dataGrid.SelectedIndex, letter.Value);
            if (index >= 0)
            {
                dataGrid.SelectedIndex = index;
                dataGrid.ScrollIntoView(dataGrid.Items[index]);
            }
        }
    }

    public static class KeyPressRowFinder
    {
        public static char? ToCharacter(Key key)
        {
            if (key >= Key.A && key <= Key.Z)
                return (char)('A' + (key - Key.A));
            if (key >= Key.D0 && key <= Key.D9)
                return (char)('0' + (key - Key.D0));
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return (char)('0' + (key - Key.NumPad0));
            return null;
        }

        /// <summary>
        /// The first row after the current one, going round to the top, whose text starts with the
        /// character in either case; -1 when no row does.
        /// </summary>
        public static int FindRow(IList<string> rowTexts, int currentIndex, char character)
        {
            for (int step = 1; step <= rowTexts.Count; step++)
            {
                int index = (Math.Max(currentIndex, -1) + step) % rowTexts.Count;
                string text = rowTexts[index];
                if (!string.IsNullOrEmpty(text) && char.ToUpperInvariant(text[0]) == char.ToUpperInvariant(character))
                    return index;
            }
            return -1;
        }
    }
}
