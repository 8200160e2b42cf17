/*
 * Turns any object into a flat list of label/value rows by reflecting over its public properties.
 * DisplayAttribute supplies the label and group and decides whether a field is shown.
 * DisplayFormatAttribute supplies the value format, and its DisplayFormatExtAttribute subtype adds
 * a code flag and the name of a sibling property that holds a sheet id. Companion properties named
 * after a property plus "MetaId" attach source ids, and PrefixForType builds the resource key from
 * the object's type name.
 */
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixlalix.Shared.Mapping;
public static class DetailComposer
{
    public static IEnumerable<MetaPropertyViewModel> AsProperties(this object obj) => AsProperties(obj, null);
    public static IEnumerable<MetaPropertyViewModel> AsProperties(this object obj, string groupFilter)
    {
        // With no filter every property passes. With a filter, a property without a
        // DisplayAttribute has a null group and is dropped, because split entries are never null.
        bool HasGroup(string[] groups, string groupname)
        {
            return (groups == null || Array.Exists(groups, (group) => group == groupname));
        }
        // check input
        if(obj == null)
        {
            // A null object gives a single error row instead of throwing.
            return new List<MetaPropertyViewModel>()
            {
                new MetaPropertyViewModel { Label = "Error", Value =  "Object is null" }
            };
        }

        // set up
        string[] groups = null;
        if(groupFilter != null)
        {
            char[] delimiterChars = { ' ', ',' };
            // Spaces and commas both separate groups, so "Main, Detail" becomes Main and Detail.
            groups = groupFilter.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
        }

        // collect props
        var list = new List<MetaPropertyViewModel>();
        var props = obj.GetType().GetProperties();
        foreach(PropertyInfo prop in props)
        {

            // attributes
            DisplayAttribute da = prop.GetCustomAttributes<DisplayAttribute>().FirstOrDefault();
            DisplayFormatAttribute df = prop.GetCustomAttributes<DisplayFormatAttribute>().FirstOrDefault();
            if(HasGroup(groups, da?.GroupName))
            {

                // skip props
                if(da != null && da.GetAutoGenerateField() == false)
                {
                    continue;
                }

                // set up
                string label = da?.GetName() ?? prop.Name;
                // A format such as N2 is wrapped into {0:N2}, so 1234.5 shows as 1,234.50 under an
                // English culture. Without a format the value's ToString is used, and a null value
                // stays null.
                string value = df?.DataFormatString != null
                             ? string.Format($"{{0:{df.DataFormatString}}}", prop.GetValue(obj))
                             : prop.GetValue(obj)?.ToString();
                bool code = (df as DisplayFormatExtAttribute)?.Code ?? false;
                string sheetId = "";
                string sheetIdPropname = (df as DisplayFormatExtAttribute)?.SheetId;
                if(sheetIdPropname != null)
                {
                    // SheetId names another property of the same object. Its value is used only if
                    // it is a string; otherwise the sheet id stays empty.
                    sheetId = props.Where(x => x.Name == sheetIdPropname).FirstOrDefault()?.GetValue(obj) as string ?? "";
                }
                // For a SheetViewModel property Title the key is Sheet.Title. Unlisted types give
                // just the property name.
                string resourceKey = PrefixForType(obj.GetType()) + prop.Name;

                // collect metaids
                Ixlalix.Shared.Model.Base.MetaId[] metaIds = GetMetaIdForProp(obj, props, prop.Name);

                // add to ui detail list
                list.Add(new MetaPropertyViewModel
                {
                    Label = label,
                    Value = value,
                    IsCode = code,
                    ResourceKey = resourceKey,
                    SourceMetaId = metaIds != null ? metaIds.Select(x => new MetaIdViewModel { Id = x.Id, Type = x.Type }).ToArray() : null,
                    SheetId = sheetId
                });
            }
        }
        return list;
    }

    private static Ixlalix.Shared.Model.Base.MetaId[] GetMetaIdForProp(object obj, PropertyInfo[] props, string propname)
    {
        string metaidPropname = propname + "MetaId";
        PropertyInfo metaid = Array.Find(props, (prop) => prop.Name == metaidPropname);
        // A property Name is paired with NameMetaId. A missing companion, or one that is not a
        // MetaId array, gives null.
        return metaid == null ? null : metaid.GetValue(obj) as Ixlalix.Shared.Model.Base.MetaId[];
    }

    public static string PrefixForType(Type type) => type.Name switch
    {
        "SheetViewModel" => "Sheet.",
        "BookmarkViewModel" => "Bookmark.",
        "FieldViewModel" => "Field.",
        "TableViewModel" => "Table.",
        "VizObjectViewModel" => "Viz.",
        "DimensionViewModel" => "Dimension.",
        "ExpressionViewModel" => "Expression.",
        "VariableViewModel" => "Variable.",
        "CollectorErrorViewModel" => "Error.",
        "CollectorViewModel" => "Collection.",
        _ => ""
    };
}
