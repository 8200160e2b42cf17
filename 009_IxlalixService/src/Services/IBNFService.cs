/*
 * Derives expression grammar metadata and a list of function names from a MetaModel.
 */
using System.Collections.Generic;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.Services;

public interface IBNFService
{
	ExpressionBNFMeta GetExpressionBNF(MetaModel model);

	IEnumerable<string> GetFunctionList(MetaModel model);



}
