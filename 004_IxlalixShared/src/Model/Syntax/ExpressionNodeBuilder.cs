/*
 * Extracts function calls from a parsed expression tree. Build scans every descendant of the given
 * node and turns each QlikFunction into a Function. It returns them as objects, in the order
 * Descendants yields them. BuildFunction records each function's text, its set expressions and its
 * named parameters, and it calls GetSetElements for the elements inside each set.
 */
using Dorretor;
using Dorretor.AST;
using Antlr4.Runtime.Misc;
using Ixlalix.Shared.Model.Expression;

namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionNodeBuilder
{
    public static List<object> Build(Node node)
    {
        var list = new List<object>();
        var descendants = node.Descendants;
        foreach (var descendant in descendants)
        {
            if (descendant is QlikFunction qlikFunction)
            {
                list.Add(BuildFunction(qlikFunction));
            }
        }

        return list;
    }

    private static Function BuildFunction(QlikFunction node)
    {
        var functionCall = new Function();

        functionCall.Name = node.ToString();

        var parseRuleContext = node.ParseTreeNode;
        // A node without a parse tree keeps SourceText unset.
        if (parseRuleContext is not null)
        {
            // The interval comes from the start and stop token stream offsets, inclusive of the
            // stop token.
            functionCall.SourceText = parseRuleContext.Start.InputStream.GetText(Interval.Of(parseRuleContext.Start.StartIndex,parseRuleContext.Stop.StopIndex)) ;
        }

        var setEntities = node.DescendantsByType<SingleSetEntity>();
        // Only the first field selection of each set modifier feeds Fieldname and Modifier, and
        // Modifier stays null unless that selection is an assignment. A set without an identifier
        // or a modifier gets empty strings.
        functionCall.Sets = setEntities.Select(s => new Set
        {
            SetIdentifier = s.SetIdentifier?.ToString() ?? "",
            SetModifier = new()
            {
                Fieldname = s.SetModifier?.FieldSelections.FirstOrDefault()?.Name.ToString() ?? "",
                Modifier = (s.SetModifier?.FieldSelections.FirstOrDefault() as AssignFieldSelection)?.Operator,
                SetElements = GetSetElements(s)
            }
        }).ToList();

        var parameters = node.DescendantsByType<Dorretor.AST.Parameter>();
        // Without ToList the query is lazy, so Parameters re-reads the node's parameters each time
        // it is enumerated.
        functionCall.Parameters = parameters.Select(p => new Model.Expression.Parameter
        {
            Name = p.Name,
            Value = p.Argument.ToString()
        });

        return functionCall;
    }

    private static IEnumerable<SetElement> GetSetElements(SingleSetEntity setEntity)
    {
        var setElements = new List<SetElement>();
        
        // Elements from every element list under the entity are gathered, not only those of the
        // first field selection.
        var elementLists = setEntity.DescendantsByType<ElementList>();
        foreach (var elementList in elementLists)
        {
            foreach (var element in elementList.Elements)
            {
                // An element with children is stored as its first child. For example, an element
                // whose children are [x, y] yields Value x, while a childless element is stored as
                // itself.
                setElements.Add(new SetElement
                {
                    Type = element.GetType().Name,
                    Value = element.Children.Count() > 0 ? element.Children[0] : element,
                });
            }
        }

        return setElements;
    }
}
