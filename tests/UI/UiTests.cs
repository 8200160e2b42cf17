/*
 * Tests UI helpers that need no service: the column-filter dropdown, the app link and the
 * script-log parser.
 */
using Ixlalix.UI.Components.DropdownItems;

namespace Ixlalix.Tests.UI;

public class UiTests
{
    private sealed record Row(string Name);

    [Fact]
    public void Column_filter_lists_All_first_then_each_value_once_in_order()
    {
        // Duplicate and null values are given to the filter on purpose.
        var items = DropdownListFactory.GetDropdownList("Name", new[] { new Row("b"), new Row("a"), new Row("b"), new Row(null) });
        // The null value is dropped, each value appears once, and the values follow "All" in
        // sorted order.
        Assert.Equal(new[] { "All", "a", "b" }, items.Select(i => i.Label));
    }

    [Fact]
    public void App_link_keeps_the_hyphens_of_the_app_id()
    {
        var collector = new Ixlalix.Shared.ViewModels.CollectorViewModel { HubUrl = "https://qs", AppId = "0f1e2d3c-aaaa-bbbb-cccc-123456789abc" };
        // The app id is placed into the URL unchanged, hyphens included.
        Assert.Equal("https://qs/sense/app/0f1e2d3c-aaaa-bbbb-cccc-123456789abc/overview", Ixlalix.UI.ViewUtil.GetAppUrl(collector));
    }

    [Fact]
    public void Script_log_lines_with_the_compact_timestamp_become_statements()
    {
        // Both lines use the compact yyyyMMdd.HHmmssfff+zone timestamp.
        var log = "20240115.103000123+0100 INFO Main:3 T: LOAD 1 AS A AUTOGENERATE 1;\n20240115.103001456+0100 INFO Main:4 LOAD 2 AS B AUTOGENERATE 1;\n";
        var result = new Ixlalix.UI.Service.ScriptLog.ScriptLogParserService().ParseLog(log);
        Assert.True(result.Success, result.ErrorMessage);
        Assert.NotEmpty(result.Statements);
    }

    [Fact]
    public void Script_log_load_messages_give_the_statement_its_field_names()
    {
        var log = "20240115.103000123+0100 INFO Main:3 T: LOAD A, B FROM x.qvd;\n20240115.103000200+0100 INFO LOAD A, B FROM x.qvd\n20240115.103000300+0100 INFO NoOfRows: 2\n";
        // The repeated LOAD line and the NoOfRows line attach to the one statement, so a single
        // statement results. It holds the field names and a row count of 2.
        var statement = Assert.Single(new Ixlalix.UI.Service.ScriptLog.ScriptLogParserService().ParseLog(log).Statements);
        Assert.Equal(["A", "B"], statement.FieldNames);
        Assert.Equal(2, statement.LinesFetched);
    }
}
