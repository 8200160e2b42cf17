/*
 * Plain settable data holder describing one documented member and its output file.
 */
namespace Ixlalix.Service.Model;

public class ExportDocMember
{
    public string Name { get; set; }

    public string Summary { get; set; }

    public string Example { get; set; }

    public string OutputFile { get; set; }
}
