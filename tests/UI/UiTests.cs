using Ixlalix.UI.Components.DropdownItems;

namespace Ixlalix.Tests.UI;

public class UiTests
{
    private sealed record Row(string Name);

    [Fact]
    public void Column_filter_lists_All_first_then_each_value_once_in_order()
    {
        var items = DropdownListFactory.GetDropdownList("Name", new[] { new Row("b"), new Row("a"), new Row("b"), new Row(null) });
        Assert.Equal(new[] { "All", "a", "b" }, items.Select(i => i.Label));
    }
}
