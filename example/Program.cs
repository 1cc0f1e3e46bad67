using System;
using System.IO;
using Mono.CSharp;
using Mono.JSharp;

// The caller's part: parse each file given, then print the tree that the parser built.
static class Program {
	static int Main (string [] args)
	{
		RootContext.Reset ();
		foreach (string arg in args) {
			if (arg == "-v") {
				JSharpParser.yacc_verbose_flag++;
				continue;
			}
			using (StreamReader reader = File.OpenText (arg))
				new JSharpParser (new Tokenizer (reader, arg), arg).parse ();
		}
		Console.WriteLine (RootContext.ToplevelTypes);
		return Report.Errors > 0 ? 1 : 0;
	}
}
