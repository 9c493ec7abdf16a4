/*
 * Tests four helpers of the add-in on their own, with no command run: the elbow check for MEP
 * fittings, the provider that gathers elements by class, the filling of control texts from control
 * names, and the search for a row by the character of a key press.
 */
using System.Windows.Forms;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using QuareZo.BimCore.Services.ElementProviders;
using QuareZo.Common.ExtensionMethods;
using QuareZo.MepUtils;
using QuareZo.SmartBrowser.Mui;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void OnlyAMechanicalFittingOfPartTypeElbowIsAnElbow()
        {
            var session = new Session();
            var fittings = session.Type(session.Category("Duct Fittings"), "Fitting", "Standard");
            FamilyInstance Fitting(PartType partType)
            {
                var fitting = session.Instance(fittings);
                fitting.MEPModel = new MechanicalFitting(fitting, partType);
                return fitting;
            }

            // Only a MechanicalFitting model with PartType Elbow counts; a tee, a fitting with no
            // MEP model and null all give false.
            Assert.True(ElbowUtils.IsElbow(Fitting(PartType.Elbow)));
            Assert.False(ElbowUtils.IsElbow(Fitting(PartType.Tee)));
            Assert.False(ElbowUtils.IsElbow(session.Instance(fittings)));
            Assert.False(ElbowUtils.IsElbow(null));
        }

        [Fact]
        public void TheProviderGivesTheElementsOfItsClass()
        {
            var document = new Document();
            var room = new Room(document, "Office");
            var space = new Space(document, "Plant");
            new Family(document, null, "Chair");

            // The provider includes subclasses, so asking for SpatialElement gives both the room
            // and the space, while the family is in neither list.
            Assert.Equal(new Element[] { room }, new ElementsProviderOfType(typeof(Room)).Provide(document));
            Assert.Equal(new Element[] { room, space }, new ElementsProviderOfType(typeof(SpatialElement)).Provide(document));
        }

        [Fact]
        public void ControlsNamedByAStringCodeTakeTheirTexts()
        {
            using var form = new Form { Name = "labelSelect" };
            var about = new Button { Name = "commandAbout" };
            var other = new Label { Name = "notAStringCode", Text = "kept" };
            form.Controls.Add(new Panel { Controls = { about, other } });

            // Controls inside nested containers are reached too, and a name that is no string code
            // leaves the text as it was.
            SmartBrowserMui.SetControlsText(form);

            Assert.Equal("Select", form.Text);
            Assert.Equal("About", about.Text);
            Assert.Equal("kept", other.Text);
        }

        [Fact]
        public void AKeyPressFindsTheNextRowStartingWithItsCharacterGoingRound()
        {
            string[] rows = { "Area", "Bottom", "angle", "Level 1" };

            // Letter keys give the upper-case letter and number-pad keys give their digit; a key
            // with no character, such as Enter, gives null.
            Assert.Equal('A', KeyPressRowFinder.ToCharacter(Key.A));
            Assert.Equal('1', KeyPressRowFinder.ToCharacter(Key.NumPad1));
            Assert.Null(KeyPressRowFinder.ToCharacter(Key.Enter));
            // The search starts after the given row, ignores case and goes round. From -1 it finds
            // Area at 0, from 0 it finds angle at 2, and from 2 it passes Level 1 and comes back
            // to 0. No match gives -1.
            Assert.Equal(0, KeyPressRowFinder.FindRow(rows, -1, 'A'));
            Assert.Equal(2, KeyPressRowFinder.FindRow(rows, 0, 'A'));
            Assert.Equal(0, KeyPressRowFinder.FindRow(rows, 2, 'A'));
            Assert.Equal(-1, KeyPressRowFinder.FindRow(rows, 1, 'Z'));
        }
    }
}
