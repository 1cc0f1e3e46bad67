using System;
using System.Collections;
using Mono.CSharp;

namespace Mono.JSharp {

// The parser's state and the small helpers that the grammar's actions in JSharpParser.y call.
public partial class JSharpParser {

	Tokenizer lexer;
	string file;
	NamespaceEntry current_namespace;
	DeclSpace current_class;
	TypeContainer current_container;
	Block current_block, top_current_block;
	Parameters current_local_parameters;
	MemberCore anonymous_host;
	Constructor current_constructor;
	bool parsing_anonymous_method;
	int uniqueNumber;
	// The lookahead token, read by the error rules' CheckIdentifierToken.
	int yyToken;
	Location modifier_location;

	static Stack oob_stack = new Stack ();
	public static int yacc_verbose_flag;

	// The state that the rules open and close in pairs: what recovery puts back when it pops a symbol.
	class Saved {
		public DeclSpace current_class;
		public TypeContainer current_container;
		public Block current_block, top_current_block;
		public Parameters current_local_parameters;
		public Constructor current_constructor;
		public MemberCore anonymous_host;
		public int oob_depth;
	}

	Saved Save ()
	{
		Saved s = new Saved ();
		s.current_class = current_class;
		s.current_container = current_container;
		s.current_block = current_block;
		s.top_current_block = top_current_block;
		s.current_local_parameters = current_local_parameters;
		s.current_constructor = current_constructor;
		s.anonymous_host = anonymous_host;
		s.oob_depth = oob_stack.Count;
		return s;
	}

	// What was added to the tree stays; the classes, blocks and members left open are closed.
	void Restore (Saved s)
	{
		current_class = s.current_class;
		current_container = s.current_container;
		current_block = s.current_block;
		top_current_block = s.top_current_block;
		current_local_parameters = s.current_local_parameters;
		current_constructor = s.current_constructor;
		anonymous_host = s.anonymous_host;
		while (oob_stack.Count > s.oob_depth)
			oob_stack.Pop ();
	}

	int Modifier (int bit, object loc)
	{
		modifier_location = (Location) loc;
		return bit;
	}

	int AddModifier (int mods, int bit)
	{
		if ((mods & bit) != 0)
			Report.Error (1004, modifier_location, "Duplicate modifier");
		return mods | bit;
	}

	// An interface's methods are public and abstract whether written or not.
	int MethodModifiers (int mods)
	{
		return current_class is Interface ? mods | JavaModifiers.PUBLIC | JavaModifiers.ABSTRACT : mods;
	}

	// Only the static initializer makes a static constructor: Java has no static constructor to write.
	int NotStatic (int mods)
	{
		return JavaModifiers.Check (mods, ~JavaModifiers.STATIC, modifier_location);
	}

	// An inner class's constructors take this$0 first, so this (...) hands its own on.
	Expression OuterParameter (Location loc)
	{
		Class c = current_class as Class;
		return c != null && c.IsInner ? new MemberName ("this$0", loc).GetTypeExpression () : null;
	}

	static int DimsCount (MethodDeclarator md)
	{
		return md.Dims == null ? 0 : md.Dims.Length / 2;
	}

	// Locals declared after a statement go into an implicit child block, which the parent then holds.
	void DeclareLocals (object type, object declarators, bool isFinal)
	{
		Expression t = (Expression) type;
		Block b = DeclareLocalVariables (t, (ArrayList) declarators, isFinal, t.Location);
		if (b != current_block) {
			current_block.AddStatement (b);
			current_block = b;
		}
	}

	void EndMethod (MemberCore m, object block)
	{
		if (m is Method) {
			((Method) m).Block = (ToplevelBlock) block;
			current_container.AddMethod ((Method) m);
		} else {
			((Constructor) m).Block = (ToplevelBlock) block;
			current_container.AddConstructor ((Constructor) m);
		}
		anonymous_host = null;
		current_constructor = null;
		current_local_parameters = null;
	}

	// A class inside a member keeps the member's constructor and host for what follows the class.
	void StartClass (Location loc)
	{
		start_anonymous_class (loc);
		oob_stack.Push (current_constructor);
		oob_stack.Push (anonymous_host);
	}

	void EndClass ()
	{
		AssembleInstanceInitializers ();
		PopType ();
		anonymous_host = (MemberCore) oob_stack.Pop ();
		current_constructor = (Constructor) oob_stack.Pop ();
		end_anonymous_class (lexer.Location);
	}

	void SetUpAnonymousClass (AnonymousClass cls)
	{
		cls.AddBasesForPart (current_class, List (cls.BaseType));
		cls.SetParameterInfo (null);
	}

	Expression NewInner (Expression outer, LocatedToken name, ArrayList args)
	{
		return new New (new MemberName (name.Value, name.Location).GetTypeExpression (), AssembleArguments (null, outer, args), name.Location);
	}

	static Expression Access (Expression expr, object name)
	{
		LocatedToken lt = (LocatedToken) name;
		return new MemberAccess (expr, lt.Value, lt.Location);
	}

