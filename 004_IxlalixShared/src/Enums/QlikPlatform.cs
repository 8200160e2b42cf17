/*
 * Qlik platforms; Unknown is 0, so a default-initialized value reads as Unknown.
 */
namespace Ixlalix.Shared.Enums;

public enum QlikPlatform
{
    Unknown,
    Enterprise,
    Cloud,
    Desktop,
    Data,
    QSEWindows = Enterprise,
    ClientManaged = Enterprise,
    QlikDesktop = Desktop
}
