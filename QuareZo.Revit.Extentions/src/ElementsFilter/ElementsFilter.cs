using System.Collections.Generic;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.ElementUtils;

namespace QuareZo.Revit.Extentions.ElementsFilter
{
    public static class ElementsFilter
    {
        /// <summary>
        /// Shows the selected elements by category, family and type. OK keeps selected only the
        /// elements of the checked types; Cancel, or nothing selected, leaves the selection as it was.
        /// </summary>
        public static Result FilterElements(UIApplication uiApp)
        {
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            List<Element> elements = SelectionUtils.GetElementsFromSelection(uiDoc);
            if (elements.Count == 0)
            {
                MessageBox.Show(Localization.GetString("messageSelectElementsFirst", "Select the elements to filter first."),
                    Localization.GetString("commandFilterElements", "Filter Elements"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Cancelled;
            }

            using (var form = new ElementsFilterForm(elements))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return Result.Cancelled;
                SelectionUtils.SelectElements(uiDoc, form.CheckedElements(), false);
            }
            return Result.Succeeded;
        }
    }
}
