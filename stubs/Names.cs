// Stand-in for the Mono.CSharp compiler's classes: it records and prints the tree; no type resolution, no code generation.
using System.Collections;
using System.Linq;

namespace Mono.CSharp;

public class MemberName (MemberName left, string name, TypeArguments args, Location loc) {
	public readonly string Name = name;
	public readonly MemberName Left = left;
	public readonly TypeArguments TypeArguments = args;
	public readonly Location Location = loc;

	public MemberName (string name) : this (name, Location.Null) {}
	public MemberName (string name, Location loc) : this (null, name, null, loc) {}
	public MemberName (string name, TypeArguments args, Location loc) : this (null, name, args, loc) {}
	public MemberName (MemberName left, string name, Location loc) : this (left, name, null, loc) {}

	// Right's parts are rebuilt, one by one, on top of left.
	public MemberName (MemberName left, MemberName right)
		: this (right.Left == null ? left : new MemberName (left, right.Left), right.Name, right.TypeArguments, right.Location) {}

	public string GetName () => (Left == null ? "" : Left.GetName () + ".") + Name + TypeArguments;

	public Expression GetTypeExpression () => Left == null
		? new SimpleName (Name, TypeArguments, Location)
		: new MemberAccess (Left.GetTypeExpression (), Name, TypeArguments, Location);

	public override string ToString () => GetName ();
}

public class TypeArguments {
	readonly ArrayList args = new ();

	public TypeArguments (Location loc) {}

	public void Add (Expression e) => args.Add (e);
	public int Count => args.Count;
	public Expression GetArgument (int i) => (Expression) args [i];

	// Unbound slots print as `<,>`.
	public override string ToString () => "<" + string.Join (args.Cast<object> ().All (a => a == null) ? "," : ", ", args.Cast<object> ()) + ">";
}

public class Namespace {
	public readonly string Name;
	public readonly MemberName MemberName;

	internal Namespace (string name) {
		Name = name;
		if (name != "")
			MemberName = name.Split ('.').Aggregate ((MemberName) null, (l, p) => new MemberName (l, p, Location.Null));
	}
}

public class NamespaceEntry {
	public readonly NamespaceEntry Parent;
	public readonly Namespace NS;
	public readonly DeclSpace SlaveDeclSpace;
	readonly ArrayList usings = new ();

	public NamespaceEntry (NamespaceEntry parent, string file, string name) {
		Parent = parent;
		string p = parent?.NS.Name ?? "";
		NS = new Namespace (name == null ? "" : p == "" ? name : p + "." + name);
		SlaveDeclSpace = new DeclSpace (this, null, new MemberName (""), 0, null);
	}

	/// <summary>
	/// In this stub each using is kept only as its printed text, and the location is dropped; the
	/// compiler's NamespaceEntry keeps the using with its location so it can resolve it later.
	/// </summary>
	public void Using (MemberName ns, Location loc) => usings.Add ($"using {ns};");
	public void UsingAlias (string alias, MemberName target, Location loc) => usings.Add ($"using {alias} = {target};");

	// The unnamed package's usings and types stand at top level.
	internal string Show (IEnumerable types) {
		var all = usings.Cast<object> ().Concat (types.Cast<object> ());
		return NS.Name == "" ? Print.Lines (all) : $"namespace {NS.Name} " + Print.Braces (all);
	}
}
