using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace QuareZo.Revit.Extentions.Utilities
{
    public static class ConnectorUtils
    {
        /// <summary>
        /// The connectors of a duct or pipe run, or of a family instance's MEP model; none for
        /// other elements.
        /// </summary>
        public static List<Connector> GetConnectors(Element element)
        {
            ConnectorManager manager = element switch
            {
                MEPCurve curve => curve.ConnectorManager,
                FamilyInstance instance => instance.MEPModel?.ConnectorManager,
                _ => null
            };
            return manager == null ? new List<Connector>() : manager.Connectors.Cast<Connector>().ToList();
        }

        /// <summary>
        /// An end of a system is joined to the rest through one connector only: a terminal, a cap,
        /// a run left open.
        /// </summary>
        public static bool IsSystemEnd(Element element)
        {
            return GetConnectors(element).Count(c => c.IsConnected) == 1;
        }
    }
}
