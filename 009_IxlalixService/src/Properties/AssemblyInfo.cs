namespace Ixlalix.Service.Properties;

public class AssemblyInfo
{
}
