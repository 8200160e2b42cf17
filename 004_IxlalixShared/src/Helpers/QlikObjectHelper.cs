/*
 * Builds library measure properties that use the title as both the measure label and the meta
 * title. A new GUID becomes the id when none is given, and null tags become an empty list.
 */
using Qlik.Engine;
using Qlik.Sense.Client;

namespace Ixlalix.Shared.Helpers;

public static class QlikObjectHelper {
    public static MeasureProperties CreateMeasureProperties(string title = "", string def = "", string? id = null, string[]? tags = null) {
        return new MeasureProperties() {
            Measure = new NxLibraryMeasureDef() {
                Def = def,
                Label = title
            },
            Info = new NxInfo() {
                Type = "measure",
                Id = id ?? Guid.NewGuid().ToString()
            },
            MetaDef = new MetaAttributesDef() {
                Title = title,
                Tags = tags ?? []
            }
        };
    }
}
