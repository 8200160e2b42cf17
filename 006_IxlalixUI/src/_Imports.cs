namespace Ixlalix.UI
{
    /// <summary>
    /// Empty placeholder type; it holds no state or behaviour.
    /// </summary>
    public partial class _Imports
    {
    }
}
