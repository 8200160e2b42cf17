using System.Linq;
using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Sheet action command: field-based selection operations.
///
/// Handled action types:
///   selectall             - SelectAllAsync
///   selectvalues          - SelectValuesAsync (semicolon-separated value list, skipped when empty)
///   selectmatchingvalues  - SelectAsync (value as search string)
///   selectalternative     - SelectAlternativeAsync
///   selectexcluded        - SelectExcludedAsync
///   selectpossible        - SelectPossibleAsync
///   toggleselect          - ToggleSelectAsync (skipped when no value)
///   clearfield            - ClearAsync (clear this field only)
///   clearallbutthis       - ClearAllButThisAsync (clear all fields except this one)
///
/// Undo: ClearAsync on the same field to restore unselected state.
/// </summary>
public class FieldSelectionAction : ISheetActionCommand
{
    private readonly string _actionType;
    private readonly string _fieldName;
    private readonly string _value;
    private bool _applied;

    public FieldSelectionAction(string actionType, string fieldName, string value)
    {
        _actionType = actionType;
        _fieldName = fieldName;
        _value = value;
    }

    public string Description
    {
        get
        {
            if (!string.IsNullOrEmpty(_value))
            {
                return $"{_actionType}: {_fieldName}={_value}";
            }
            return $"{_actionType}: {_fieldName}";
        }
    }

    public async Task ExecuteAsync(IApp app)
    {
        var field = await app.GetFieldAsync(_fieldName);
        // The field is fetched before the type is checked. A null or unknown type throws from the
        // default case, and _applied stays false.
        switch (_actionType?.ToLowerInvariant())
        {
            case "selectall":
                await field.SelectAllAsync(false);
                break;
            case "selectvalues":
                if (!string.IsNullOrEmpty(_value))
                {
                    // Each entry is trimmed and sent as text. For example, "A; B ;C" selects "A",
                    // "B" and "C". "A;;B" also sends an empty-text value.
                    var sv = _value.Split(';').Select(v => new FieldValue { Text = v.Trim(), IsNumeric = false }).ToArray();
                    await field.SelectValuesAsync(sv);
                }
                break;
            case "selectmatchingvalues":
                await field.SelectAsync(_value);
                break;
            case "selectalternative":
                await field.SelectAlternativeAsync(false);
                break;
            case "selectexcluded":
                await field.SelectExcludedAsync(false);
                break;
            case "selectpossible":
                await field.SelectPossibleAsync(false);
                break;
            case "toggleselect":
                if (!string.IsNullOrEmpty(_value))
                {
                    await field.ToggleSelectAsync(_value);
                }
                break;
            case "clearfield":
                await field.ClearAsync();
                break;
            case "clearallbutthis":
                await field.ClearAllButThisAsync(false);
                break;
            default:
                throw new System.InvalidOperationException($"Unknown field selection action type: {_actionType}");
        }
        // This is reached for every known type, even when selectvalues or toggleselect skipped the
        // call because the value was empty. Undo then still clears the field.
        _applied = true;
    }

    public async Task UndoAsync(IApp app)
    {
        if (_applied)
        {
            var field = await app.GetFieldAsync(_fieldName);
            // Undo clears only this field, whatever the action did. Earlier selections on the
            // field are not restored. Selections that clearallbutthis removed from other fields
            // stay cleared.
            await field.ClearAsync();
            _applied = false;
        }
    }
}
