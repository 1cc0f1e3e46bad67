// Stand-in for the Mono.CSharp compiler's classes: it records and prints the tree; no type resolution, no code generation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mono.CSharp;

public struct Location (string file, int row, int column) {
	public string Name = file;
	public int Row = row, Column = column;
	public static readonly Location Null;
	public override string ToString () => $"{Name}({Row},{Column})";
}

public class LocatedToken (Location loc, string value) {
	public Location Location = loc;
	public string Value = value;
}

public static class Report {
	public static int Errors, Warnings;

	public static void Error (int code, Location loc, string msg) { Errors++; Write (loc, "error", code, msg); }

	public static void Error (int code, Location loc, string format, params object [] args) => Error (code, loc, string.Format (format, args));

	/// <summary>
	/// The level is ignored and every warning is printed and counted. mcs drops a warning whose
	/// level is above the warning level in force.
	/// </summary>
	public static void Warning (int code, int level, Location loc, string msg) { Warnings++; Write (loc, "warning", code, msg); }

	// Console.Error is read on each call, as tests redirect it.
	static void Write (Location loc, string kind, int code, string msg) => Console.Error.WriteLine ($"{loc}: {kind} CS{code:0000}: {msg}");
}

public class InternalErrorException : Exception {
	public InternalErrorException () {}
	public InternalErrorException (string msg) : base (msg) {}
}

public static class RootContext {
	public static TypeContainer ToplevelTypes;

	static RootContext () => Reset ();

	public static void Reset () {
		ToplevelTypes = new TypeContainer (null, null, new MemberName (""), 0, null);
		Report.Errors = Report.Warnings = 0;
	}
}

public static class TypeManager {
	public static Expression system_void_expr = new TypeExpression (typeof (void), Location.Null);
}

public class Modifiers {
	public const int PUBLIC = 1, PROTECTED = 2, PRIVATE = 4, INTERNAL = 8, STATIC = 0x10, SEALED = 0x20,
		READONLY = 0x40, ABSTRACT = 0x80, VIRTUAL = 0x100, EXTERN = 0x200, VOLATILE = 0x400;
}

public class Attributes {
	readonly List<string> list = new ();
	public void Add (string attribute) => list.Add (attribute);
	public override string ToString () => string.Concat (list.Select (a => $"[{a}] "));
}

// Shared printing helpers: nested text is indented by prefixing each of its lines with a tab.
static class Print {
	static readonly string [] mods = "public protected private internal static sealed readonly abstract virtual extern volatile".Split (' ');

	public static string Mods (int m) => string.Concat (mods.Where ((_, i) => (m & 1 << i) != 0).Select (s => s + " "));
	public static string Ind (object o) => "\t" + o.ToString ().Replace ("\n", "\n\t");
	static IEnumerable<string> Texts (IEnumerable l) => l == null ? [] : l.Cast<object> ().Select (o => o?.ToString ()).Where (s => !string.IsNullOrEmpty (s));
	public static string Lines (IEnumerable l) => string.Join ("\n", Texts (l));
	public static string Braces (IEnumerable l) => "{\n" + string.Concat (Texts (l).Select (s => Ind (s) + "\n")) + "}";
	public static string Join (IEnumerable l) => l == null ? "" : string.Join (", ", l.Cast<object> ());
	public static string Pre (string p, object o) => o == null ? "" : p + o;

	// A lone statement goes on its own indented line; a block follows on the same line.
	public static string Sub (Statement s) => s is Block { Implicit: false } ? " " + s : "\n" + Ind (s);

	// Operands that would bind differently when printed bare.
	public static string Operand (Expression e) => e is Assign or ArrayCreation ? $"({e})" : e.ToString ();

	public static string Init (ArrayList a) => "{" + string.Concat (a.Cast<object> ().Select ((o, i) => (i > 0 ? ", " : " ") + (o is ArrayList n ? Init (n) : o))) + " }";

	public static string Esc (string s) => string.Concat (s.Select (c => c switch {
		'\\' => @"\\", '"' => "\\\"", '\'' => @"\'", '\n' => @"\n", '\r' => @"\r", '\t' => @"\t",
		< ' ' or > '~' => $"\\u{(int) c:x4}",
		_ => c.ToString ()
	}));
}
