using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Sheet action command: sets a Qlik variable to a given value.
/// Undo: restores the variable to its value prior to this action.
/// </summary>
public class SetVariableAction : ISheetActionCommand
{
    private readonly string _variableName;
    private readonly string _value;
    private string _previousValue;
    private bool _applied;

    public SetVariableAction(string variableName, string value)
    {
        _variableName = variableName;
        _value = value;
    }

    public string Description => $"sense_vset: {_variableName}={_value}";

    public async Task ExecuteAsync(IApp app)
    {
        var variable = await app.GetVariableByNameAsync(_variableName);
        var layout = await variable.GetLayoutAsync();
        // The prior value is captured as its text form. Undo writes it back with
        // SetStringValueAsync, so a numeric value is restored as a string.
        _previousValue = layout.Text;
        await variable.SetStringValueAsync(_value);
        // If the lookup or the set throws, _applied stays false and undo makes no change.
        _applied = true;
    }

    public async Task UndoAsync(IApp app)
    {
        if (_applied)
        {
            var variable = await app.GetVariableByNameAsync(_variableName);
            await variable.SetStringValueAsync(_previousValue);
            _applied = false;
        }
    }
}
