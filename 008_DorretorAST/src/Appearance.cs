/*
 * Defines syntax-tree node classes for a Qlik expression grammar: aggregation calls and their sort
 * parameters, set-analysis entities and identifiers, field selections, searches, and bitwise,
 * logical and numeric expressions. Most constructors point the Parent of each non-null child they
 * receive at the new node, then store the children in properties with private setters, so the tree
 * can be walked both down and up. Small static mappers turn lexer tokens or text into enum values
 * while nodes are built. Each concrete class gives value equality: Equals compares members
 * structurally, ComputeHashCode folds the same members from a seed with the multiplier
 * -1521134295, and the == and != operators go through EqualityComparer<T>.Default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST ;

/// <summary>
/// An aggregation call node holding the aggregated Expression, an ordered list of dimension
/// parameters, optional keywords and an optional set expression; the id and position go to the
/// QlikFunction base.
/// </summary>
[Serializable]
public class AggrFunction : QlikFunction
{
  /// <summary>
  /// A null keywords list is replaced with an empty list, so Keywords is non-null after
  /// construction, while SetExpression stays null when it is omitted.
  /// </summary>
  public AggrFunction(
    QlikId id,
    Expression expression,
    List<AggrParameter> parameters,
    List<Keyword>? keywords = null,
    SetExpression? setExpression = null,
    Position? specifiedPosition = null,
    Node? parent = null, 
    ParserRuleContext? context = null) : base(id, specifiedPosition, parent) 
  {
    // expression and parameters are used without a null check, so passing null for either throws
    // here before any property is stored.
    expression.Parent = this;
    parameters.ForEach(v => v.Parent = this);
    keywords?.ForEach(v => v.Parent = this);
    if (setExpression != null)
    {
      setExpression.Parent = this;
    }
    Expression = expression;
    Parameters = parameters;
    Keywords = keywords ?? new List<Keyword>();
    SetExpression = setExpression;
  }

  private List<Keyword> _Keywords = new List<Keyword>();
  public List<Keyword> Keywords
  {
    get => _Keywords;
    private set
    {
      _Keywords = value;
    }
  }

  private SetExpression? _SetExpression;
  public SetExpression? SetExpression
  {
    get => _SetExpression;
    private set
    {
      _SetExpression = value;
    }
  }

  private Expression _Expression;
  public Expression Expression
  {
    get => _Expression;
    private set
    {
      _Expression = value;
    }
  }

  private List<AggrParameter> _Parameters;
  public List<AggrParameter> Parameters
  {
    get => _Parameters;
    private set
    {
      _Parameters = value;
    }
  }

  public override bool Equals(object? obj)
  {
    if (obj is AggrFunction other)
    {
      // Comparison is structural and order-sensitive: keywords and parameters match only when both
      // lists have the same length and equal elements at each index, so an aggregation over
      // dimensions A, B differs from one over B, A.
      return EqualityComparer<Expression>.Default.Equals(Expression, other.Expression) &&
             (Keywords == default && other?.Keywords == default || (Keywords?.SequenceEqual((other?.Keywords ?? default)!) ?? false)) &&
             EqualityComparer<SetExpression?>.Default.Equals(SetExpression, other.SetExpression) &&
             Parameters.SequenceEqual(other.Parameters);
    }
    return false;
  }

  protected override int ComputeHashCode()
  {
    // The first member is added to the seed without multiplying; each later member multiplies the
    // running value by -1521134295 and then adds its own hash, so every list element adds one step
    // and list order changes the result. With no keywords that step is skipped.
    var hashCode = 1966169467;
    hashCode = hashCode + Expression.GetHashCode();
    Keywords?.ForEach(v => hashCode = hashCode * -1521134295 + v.GetHashCode());
    hashCode = hashCode * -1521134295 + EqualityComparer<SetExpression?>.Default.GetHashCode(SetExpression);
    Parameters.ForEach(v => hashCode = hashCode * -1521134295 + v.GetHashCode());
    return hashCode;
  }

  /// <summary>
  /// EqualityComparer&lt;T&gt;.Default returns true for two nulls and false when only one side is
  /// null, and otherwise calls Equals; using it rather than left == right keeps this operator from
  /// calling itself.
  /// </summary>
  public static bool operator ==(AggrFunction? left, AggrFunction? right)
  {
    return EqualityComparer<AggrFunction?>.Default.Equals(left, right);
  }

  public static bool operator !=(AggrFunction? left, AggrFunction? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// One dimension of an aggregation with an optional sort type and ordering; Parameter links to a
/// further nested parameter, so parameters can form a chain.
/// </summary>
[Serializable]
public class AggrParameter : Node
{
  /// <summary>
  /// sortType and ordering default to UNSPECIFIED, which is also what the mappers below return for
  /// text or tokens they do not recognise.
  /// </summary>
  public AggrParameter(
    Name name, 
    SortTypeValue sortType = SortTypeValue.UNSPECIFIED,
    OrderingValue ordering = OrderingValue.UNSPECIFIED,
    AggrParameter? parameter = null, 
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    name.Parent = this;
    if(parameter != null)
    {
      parameter.Parent = this;
    }
    Name = name;
    Parameter = parameter;
    SortType = sortType;
    Ordering = ordering;
  }

  private Name _Name;
  public Name Name
  {
    get => _Name;
    private set
    {
      _Name = value;
    }
  }

  private SortTypeValue _SortType;
  public SortTypeValue SortType
  {
    get => _SortType;
    private set
    {
      _SortType = value;
    }
  }

  private OrderingValue _Ordering;
  public OrderingValue Ordering
  {
    get => _Ordering;
    private set
    {
      _Ordering = value;
    }
  }

  private AggrParameter? _Parameter;
  public AggrParameter? Parameter
  {
    get => _Parameter;
    private set
    {
      _Parameter = value;
    }
  }

  /// <summary>
  /// Matching is done on the lowercased text, so "LoadOrder", "LOADORDER" and "loadorder" all give
  /// LOAD_ORDER, and any other word gives UNSPECIFIED rather than an error; a null argument throws
  /// at ToLower.
  /// </summary>
  public static SortTypeValue ToSortType(string sortType) =>
    sortType.ToLower() switch 
    {
      "numeric" => SortTypeValue.NUMERIC,
      "text" => SortTypeValue.TEXT,
      "frequency" => SortTypeValue.FREQUENCY,
      "loadorder" => SortTypeValue.LOAD_ORDER,
      _ => SortTypeValue.UNSPECIFIED,
    };
  /// <summary>
  /// Only the token's Type is read; ORDER_BY_LOAD_ORDER maps to ORIGINAL, and a token of any other
  /// type yields UNSPECIFIED.
  /// </summary>
  public static OrderingValue ToOrdering(IToken token) =>
    token.Type switch
    {
      QlikLexer.ORDER_BY_DESCENDING => OrderingValue.DESCENDING,
      QlikLexer.ORDER_BY_ASCENDING => OrderingValue.ASCENDING,
      QlikLexer.ORDER_BY_REVERSE => OrderingValue.REVERSE,
      QlikLexer.ORDER_BY_A2Z => OrderingValue.A2Z,
      QlikLexer.ORDER_BY_Z2A => OrderingValue.Z2A,
      QlikLexer.ORDER_BY_LOAD_ORDER => OrderingValue.ORIGINAL,
      _ => OrderingValue.UNSPECIFIED
    };


  public override bool Equals(object? obj)
  {
    if (obj is AggrParameter other)
    {
      // The nested Parameter is compared through EqualityComparer, which recurses down the chain:
      // two chains are equal only if every link matches in name, sort type and ordering, and a
      // chain that stops earlier with a null Parameter differs from a longer one.
      return EqualityComparer<Name>.Default.Equals(Name, other.Name) && 
             SortType == other.SortType && 
             Ordering == other.Ordering && 
             EqualityComparer<AggrParameter?>.Default.Equals(Parameter, other?.Parameter);
    }
    return false;
  }

  protected override int ComputeHashCode()
  {
    // Parameter is folded last and hashed recursively, so the work grows with chain length; a null
    // Parameter adds 0 at its step, since EqualityComparer returns 0 for null.
    var hashCode = -113975368;
    hashCode = hashCode + EqualityComparer<Name>.Default.GetHashCode(Name);
    hashCode = hashCode * -1521134295 + SortType.GetHashCode();
    hashCode = hashCode * -1521134295 + Ordering.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<AggrParameter?>.Default.GetHashCode(Parameter);
    return hashCode;
  }

  public static bool operator ==(AggrParameter? left, AggrParameter? right)
  {
    return EqualityComparer<AggrParameter?>.Default.Equals(left, right);
  }

  public static bool operator !=(AggrParameter? left, AggrParameter? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// The All keyword of an aggregation, optionally followed by a list of names; GetName supplies the
/// fixed text "All", which also seeds the hash.
/// </summary>
public class AllKeyword : Keyword
{
  public AllKeyword(List<Name>? names = null, Position? specifiedPosition = null, Node? parent = null, ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    names?.ForEach(v => v.Parent = this);
    Names = names;
  }

  private List<Name>? _Names;
  public List<Name>? Names
  {
    get => _Names;
    private set
    {
      _Names = value;
    }
  }
  public override string GetName()
  {
    return "All"; 
  }

  public override bool Equals(object? obj)
  {
    // Two keywords match when both name lists are null or when the lists hold equal names in the
    // same order. With a null list on this side and an empty list on the other, the result is
    // false: Names?.SequenceEqual yields null and ?? false takes over.
    return obj is AllKeyword other ? (Names == default && other?.Names == default || (Names?.SequenceEqual((other?.Names ?? default)!) ?? false)) : false;
  }

  protected override int ComputeHashCode()
  {
    // A null and an empty Names list both leave the seed from "All" unchanged, so those two cases
    // hash the same.
    var hashCode = GetName().GetHashCode();
    Names?.ForEach(v => hashCode = hashCode * -1521134295 + v.GetHashCode());
    return hashCode;
  }

  public static bool operator ==(AllKeyword? left, AllKeyword? right)
  {
    return EqualityComparer<AllKeyword?>.Default.Equals(left, right);
  }

  public static bool operator !=(AllKeyword? left, AllKeyword? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A field selection that applies an assignment operator, with an optional name, value expression
/// and element set; each optional child is re-parented only when present.
/// </summary>
[Serializable]
public class AssignFieldSelection : FieldSelection
{
  public AssignFieldSelection(
    FieldSelectionOperator op, 
    Name? name = null, 
    Expression? expression = null, 
    ElementSetExpression? elementSet = null,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    if(name != null)
    {
      name.Parent = this;
    }
    if(expression != null)
    {
      expression.Parent = this;
    }
    if(elementSet != null)
    {
      elementSet.Parent = this;
    }
    Name = name;
    Expression = expression;
    Operator = op;
    ElementSet = elementSet;
  }

  private Expression? _Expression;
  public Expression? Expression
  {
    get => _Expression;
    private set
    {
      _Expression = value;
    }
  }

  private FieldSelectionOperator _Operator;
  public FieldSelectionOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  private ElementSetExpression? _ElementSet;
  public ElementSetExpression? ElementSet
  {
    get => _ElementSet;
    private set
    {
      _ElementSet = value;
    }
  }

  /// <summary>
  /// Unlike the other members, Name has a public setter and overrides the FieldSelection property.
  /// Assigning it later does not set the new name's Parent, and it changes what Equals and
  /// ComputeHashCode return.
  /// </summary>
  public override Name? Name {get; set;}

  /// <summary>
  /// Plus-, minus- and divide-assign tokens map to their own operators; every other token type, not
  /// only a multiply-assign token, becomes MULTIPLY_ASSIGN, so callers pass only
  /// assignment-operator tokens here.
  /// </summary>
  public static FieldSelectionOperator ToOperator(IToken token) =>
    token.Type switch
    {
      QlikLexer.PLUSASSIGN => FieldSelectionOperator.ADD_ASSIGN,
      QlikLexer.MINUSASSIGN => FieldSelectionOperator.SUBTRACT_ASSIGN,
      QlikLexer.DIVASSIGN => FieldSelectionOperator.DIVIDE_ASSIGN,
      _ => FieldSelectionOperator.MULTIPLY_ASSIGN
    };

  /// <summary>
  /// Expression takes part in equality and hashing, so two selections that differ only in
  /// Expression compare unequal; keep Equals and ComputeHashCode reading the same members.
  /// </summary>
  public override bool Equals(object? obj)
  {
    // All four members are compared, with null matching null, so two selections without an
    // expression or element set are equal when their names and operators match.
    if (obj is AssignFieldSelection other)
    {
      return EqualityComparer<Name?>.Default.Equals(Name, other.Name) && 
             Operator == other.Operator && 
             EqualityComparer<Expression?>.Default.Equals(Expression, other.Expression) && 
             EqualityComparer<ElementSetExpression?>.Default.Equals(ElementSet, other?.ElementSet);
    }
    return false;
  }

  protected override int ComputeHashCode()
  {
    // Members are folded in the same order Equals compares them, and a missing optional member
    // adds 0 at its step.
    var hashCode = -1252809352;
    hashCode = hashCode + EqualityComparer<Name?>.Default.GetHashCode(Name);
    hashCode = hashCode * -1521134295 + Operator.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression?>.Default.GetHashCode(Expression);
    hashCode = hashCode * -1521134295 + EqualityComparer<ElementSetExpression?>.Default.GetHashCode(ElementSet);
    return hashCode;
  }

  public static bool operator ==(AssignFieldSelection? left, AssignFieldSelection? right)
  {
    return EqualityComparer<AssignFieldSelection?>.Default.Equals(left, right);
  }

  public static bool operator !=(AssignFieldSelection? left, AssignFieldSelection? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A bitwise operation with an operator node between two operands; all three are children and get
/// this node as Parent.
/// </summary>
[Serializable]
public class BinaryBitExpression : BitExpression
{
  public BinaryBitExpression(
    BinaryBitOperator op,
    Expression left,
    Expression right,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    op.Parent = this;
    left.Parent = this;
    right.Parent = this;
    Operator = op;
    Left = left;
    Right = right;
  }

  private Expression _Left;
  public Expression Left
  {
    get => _Left;
    private set
    {
      _Left = value;
    }
  }

  private BinaryBitOperator _Operator;
  public BinaryBitOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  private Expression _Right;
  public Expression Right
  {
    get => _Right;
    private set
    {
      _Right = value;
    }
  }

  public override bool Equals(object? obj)
  {
    // Operator == other.Operator uses BinaryBitOperator's own == operator, so operators compare by
    // their ExpressionOperator value rather than by reference; swapping Left and Right gives an
    // unequal node.
    return obj is BinaryBitExpression other && Operator == other.Operator && EqualityComparer<Expression>.Default.Equals(Left, other.Left) && EqualityComparer<Expression>.Default.Equals(Right, other.Right);
  }

  protected override int ComputeHashCode()
  {
    // The seed 1700424018 is shared with the other binary node classes here, so their hashes can
    // coincide, but Equals tests the type first and such nodes do not compare equal.
    var hashCode = 1700424018;
    hashCode = hashCode + Operator.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Left);
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Right);
    return hashCode;
  }

  public static bool operator ==(BinaryBitExpression? left, BinaryBitExpression? right)
  {
    return EqualityComparer<BinaryBitExpression?>.Default.Equals(left, right);
  }

  public static bool operator !=(BinaryBitExpression? left, BinaryBitExpression? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A leaf node for a bitwise operator whose only state is the ExpressionOperator derived from the
/// parser context.
/// </summary>
[Serializable]
public class BinaryBitOperator : Expression, IExpressionOperator
{
  public BinaryBitOperator(
    Position? specifiedPosition = null, 
    Node? parent = null, 
    QlikParser.BinaryBitOperatorContext? context = null
  ) : base(specifiedPosition, parent, context) 
  {
    // The operator kind is fixed at construction through Expression.ToOperator and cannot change
    // afterwards, because the setter is private.
    Operator = Expression.ToOperator(context);
  }

  private ExpressionOperator _Operator;
  public ExpressionOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  public override bool Equals(object? obj)
  {
    // Only Operator is compared, so the same operator at two places in the source gives two equal
    // nodes.
    return obj is BinaryBitOperator other && Operator == other.Operator;
  }

  protected override int ComputeHashCode()
  {
    return 1579334352 + Operator.GetHashCode();
  }

  public static bool operator ==(BinaryBitOperator? left, BinaryBitOperator? right)
  {
    return EqualityComparer<BinaryBitOperator?>.Default.Equals(left, right);
  }

  public static bool operator !=(BinaryBitOperator? left, BinaryBitOperator? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A logical operation with an operator node between two operands; all three are re-parented to
/// this node.
/// </summary>
[Serializable]
public class BinaryLogicalExpression : LogicalExpression
{
  public BinaryLogicalExpression(
    LogicalOperator op,
    Expression left,
    Expression right,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    op.Parent = this;
    left.Parent = this;
    right.Parent = this;
    Operator = op;
    Left = left;
    Right = right;
  }

  private Expression _Left;
  public Expression Left
  {
    get => _Left;
    private set
    {
      _Left = value;
    }
  }

  private LogicalOperator _Operator;
  public LogicalOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  private Expression _Right;
  public Expression Right
  {
    get => _Right;
    private set
    {
      _Right = value;
    }
  }
  /// <summary>
  /// Rebuilds the text from the children rather than from the source, with one space on each side
  /// of the operator: Left text "A", operator text "and" and Right text "B" give "A and B",
  /// whatever spacing the input had.
  /// </summary>
  public override string GetText()
  {
    return $"{Left.GetText()} {Operator.GetText()} {Right.GetText()}";
  }

  public override bool Equals(object? obj)
  {
    // Whether two operators match depends on the equality defined by LogicalOperator; operand
    // order matters.
    return obj is BinaryLogicalExpression other && Operator == other.Operator && EqualityComparer<Expression>.Default.Equals(Left, other.Left) && EqualityComparer<Expression>.Default.Equals(Right, other.Right);
  }

  protected override int ComputeHashCode()
  {
    var hashCode = 1700424018;
    hashCode = hashCode + Operator.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Left);
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Right);
    return hashCode;
  }

  public static bool operator ==(BinaryLogicalExpression? left, BinaryLogicalExpression? right)
  {
    return EqualityComparer<BinaryLogicalExpression?>.Default.Equals(left, right);
  }

  public static bool operator !=(BinaryLogicalExpression? left, BinaryLogicalExpression? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// An arithmetic operation with an operator node between two operands, all re-parented to this
/// node.
/// </summary>
[Serializable]
public class BinaryNumericExpression : NumericExpression
{
  public BinaryNumericExpression(
    NumericOperator op,
    Expression left,
    Expression right,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    op.Parent = this;
    left.Parent = this;
    right.Parent = this;
    Operator = op;
    Left = left;
    Right = right;
  }

  private Expression _Left;
  public Expression Left
  {
    get => _Left;
    private set
    {
      _Left = value;
    }
  }

  private NumericOperator _Operator;
  public NumericOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  private Expression _Right;
  public Expression Right
  {
    get => _Right;
    private set
    {
      _Right = value;
    }
  }

  public override bool Equals(object? obj)
  {
    // Left and Right are compared by position, so a+b and b+a are unequal even though addition is
    // commutative.
    return obj is BinaryNumericExpression other && Operator == other.Operator && EqualityComparer<Expression>.Default.Equals(Left, other.Left) && EqualityComparer<Expression>.Default.Equals(Right, other.Right);
  }

  protected override int ComputeHashCode()
  {
    var hashCode = 1700424018;
    hashCode = hashCode + Operator.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Left);
    hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Right);
    return hashCode;
  }

  public static bool operator ==(BinaryNumericExpression? left, BinaryNumericExpression? right)
  {
    return EqualityComparer<BinaryNumericExpression?>.Default.Equals(left, right);
  }

  public static bool operator !=(BinaryNumericExpression? left, BinaryNumericExpression? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// Combines two set expressions with a set operator; only the two operands are child nodes.
/// </summary>
[Serializable]
public class BinarySetEntity : SetExpression
{
  public BinarySetEntity(
    SetOperator op,
    SetExpression left,
    SetExpression right,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    QlikParser.BinarySetEntityContext? context = null
  ) : base(specifiedPosition, parent, context) 
  {
    // op is a SetOperator value rather than a node, so it has no Parent to set and only the
    // operands are re-parented.
    left.Parent = this;
    right.Parent = this;
    Operator = op;
    Left = left;
    Right = right;
  }

  private SetOperator _Operator;
  public SetOperator Operator
  {
    get => _Operator;
    private set
    {
      _Operator = value;
    }
  }

  private SetExpression _Left;
  public SetExpression Left
  {
    get => _Left;
    private set
    {
      _Left = value;
    }
  }

  private SetExpression _Right;
  public SetExpression Right
  {
    get => _Right;
    private set
    {
      _Right = value;
    }
  }
  /// <summary>
  /// PLUS, MINUS and STAR map to addition, subtraction and multiplication; every other token type
  /// falls through to DIVISION.
  /// </summary>
  public static SetOperator ToOperator(IToken token) =>
    token.Type switch
    {
      QlikLexer.PLUS => SetOperator.ADDITION,
      QlikLexer.MINUS => SetOperator.SUBTRACTION,
      QlikLexer.STAR => SetOperator.MULTIPLICATION,
      _ => SetOperator.DIVISION
    };
  public override bool Equals(object? obj)
  {
    // Operator is a SetOperator value, so == compares the values directly before the operands are
    // compared in order.
    return obj is BinarySetEntity other && Operator == other.Operator && EqualityComparer<SetExpression>.Default.Equals(Left, other.Left) && EqualityComparer<SetExpression>.Default.Equals(Right, other.Right);
  }

  protected override int ComputeHashCode()
  {
    var hashCode = 1700424018;
    hashCode = hashCode + Operator.GetHashCode();
    hashCode = hashCode * -1521134295 + EqualityComparer<SetExpression>.Default.GetHashCode(Left);
    hashCode = hashCode * -1521134295 + EqualityComparer<SetExpression>.Default.GetHashCode(Right);
    return hashCode;
  }

  public static bool operator ==(BinarySetEntity? left, BinarySetEntity? right)
  {
    return EqualityComparer<BinarySetEntity?>.Default.Equals(left, right);
  }

  public static bool operator !=(BinarySetEntity? left, BinarySetEntity? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// Abstract common base for bitwise nodes; it adds no members and only forwards position, parent
/// and context to Expression.
/// </summary>
public abstract class BitExpression : Expression
{
  public BitExpression(
    Position? specifiedPosition = null, 
    Node? parent = null,
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
  }
}

/// <summary>
/// A unary bitwise negation wrapping one operand, which becomes its child.
/// </summary>
[Serializable]
public class BitNotExpression : BitExpression
{
  public BitNotExpression(
    Expression expression,
    Position? specifiedPosition = null, 
    Node? parent = null, 
    ParserRuleContext? context = null) : base(specifiedPosition, parent, context) 
  {
    expression.Parent = this;
    Expression = expression;
  }

  private Expression _Expression;
  public Expression Expression
  {
    get => _Expression;
    private set
    {
      _Expression = value;
    }
  }

  public override bool Equals(object? obj)
  {
    return obj is BitNotExpression other && EqualityComparer<Expression>.Default.Equals(Expression, other.Expression);
  }

  protected override int ComputeHashCode()
  {
    // The single operand's hash is added to the seed; CaseSensitiveSearch uses the same seed, and
    // Equals keeps the two types apart.
    return -1489834557 + EqualityComparer<Expression>.Default.GetHashCode(Expression);
  }

  public static bool operator ==(BitNotExpression? left, BitNotExpression? right)
  {
    return EqualityComparer<BitNotExpression?>.Default.Equals(left, right);
  }

  public static bool operator !=(BitNotExpression? left, BitNotExpression? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A case-insensitive search on an element, with a flag recording whether the text was quoted; the
/// element is handed to the Search base.
/// </summary>
[Serializable]
public class CaseInsensitiveSearch : Search
{
  public CaseInsensitiveSearch(
    bool enclosedInQuotes,
    Element element,
    Position? specifiedPosition = null, 
    Node? parent = null,
    ParserRuleContext? context = null
  ) : base(element, specifiedPosition, parent, context) 
  {
    EnclosedInQuotes = enclosedInQuotes;
  }

  private bool _EnclosedInQuotes;
  public bool EnclosedInQuotes
  {
    get => _EnclosedInQuotes;
    private set
    {
      _EnclosedInQuotes = value;
    }
  }
  public override bool Equals(object? obj)
  {
    // EnclosedInQuotes takes part in equality, so the same element quoted and unquoted gives two
    // unequal searches.
    return obj is CaseInsensitiveSearch other && EqualityComparer<Element>.Default.Equals(Element, other.Element) && EnclosedInQuotes == other.EnclosedInQuotes;
  }

  protected override int ComputeHashCode()
  {
    // The element hash is added to the seed, then multiplied, and the flag's hash is added last;
    // bool hashes to 1 for true and 0 for false, so the two flag values change the result by
    // exactly 1.
    return (779164267 + EqualityComparer<Element>.Default.GetHashCode(Element)) * -1521134295 + EnclosedInQuotes.GetHashCode();
  }

  public static bool operator ==(CaseInsensitiveSearch? left, CaseInsensitiveSearch? right)
  {
    return EqualityComparer<CaseInsensitiveSearch?>.Default.Equals(left, right);
  }

  public static bool operator !=(CaseInsensitiveSearch? left, CaseInsensitiveSearch? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A case-sensitive search compared only on its element, with no quote flag.
/// </summary>
[Serializable]
public class CaseSensitiveSearch : Search
{
  public CaseSensitiveSearch(
    Element element,
    Position? specifiedPosition = null, 
    Node? parent = null,
    ParserRuleContext? context = null
  ) : base(element, specifiedPosition, parent, context) 
  {
  }
  public override bool Equals(object? obj)
  {
    // A CaseSensitiveSearch never equals a CaseInsensitiveSearch with the same element, because
    // each Equals tests for its own type.
    return obj is CaseSensitiveSearch other && EqualityComparer<Element>.Default.Equals(Element, other.Element);
  }

  protected override int ComputeHashCode()
  {
    return -1489834557 + EqualityComparer<Element>.Default.GetHashCode(Element);
  }

  public static bool operator ==(CaseSensitiveSearch? left, CaseSensitiveSearch? right)
  {
    return EqualityComparer<CaseSensitiveSearch?>.Default.Equals(left, right);
  }

  public static bool operator !=(CaseSensitiveSearch? left, CaseSensitiveSearch? right)
  {
    return !(left == right);
  }
}

/// <summary>
/// A set identifier built from an ordered list of child identifiers.
/// </summary>
[Serializable]
public class ColonSetIdentifier : SetIdentifier
{
  public ColonSetIdentifier(
    List<SetIdentifier> setIdentifiers,
    Position? specifiedPosition = null,
    Node? parent = null,
    QlikParser.SetIdentifierContext? context = null
  ) : base(specifiedPosition, parent, context) 
  {
    // setIdentifiers must not be null; an empty list is accepted and gives a node with no
    // children.
    setIdentifiers.ForEach(v => v.Parent = this);
    SetIdentifiers = setIdentifiers;
  }

  private List<SetIdentifier> _SetIdentifiers;
  public List<SetIdentifier> SetIdentifiers
  {
    get => _SetIdentifiers;
    private set
    {
      _SetIdentifiers = value;
    }
  }

  public override bool Equals(object? obj)
  {
    // SequenceEqual compares in order, so the same identifiers in a different order form an
    // unequal node.
    return obj is ColonSetIdentifier other && SetIdentifiers.SequenceEqual(other.SetIdentifiers);
  }

  protected override int ComputeHashCode()
  {
    // With an empty list the hash is just the seed; each element multiplies the running value
    // before adding, so [A, B] and [B, A] usually hash differently.
    var hashCode = -11621159;
    SetIdentifiers.ForEach(v => hashCode = hashCode * -1521134295 + v.GetHashCode());
    return hashCode;
  }

  public static bool operator ==(ColonSetIdentifier? left, ColonSetIdentifier? right)
  {
    return EqualityComparer<ColonSetIdentifier?>.Default.Equals(left, right);
  }

  public static bool operator !=(ColonSetIdentifier? left, ColonSetIdentifier? right)
  {
    return !(left == right);
  }
}
