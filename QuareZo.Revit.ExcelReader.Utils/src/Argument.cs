/*
 * Wraps one value, readable only through an IArgument<T> reference.
 */
using QuareZo.Utilities;

namespace QuareZo.Revit.ExcelReader.Utils
{
    internal class Argument<T>(T value) : IArgument<T>
    {
        private readonly T _value = value;
        T IArgument<T>.Value => _value;
    }
}
