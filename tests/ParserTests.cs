using System;
using System.IO;
using Mono.CSharp;
using Mono.JSharp;
using Xunit;

// The parser, its tokenizer and the stand-in keep their state in statics: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ParserTests {
	string errors;

	// Parses the source as the example does and gives the printed tree; diagnostics go to errors.
	string Parse (string source)
	{
		RootContext.Reset ();
		StringWriter err = new StringWriter ();
		TextWriter old = Console.Error;
		Console.SetError (err);
		try {
			new JSharpParser (new Tokenizer (new StringReader (source), "T.java"), "T.java").parse ();
		} finally {
			Console.SetError (old);
		}
		errors = err.ToString ();
		return RootContext.ToplevelTypes.ToString ();
	}

	string Body (string statements)
	{
		return Parse ("class T { void f (int p) { " + statements + " } }");
	}

	[Fact]
	public void Packages_and_imports ()
	{
		string tree = Parse ("package a.b; import x.y.*; import x.z.C; class T { }");
		Assert.Contains ("namespace a.b {", tree);
		Assert.Contains ("using java.lang;", tree);
		Assert.Contains ("using x.y;", tree);
		Assert.Contains ("using C = x.z.C;", tree);
		Assert.StartsWith ("using java.lang;", Parse ("class T { }"));
	}
}
