/*
 * Describes an extension by name, version, author and bundle, and treats two instances with the
 * same Name and Version as equal.
 */
namespace Ixlalix.Shared.Model.Extended
{
    public class ExtensionMeta : Base.MetaBase
    {
        public override Enums.MetaItemVisibility ItemVisibility
        {
            get
            {
                // Visibility is fixed at App, and the setter discards any value.
                return Enums.MetaItemVisibility.App;
            }
            set
            {

            }
        }

        public string Name { get; set; }
        public string Version { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public bool ExtensionMissing { get; set; }

        public ExtensionBundle Bundle { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ExtensionMeta;
            if (obj is not ExtensionMeta)
            {
                return false;
            }
            return (other.Name == this.Name && other.Version == this.Version );
        }

        /// <summary>
        /// Combines the same two properties that Equals compares, so equal instances hash alike in
        /// sets and dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(this.Name, this.Version);
        }
    }


    public class ExtensionBundle
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
