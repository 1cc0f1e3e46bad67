// Stand-in for the Mono.CSharp compiler's classes: it records and prints the tree; no type resolution, no code generation.
using System.Collections;
using System.Linq;

namespace Mono.CSharp;

// Callers pass arguments the tree has no use for.
#pragma warning disable CS9113

public class MemberCore (DeclSpace parent, MemberName name, int mod, Attributes attrs) {
	public MemberName MemberName = name;
	public DeclSpace Parent = parent;
	public int ModFlags = mod;
	public Attributes OptAttributes = attrs;
	public Location Location => MemberName.Location;
	public string Name => MemberName.GetName ();
	internal virtual string Head => $"{OptAttributes}{Print.Mods (ModFlags)}";
}

public class DeclSpace (NamespaceEntry ns, DeclSpace parent, MemberName name, int mod, Attributes attrs) : MemberCore (parent, name, mod, attrs) {
	public NamespaceEntry NamespaceEntry = ns;
	public string Basename => MemberName.Name;
	// Only a namespace's slave space is no container: its types go to the top level.
	public TypeContainer PartialContainer => this as TypeContainer ?? RootContext.ToplevelTypes;
}

public class TypeContainer (NamespaceEntry ns, DeclSpace parent, MemberName name, int mod, Attributes attrs) : DeclSpace (ns, parent, name, mod, attrs) {
	readonly ArrayList members = new (), bases = new ();
	public ArrayList InstanceInitializers, InstanceConstructors;

	public TypeContainer AddTypeContainer (TypeContainer tc) { members.Add (tc); return tc; }

	public void AddBasesForPart (DeclSpace part, ArrayList bases) {
		if (bases != null)
			this.bases.AddRange (bases);
	}

	/// <summary>
	/// The body is empty, so constraints are dropped and no where clause is printed. In mcs this
	/// attaches the constraints to the type parameters.
	/// </summary>
	public void SetParameterInfo (ArrayList constraints) {}
	public void AddField (FieldBase f) => members.Add (f);
	public void AddMethod (Method m) => members.Add (m);

	public void AddConstructor (Constructor c) {
		members.Add (c);
		if ((c.ModFlags & Modifiers.STATIC) == 0)
			(InstanceConstructors ??= new ()).Add (c);
	}

	// Not printed: the parser moves these blocks into a method of their own.
	public void AddInstanceInitializer (Block b) => (InstanceInitializers ??= new ()).Add (b);

	// The root (no Parent) prints its types grouped by namespace entry.
	public override string ToString () => Parent == null
		? string.Join ("\n", members.Cast<MemberCore> ().GroupBy (m => (m as DeclSpace)?.NamespaceEntry).Select (g => g.Key?.Show (g) ?? Print.Lines (g)))
		: $"{Head}{(this is Interface ? "interface" : "class")} {Basename}{MemberName.TypeArguments}{(bases.Count > 0 ? " : " + Print.Join (bases) : "")} {Print.Braces (members)}";
}

public class Class (NamespaceEntry ns, DeclSpace parent, MemberName name, int mod, Attributes attrs) : TypeContainer (ns, parent, name, mod, attrs) {
	public virtual bool IsInner => false;
}

public class Interface (NamespaceEntry ns, DeclSpace parent, MemberName name, int mod, Attributes attrs) : TypeContainer (ns, parent, name, mod, attrs);

public class Method (DeclSpace parent, object generic, Expression returnType, int mod, bool isInterface, MemberName name, Parameters parameters, Attributes attrs) : MemberCore (parent, name, mod, attrs) {
	public ToplevelBlock Block;
	public override string ToString () => $"{Head}{returnType} {Name} ({parameters})" + (Block == null ? ";" : " " + Block);
}

public class Constructor (DeclSpace parent, string name, int mod, Parameters parameters, ConstructorInitializer init, bool isDefault, Location loc) : MemberCore (parent, new MemberName (name, loc), mod, null) {
	public ToplevelBlock Block;
	public ConstructorInitializer Initializer = init;
	public override string ToString () => $"{Head}{Name} ({parameters}){Print.Pre (" ", Initializer)}" + (Block == null ? ";" : " " + Block);
}

public abstract class ConstructorInitializer (ArrayList args, Location loc) {
	public override string ToString () => $": {(this is ConstructorBaseInitializer ? "base" : "this")} ({Print.Join (args)})";
}

public class ConstructorBaseInitializer (ArrayList args, Location loc) : ConstructorInitializer (args, loc);

public class ConstructorThisInitializer (ArrayList args, Location loc) : ConstructorInitializer (args, loc);

public abstract class FieldBase (DeclSpace parent, Expression type, int mod, MemberName name, Attributes attrs, Expression init) : MemberCore (parent, name, mod, attrs) {
	public Expression Type = type, Initializer = init;
	public override string ToString () => $"{Head}{Type} {Name}{Print.Pre (" = ", Initializer)};";
}

public class Field (DeclSpace parent, Expression type, int mod, string name, Attributes attrs, Location loc) : FieldBase (parent, type, mod, new MemberName (name, loc), attrs, null);

public class Const (DeclSpace parent, Expression type, string name, Expression value, int mod, Attributes attrs, Location loc) : FieldBase (parent, type, mod, new MemberName (name, loc), attrs, value) {
	// A C# const is implicitly static and may not say so.
	internal override string Head => $"{OptAttributes}{Print.Mods (ModFlags & ~(Modifiers.STATIC | Modifiers.READONLY))}const ";
}

public class Parameters (Parameter [] p) {
	public static readonly Parameters EmptyReadOnlyParameters = new ([]);
	public Parameter [] FixedParameters = p;
	public override string ToString () => string.Join (", ", FixedParameters);
}

public class Parameter (Expression type, string name, Parameter.Modifier mod, Attributes attrs, Location loc) {
	/// <summary>
	/// Only NONE here. The mcs enum also has REF, OUT and PARAMS.
	/// </summary>
	public enum Modifier { NONE }
	public string Name = name;
	public Expression TypeName = type;
	public bool IsFinal { get; set; }
	public Location Location = loc;
	public override string ToString () => $"{attrs}{TypeName} {Name}";
}
