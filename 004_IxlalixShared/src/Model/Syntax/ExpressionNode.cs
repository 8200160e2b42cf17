/*
 * Wraps a parsed syntax tree node for display and builds a matching tree of ExpressionNode objects
 * when constructed. Every wrapper shares one list of identifier view models. Name nodes are looked
 * up in that list by start line and column to get their labels and markup classes. Labels, markup,
 * positions and branch counts are computed from the wrapped node each time the property is read.
 * Commentary adds up branch and aggregation counts across all descendants through Flatten, and for
 * set modifiers it also reports the number of field selections.
 */
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.ViewModels.Syntax;
using Dorretor.AST;

namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionNode
{
    private readonly Node _node;
    private readonly List<ExpressionIdentifierViewModel> _nameList;
    public int Depth { get; private set; }
    public string Name => _node.GetName();
    /// <summary>
    /// Functions show only their name; other nodes show their source text, or an empty string when
    /// that text is null.
    /// </summary>
    public string Text => _node is QlikFunction qlikFunction ? qlikFunction.GetName() : _node.GetText() ?? "";
    public string Type => _node.GetType().Name;

    public string TypeLabel
    {
        get
        {
            return _node switch
            {
                IExpressionOperator _ => "Operator",
                Keyword _ => $"Keyword \"{_node.GetName()}\"",
                Parameter _ => $"Parameter \"{_node.GetName()}\" {GetTypeLabelForName(_node.Descendants[0], _nameList)}",
                IntLiteral _ => "Number",
                RealLiteral _ => "Number",
                Name _ => GetTypeLabelForName(_node, _nameList),
                NumericExpression _ => "Numeric Expression",
                LogicalExpression _ => "Logical Expression",
                RelationalExpression _ => "Relational Expression",
                QlikFunction _ => "Function",
                SetExpression _ => "Set",
                SetModifier _ => "Set Modifier",
                StringLiteral _ => "String",
                _ => _node.GetType().Name
            };
        }
    }

    public ExpressionNodeMarkup Markup => GetMarkup(_node, _nameList);

    public ExpressionArmCount ArmCount
    {
        get
        {
            var qlikArmCount = 0;
            var aggregationArmCount = 0;
            if (_node is QlikFunction)
            {
                // Only if and pick count as branching, and the name comparison ignores case. For
                // if(cond, a, b), three Parameter children give 2 arms.
                if (_node.GetName().ToLower() == "if" || _node.GetName().ToLower() == "pick")
                {
                    qlikArmCount = _node.Children.Count(x => x is Parameter) - 1;
                    // An arm counts as an aggregation when any node inside that parameter is a
                    // QlikSetExpressionFunction.
                    aggregationArmCount = _node.Children.Count(x => x is Parameter && x.Descendants.Any(c => c is QlikSetExpressionFunction));
                }
            }
            return new ExpressionArmCount()
            {
                ArmCount = qlikArmCount,
                AggregationArmCount = aggregationArmCount
            };
        }
    }

    public ExpressionNodePosition Position
    {
        get
        {
            // With no specified position, every field is -1. EndColumn is End.Column minus one, so
            // the 0 default also gives -1.
            return new ExpressionNodePosition
            {
                StartColumn = _node.SpecifiedPosition?.Start.Column ?? -1,
                StartLine = _node.SpecifiedPosition?.Start.Line ?? -1,
                EndColumn = (_node.SpecifiedPosition?.End.Column ?? 0) - 1,
                EndLine = _node.SpecifiedPosition?.End.Line ?? -1
            };
        }
    }

    public List<ExpressionNode> Children { get; } = [];

    public ExpressionNode Parent { get; init; }

    public ExpressionNode(Node node, List<ExpressionIdentifierViewModel> nameList = null, int depth = 1, ExpressionNode parent = null)
    {
        _node = node;
        _nameList = nameList;
        Depth = depth;
        Parent = parent;
        // The depth is incremented after it is stored, so children sit one level deeper; the root
        // defaults to 1.
        depth++;
        foreach (var child in node.Children)
        {
            Children.Add(new ExpressionNode(child, nameList, depth, this));
        }
    }

    public string Commentary => GetCommentary();

    public ExpressionIdentifierViewModel NameIdentifier
    {
        get
        {
            // Matches on start line and column only, and returns null when there is no name list
            // or no match.
            return _nameList?.Find(x => x.StartLine == _node.SpecifiedPosition?.Start.Line
                                        && x.StartColumn == _node.SpecifiedPosition?.Start.Column);
        }
    }

    private string GetCommentary()
    {
        var commentary = "";
        if (this.ChildArmCount > 0)
        {
            // For example, two nested if calls with two arms each and no aggregations give "with 4
            // nested branches including 0 aggregations".
            commentary = $"with {this.ChildArmCount} nested branches including {this.AggregationChildArmCount} aggregations";
        }
        if (_node is SetModifier)
        {
            var fieldsSelected = ((SetModifier)_node).FieldSelections.Count();
            // A comma separator is added only when branch text is already present.
            commentary += (commentary.Length > 0 ? ", " : "") + $"modifying {fieldsSelected} fields";
        }

        return commentary;
    }

    /// <summary>
    /// Sums over all descendants but not this node itself, because Flatten is given Children.
    /// </summary>
    private int ChildArmCount => Flatten(Children).Sum(x => x.ArmCount.ArmCount);
    public int AggregationChildArmCount => Flatten(Children).Sum(x => x.ArmCount.AggregationArmCount);

    public class ExpressionArmCount
    {
        public int ArmCount { get; init; }
        
        public int AggregationArmCount { get; init; }
    }

    /// <summary>
    /// Maps each enum value to its own name, for example SystemField to "SystemField". The map is
    /// built once per type.
    /// </summary>
    private static readonly Dictionary<ExpressionIdentifier.Type, string> _identifierTypeNames = 
        System.Enum.GetValues<ExpressionIdentifier.Type>().ToDictionary(t => t, t => t.ToString());

    private static readonly Dictionary<ExpressionIdentifier.Type, string> _identifierTypeNamesLower =
            _identifierTypeNames.ToDictionary(kv => kv.Key, kv => kv.Value.ToLower());

    private ExpressionNodeMarkup GetMarkup(Node node, List<ExpressionIdentifierViewModel> nameList)
    {
        var output = new ExpressionNodeMarkup();
        output.Class = node switch
        {
            Name _ => _identifierTypeNamesLower[nameList?.Find(
                    x => x.StartLine == node.SpecifiedPosition?.Start.Line
                        && x.StartColumn == node.SpecifiedPosition?.Start.Column)
                        ?.IdentifierType ?? ExpressionIdentifier.Type.Name],
            QlikFunction _ => "function",
            StringLiteral _ => "string",
            _ => ""
        };
        // For a function, the markup covers only its name on the start line: Sum starting at
        // column 5 spans columns 5 to 7.
        output.Position = _node is QlikFunction ? new ExpressionNodePosition
        {
            StartLine = Position.StartLine,
            StartColumn = Position.StartColumn,
            EndLine = Position.StartLine,
            EndColumn = Position.StartColumn + Text.Length - 1
        } : this.Position;
        
        return output;
    }

    private string GetTypeLabelForName(Node node, List<ExpressionIdentifierViewModel> nameList)
    {
        return node switch
        {
            Name _ => _identifierTypeNames[nameList?.Find(x => x.StartLine == node.SpecifiedPosition?.Start.Line
                        && x.StartColumn == node.SpecifiedPosition?.Start.Column)?.IdentifierType ?? ExpressionIdentifier.Type.Name],
            QlikFunction _ => "Function",
            StringLiteral _ => "String",
            Dorretor.AST.Expression _ => "Expression",
            _ => ""
        };
    }

    private IEnumerable<ExpressionNode> Flatten(IEnumerable<ExpressionNode> node)
    {
        // Descendants are yielded before the nodes themselves; the sums that use this do not
        // depend on the order.
        return node.SelectMany(c => Flatten(c.Children)).Concat(node);
    }


}
