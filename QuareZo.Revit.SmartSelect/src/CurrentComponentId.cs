/*
 * Holds the fixed identifier used to look up this component.
 */
using System;

namespace QuareZo.Revit.SmartSelect
{
    internal class CurrentComponentId
    {
        public static String Id = "327104B5-B2D2-4D66-BBD4-052E0ABF63C8";
    }
}
