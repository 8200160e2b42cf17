/*
 * Parses the major and minor numbers of a Qlik engine version to answer feature checks. QCS counts
 * as the newest version. A version that fails to parse is logged, and any part not yet parsed
 * stays at zero.
 */
using NLog;

namespace Ixlalix.Shared.Helpers;

public class QlikFeatures {
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    int major, minor;
    public QlikFeatures(string version) {
        version = version ?? "0.0.0";
        if (version == "QCS") {
            version = "9999.9999";
        }
        var pp = version.Split('.');
        try {
            major = Convert.ToInt32(pp[0]);
            minor = Convert.ToInt32(pp[1]);

        } catch {
            logger.Error("Error parsing Qlik Engine version: " + version);
        }
    }

    public bool MeasureInExpression { get { return major > 12 || (major == 12 && minor >= 878); } }
}
