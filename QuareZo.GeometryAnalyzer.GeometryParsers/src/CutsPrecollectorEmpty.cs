/*
 * Implements ICutsPrecollector by returning a preset, settable list without examining the parsed
 * element or its faces.
 */
using System.Collections.Generic;
using QuareZo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using QuareZo.GeometryAnalyzer.Models;

namespace QuareZo.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts
{
	public class CutsPrecollectorEmpty:ICutsPrecollector
	{
		public List<CutInfo> Cuts { get; set; } = new List<CutInfo>();
		public List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur)
		{
			// Hands back the Cuts instance itself, so callers that modify the result also modify
			// Cuts.
			return Cuts;
		}
	}
}
