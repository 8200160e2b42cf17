namespace Ixlalix.Shared.Attributes
{
    /// <summary>
    /// Marks API controller, controller methods, or application services as internal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class InternalApiAttribute : Attribute
    {
        public InternalApiAttribute()
        {
        }
    }
}