	// 2147483648 and 9223372036854775808L, which the tokenizer gives unsigned, are the smallest
	// int and long after a minus, and too large anywhere else.
	static Expression Negate (object expr, object loc)
	{
		if (expr is UIntLiteral)
			return new IntLiteral (int.MinValue, (Location) loc);
		if (expr is ULongLiteral)
			return new LongLiteral (long.MinValue, (Location) loc);
		return new Unary ("-", (Expression) expr, (Location) loc);
	}

	static Expression TrapOverflow (object expr)
	{
		Expression e = (Expression) expr;
		if (!(e is UIntLiteral || e is ULongLiteral))
			return e;
		Report.Error (1021, e.Location, "Integral constant is too large");
		return e is UIntLiteral ? new IntLiteral (0, e.Location) : new LongLiteral (0, e.Location);
	}

	static Expression BuildBinary (string op, object left, object loc, object right)
	{
		return new Binary (op, (Expression) left, (Expression) right, (Location) loc);
	}

	// A field's initializer has no block, and an initializer block no parameters, to capture finals
	// from: empty ones stand in, and what start_anonymous_class saved is put back as it was. The
	// member's constructor and host are kept as StartClass keeps them.
	AnonymousClass Capturing (Func<AnonymousClass> create)
	{
		Block block = current_block;
		Parameters parameters = current_local_parameters;
		current_block = block ?? new Block (null);
		current_local_parameters = parameters ?? Parameters.EmptyReadOnlyParameters;
		AnonymousClass cls = create ();
		object top_block = oob_stack.Pop ();
		oob_stack.Pop ();
		oob_stack.Pop ();
		oob_stack.Push (parameters);
		oob_stack.Push (block);
		oob_stack.Push (top_block);
		oob_stack.Push (current_constructor);
		oob_stack.Push (anonymous_host);
		return cls;
	}

	static ArrayList List (object first)
	{
		ArrayList l = new ArrayList ();
		l.Add (first);
		return l;
	}

	static ArrayList Append (object list, object item)
	{
		((ArrayList) list).Add (item);
		return (ArrayList) list;
	}

	static ArrayList Arguments (object expr)
	{
		return List (new Argument ((Expression) expr));
	}

	// `Outer.this' walks out through each enclosing instance's this$0 until it reaches Outer.
	Expression OuterThis (MemberName name)
	{
		Expression e = new This (name.Location);
		for (DeclSpace c = current_class; c != null && c.Parent != null && c.Basename != name.Name; c = c.Parent)
			e = new MemberAccess (e, "this$0", name.Location);
		return e;
	}

	// Java's assert: when the condition fails, a java.lang.AssertionError is thrown.
	Statement BuildAssert (Expression cond, Expression message, Location loc)
	{
		Expression type = new MemberName (JavaTypeManager.MemberName_java_lang, "AssertionError", loc).GetTypeExpression ();
		Expression error = new New (type, message == null ? null : Arguments (message), loc);
		return new If (new Unary ("!", cond, loc), BuildThrow (error, loc), null, loc);
	}

	Statement BuildGoto (LabeledStatement label)
	{
		return new Goto (label.Name, label.loc);
	}

	Expression ErrorExpression (object token, string msg)
	{
		Location loc = GetLocation (token);
		syntax_error (loc, msg);
		return new NullLiteral (loc);
	}

	// The rules take `outer.super (...)' with a name before the dot only as an error: as a
	// constructor's first statement it is the explicit constructor call all the same.
	Statement OuterSuper (object name, object args, object loc, object token)
	{
		// The error rule took the token after the call, which only a `;' may be.
		if (yyToken != Token.SEMICOLON)
			return ErrorStatement (token, "`;' expected");
		if (current_constructor == null || current_constructor.Initializer != null || current_block != top_current_block || current_block.Used)
			return ErrorStatement (loc, CallFirst);
		current_constructor.Initializer = BuildExplicitConstructorArguments (((MemberName) name).GetTypeExpression (), (ArrayList) args, (Location) loc);
		return EmptyStatement.Value;
	}

	const string CallFirst = "a constructor call must be the first statement of a constructor";

	Statement ErrorStatement (object token, string msg)
	{
		syntax_error (GetLocation (token), msg);
		return EmptyStatement.Value;
	}

	// The block that for_header opened is closed all the same.
	Statement ErrorFor (object token, string msg)
	{
		syntax_error (GetLocation (token), msg);
		return AfterBlockStatements (lexer.Location);
	}

	TypeAndIdentifier ErrorCatch (object token, string msg)
	{
		syntax_error (GetLocation (token), msg);
		return new TypeAndIdentifier (new TypeExpression (typeof (Exception), GetLocation (token)), new LocatedToken (GetLocation (token), GetUniqueName ()));
	}

	Method ErrorMethod (object token)
	{
		return BuildMethod (TypeManager.system_void_expr, 0, new MethodDeclarator (ErrorIdentifier (token), null), null);
	}

	LocatedToken ErrorIdentifier (object token)
	{
		CheckIdentifierToken (yyToken, GetLocation (token));
		return new LocatedToken (GetLocation (token), GetUniqueName ());
	}
}
}
