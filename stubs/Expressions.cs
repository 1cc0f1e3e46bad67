// Stand-in for the Mono.CSharp compiler's classes: it records and prints the tree; no type resolution, no code generation.
using System;
using System.Collections;
using static System.Globalization.CultureInfo;

namespace Mono.CSharp;

// Callers pass arguments the tree has no use for.
#pragma warning disable CS9113

public abstract class Expression {
	public Location loc;
	protected Expression (Location l = default) { loc = l; }
	public Location Location => loc;
}

public class SimpleName (string name, TypeArguments args, Location l) : Expression (l) {
	public string Name = name;
	public SimpleName (string name, Location l) : this (name, null, l) {}
	public override string ToString () => Name + args;
}

public class MemberAccess (Expression expr, string id, TypeArguments args, Location l) : Expression (l) {
	public Expression Expr = expr;
	public string Identifier = id;
	public TypeArguments TypeArguments = args;
	public MemberAccess (Expression expr, string id, Location l) : this (expr, id, null, l) {}
	public override string ToString () => $"{Print.Operand (Expr)}.{Identifier}{TypeArguments}";
}

public class TypeExpression (Type t, Location l) : Expression (l) {
	public override string ToString () => t.FullName switch {
		"System.Void" => "void", "System.Object" => "object", "System.Boolean" => "bool", "System.Char" => "char",
		"System.SByte" => "sbyte", "System.Int16" => "short", "System.Int32" => "int", "System.Int64" => "long",
		"System.Single" => "float", "System.Double" => "double",
		var n => n
	};
}

public class ComposedCast (Expression type, string rank, Location l) : Expression (l) {
	public override string ToString () => $"{type}{rank}";
}

public class NullLiteral (Location l) : Expression (l) {
	public override string ToString () => "null";
}

public class BoolLiteral (bool v, Location l) : Expression (l) {
	public override string ToString () => v ? "true" : "false";
}

public class IntLiteral (int v, Location l) : Expression (l) {
	public override string ToString () => v.ToString (InvariantCulture);
}

public class LongLiteral (long v, Location l) : Expression (l) {
	public override string ToString () => v.ToString (InvariantCulture) + "L";
}

public class UIntLiteral (uint v, Location l) : Expression (l) {
	public override string ToString () => v.ToString (InvariantCulture) + "U";
}

public class ULongLiteral (ulong v, Location l) : Expression (l) {
	public override string ToString () => v.ToString (InvariantCulture) + "UL";
}

public class FloatLiteral (float v, Location l) : Expression (l) {
	public override string ToString () => v.ToString (InvariantCulture) + "f";
}

public class DoubleLiteral (double v, Location l) : Expression (l) {
	// Without a dot or exponent it would read back as an integer.
	public override string ToString () {
		string s = v.ToString (InvariantCulture);
		return s.IndexOfAny (['.', 'E']) < 0 ? s + ".0" : s;
	}
}

public class CharLiteral (char v, Location l) : Expression (l) {
	public override string ToString () => $"'{Print.Esc (v.ToString ())}'";
}

public class StringLiteral (string v, Location l) : Expression (l) {
	public override string ToString () => $"\"{Print.Esc (v)}\"";
}

public class This (Location l) : Expression (l) {
	public override string ToString () => "this";
}

public class BaseAccess (string member, Location l) : Expression (l) {
	public override string ToString () => "base." + member;
}

public class Invocation (Expression expr, ArrayList arguments) : Expression (expr.loc) {
	public override string ToString () => $"{Print.Operand (expr)} ({Print.Join (arguments)})";
}

public class Argument (Expression expr, Argument.AType type) {
	/// <summary>
	/// Only Expression here. The mcs enum also has kinds for ref and out arguments.
	/// </summary>
	public enum AType { Expression }
	public Expression Expr = expr;
	public Argument (Expression expr) : this (expr, AType.Expression) {}
	public override string ToString () => Expr.ToString ();
}

public class New (Expression type, ArrayList args, Location l) : Expression (l) {
	public override string ToString () => $"new {type} ({Print.Join (args)})";
}

// Initializers are Expressions or, for nested arrays, ArrayLists.
public class ArrayCreation (Expression type, string rank, ArrayList initializers, Location l) : Expression (l) {
	public override string ToString () => $"new {type}{rank}" + Print.Pre (" ", initializers == null ? null : Print.Init (initializers));
}

public class ElementAccess (Expression expr, ArrayList args, Location l) : Expression (l) {
	public override string ToString () => $"{Print.Operand (expr)}[{Print.Join (args)}]";
}

// Operators print inside parentheses, so the printed source reads back as the same tree.
public class Unary (string op, Expression expr, Location l) : Expression (l) {
	// `- --x' written together would read back as another expression.
	public override string ToString () => $"({op}{(Print.Operand (expr) [0] == op [0] ? " " : "")}{Print.Operand (expr)})";
}

public class UnaryMutator (string op, bool postfix, Expression expr, Location l) : Expression (l) {
	public override string ToString () => postfix ? Print.Operand (expr) + op : op + Print.Operand (expr);
}

public class Binary (string op, Expression left, Expression right, Location l) : Expression (l) {
	public override string ToString () => $"({Print.Operand (left)} {op} {Print.Operand (right)})";
}

public class Conditional (Expression cond, Expression t, Expression f, Location l) : Expression (l) {
	public override string ToString () => $"({Print.Operand (cond)} ? {Print.Operand (t)} : {Print.Operand (f)})";
}

public class Is (Expression expr, Expression type, Location l) : Expression (l) {
	public override string ToString () => $"({Print.Operand (expr)} is {type})";
}

public class Cast (Expression type, Expression expr, Location l) : Expression (l) {
	public Cast (Expression type, Expression expr) : this (type, expr, expr.loc) {}
	public override string ToString () => $"(({type}) {Print.Operand (expr)})";
}

public class TypeOf (Expression type, Location l) : Expression (l) {
	public override string ToString () => $"typeof ({type})";
}

public class Assign (Expression target, Expression source, Location l) : Expression (l) {
	internal string Show (string op) => $"{target} {op} {source}";
	public override string ToString () => Show ("=");
}

public class CompoundAssign (string op, Expression target, Expression source, Location l) : Assign (target, source, l) {
	public override string ToString () => Show (op + "=");
}

public class LocalVariableReference (Block block, string name, Location l) : Expression (l) {
	public override string ToString () => name;
}
