using System.Collections;
using Mono.CSharp;

namespace Mono.JSharp {

// A Java class declaration; isStatic is Java's `static' on a member class.
public class JavaClass : Class {
	bool isStatic;

	public JavaClass (NamespaceEntry ns, DeclSpace parent, MemberName name, int mod, bool isStatic, Attributes attrs)
		: base (ns, parent, name, mod, attrs)
	{
		this.isStatic = isStatic;
	}

	// Such a class holds its enclosing instance in this$0.
	public override bool IsInner {
		get { return !isStatic && Parent is Class; }
	}
}

// The class of `new Base (args) { body }', named by its unique name and nested in the enclosing type.
public class AnonymousClass : Class {
	public readonly Expression BaseType;
	public readonly ArrayList FinalLocalVars;

	public AnonymousClass (NamespaceEntry ns, DeclSpace parent, Expression baseType, string uniqueName, ArrayList finalLocalVars, Attributes attrs)
		: base (ns, parent, new MemberName (parent.MemberName, new MemberName (uniqueName, baseType.Location)), Modifiers.PRIVATE | Modifiers.SEALED, attrs)
	{
		BaseType = baseType;
		FinalLocalVars = finalLocalVars;
		// Each captured final becomes a field of its name, which the body's uses reach. The constructor
		// that fills these fields and hands the explicit arguments to the base needs the arguments'
		// types, which only the compiler's later stages know: it is not built here.
		foreach (Parameter p in finalLocalVars)
			AddField (new Field (this, p.TypeName, Modifiers.PRIVATE | Modifiers.READONLY, p.Name, null, p.Location));
	}
}

// The class of `outer.new Inner (args) { body }', with the named inner class as its base.
public class InnerAnonymousClass : AnonymousClass {
	public InnerAnonymousClass (NamespaceEntry ns, DeclSpace parent, string name, string uniqueName, ArrayList finalLocalVars, Attributes attrs, Location loc)
		: base (ns, parent, new MemberName (name, loc).GetTypeExpression (), uniqueName, finalLocalVars, attrs)
	{
	}
}

public class NewAnonymousClass : New {
	public NewAnonymousClass (AnonymousClass cls, ArrayList args, Location loc)
		: base (new SimpleName (cls.Basename, loc), args, loc)
	{
	}
}

public class NewInnerAnonymousClass : NewAnonymousClass {
	public NewInnerAnonymousClass (InnerAnonymousClass cls, ArrayList args, Location loc)
		: base (cls, args, loc)
	{
	}
}
}
