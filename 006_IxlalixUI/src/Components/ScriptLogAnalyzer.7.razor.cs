/*
 * Loads a script log from a browser-selected file or a string, parses it on a background thread,
 * and stores the parse result, error lines and colorized markup in component fields.
 * LoadFilesAsync and LoadContentAsync share one CancellationTokenSource and the isLoading flag,
 * and either can be cancelled through that source. The navigation methods scroll the page through
 * JS interop, either to the next recorded error or to a typed line number. GetStatementTextAsync
 * turns a selected statement into text that numbers each line by its position in the log.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Text;
using Ixlalix.UI.Resources.Components;
using Ixlalix.Shared.Models.ScriptLog;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase, IDisposable
{
    /// <summary>
    /// Reads the one chosen file, up to 50 MB, into a single string and passes it to
    /// LoadContentAsync. Cancellation clears lastLogLines; any other exception is formatted into
    /// fileName through a resource string.
    /// </summary>
    private async Task LoadFilesAsync(InputFileChangeEventArgs e)
    {
        var file = e.File;
        if (file == null) return;

        lastLogLines = file.Name;
        isLoading = true;
        cancellationSource = new CancellationTokenSource();
        StateHasChanged();

        try
        {
            // The short delay gives the renderer a chance to show the loading state first, and it
            // throws at once if the token is already cancelled.
            await Task.Delay(50, cancellationSource.Token);

            const long maxFileSize = 52_428_800; // 50 MB
            using var stream = file.OpenReadStream(maxFileSize, cancellationToken: default);
            using var reader = new StreamReader(stream);
            var content = await reader.ReadToEndAsync(cancellationSource.Token);

            await LoadContentAsync(content);
        }
        catch (OperationCanceledException)
        {
            lastLogLines = null;
        }
        catch (Exception ex)
        {
            fileName = string.Format(ScriptLogAnalyzerResources.Text_ErrorReadingFile, ex.Message);
        }
        finally
        {
            isLoading = false;
            cancellationSource?.Dispose();
            cancellationSource = null;
        }
    }

    private async Task HandleKeyDownAsync(KeyboardEventArgs e)
    {
        if (e.Key == "Enter")
            await GoToLineAsync();
    }

    private async Task SendScriptTextAsync()
    {
        var scriptText = BuildScriptText();
        await JsRuntime.InvokeVoidAsync(StringTable.bhg(-874769606), new object[] { scriptText });
    }

    private async Task LoadContentAsync(string content)
    {
        fileName = null;
        parseResult = null;
        selectedStatement = null;
        extractedScriptMarkup = string.Empty;
        logContents = content;
        // activeTab holds the count of pieces split on '\n': "a" gives 1 and "a\nb\n" gives 3.
        // GoToLineAsync uses it as its upper bound.
        activeTab = content.Split('\n').Length;
        expandedGroups.Clear();
        selectedGroups.Clear();
        highlightedLine = -1;
        cachedDisplayItems = null;
        dataSources = null;
        errorLines.Clear();
        isLoading = true;
        
        // When LoadFilesAsync calls this method, its source is reused, so a single cancel stops
        // both the read and the parse.
        if (cancellationSource == null)
            cancellationSource = new CancellationTokenSource();
        
        StateHasChanged();

        try
        {
            await Task.Delay(50, cancellationSource.Token);
            cancellationSource.Token.ThrowIfCancellationRequested();

            var token = cancellationSource.Token;
            // ParseLog runs on the thread pool, so parsing does not block the UI. The lambda
            // captures a local copy of the token, not the field.
            parseResult = await Task.Run(() =>
            {
                return ParserService.ParseLog(content, token);
            }, token);

            if (parseResult.Success)
            {
                MarkErrorLines();
                extractedScriptMarkup = await BuildColorizedContentAsync();
                // pendingRenders becomes 3 when HasNoLogLines returns true and 2 otherwise.
                pendingRenders = HasNoLogLines() ? 3 : 2;
            }
            else
            {
                fileName = parseResult.ErrorMessage;
            }
        }
        catch (OperationCanceledException)
        {
            lastLogLines = null;
        }
        catch (Exception ex)
        {
            fileName = string.Format(ScriptLogAnalyzerResources.Text_ErrorReadingFile, ex.Message);
        }
        finally
        {
            isLoading = false;
            cancellationSource?.Dispose();
            cancellationSource = null;
        }
    }

    // ── Error group tracking & scripting ────────────────────────────────────

    private async Task CycleThroughErrorsAsync()
    {
        var errors = GetErrorLocations();
        if (errors.Count == 0) return;
        // Here highlightedLine is an index into the error list and wraps around. After a load
        // resets it to -1, the first call picks index 0; with 3 errors, index 2 moves back to 0.
        highlightedLine = (highlightedLine + 1) % errors.Count;
        var err = errors[highlightedLine];
        // The error's group is expanded and its call block selected before the render, so the
        // target element is rendered when the scroll runs.
        if (err.GroupId.HasValue) expandedGroups.Add(err.GroupId.Value);
        if (err.CallBlockLogLineNumber.HasValue) selectedGroups.Add(err.CallBlockLogLineNumber.Value);
        StateHasChanged();
        // Yield to Blazor renderer so StateHasChanged() is processed before the
        // JS interop call.
        await Task.Yield();
        await JsRuntime.InvokeVoidAsync(ScriptLogAnalyzerResources.JsScrollToError,
            $"{StringTable.bhg(-874769684)}{err.LogLineNumber}{StringTable.bhg(-874769718)}");
    }

    private async Task GoToLineAsync()
    {
        // Only numbers from 1 to activeTab are accepted; an empty or out-of-range entry does
        // nothing and stays in the input.
        if (!goToLineNumber.HasValue || goToLineNumber.Value < 1 || goToLineNumber.Value > activeTab) return;
        await JsRuntime.InvokeVoidAsync(ScriptLogAnalyzerResources.JsScrollToError,
            $"{StringTable.bhg(-874769788)}{goToLineNumber.Value}{StringTable.bhg(-874769718)}");
        // The input is cleared only after the scroll call returns.
        goToLineNumber = null;
    }

    private async Task SelectStatementAsync(ScriptLogStatement stmt)
    {
        selectedStatement = stmt;
        selectedText = await GetStatementTextAsync(stmt);
    }

    private async Task<string> GetStatementTextAsync(ScriptLogStatement stmt)
    {
        // Trailing whitespace is trimmed and a single CRLF is appended, so the statement always
        // ends with exactly one line break before it is colorized.
        var statement = stmt.ScriptText.TrimEnd() + "\r\n";
        var colorized = await Colorizer.ColorizeAsync(statement, false);
        var markup = ExtractObjectName(colorized);

        var sb = new StringBuilder(StringTable.bhg(-874770253));
        sb.AppendLine();
        sb.AppendLine(AiResultsResources.Tab2_OriginalStatement);
        // This raw string opens a fenced block tagged qlik; the fence is closed after the loop.
        sb.AppendLine("""
        ```qlik
        """);
        var lines = markup.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Each row is numbered from the statement's start in the log. For example,
            // StartLineNumber 40 with three lines gives 40, 41 and 42.
            var absLine = stmt.StartLineNumber + i;
            var line = lines[i].TrimEnd('\r');
            sb.AppendLine(StringTable.bhg(-874769452));
            sb.AppendLine($"{StringTable.bhg(-874769457)}{absLine}{StringTable.bhg(-874769495)}");
            sb.AppendLine($"{StringTable.bhg(-874769507)}{line}{StringTable.bhg(-874769547)}");
            sb.AppendLine(StringTable.bhg(-874769440));
        }
        sb.AppendLine("```");
        sb.AppendLine(StringTable.bhg(-874769578));
        sb.AppendLine("---");

        return sb.ToString();
    }

    private partial record DataSourceSummary(
        string SourceType,
        string SourcePath,
        string? LibConnectionName,
        List<string> Tables,
        List<string> FieldNames,
        int StatementCount,
        long TotalRows,
        TimeSpan TotalDuration);
}
