/*
 * Holds one result scope class per parser rule, each carrying the syntax tree stored for that rule
 * as an ANTLR CommonTree. Every class has the same shape: an internal tree field, and a Tree
 * property override that exposes the field as object through the ParserRuleReturnScope base. The
 * classes are nested in fluid_scriptParser through a partial declaration, so outside code names
 * them as fluid_scriptParser.program_return and so on. None of them adds any state beyond the
 * tree.
 */
using Antlr.Runtime;

partial class fluid_scriptParser
{
	
	/// <summary>
	/// Scope named for the program rule. Its Tree returns whatever tree was stored, or null if none
	/// was assigned.
	/// </summary>
	public class program_return : ParserRuleReturnScope {
		/// <summary>
		/// Internal, so only code in the same assembly can assign it; it stays null until assigned.
		/// </summary>
		internal Antlr.Runtime.Tree.CommonTree tree;
		/// <summary>
		/// Returned as object to match the base property, so callers cast it back to CommonTree or
		/// an ANTLR tree interface before walking it.
		/// </summary>
		public override object Tree { get { return tree; } }
	};
	
	public class importDeclaration_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// Any other match data besides the tree comes from the inherited ParserRuleReturnScope
	/// members.
	/// </summary>
	public class functionDeclaration_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class functionParameters_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class functionParameter_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class functionReturn_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class functionReturnValue_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// The record scopes follow the same layout; keeping one class per rule lets each rule's result
	/// be typed separately even though the fields are identical.
	/// </summary>
	public class recordDeclaration_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class recordMember_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class constantDeclaration_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// Statement scope; the for* scopes after it repeat the same single-field pattern.
	/// </summary>
	public class statement_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class forControl_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class forInit_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class forVarControl_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class forUpdate_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class parExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class expressionList_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class statementExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// The expression scopes from here through unaryExpressionNotPlusMinus_return each hold the
	/// tree for their own named rule and differ only by class name.
	/// </summary>
	public class expression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class assignmentOperator_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	
	/// <summary>
	/// Adding a further rule of this kind means adding another class of the same shape, with its
	/// own internal tree field and Tree override.
	/// </summary>
	public class conditionalOrExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class conditionalAndExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class inclusiveOrExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class exclusiveOrExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class andExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class equalityExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class relationalExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class relationalOp_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class additiveExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class multiplicativeExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class unaryExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class unaryExpressionNotPlusMinus_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	
	public class postOperation_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	
	public class castExpression_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// Primary scope; like the rest, it reports its tree only through the Tree override.
	/// </summary>
	public class primary_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	
	public class identifierSuffix_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class arrayCall_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class selector_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	
	
	/// <summary>
	/// Arguments scope; its Tree holds the tree stored for that rule, with no separate argument
	/// count or list.
	/// </summary>
	public class arguments_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class block_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class blockStatement_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class localVariableDeclaration_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class localVariableDeclarationNoSemiColon_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// Type scope; the tree it carries is a CommonTree from Antlr.Runtime.Tree, the same type used
	/// in every other scope here.
	/// </summary>
	public class type_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	public class literal_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};
	
	/// <summary>
	/// Boolean literal scope, the last class in the list; as elsewhere, the tree field is its only
	/// state.
	/// </summary>
	public class booleanLiteral_return : ParserRuleReturnScope {
		internal Antlr.Runtime.Tree.CommonTree tree;
		public override object Tree { get { return tree; } }
	};

}
