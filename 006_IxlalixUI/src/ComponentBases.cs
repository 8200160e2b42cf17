using Microsoft.AspNetCore.Components;

// Components whose markup (.razor) is not in the source: their code-behind names no base class,
// which a .razor file would give (ComponentBase); it is given here.
namespace Ixlalix.UI.Components
{
    public partial class Flag : ComponentBase { }
    public partial class LoadStatementTool : ComponentBase { }
    public partial class ViewItemDetail : ComponentBase { }
    public partial class VizDeconstruction : ComponentBase { }
}

namespace Ixlalix.UI.Pages
{
    public partial class Index : ComponentBase { }
    public partial class NotificationsTest : ComponentBase { }
    public partial class PageApiRedirect : ComponentBase { }
}

namespace Ixlalix.UI.Pages.Analyze
{
    public partial class PageApplist : ComponentBase { }
}

namespace Ixlalix.UI.Components
{
    public partial class ExpressionComplexityScoreTable : ComponentBase { }
}

namespace Ixlalix.UI.Components.Dialogs
{
    public partial class AnalysisScoreBreakdownTableDialog : ComponentBase { }
}
