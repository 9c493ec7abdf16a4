/*
 * Declares an internal class with no members.
 */
namespace QuareZo.Revit.SmartSelect
{
    class GlobalConstantsSS
    {
    }
}
