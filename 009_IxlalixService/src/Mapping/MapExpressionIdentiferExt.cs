/*
 * Converts expression identifiers, singly or as a sequence, into view models that carry the
 * identifier text, its type and its start position.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels.Syntax;

namespace Ixlalix.Service.Mapping;

public static class MapExpressionIdentiferExt
{
	/// <summary>
	/// Returns a ViewModel representing the passed in model object.
	/// </summary>
	public static ExpressionIdentifierViewModel ToView(this ExpressionIdentifier exprid)
	{
		// When the position or its start is missing, both StartColumn and StartLine are set to -1.
		var view = new ExpressionIdentifierViewModel
			{
				Identifier = exprid.Identifier,
			IdentifierType = exprid.IdentifierType,
			StartColumn = exprid.Position?.Start?.Column ?? -1,
			StartLine = exprid.Position?.Start?.Line ?? -1,
		};

		return view;
	}

	public static IEnumerable<ExpressionIdentifierViewModel> ToView(this IEnumerable<ExpressionIdentifier> ids)
	{
		// A null sequence yields an empty sequence. Otherwise items are mapped lazily as the
		// result is enumerated.
		return ids?.Select(x => x.ToView()) ?? [];
	}
}
