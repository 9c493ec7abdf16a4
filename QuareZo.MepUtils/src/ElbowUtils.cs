/*
 * Reports whether a Revit family instance is a mechanical fitting whose part type is Elbow.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace QuareZo.MepUtils
{
    public class ElbowUtils
    {
        public static bool IsElbow(FamilyInstance fi)
        {
            try
            {
                if (fi != null)
                {
                    // An MEP model that is not a MechanicalFitting, or is null, fails this pattern
                    // match and falls through to false.
                    if (fi.MEPModel is MechanicalFitting fitting)
                    {
                        if(fitting.PartType == PartType.Elbow)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception) { }
            // Null input and any exception raised while reading the fitting also end here as
            // false.
            return false;
        }

    }
}
