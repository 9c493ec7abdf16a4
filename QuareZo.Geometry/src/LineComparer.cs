/*
 * Lets Revit lines serve as keys in hashed collections, deferring equality to LineUtils and
 * hashing the text of both endpoints.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace QuareZo.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line? x, Line? y) => LineUtils.AreLinesEqual(x!, y!);

        public int GetHashCode(Line obj)
        {
            try
            {
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }
            // Reached only when reading either endpoint throws.
            return obj.GetHashCode();
        }
    }
}
