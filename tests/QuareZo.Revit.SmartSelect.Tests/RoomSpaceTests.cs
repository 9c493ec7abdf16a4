/*
 * Tests the three room and space selection actions, run through Session.RunProtected. Each test
 * sets a selection, runs an action by its name, then compares the resulting selection with the
 * expected ids, both sorted by id value. xUnit builds a new RoomSpaceTests, and with it a new
 * Session, for every fact, so selections and elements never carry over between tests. The fixture
 * puts chair A, chair B and a desk in the office, chair A in the meeting room, a desk and chair B
 * in the plant space, and one chair A in neither.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    /// <summary>Two rooms and a space holding chairs of two types and desks of one.</summary>
    public class RoomSpaceTests
    {
        /// <summary>
        /// This field initialiser runs before the constructor body, so the document already exists
        /// when the constructor reads it.
        /// </summary>
        private readonly Session _session = new Session();
        private readonly Room _office, _meeting;
        private readonly Space _plant;
        private readonly FamilyInstance _chairA1, _chairB1, _desk1, _chairA2, _deskInSpace, _chairBInSpace, _chairOutside;

        public RoomSpaceTests()
        {
            Document document = _session.Document;
            Category furniture = _session.Category("Furniture");
            FamilySymbol chairA = _session.Type(furniture, "Chair", "Chair A");
            // Chair B shares chair A's Family but is a separate type. By-family selection
            // therefore takes it and by-type does not, while the desk comes from its own family.
            var chairB = new FamilySymbol(document, chairA.Family, "Chair B");
            FamilySymbol desk = _session.Type(furniture, "Desk", "Desk A");
            _office = new Room(document, "Office");
            _meeting = new Room(document, "Meeting");
            _plant = new Space(document, "Plant");
            _chairA1 = new FamilyInstance(document, chairA) { Room = _office };
            _chairB1 = new FamilyInstance(document, chairB) { Room = _office };
            _desk1 = new FamilyInstance(document, desk) { Room = _office };
            _chairA2 = new FamilyInstance(document, chairA) { Room = _meeting };
            _deskInSpace = new FamilyInstance(document, desk) { Space = _plant };
            _chairBInSpace = new FamilyInstance(document, chairB) { Space = _plant };
            // No Room or Space is set, so this chair lies outside every room and space.
            _chairOutside = new FamilyInstance(document, chairA);
        }

        [Fact]
        public void SelectsEveryInstanceInTheRoomsOfTheSelection()
        {
            // These chairs sit in two rooms, so the result is every instance of both rooms and
            // nothing from the plant space.
            _session.Select(_chairA1, _chairA2);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsRoomSpace"));
            Assert.Equal(Session.Ids(_chairA1, _chairB1, _desk1, _chairA2), _session.Selected());
            // The action must not leave the document open for changes when it returns.
            Assert.False(_session.Document.IsModifiable);
        }

        [Fact]
        public void ByFamilySelectsOnlyTheSelectedFamily()
        {
            _session.Select(_chairA1, _chairA2);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsRoomSpaceByFamily"));
            // The Chair family covers chair A and chair B, so the desk is dropped and three of the
            // four room instances remain.
            Assert.Equal(Session.Ids(_chairA1, _chairB1, _chairA2), _session.Selected());
        }

        [Fact]
        public void ByTypeSelectsOnlyTheSelectedType()
        {
            _session.Select(_chairA1, _chairA2);
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsRoomSpaceByType"));
            // Only the Chair A type is kept, so chair B in the office is dropped.
            Assert.Equal(Session.Ids(_chairA1, _chairA2), _session.Selected());
        }

        [Fact]
        public void RoomsSpacesOutsidersAndPicks()
        {
            // An element in no room or space adds nothing.
            _session.Select(_chairOutside, _chairA2);
            _session.RunProtected("cSelectElementsRoomSpace");
            Assert.Equal(Session.Ids(_chairA2), _session.Selected());

            // A room selected directly gives its instances.
            _session.Select(_office);
            _session.RunProtected("cSelectElementsRoomSpace");
            Assert.Equal(Session.Ids(_chairA1, _chairB1, _desk1), _session.Selected());

            // With nothing selected, the element that the user picks: here a desk in a space.
            _session.Select();
            // The queued element is what the selection returns when the action asks the user to
            // pick. The desk's family also has no other instance in the plant space, so only the
            // desk is selected, and chair B in the same space is left out.
            _session.UiApp.ActiveUIDocument.Selection.PlannedPicks.Enqueue(_deskInSpace);
            _session.RunProtected("cSelectElementsRoomSpaceByFamily");
            Assert.Equal(Session.Ids(_deskInSpace), _session.Selected());

            // A cancelled pick ends with nothing selected, and Succeeded.
            _session.Select();
            // Nothing is queued this time, so the pick the action asks for yields no element.
            Assert.Equal(Result.Succeeded, _session.RunProtected("cSelectElementsRoomSpace"));
            Assert.Empty(_session.Selected());
        }
    }
}
