/*
 * A name and value pair; ToString turns name Dept and value Sales into "Dept=Sales".
 */
namespace Ixlalix.Shared.Model.User
{
    public class QlikCustomProperty
    {
        public string PropertyName { get; set; }

        public string PropertyValue { get; set; }

        public override string ToString()
        {
            return PropertyName + "=" + PropertyValue;
        }
    }
}
