namespace QuareZo.BimTreeCore
{
    /// <summary>
    /// Holds no state; creating one loads the assembly that holds it.
    /// </summary>
    public class BimTreeCoreHack
    {
    }
}
