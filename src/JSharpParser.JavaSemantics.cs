/*
 * Builds compiler syntax trees that give parsed code Java behaviour on top of the C# compiler's
 * tree. Instance initializer blocks are merged into one private method that constructors call
 * first. Java catch clauses become one System.Exception catch that unwraps the exception and picks
 * a handler by type tests. The methods share the parser's current container, block and
 * local-parameter state, and they pair BeforeBlockStatements with AfterBlockStatements around
 * statements added to current_block.
 */
using System;
using System.Collections;
using Mono.CSharp;

namespace Mono.JSharp {

public partial class JSharpParser {

	// Handles instance initializers
	Method AssembleInstanceInitializers ()
	{
		// With no initializer blocks, no method is built and constructors are left unchanged.
		if (current_container.InstanceInitializers == null) {
			return null;
		}
		
		Mono.CSharp.Location ll = current_container.Location;
		Method m = null;
		LocatedToken t = new LocatedToken (ll, "$InstanceInitializer$");
		MethodDeclarator decl = new MethodDeclarator (t, Mono.CSharp.Parameters.EmptyReadOnlyParameters, null);
		m = BuildMethod (Mono.CSharp.TypeManager.system_void_expr, JavaModifiers.PRIVATE, decl, null);

		BeforeBlockStatements (ll);
		
		// Each initializer block is moved, in stored order, under the new method's body block.
		foreach (Mono.CSharp.Block b in current_container.InstanceInitializers) {
			b.ChangeParent (current_block);
			current_block.AddStatement (b);
		}
			   
		m.Block = (ToplevelBlock) AfterBlockStatements (ll);
		current_container.AddMethod (m);
		// The method is complete, so per-method parser state is cleared before any constructor is
		// built.
		anonymous_host = null;
		current_local_parameters = null;

		// A class with no constructors gets an empty public one, so the initializer still runs
		// when an instance is created.
		if ((current_container.InstanceConstructors == null) ||
		    (current_container.InstanceConstructors.Count == 0)) {
			Constructor c = BuildConstructor (JavaModifiers.PUBLIC, current_class.MemberName, null, null);
			BeforeBlockStatements (current_class.Location);
			c.Block = (ToplevelBlock) AfterBlockStatements (current_class.Location);
			current_container.AddConstructor (c);
			anonymous_host = null;
			current_local_parameters = null;
		}

		// The call is put first in every constructor, including one just generated.
		foreach (Constructor c in current_container.InstanceConstructors) {
			c.Block.AddStatementAtFirst (
				new StatementExpression (
				  new Invocation	(
				    new MemberName ("$InstanceInitializer$").GetTypeExpression (),
				    null)));
		}
		return m;
	}
	
	Try BuildTry (Mono.CSharp.Block block, ArrayList catch_list, Mono.CSharp.Block finallyBlock)
	{
		// A fresh-named local receives the caught System.Exception.
		LocatedToken lvar = new LocatedToken (block.EndLocation, GetUniqueName ());
		ArrayList dests = new ArrayList ();
		dests.Add (new VariableDeclarator (lvar));
		Mono.CSharp.Block b = new Mono.CSharp.Block (block.Parent);
		Mono.CSharp.Block catch_block = DeclareLocalVariables (b,
			new TypeExpression (typeof (System.Exception), lvar.Location),
			dests, lvar.Location);
		Mono.CSharp.Block unwrapped = new Mono.CSharp.Block (catch_block);

		// A second fresh local holds the object that ExceptionConverter_Unwrap returns for that
		// exception.
		LocatedToken evar = new LocatedToken (block.EndLocation, GetUniqueName ());
		ArrayList args = new ArrayList ();
		args.Add (new Argument (new MemberName (lvar.Value).GetTypeExpression (), Argument.AType.Expression));
		Invocation unwrap_call = new Invocation (JavaTypeManager.ExceptionConverter_Unwrap, args);
		ArrayList edests = new ArrayList ();
		edests.Add (new VariableDeclarator (evar, unwrap_call));
		Mono.CSharp.Block unwrapped_block = DeclareLocalVariables (unwrapped, new TypeExpression (typeof (object), evar.Location), edests, evar.Location);

		Mono.CSharp.If throwifnot = null; // Initially bottom

		// Loop through catches to build final if statement
		for (int i = catch_list.Count - 1; i >= 0; i--) {
			Mono.CSharp.Catch c = (Mono.CSharp.Catch) catch_list [i];
			MemberName mn = new MemberName (evar.Value);
			Is is_exp = new Is (mn.GetTypeExpression (), c.TypeExpr, c.loc);
			Mono.CSharp.Block then = new Mono.CSharp.Block (unwrapped_block);
			Cast cast_exp = new Cast (c.TypeExpr, mn.GetTypeExpression ());
			ArrayList dest = new ArrayList ();
			// The Java catch variable keeps its own name and is initialized with a cast of the
			// unwrapped object.
			dest.Add (new VariableDeclarator (new LocatedToken (c.loc, c.Name), cast_exp));
			Mono.CSharp.Block catch_block2 = DeclareLocalVariables (then, c.TypeExpr, dest, c.loc);
			c.Block.ChangeParent (catch_block2); // move block to children
			catch_block2.AddStatement (c.Block);

			Mono.CSharp.Statement next = throwifnot;
			if (throwifnot == null)
				next = new Mono.CSharp.Throw (new MemberName (lvar.Value).GetTypeExpression (), c.loc);
			throwifnot = new Mono.CSharp.If (is_exp, then, next, c.loc);
		}
		unwrapped_block.AddStatement (throwifnot);
		Mono.CSharp.Catch mc = new Mono.CSharp.Catch (new TypeExpression (typeof (System.Exception), lexer.Location), lvar.Value, unwrapped, b, lexer.Location);
		ArrayList cl = new ArrayList ();
		cl.Add (mc);
		// The finally block is kept as it was.
		return new Try (block, cl, null, finallyBlock, block.loc);
	}
	
	Mono.CSharp.Expression BuildGetClass (Mono.CSharp.Expression ex)
	{
		// An existing typeof expression is reused rather than wrapped again.
		TypeOf te = (ex is TypeOf) ? (TypeOf) ex : new TypeOf (ex, ex.Location);
		ArrayList args = new ArrayList ();
		args.Add (new Argument (te));
		return new Invocation (JavaTypeManager.Class_FromType, args);
	}
       
	private partial class YYRules : MarshalByRefObject {
	}
}

}
