using System;
using System.IO;
using Mono.CSharp;
using Mono.JSharp;
using Xunit;

// The parser, the tokenizer and the stand-in keep their state in statics: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ParserTests {
	/// <summary>
	/// Holds what Console.Error received during the latest Parse. Each call replaces it, so an
	/// assertion on errors has to follow the parse it means to check.
	/// </summary>
	string errors;

	// Parses the source as the example does and gives the printed tree; diagnostics go to errors.
	string Parse (string source)
	{
		// Without this reset, types from earlier tests would still hang off ToplevelTypes and
		// print in this tree, and the report counters would carry over.
		RootContext.Reset ();
		StringWriter err = new StringWriter ();
		// Report looks up Console.Error on every write, so swapping the writer here catches every
		// diagnostic of this parse.
		TextWriter old = Console.Error;
		Console.SetError (err);
		try {
			// Tokenizer and parser both get the name T.java, and that name is how every expected
			// location below begins.
			new JSharpParser (new Tokenizer (new StringReader (source), "T.java"), "T.java").parse ();
		} finally {
			// This runs even when parse throws, so later output still reaches the real stream.
			Console.SetError (old);
		}
		errors = err.ToString ();
		// Tabs are dropped and line breaks become spaces. A block printed as a brace, an indented
		// "x = 1;" and a closing brace therefore compares as "{ x = 1; }".
		return RootContext.ToplevelTypes.ToString ().Replace ("\t", "").Replace ("\n", " ");
	}

	string Body (string statements)
	{
		// The 27-character wrapper supplies an int parameter p that bodies can use without
		// declaring it. A character at offset k of statements stands at column 28 + k, and the
		// expected error columns below follow from that.
		return Parse ("class T { void f (int p) { " + statements + " } }");
	}

	[Fact]
	public void Packages_and_imports ()
	{
		string tree = Parse ("package a.b; import x.y.*; import x.z.C; class T { }");
		// The package becomes a namespace around its usings and types. A star import becomes a
		// using of the package, and a single-type import becomes an alias named after the type.
		// java.lang is imported first although no import names it.
		Assert.Contains ("namespace a.b { using java.lang; using x.y; using C = x.z.C; internal class T { } }", tree);
		// Without a package, the usings and types stand at top level. A class with no access
		// modifier prints as internal.
		Assert.Equal ("using java.lang; internal class T { }", Parse ("class T { }"));
	}

	[Fact]
	public void Declarations ()
	{
		string tree = Parse (@"public class T extends B implements I, J {
			int a[] = {1, 2}, b;
			int f ()[] throws E { return null; }
			abstract void g ();
			T () { this (1); }
			T (int x) { super (x); }
			static { b = 1; }
			interface K extends I { int C = 1; void h (); }
			void l () { class L { } }
			static class G<X> { }
		}");
		Assert.Equal ("", errors);
		Assert.Contains ("public class T : B, I, J {", tree);
		// A Java array field becomes a JSharp.JavaArray, and its initializer list is passed
		// through a C# array of the element type.
		Assert.Contains ("internal JSharp.JavaArray<int> a = new JSharp.JavaArray<int> (new int[] { 1, 2 }); internal int b;", tree);
		// The brackets after the parameter list add to the return type's rank, and the throws
		// clause leaves no trace.
		Assert.Contains ("internal virtual JSharp.JavaArray<int> f () { return null; }", tree);
		Assert.Contains ("internal abstract void g ();", tree);
		// A leading this (...) or super (...) becomes the constructor initializer, and a static
		// block becomes the static constructor named after the class.
		Assert.Contains ("internal T () : this (1) { } internal T (int x) : base (x) { } static T () { b = 1; }", tree);
		// Interface fields print as public consts, and interface methods print as public abstract.
		Assert.Contains ("internal interface K : I { public const int C = 1; public abstract void h (); }", tree);
		// A class declared inside a method body still gets a this$0 field typed by the enclosing
		// class.
		Assert.Contains ("internal class L { private T this$0; }", tree);
		Assert.Contains ("internal class G<X> { }", tree);
	}

	[Fact]
	public void Statements ()
	{
		string tree = Body (@"final int a = 1, b;
			if (p > 0) p = 1; else p = 2;
			while (p < 3) p++;
			do p--; while (p > 0);
			for (int i = 0; i < p; i++, p--) ;
			for (;;) break;
			switch (p) { case 1: case 2: p = 0; break; default: continue; }
			synchronized (this) { return; }
			assert p > 0 : ""m"";
			throw new E ();");
		Assert.Equal ("", errors);
		// A final local with an initializer splits into declarations first (int a; int b;) and
		// then an assignment. A lone statement keeps its unbraced form under if, but a loop body
		// comes back in braces, because LoopStatement wraps a body that is not a block.
		Assert.Contains ("int a; int b; a = 1; if ((p > 0)) p = 1; else p = 2; while ((p < 3)) { p++; } do { p--; } while ((p > 0));", tree);
		// A for that declares variables is wrapped in a block holding them, and its initializer
		// becomes an assignment ahead of the loop with an empty init slot. for (;;) gets a block
		// of its own as well.
		Assert.Contains ("{ int i; i = 0; for (; (i < p); i++, p--) { ; } } { for (; ; ) { break; } }", tree);
		Assert.Contains ("switch (p) { case 1: case 2: { p = 0; break; } default: { continue; } }", tree);
		Assert.Contains ("lock (this) { return; }", tree);
		// assert becomes an if on the negated condition that throws AssertionError with the
		// message. Every Java throw goes through ExceptionConverter.Wrap.
		Assert.Contains ("if ((!(p > 0))) throw JSharp.ExceptionConverter.Wrap (new java.lang.AssertionError (\"m\"));", tree);
		Assert.Contains ("throw JSharp.ExceptionConverter.Wrap (new E ());", tree);
	}

	[Fact]
	public void Expressions ()
	{
		string tree = Body (@"Object o;
			p = 1 + 2 * 3 - 4 / 5 % 6 << 1 >> 2 >>> 3;
			o = !(p <= 1) && p >= 2 || p != 3 & p == 4 | p < 5 ^ p > 6 ? -p : ~+p;
			o = (String) o; p = (int) 1.5; o = (int[]) o; o = o instanceof T;
			o = this.f (1).x[2].y; o = super.z; super.g (); T.this.h ();
			o = new T (p); o = new int[3]; o = new int[3][4][]; o = new int[][] {{1}, {2}};
			o = int.class; o = T[].class;
			p += 1; p >>>= 1; p ^= 1; ++p; p--; p = - --p;");
		Assert.Equal ("", errors);
		// Each Binary prints its own parentheses, so the nesting shows the precedence the parser
		// chose: * and / before + and -, shifts after them, and left association at every level.
		Assert.Contains ("p = (((((1 + (2 * 3)) - ((4 / 5) % 6)) << 1) >> 2) >>> 3);", tree);
		// The grouping shows && binding tighter than ||, and & and ^ each binding tighter than |.
		Assert.Contains ("o = ((((!(p <= 1)) && (p >= 2)) || (((p != 3) & (p == 4)) | ((p < 5) ^ (p > 6)))) ? (-p) : (~(+p)));", tree);
		// A cast to an array type targets JavaArray, and instanceof becomes is.
		Assert.Contains ("o = ((String) o); p = ((int) 1.5); o = ((JSharp.JavaArray<int>) o); o = (o is T);", tree);
		// super becomes base, and T.this becomes plain this when T is the class it appears in.
		Assert.Contains ("o = this.f (1).x[2].y; o = base.z; base.g (); this.h ();", tree);
		Assert.Contains ("o = new T (p); o = new JSharp.JavaArray<int> (3);", tree);
		// Several dimension lengths go to RuntimeUtil.CreateArray with the element type, and the
		// result is cast to the nested JavaArray type. The trailing [] adds a level of nesting but
		// no length.
		Assert.Contains ("o = ((JSharp.JavaArray<JSharp.JavaArray<JSharp.JavaArray<int>>>) JSharp.RuntimeUtil.CreateArray (typeof (int), 1, 3, 4));", tree);
		Assert.Contains ("o = new JSharp.JavaArray<JSharp.JavaArray<int>> (new JSharp.JavaArray<int>[] { { 1 }, { 2 } });", tree);
		// A class literal becomes JSharp.Class.FromType over typeof, array types included.
		Assert.Contains ("o = JSharp.Class.FromType (typeof (int)); o = JSharp.Class.FromType (typeof (JSharp.JavaArray<T>));", tree);
		// >>>= is kept as written. In - --p, Unary sees that the operand starts with its own
		// operator character and inserts a space, so the output does not read back as another
		// decrement.
		Assert.Contains ("p += 1; p >>>= 1; p ^= 1; ++p; p--; p = (- --p);", tree);
	}

	// Each error once, at its place, and parsing goes on to the next.
	[Fact]
	public void Syntax_errors ()
	{
		string tree = Parse ("class T {\n void f () {\n  int x = ;\n  return x\n }\n int y;\n}\nclass {");
		Assert.Equal ("T.java(3,11): error CS1003: Syntax error, expression expected\n" +
			"T.java(5,2): error CS1003: Syntax error, `;' expected\n" +
			"T.java(8,7): error CS1041: Identifier expected\n", errors.Replace ("\r", ""));
		Assert.Contains ("internal int y;", tree);
		Body ("for (f ()) ;");
		// Each Parse replaces errors, so StartsWith sees only this body's diagnostics.
		Assert.StartsWith ("T.java(1,33): error CS1002: Expecting `;'", errors);
		Body ("if (p);");
		// The warning is placed at the if, at column 28, the first column of the body.
		Assert.StartsWith ("T.java(1,28): warning CS0642: Possible mistaken empty statement", errors);
	}

	// An error that no rule recovers from ends the parse: "Parsing error" only when nothing else was said.
	[Fact]
	public void Unrecoverable_errors ()
	{
		// The input ends inside the condition. The specific syntax error is reported and no
		// generic message is added.
		Parse ("class T { void f () { if (");
		Assert.Contains ("error CS1003", errors);
		Assert.DoesNotContain ("Parsing error", errors);
		// Here no specific message is reported, so the generic "Parsing error" appears.
		Parse ("class T { void f () { x y");
		Assert.Contains ("Parsing error", errors);
	}

	[Fact]
	public void Inner_classes_hold_their_outer_instance ()
	{
		string tree = Parse (@"class O { class I { class J { Object f () { return O.this; } } I (int x) { } I () { this (1); } }
			static class S { S () { } } interface K { class C { } } void m (O o) { I i = o.new I (1); } }
			class D extends O.I { D (O o) { o.super (2); } }");
		Assert.Equal ("", errors);
		// Each inner class gets a this$0 of its immediately enclosing class, so J's field is typed
		// O.I.
		Assert.Contains ("internal class I { private O this$0; internal class J { private O.I this$0;", tree);
		// O.this inside J follows this$0 twice: J's outer instance is an I, and that I's outer
		// instance is an O.
		Assert.Contains ("return this.this$0.this$0;", tree);
		// Inner constructors take the outer instance as an extra first parameter, and this (...)
		// passes it on.
		Assert.Contains ("internal I (O this$0, int x) { } internal I (O this$0) : this (this$0, 1) { }", tree);
		// A static nested class, and a class inside an interface, get no this$0 and no extra
		// parameter.
		Assert.Contains ("internal class S { internal S () { } }", tree);
		Assert.Contains ("internal class C { }", tree);
		// o.new I (1) passes o ahead of the written arguments.
		Assert.Contains ("i = new I (o, 1);", tree);
		// In a subclass of an inner class, o.super (2) becomes a base initializer with o as its
		// first argument.
		Assert.Contains ("internal D (O o) : base (o, 2) {", tree);
		// The outer class's type arguments carry into the type of this$0.
		Assert.Contains ("internal class J { private G<X>.I this$0;", Parse ("class G<X> { class I { class J { } } }"));
		// The ; missing after o.super () is reported at int, column 44, and the body goes on with
		// the next declaration.
		Assert.Contains ("internal D (O o) { ; int x;", Parse ("class D extends O.I { D (O o) { o.super () int x; } }"));
		Assert.Contains ("T.java(1,44): error CS1003: Syntax error, `;' expected", errors);
	}

	[Fact]
	public void Instance_initializers ()
	{
		string tree = Parse ("class A { int x; { x = 1; } A () { x = 2; } } class B { { x = 3; } } class C { }");
		// Initializer blocks move into a private $InstanceInitializer$ method, and the constructor
		// calls it before its own statements.
		Assert.Contains ("internal A () { $InstanceInitializer$ (); x = 2; } private void $InstanceInitializer$ () { { x = 1; } }", tree);
		// A class that has initializers but no constructor gets a public one that only calls the
		// method.
		Assert.Contains ("class B { private void $InstanceInitializer$ () { { x = 3; } } public B () { $InstanceInitializer$ (); } }", tree);
		// With no initializers, no method and no constructor are added.
		Assert.Contains ("class C { }", tree);
	}

	[Fact]
	public void Field_initializer_errors ()
	{
		string tree = Parse ("interface I { int X; } class T { int y = {1}; int z[] = {}; }");
		// An interface field without a value is a const without a value. The error is placed at
		// its name, X at column 19.
		Assert.Contains ("T.java(1,19): error CS0145: A const field requires a value to be provided", errors);
		// A brace list on a non-array field is rejected at the field name, y at column 38.
		Assert.Contains ("T.java(1,38): error CS0622: Can only use array initializer expressions", errors);
		// y's initializer is printed as null. The empty list on z still produces an empty array.
		Assert.Contains ("internal int y = null; internal JSharp.JavaArray<int> z = new JSharp.JavaArray<int> (new int[] { });", tree);
	}

	// All catches become one that unwraps the thrown object and tests it against each in order.
	[Fact]
	public void Try_with_several_catches ()
	{
		string tree = Body ("try { p = 1; } catch (E e) { p = 2; } catch (F e) { p = e; } finally { p = 4; }");
		Assert.Equal ("", errors);
		// All catches merge into one catch of System.Exception. The thrown object is unwrapped
		// into a temporary, each Java catch becomes an is test that casts into its own variable
		// before its body, and the chain ends by rethrowing the original when nothing matches.
		Assert.Contains ("try { p = 1; } catch (System.Exception $$0$) { object $$1$; $$1$ = JSharp.ExceptionConverter.Unwrap ($$0$); " +
			"if (($$1$ is E)) { E e; e = ((E) $$1$); { p = 2; } } else if (($$1$ is F)) { F e; e = ((F) $$1$); { p = e; } } " +
			"else throw $$0$; } finally { p = 4; }", tree);
		// With no catch clause, no merged catch is printed.
		Assert.Contains ("try { } finally { }", Body ("try { } finally { }"));
		Body ("try { } catch (E e) { int e; }");
		// A local in the catch body clashes with the caught variable, so redeclaring e gives
		// CS0128.
		Assert.Contains ("error CS0128: A local variable named `e'", errors);
	}

	[Fact]
	public void Labeled_break_and_continue ()
	{
		string tree = Body ("a: for (;;) { b: while (p > 0) { if (p == 1) break a; continue b; } continue a; }");
		Assert.Equal ("", errors);
		// break a becomes goto a$break after the wrapped loop, and continue b becomes goto
		// b$continue, whose label ends b's body. The outer loop's own body likewise ends with
		// a$continue.
		Assert.Contains ("{ { for (; ; ) { { while ((p > 0)) { if ((p == 1)) goto a$break; goto b$continue; b$continue: ; } b$break: ; } " +
			"goto a$continue; a$continue: ; } } a$break: ; }", tree);
		// A labeled switch, if or try is left by its break label too.
		Assert.Contains ("switch (p) { case 1: { goto s$break; } } s$break: ;", Body ("s: switch (p) { case 1: break s; }"));
		// A label inside a block that carries the same label reports nothing.
		Body ("a: { a: ; }");
		Assert.Equal ("", errors);
		// Two labels on one loop each put a continue label at the end of the body, the inner label
		// d's ahead of c's.
		Assert.Contains ("while ((p > 0)) { goto c$continue; d$continue: ; c$continue: ; } d$break: ;", Body ("c: d: while (p > 0) continue c;"));
	}

	[Fact]
	public void Declaration_errors ()
	{
		Parse ("class T { void f (int p) { int a = 1; if (p > 0) { int a; } int p; } }");
		// Only the inner a, at column 56, is reported. The local p beside the parameter p adds no
		// message.
		Assert.Equal ("T.java(1,56): error CS0128: A local variable named `a' is already defined in this scope\n", errors.Replace ("\r", ""));
		Parse ("class T { public static public int x; }");
		// The second public, at column 25, is the one reported.
		Assert.Equal ("T.java(1,25): error CS1004: Duplicate modifier\n", errors.Replace ("\r", ""));
		Parse ("private class T { transient void f () { } }");
		// Both rejections are reported. The one for private on a top-level class points at column
		// 9, where the class keyword follows the modifier.
		Assert.Contains ("T.java(1,9): error CS0106: The modifier `private' is not valid for this item", errors);
		Assert.Contains ("error CS0106: The modifier `transient' is not valid for this item", errors);
		// A method without its return type, or a static constructor, is no constructor of the class.
		Parse ("class T { U () { } static T () { } }");
		// U () lacks a return type, reported at column 11. static T () is rejected at its
		// modifier, column 20, while a static block (as in Declarations) is accepted.
		Assert.Equal ("T.java(1,11): error CS1520: Class, struct, or interface method must have a return type\n" +
			"T.java(1,20): error CS0106: The modifier `static' is not valid for this item\n", errors.Replace ("\r", ""));
	}

	[Fact]
	public void Tokens_reach_the_tree_with_their_values ()
	{
		string tree = Body (@"o = new Object [] { 2147483647, 5L, 0xFFFFFFFF, 017, 1.5, 1.5f, 2d, 1e3, .5,
			'a', '\n', '\u0041', ""s\t\""\\"", true, false, null };
			java.util.List<String> l; Map<K, List<V>> m; Foo<,> g; b = i < n >> 1; b = a < b;
			switch (p) { default : p = 1; }
			p = -2147483648; l = -9223372036854775808L;");
		Assert.Equal ("", errors);
		// 0xFFFFFFFF fits in 32 bits and prints as the int -1, 017 is octal for 15, and 2d and 1e3
		// print as doubles ending in .0. Escapes are written back out.
		Assert.Contains ("{ 2147483647, 5L, -1, 15, 1.5, 1.5f, 2.0, 1000.0, 0.5, 'a', '\\n', 'A', \"s\\t\\\"\\\\\", true, false, null }", tree);
		// Type arguments nest, and >> closing two lists is not read as a shift. Foo<,> keeps its
		// unbound form.
		Assert.Contains ("java.util.List<String> l; Map<K, List<V>> m; Foo<,> g;", tree);
		// In expressions, < and >> remain operators.
		Assert.Contains ("b = (i < (n >> 1)); b = (a < b);", tree);
		Assert.Contains ("default: { p = 1; }", tree);
		// The most negative int and long are accepted when the minus stands right before the
		// literal, and they print without parentheses.
		Assert.Contains ("p = -2147483648; l = -9223372036854775808L;", tree);
		// Without a leading minus, 2147483648 is too large. It is reported at column 36 and stands
		// as 0 in the tree.
		Assert.Contains ("p = (1 - 0);", Body ("p = 1 - 2147483648;"));
		Assert.Equal ("T.java(1,36): error CS1021: Integral constant is too large\n", errors.Replace ("\r", ""));
		// A source with only a comment prints nothing, not even the java.lang using.
		Assert.Equal ("", Parse (" // nothing but a comment\n"));
		Assert.Equal ("", errors);
		Body ("switch (p) { default p = 1; }");
		// The missing colon is reported at p, column 49, the token found in its place.
		Assert.Equal ("T.java(1,49): error CS1003: Syntax error, `:' expected\n", errors.Replace ("\r", ""));
	}

	[Fact]
	public void Lexical_errors_at_their_line_and_column ()
	{
		Parse ("class T {\n\tString s = \"ab;\n\t# int x = 3000000000; char c = '';\n}\n/* open");
		Assert.Equal ("T.java(2,17): error CS1010: Newline in constant\n" +
			"T.java(3,2): error CS1056: Unexpected character `#'\n" +
			"T.java(3,4): error CS1003: Syntax error, `,' or `;' expected\n" +
			"T.java(3,12): error CS1021: Integral constant is too large\n" +
			"T.java(3,33): error CS1011: Empty character literal\n" +
			"T.java(5,8): error CS1035: End-of-file found, '*/' expected\n", errors.Replace ("\r", ""));
		// A lone CR ends a line, and a // comment, as LF does.
		Assert.Contains ("internal int x = 1;", Parse ("class T {\r\t// c\r\tint x = 1;\r\tint y = 2 3;\r}\r"));
		Assert.StartsWith ("T.java(4,12): error CS1003", errors);
	}

	// Captured: the final locals around the class, then the final parameters that no local hides.
	[Fact]
	public void Anonymous_classes_capture_finals ()
	{
		string tree = Parse (@"class T { R f (final int p, final int q, int r) {
			final int a = 1; int b = 2; final int q = 3;
			return new R (b) { int g () { return a + p + q; } }; } }");
		Assert.Equal ("", errors);
		// The anonymous class becomes a private sealed class $$0$ that derives from R. It has a
		// readonly field for each captured final: q (the local, which hides the parameter), then
		// a, then p. b is not final, so it is only passed as a constructor argument.
		Assert.Contains ("private sealed class $$0$ : R { private readonly int q; private readonly int a; private readonly int p; internal virtual int g ()", tree);
		// The written arguments come first, then the captured values in field order.
		Assert.Contains ("return new $$0$ (b, q, a, p);", tree);
		tree = Parse (@"class O { class I { } void m (O o) { final int k = 1; Object x = o.new I () { int k () { return k; } }; } R f = new R () { }; }");
		Assert.Equal ("", errors);
		Assert.Contains ("private sealed class $$0$ : I { private readonly int k;", tree);
		// An anonymous class made with o.new passes o first, then its captures.
		Assert.Contains ("x = new $$0$ (o, k);", tree);
		// The anonymous class in a field initializer captures nothing, takes the next number, and
		// prints ahead of the field.
		Assert.Contains ("private sealed class $$1$ : R { } internal R f = new $$1$ ();", tree);
	}

	// The class's own methods leave the constructor around it as they found it.
	[Fact]
	public void Anonymous_class_in_a_constructor_call ()
	{
		string tree = Parse (@"class T { T (final int p) { super (new Object () { public String toString () { return ""x""; } }); }
			void ok () { } T (final int p, T o) { o.super (new Object () { void f () { } }); } }");
		Assert.Equal ("", errors);
		// Each anonymous class is printed just before the constructor that creates it, with p
		// captured. ok () keeps its place between the two constructors, and o.super passes o ahead
		// of the new object.
		Assert.Contains ("return \"x\"; } } internal T (int p) : base (new $$0$ (p)) { } internal virtual void ok () { } " +
			"private sealed class $$1$ : Object { private readonly int p; internal virtual void f () { } } internal T (int p, T o) : base (o, new $$1$ (p)) {", tree);
	}

	// What recovery discards is closed as it would be without the error, and what follows lands where it belongs.
	[Fact]
	public void State_after_errors ()
	{
		// int 1 is reported at the 1, column 15, and T still gets a bodiless method named $$0$. U
		// after it parses normally.
		Assert.Equal ("using java.lang; internal class T { internal virtual void $$0$ (); } internal class U { internal virtual void ok () { } }",
			Parse ("class T { int 1; }\nclass U { void ok () { } }"));
		Assert.Equal ("T.java(1,15): error CS1041: Identifier expected\n", errors.Replace ("\r", ""));
		string ok = "} internal virtual void ok () { } }";
		// Each row holds the statements put into m, the text the tree must end with, and the exact
		// errors.
		string [,] cases = {
			{ "for (i++ x; ;) ;", ok, "T.java(1,32): error CS1003: Syntax error, statement expected\nT.java(1,36): error CS1003: Syntax error, statement expected\n" },
			{ "try { } catch (Exception e) ;", ok, "T.java(1,51): error CS1003: Syntax error, `{' expected\n" },
			{ "Object o = new Object () { void f () { for (i++ x; ;) ; try { } catch (E e) ; } }; int y = 2;", ok,
				"T.java(1,71): error CS1003: Syntax error, statement expected\nT.java(1,75): error CS1003: Syntax error, statement expected\n" +
				"T.java(1,99): error CS1003: Syntax error, `{' expected\n" },
			{ "class L { int 1; }", "internal class L { private T this$0; internal virtual void $$0$ (); } internal virtual void m () { " + ok,
				"T.java(1,37): error CS1041: Identifier expected\n" },
			{ "Object o = new Object () { int 1; }; int y = 2;", "{ internal virtual void $$1$ (); } internal virtual void m () { Object o; o = new $$0$ (); int y; y = 2; " + ok,
				"T.java(1,54): error CS1041: Identifier expected\n" },
			{ "Object o = a.new B () { int 1; }; int y = 2;", "o = new $$0$ (a); int y; y = 2; " + ok, "T.java(1,51): error CS1041: Identifier expected\n" },
		};
		// Every case is followed by ok, so EndsWith confirms that the declarations after the
		// broken part still land in T.
		for (int i = 0; i < cases.GetLength (0); i++) {
			Assert.EndsWith (cases [i, 1], Parse ("class T { void m () { " + cases [i, 0] + " } void ok () { } }"));
			Assert.Equal (cases [i, 2], errors.Replace ("\r", ""));
		}
	}

	[Fact]
	public void Modifiers_as_java_means_them ()
	{
		string tree = Parse (@"public final class T { protected transient volatile int a; final int b = 1; private int c;
			synchronized void f () { } final void g () { } static void h () { } native void i (); abstract void j ();
			private interface J { } protected static interface K { } abstract interface L { } }");
		Assert.Equal ("", errors);
		// transient becomes a NonSerialized attribute, protected becomes protected internal, a
		// final field becomes readonly, and no modifier becomes internal.
		Assert.Contains ("public sealed class T { [System.NonSerialized] protected internal volatile int a; internal readonly int b = 1; private int c;", tree);
		// A synchronized method gets a MethodImpl attribute with the Synchronized option.
		Assert.Contains ("[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] internal virtual void f () { }", tree);
		// A final method drops virtual, a static method is not virtual, and native becomes extern.
		Assert.Contains ("internal void g () { } internal static void h () { } internal virtual extern void i (); internal abstract void j ();", tree);
		// abstract on an interface is dropped, and protected becomes protected internal there too.
		Assert.Contains ("private interface J { } protected internal interface K { } internal interface L { }", tree);
	}

	// With yacc_verbose_flag 2, each step of the parse is printed.
	[Fact]
	public void Trace_of_the_parse ()
	{
		StringWriter output = new StringWriter ();
		TextWriter old = Console.Out;
		// The trace goes to Console.Out, so that stream is captured as well.
		Console.SetOut (output);
		JSharpParser.yacc_verbose_flag = 2;
		try {
			Parse ("class T { ) }");
		} finally {
			// The flag is static. Clearing it here, even after a throw, keeps later tests from
			// tracing.
			JSharpParser.yacc_verbose_flag = 0;
			Console.SetOut (old);
		}
		string trace = output.ToString ();
		Assert.Contains ("reading CLASS", trace);
		Assert.Contains ("rule (37) identifier : IDENTIFIER", trace);
		Assert.Contains ("discard", trace);
		// A goto after the error shifts no token, so the count stays at 3.
		Assert.Matches ("type_declaration : class_declaration\r?\nshift\t[^\n]*\t3 left to recover", trace);
		Assert.Contains ("accept", trace);
	}
}
