/*
 * Supplies the filter dropdowns and the expression dialog for a grid of variables. The overridden
 * InitDropdownsAsync and ClearDropdownsAsync fill and reset the filter sources. ShowExpression
 * copies one expression's definition, identifiers and check result into fields that the dialog
 * reads, then opens the dialog.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Ixlalix.UI.Components.Dialogs;
using Ixlalix.UI.Components.DropdownItems;

namespace Ixlalix.UI.Components
{
    public partial class VariablesView : SfGridCommon<VariableViewModel>
    {
        /// <summary>
        /// ShowExpression overwrites these four fields on each call, so the dialog shows only the
        /// most recently chosen expression.
        /// </summary>
        private string decoderExpression = string.Empty;
        private ExpressionDecoderDialog? expressionDecoderDialog;
        private List<Ixlalix.Shared.ViewModels.Syntax.ExpressionIdentifierViewModel>? expressionIdentifiers;
        private string checkResult = string.Empty;

        private List<DropdownItem>? isScriptCreatedDropdownItems;
        private SfDropDownList<string, DropdownItem>? isScriptCreatedDropdown;
        private List<DropdownItem>? flagDropdownItems;
        private GridFlagColumn? flagColumn;

        protected override async Task InitDropdownsAsync()
        {
            var dropdowns = await GetDropdownSource();

            // Each distinct IsScriptCreated value, as text such as "True" or "False", becomes one
            // filter option.
            isScriptCreatedDropdownItems = DropdownListFactory.GetDropdownList(nameof(VariableViewModel.IsScriptCreated), dropdowns.Select(item => item.IsScriptCreated.ToString()).Distinct());
            flagDropdownItems = DropdownListFactory.GetFlagDropdownList("Flag", dropdowns);
        }

        protected override async Task ClearDropdownsAsync()
        {
            if (isScriptCreatedDropdown != null)
                await isScriptCreatedDropdown.ClearAsync();
            flagColumn?.Clear();
        }

        private async Task ShowExpression(IParseableExpressionViewModel obj, bool expanded)
        {
            decoderExpression = expanded ? obj.DefExpanded : obj.Def;
            expressionIdentifiers = obj.ExpressionIdentifiers;
            checkResult = obj.CheckResult;
            // Re-rendering before ShowAsync lets the dialog open with the new expression rather
            // than the previous one.
            StateHasChanged();
            await expressionDecoderDialog!.ShowAsync();
        }
    }
}
