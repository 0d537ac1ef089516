using System.Collections;
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

// The lexer and parser were generated for an older C# ANTLR 3 runtime; these members give the
// old runtime's names on top of Antlr3.Runtime 3.5.1.

public partial class fluid_scriptParser
{
    public class RuleReturnScope
    {
        public virtual object Tree { get { return null; } }
    }

    public class ParserRuleReturnScope : RuleReturnScope
    {
        public IToken start;
        public IToken stop;
    }

    /// <summary>
    /// The old runtime kept an empty nil root where 3.5.1 returns null, so an empty rule result
    /// (no return values, an empty block) still feeds the rewrite streams.
    /// </summary>
    public class OldTreeAdaptor : CommonTreeAdaptor
    {
        public override object RulePostProcessing(object root)
        {
            ITree r = (ITree)root;
            if (r != null && r.IsNil && r.ChildCount == 0)
                return r;
            return base.RulePostProcessing(root);
        }
    }

    protected int backtracking { get { return state.backtracking; } set { state.backtracking = value; } }
    protected bool failed { get { return state.failed; } set { state.failed = value; } }
    protected bool errorRecovery { get { return state.errorRecovery; } set { state.errorRecovery = value; } }
    protected int followingStackPointer_ { get { return state._fsp; } set { state._fsp = value; } }
    protected IDictionary[] ruleMemo { set { state.ruleMemo = new IDictionary<int, int>[value.Length]; } }
}

public partial class fluid_scriptLexer
{
    protected const int HIDDEN = Hidden;
    protected int type { get { return state.type; } set { state.type = value; } }
    protected int channel { get { return state.channel; } set { state.channel = value; } }
}

static class Antlr3OldNames
{
    public static int Index(this IIntStream input) { return input.Index; }
    public static object GetNilNode(this ITreeAdaptor adaptor) { return adaptor.Nil(); }
    public static object Next(this RewriteRuleSubtreeStream stream) { return stream.NextTree(); }
    public static object Next(this RewriteRuleTokenStream stream) { return stream.NextNode(); }
    public static bool HasNext(this RewriteRuleElementStream stream) { return stream.HasNext; }
}
