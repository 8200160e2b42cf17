/*
 * Maps script metadata for display as one content block, or for export as one row per script line.
 * A null script yields the runtime-not-available text in either form, and when an error is set the
 * export form holds a single row with that error in place of the content.
 */
using System;
using System.Collections.Generic;

using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapScriptExt
    {
        public static ScriptViewModel ToView(this ScriptMeta meta)
        {
            if (meta is null)
            {
                return new ScriptViewModel() { ScriptContent = AppConstants.ScriptStrings.ScriptRuntimeNotAvailable };
            }

            var scriptViewModel = new ScriptViewModel()
            {
                ScriptContent = meta.ScriptContent,
                Error = meta.Error
            };

            return scriptViewModel;
        }

        public static IEnumerable<ExportScriptViewModel> ToExportView(this ScriptMeta meta)
        {
            if (meta is null)
            {
                return
                [
                    new ExportScriptViewModel()
                    {
                        ScriptLine = AppConstants.ScriptStrings.ScriptRuntimeNotAvailable
                    }
                ];
            }

            if (!string.IsNullOrEmpty(meta.Error))
            {
                return
                [
                    new ExportScriptViewModel()
                    {
                        ScriptLine = meta.Error
                    }
                ];
            }


            // Splitting on \r\n before \r and \n keeps Windows line endings from producing extra
            // blank rows: "a\r\nb" becomes two rows, while a trailing newline gives a final empty
            // row.
            var lines = meta.ScriptContent.Split(["\r\n", "\r", "\n"], StringSplitOptions.None);

            return lines
                .Select(x =>
                    new ExportScriptViewModel()
                    {
                        ScriptLine = x
                    }
                );
        }
    }
}
