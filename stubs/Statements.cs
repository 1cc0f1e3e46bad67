// Stand-in for the Mono.CSharp compiler's classes: it records and prints the tree; no type resolution, no code generation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mono.CSharp;

// Callers pass arguments the tree has no use for.
#pragma warning disable CS9113

public abstract class Statement {
	public Location loc;
	protected Statement (Location l = default) { loc = l; }
	public virtual void AddContinueLabel (LabeledStatement label) {}
}

public class Block : Statement {
	public enum Flags { Unchecked = 1 }

	public Block Parent;
	public bool Used;
	public readonly bool Implicit;
	public Location EndLocation;
	readonly List<LocalInfo> variables = new ();
	readonly List<LabeledStatement> labels = new ();
	readonly ArrayList statements = new (), anonymous = new ();

	public Block (Block parent) : this (parent, 0, Location.Null, Location.Null) {}
	public Block (Block parent, Location start, Location end) : this (parent, 0, start, end) {}

	public Block (Block parent, Flags flags, Location start, Location end) : base (start) {
		Parent = parent;
		Implicit = flags == Flags.Unchecked;
		EndLocation = end;
	}

	// Variables of this block, then of the blocks around it.
	IEnumerable<LocalInfo> Known => Parent == null ? variables : variables.Concat (Parent.Known);

	public LocalInfo AddVariable (Expression type, string name, bool isFinal, Location l) {
		// Enclosing blocks are searched too, and a name found there also gives CS0128. mcs reports
		// a clash with a variable of an outer block as CS0136 instead.
		if (GetLocalInfo (name) != null) {
			Report.Error (128, l, $"A local variable named `{name}' is already defined in this scope");
			return null;
		}
		var v = new LocalInfo (type, name, isFinal, l);
		variables.Add (v);
		return v;
	}

	public void AddStatement (Statement s) { statements.Add (s); Used = true; }

	public void AddStatementAtFirst (Statement s) { statements.Insert (0, s); Used = true; }

	// A for loop stands last in the block that holds its initializer, and a labelled loop before its
	// break label: the continue label goes on to it.
	public override void AddContinueLabel (LabeledStatement label) => statements.Cast<Statement> ().LastOrDefault (s => s is not LabeledStatement)?.AddContinueLabel (label);

	public void ChangeParent (Block b) => Parent = b;
	public string [] GetKnownVariableNames () => Known.Select (v => v.Name).ToArray ();
	public LocalInfo GetLocalInfo (string name) => Known.FirstOrDefault (v => v.Name == name);

	public bool AddLabel (LabeledStatement label) {
		if (labels.Exists (x => x.Name == label.Name)) {
			Report.Error (140, label.loc, $"The label `{label.Name}' is a duplicate");
			return false;
		}
		labels.Add (label);
		return true;
	}

	public void SetEndLocation (Location l) => EndLocation = l;
	public void AddAnonymousChild (ToplevelBlock b) => anonymous.Add (b);

	IEnumerable<object> Items => variables.Concat (statements.Cast<object> ());
	public override string ToString () => Implicit ? Print.Lines (Items) : Print.Braces (Items);
	internal string Show (IEnumerable<Statement> tail) => Print.Braces (Items.Concat (tail));
}

public class ToplevelBlock : Block {
	public Parameters Parameters;
	public ToplevelBlock (Block parent, Parameters parameters, object generic, Location loc) : base (parent, loc, loc) { Parameters = parameters; }
	public ToplevelBlock (ToplevelBlock parent, Parameters parameters, Location loc) : this (parent, parameters, null, loc) {}
}

public class LocalInfo (Expression type, string name, bool isFinal, Location loc) {
	public Expression Type = type;
	public string Name = name;
	public bool IsFinal = isFinal;
	public Location Location = loc;
	public override string ToString () => $"{Type} {Name};";
}

