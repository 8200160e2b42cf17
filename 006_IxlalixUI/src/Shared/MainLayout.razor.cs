namespace Ixlalix.UI.Shared;

public partial class MainLayout
{
}
