/*
 * Tests the system actions on a small duct network built by joining connector managers: the first
 * duct, an elbow, a second duct, a tee, and two terminals branching from the tee. Each test
 * selects one element, runs an action through Session, and compares the sorted selection. The ends
 * are the first duct and the two terminals, and "without ends" is everything else. The last test
 * adds a closed ring, a chair with no connectors, a planned pick and a cancelled pick.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    /// <summary>An open duct run, an elbow, a second duct, a tee and two terminals.</summary>
    public class SystemTests
    {
        private readonly Session _session = new Session();
        private readonly Category _ducts;
        private readonly MEPCurve _openDuct, _duct;
        private readonly FamilyInstance _elbow, _tee, _terminal1, _terminal2;

        public SystemTests()
        {
            _ducts = _session.Category("Ducts");
            _openDuct = new MEPCurve(_session.Document, _ducts, "Duct 1");
            _duct = new MEPCurve(_session.Document, _ducts, "Duct 2");
            FamilySymbol fittings = _session.Type(_session.Category("Duct Fittings"), "Fitting", "Standard");
            FamilySymbol diffuser = _session.Type(_session.Category("Air Terminals"), "Diffuser", "600x600");
            _elbow = Fitting(fittings, PartType.Elbow);
            _tee = Fitting(fittings, PartType.Tee);
            _terminal1 = Fitting(diffuser, PartType.Undefined);
            _terminal2 = Fitting(diffuser, PartType.Undefined);
            // Gives the first duct a second connector, never joined, besides the one joined to the
            // elbow.
            _openDuct.ConnectorManager.AddConnector();
            Join(_openDuct.ConnectorManager, _elbow.MEPModel.ConnectorManager);
            Join(_elbow.MEPModel.ConnectorManager, _duct.ConnectorManager);
            Join(_duct.ConnectorManager, _tee.MEPModel.ConnectorManager);
            Join(_tee.MEPModel.ConnectorManager, _terminal1.MEPModel.ConnectorManager);
            Join(_tee.MEPModel.ConnectorManager, _terminal2.MEPModel.ConnectorManager);
        }

        /// <summary>
        /// Makes an instance of the type and gives it a MechanicalFitting carrying the part type.
        /// The terminals use PartType.Undefined.
        /// </summary>
        private FamilyInstance Fitting(FamilySymbol type, PartType partType)
        {
            FamilyInstance instance = _session.Instance(type);
            instance.MEPModel = new MechanicalFitting(instance, partType);
            return instance;
        }

        /// <summary>
        /// Each Join adds a new connector on both sides, so connectors accumulate per call: the tee
        /// ends with three.
        /// </summary>
        private static void Join(ConnectorManager a, ConnectorManager b) => a.AddConnector().ConnectTo(b.AddConnector());

        [Fact]
        public void SelectsTheWholeSystem()
        {
            _session.Select(_duct);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsSystem"));
            // Starting from the middle duct, the action reaches all six elements in both
            // directions.
            Assert.Equal(Session.Ids(_openDuct, _duct, _elbow, _tee, _terminal1, _terminal2), _session.Selected());
        }

        [Fact]
        public void SelectsOnlyTheEnds()
        {
            _session.Select(_duct);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsSystemEnds"));
            // Only the first duct and the two terminals count as ends. The elbow, second duct and
            // tee, each joined on both sides, are excluded.
            Assert.Equal(Session.Ids(_openDuct, _terminal1, _terminal2), _session.Selected());
        }

        [Fact]
        public void SelectsAllButTheEnds()
        {
            _session.Select(_duct);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsSystemWithoutEnds"));
            // This is the complement of the ends result within the same six elements.
            Assert.Equal(Session.Ids(_duct, _elbow, _tee), _session.Selected());
        }

        [Fact]
        public void LoopsLonersPicksAndCancels()
        {
            // A loop in the network ends, each element taken once.
            var ring = new[] { new MEPCurve(_session.Document, _ducts, "A"), new MEPCurve(_session.Document, _ducts, "B"), new MEPCurve(_session.Document, _ducts, "C") };
            // When i is 2, (2 + 1) % 3 is 0, so C joins back to A and closes the ring.
            for (int i = 0; i < 3; i++)
                Join(ring[i].ConnectorManager, ring[(i + 1) % 3].ConnectorManager);
            _session.Select(ring[0]);
            _session.RunProtected("cSelectElementsSystem");
            // The lists are compared in full, so an element taken twice would fail the assertion.
            Assert.Equal(Session.Ids(ring), _session.Selected());

            // An element with no connectors selects itself alone.
            FamilyInstance chair = _session.Instance(_session.Type(_session.Category("Furniture"), "Chair", "A"));
            _session.Select(chair);
            _session.RunProtected("cSelectElementsSystem");
            Assert.Equal(Session.Ids(chair), _session.Selected());

            // With nothing selected, the system of the element that the user picks.
            _session.Select();
            // Picking a terminal reaches the same network, so the ends match those found from the
            // middle duct.
            _session.UiApp.ActiveUIDocument.Selection.PlannedPicks.Enqueue(_terminal2);
            _session.RunProtected("cSelectElementsSystemEnds");
            Assert.Equal(Session.Ids(_openDuct, _terminal1, _terminal2), _session.Selected());

            // A cancelled pick selects nothing.
            _session.Select();
            // Nothing is queued, so the pick yields no element and the selection ends empty.
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsSystem"));
            Assert.Empty(_session.Selected());
        }
    }
}