public class LabeledStatement (string name, Location l) : Statement (l) {
	public string Name = name;
	public static LabeledStatement CreateContinueLabel (string name, Location loc) => new (name + "$continue", loc);
	public static LabeledStatement CreateBreakLabel (string name, Location loc) => new (name + "$break", loc);
	public override string ToString () => Name + ": ;";
}

public class Goto (string label, Location l) : Statement (l) {
	public override string ToString () => $"goto {label};";
}

public abstract class LoopStatement (Statement body, Location l) : Statement (l) {
	readonly List<Statement> continueLabels = new ();
	public override void AddContinueLabel (LabeledStatement label) => continueLabels.Add (label);
	// The continue labels end the body, so a goto to one goes on with the next iteration.
	internal string Body => " " + (body is Block b ? b.Show (continueLabels) : Print.Braces (continueLabels.Prepend (body)));
}

public class EmptyStatement : Statement {
	public static readonly EmptyStatement Value = new ();
	public override string ToString () => ";";
}

public class If (Expression cond, Statement t, Statement f, Location l) : Statement (l) {
	public override string ToString () => $"if ({cond}){Print.Sub (t)}" + (f == null ? "" : "\nelse" + (f is If ? " " + f : Print.Sub (f)));
}

public class While (Expression cond, Statement body, Location l) : LoopStatement (body, l) {
	public override string ToString () => $"while ({cond}){Body}";
}

public class Do (Statement body, Expression cond, Location l) : LoopStatement (body, l) {
	public override string ToString () => $"do{Body}\nwhile ({cond});";
}

public class For (Statement init, Expression cond, Statement update, Statement body, Location l) : LoopStatement (body, l) {
	public override string ToString () => $"for ({init?.ToString ().TrimEnd (';')}; {cond}; {update?.ToString ().TrimEnd (';')}){Body}";
}

public class StatementList (ArrayList statements, Location l) : Statement (l) {
	public override string ToString () => string.Join (", ", statements.Cast<object> ().Select (s => s.ToString ().TrimEnd (';')));
}

public class StatementExpression (Expression expr) : Statement (expr.loc) {
	public Expression Expr = expr;
	public override string ToString () => Expr + ";";
}

public class Return (Expression expr, Location l) : Statement (l) {
	public override string ToString () => $"return{Print.Pre (" ", expr)};";
}

public class Break (Location l) : Statement (l) {
	public override string ToString () => "break;";
}

public class Continue (Location l) : Statement (l) {
	public override string ToString () => "continue;";
}

public class Throw (Expression expr, Location l) : Statement (l) {
	public override string ToString () => $"throw{Print.Pre (" ", expr)};";
}

public class Lock (Expression expr, Statement body, Location l) : Statement (l) {
	public override string ToString () => $"lock ({expr}){Print.Sub (body)}";
}

public class Switch (Expression expr, ArrayList sections, Location l) : Statement (l) {
	public override string ToString () => $"switch ({expr}) {Print.Braces (sections)}";
}

public class SwitchSection (ArrayList labels, Block block) {
	public override string ToString () => $"{Print.Lines (labels)} {block}";
}

public class SwitchLabel (Expression label, Location l) {
	public override string ToString () => label == null ? "default:" : $"case {label}:";
}

public class Try (Block block, ArrayList catches, Catch general, Block finallyBlock, Location l) : Statement (l) {
	public override string ToString () => $"try {block}" + Print.Pre ("\n", catches?.Count > 0 ? Print.Lines (catches) : null) + Print.Pre ("\n", general) + Print.Pre ("\nfinally ", finallyBlock);
}

// varBlock, where the caught variable lives, is not printed: the header declares it.
public class Catch (Expression type, string name, Block block, Block varBlock, Location l) : Statement (l) {
	public Expression TypeExpr = type;
	public string Name = name;
	public Block Block = block;
	public override string ToString () => "catch " + (TypeExpr == null ? "" : $"({TypeExpr}{Print.Pre (" ", Name)}) ") + Block;
}
