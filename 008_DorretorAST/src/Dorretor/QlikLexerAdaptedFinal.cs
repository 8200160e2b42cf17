/*
 * Supplies the embedded actions and semantic predicates of an ANTLR lexer, routed by rule and
 * index through Action and Sempred. Actions record the current character index as a mark and raise
 * or lower a brace depth, and predicates read that state. An opening quote matches only at the
 * character right after the latest mark and pushes its kind onto a stack. A closing quote matches
 * only when its kind is on top, and then pops it, so quotes of different kinds nest in order.
 */
namespace Dorretor {
using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using DFA = Antlr4.Runtime.Dfa.DFA;

public partial class QlikLexer : Lexer {
	/// <summary>
	/// Kinds of quoting that are pushed when a quote opens and compared when one closes; a closing
	/// delimiter must match the innermost open kind.
	/// </summary>
	private enum QuoteKind {
		Single,
		Double,
		Square,
		Grave,
	}

	private int GetBraceDepth() {
		return no;
	}
	private void SetBraceDepth(int value) {
		no = value;
	}
	private int GetMarkIndex() {
		return np;
	}
	private void SetMarkIndex(int value) {
		np = value;
	}
	/// <summary>
	/// Succeeds only when the lexer stands one character past the mark, e.g. mark at 7 and
	/// CharIndex 8; on failure nothing is pushed, so a failed open never leaves an entry that a
	/// close would have to pop.
	/// </summary>
	private bool TryOpenQuote(QlikLexer.QuoteKind kind) {
		if (CharIndex != GetMarkIndex() + 1) {
			return false;
		}

		nq.Push(kind);
		return true;
	}

	/// <summary>
	/// Only the top of the stack counts: with Square opened inside Double, a Double close fails
	/// until the Square has been popped.
	/// </summary>
	private bool TryCloseQuote(QlikLexer.QuoteKind kind) {
		if ((QlikLexer.QuoteKind)nq.Peek() == kind) {
			nq.Pop();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Inverse of the position test in TryOpenQuote, so rules guarded by this match exactly where a
	/// quote opening could not.
	/// </summary>
	private bool IsNotRightAfterMark() {
		return !(CharIndex == GetMarkIndex() + 1);
	}

	[NotNullAttribute]
	public override IVocabulary Vocabulary
	{
		get {
			return DefaultVocabulary;
		}
	}

	public override string GrammarFileName { get { return l.cu(1020237981); } }

	public override string[] RuleNames { get { return ruleNames; } }

	public override string[] ChannelNames { get { return channelNames; } }

	public override string[] ModeNames { get { return modeNames; } }

	public override int[] SerializedAtn { get { return nt; } }
	/// <summary>
	/// Dispatches to the action for the rule index; rule and action indices not listed do nothing.
	/// </summary>
	public override void Action(RuleContext _localctx, int ruleIndex, int actionIndex) {
		switch (ruleIndex) {
		case 13:
			MarkAction(_localctx, actionIndex);
			break;

		case 122:
			OpenBraceAction(_localctx, actionIndex);
			break;

		case 123:
			CloseBraceAction(_localctx, actionIndex);
			break;
		}
	}
	private void MarkAction(RuleContext context, int index) {
		switch (index) {
		case 0:
			// Later open-quote and not-after-mark predicates compare CharIndex against this stored
			// value.
			SetMarkIndex(CharIndex);
			break;
		}
	}
	private void OpenBraceAction(RuleContext context, int index) {
		switch (index) {
		case 1:
			SetBraceDepth(GetBraceDepth() + 1);
			break;
		}
	}
	private void CloseBraceAction(RuleContext context, int index) {
		switch (index) {
		case 2:
			SetBraceDepth(GetBraceDepth() - 1);
			break;
		}
	}
	/// <summary>
	/// Unlisted rule or predicate indices fall through to true, leaving the match unrestricted.
	/// </summary>
	public override bool Sempred(RuleContext _localctx, int ruleIndex, int predIndex) {
		switch (ruleIndex) {
		case 3:
			return SingleOpenSempred(_localctx, predIndex);

		case 4:
			return DoubleOpenSempred(_localctx, predIndex);

		case 5:
			return SquareOpenSempred(_localctx, predIndex);

		case 6:
			return GraveOpenSempred(_localctx, predIndex);

		case 116:
			return NotAfterMarkSempred(_localctx, predIndex);

		case 121:
			return NoOpenBraceSempred(_localctx, predIndex);

		case 288:
			return SingleCloseSempred(_localctx, predIndex);

		case 289:
			return DoubleCloseSempred(_localctx, predIndex);

		case 290:
			return SquareCloseSempred(_localctx, predIndex);

		case 291:
			return GraveCloseSempred(_localctx, predIndex);
		}
		return true;
	}
	private bool SingleOpenSempred(RuleContext context, int index) {
		switch (index) {
		case 0:
			return TryOpenQuote(QlikLexer.QuoteKind.Single);
		}
		return true;
	}
	private bool DoubleOpenSempred(RuleContext context, int index) {
		switch (index) {
		case 1:
			return TryOpenQuote(QlikLexer.QuoteKind.Double);
		}
		return true;
	}
	private bool SquareOpenSempred(RuleContext context, int index) {
		switch (index) {
		case 2:
			return TryOpenQuote(QlikLexer.QuoteKind.Square);
		}
		return true;
	}
	private bool GraveOpenSempred(RuleContext context, int index) {
		switch (index) {
		case 3:
			return TryOpenQuote(QlikLexer.QuoteKind.Grave);
		}
		return true;
	}
	private bool NotAfterMarkSempred(RuleContext context, int index) {
		switch (index) {
		case 4:
			return IsNotRightAfterMark();

		case 5:
			return IsNotRightAfterMark();

		case 6:
			return IsNotRightAfterMark();
		}
		return true;
	}
	private bool NoOpenBraceSempred(RuleContext context, int index) {
		switch (index) {
		case 7:
			// Holds only outside all braces; each open-brace action adds one and each close
			// subtracts one, so depth is back to zero after balanced braces.
			return GetBraceDepth() == 0;
		}
		return true;
	}
	private bool SingleCloseSempred(RuleContext context, int index) {
		switch (index) {
		case 8:
			return TryCloseQuote(QlikLexer.QuoteKind.Single);
		}
		return true;
	}
	private bool DoubleCloseSempred(RuleContext context, int index) {
		switch (index) {
		case 9:
			return TryCloseQuote(QlikLexer.QuoteKind.Double);
		}
		return true;
	}
	private bool SquareCloseSempred(RuleContext context, int index) {
		switch (index) {
		case LCURLY:
			return TryCloseQuote(QlikLexer.QuoteKind.Square);
		}
		return true;
	}
	private bool GraveCloseSempred(RuleContext context, int index) {
		switch (index) {
		case RCURLY:
			return TryCloseQuote(QlikLexer.QuoteKind.Grave);
		}
		return true;
	}
}
} // namespace Dorretor
