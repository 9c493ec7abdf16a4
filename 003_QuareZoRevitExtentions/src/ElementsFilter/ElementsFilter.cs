using System;
using Autodesk.Revit.UI;

namespace QuareZo.Revit.Extentions.ElementsFilter
{
    public static class ElementsFilter
    {
        public static Result FilterElements(UIApplication uiApp)
        {
            throw new NotImplementedException();
        }
    }
}
