/*
 * Holds a discriminator and statement string pair for one lineage row; both start null until
 * assigned.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportLineageViewModel : ExportBaseViewModel
{
    private string _discriminator;

    private string _statement;

    public string Discriminator { get => _discriminator; set => _discriminator = value; }

    public string Statement { get => _statement; set => _statement = value; }
}
