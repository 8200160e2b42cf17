/*
 * Converts script-log content to a view model, returning an empty view for null input.
 */
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapScriptLogExt
    {
        public static ScriptLogViewModel ToView(this ScriptLogContent meta)
        {
            if (meta is null)
            {
                return new ScriptLogViewModel();
            }

            var scriptLogViewModel = new ScriptLogViewModel()
            {
                Content = meta.Content,
                Error = meta.Error
            };

            // The two sentinel strings for a missing file or an empty path are messages, not log
            // text, so they move to Error and Content is cleared; any existing Error is
            // overwritten.
            if (scriptLogViewModel.Content.IsOneOf(ScriptLogContent.FileNotFoundString, ScriptLogContent.FilePathNullOrWhiteSpaceString))
            {
                scriptLogViewModel.Error = scriptLogViewModel.Content;
                scriptLogViewModel.Content = string.Empty;
            }

            return scriptLogViewModel;
        }
    }
}
