namespace Ixlalix.Shared.Attributes
{
    /// <summary>
    /// Marks API controller, controller methods, or application services as experimental.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ExperimentalApiAttribute : Attribute
    {
        public ExperimentalApiAttribute()
        {
        }
    }
}
