/*
 * Pairs an opened engine app with the progress data recorded while opening it.
 */
using Qlik.Engine;

namespace Ixlalix.Shared.Model.Apps;

public class QlikApp
{
	public IApp App { get; init; }
	public AppOpenProgressData OpenData { get; init; }
}
