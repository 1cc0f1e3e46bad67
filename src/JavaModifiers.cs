using Mono.CSharp;

namespace Mono.JSharp {

// Turns Java's modifiers, as JVM access flags, into the C# modifiers of each kind of member.
public static class JavaModifiers {
	internal const int PUBLIC = 1, PRIVATE = 2, PROTECTED = 4, STATIC = 8, FINAL = 0x10, SYNCHRONIZED = 0x20,
		VOLATILE = 0x40, TRANSIENT = 0x80, NATIVE = 0x100, INTERFACE = 0x200, ABSTRACT = 0x400;
	static readonly string [] names = { "public", "private", "protected", "static", "final", "synchronized",
		"volatile", "transient", "native", null, "abstract" };

	internal static int Check (int mods, int allowed, Location loc)
	{
		for (int i = 0; i < names.Length; i++)
			if ((mods & ~allowed & (1 << i)) != 0)
				Report.Error (106, loc, "The modifier `" + names [i] + "' is not valid for this item");
		return mods & allowed;
	}

	// No access modifier is Java's package access; Java's protected includes it.
	static int Access (int mods)
	{
		if ((mods & PUBLIC) != 0)
			return Modifiers.PUBLIC;
		if ((mods & PRIVATE) != 0)
			return Modifiers.PRIVATE;
		if ((mods & PROTECTED) != 0)
			return Modifiers.PROTECTED | Modifiers.INTERNAL;
		return Modifiers.INTERNAL;
	}

	static int If (int mods, int bit, int modifier)
	{
		return (mods & bit) != 0 ? modifier : 0;
	}

	// C# has no modifier for some of Java's: an attribute says it instead.
	static void AddAttribute (ref Attributes attrs, int mods, int bit, string attribute)
	{
		if ((mods & bit) == 0)
			return;
		if (attrs == null)
			attrs = new Attributes ();
		attrs.Add (attribute);
	}

	// Only nested types may be private, protected or static; a static one is no C# static class.
	// An interface comes without its parent, so its own flag allows them.
	public static int ToClassModifier (ref Attributes attrs, int mods, bool has_parent, Location loc)
	{
		mods = Check (mods, PUBLIC | FINAL | ABSTRACT | INTERFACE | (has_parent || (mods & INTERFACE) != 0 ? PRIVATE | PROTECTED | STATIC : 0), loc);
		// An interface is abstract already, and C# allows no `abstract' on one.
		return Access (mods) | If (mods, FINAL, Modifiers.SEALED) | ((mods & (ABSTRACT | INTERFACE)) == ABSTRACT ? Modifiers.ABSTRACT : 0);
	}

	public static int ToFieldModifier (ref Attributes attrs, int mods, Location loc)
	{
		mods = Check (mods, PUBLIC | PRIVATE | PROTECTED | STATIC | FINAL | VOLATILE | TRANSIENT, loc);
		AddAttribute (ref attrs, mods, TRANSIENT, "System.NonSerialized");
		return Access (mods) | If (mods, STATIC, Modifiers.STATIC) | If (mods, FINAL, Modifiers.READONLY) |
			If (mods, VOLATILE, Modifiers.VOLATILE);
	}

	// An interface's fields are public, static and final whether written or not.
	public static int ToInterfaceFieldModifier (ref Attributes attrs, int mods, Location loc)
	{
		Check (mods, PUBLIC | STATIC | FINAL, loc);
		return Modifiers.PUBLIC | Modifiers.STATIC | Modifiers.READONLY;
	}

	// Static is the static initializer's; a static constructor takes no access modifier.
	public static int ToConstructorModifier (ref Attributes attrs, int mods, Location loc)
	{
		mods = Check (mods, PUBLIC | PRIVATE | PROTECTED | STATIC, loc);
		return (mods & STATIC) != 0 ? Modifiers.STATIC : Access (mods);
	}

	// Java's instance methods are virtual unless private, final or abstract.
	public static int ToMethodModifier (ref Attributes attrs, int mods, Location loc)
	{
		mods = Check (mods, PUBLIC | PRIVATE | PROTECTED | STATIC | FINAL | SYNCHRONIZED | NATIVE | ABSTRACT, loc);
		AddAttribute (ref attrs, mods, SYNCHRONIZED,
			"System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)");
		return Access (mods) | If (mods, STATIC, Modifiers.STATIC) | If (mods, NATIVE, Modifiers.EXTERN) |
			If (mods, ABSTRACT, Modifiers.ABSTRACT) | ((mods & (STATIC | PRIVATE | FINAL | ABSTRACT)) == 0 ? Modifiers.VIRTUAL : 0);
	}
}
}
