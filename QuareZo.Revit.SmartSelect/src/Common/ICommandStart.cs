using Autodesk.Revit.UI;

namespace QuareZo.Common.Command
{
    /// <summary>
    /// A command that runs its own work when Core starts it, instead of an action of Core's.
    /// </summary>
    public interface ICommandStart
    {
        Result Start();
    }
}
