using Mono.CSharp;

namespace Mono.JSharp {

// The names of Java's runtime as the tree refers to them. The runtime itself is not part of this project.
public static class JavaTypeManager {
	public static readonly MemberName MemberName_java_lang = new MemberName (new MemberName ("java"), "lang", Location.Null);
	// One simple name qualifies the runtime's types: ExpressionOrArrayListToExpression relies on it.
	static readonly MemberName Runtime = new MemberName ("JSharp");
	public static readonly MemberName MemberName_JavaArray = new MemberName (Runtime, "JavaArray", Location.Null);
	public static readonly Expression ExceptionConverter_Wrap = RuntimeMethod ("ExceptionConverter", "Wrap");
	public static readonly Expression ExceptionConverter_Unwrap = RuntimeMethod ("ExceptionConverter", "Unwrap");
	public static readonly Expression Class_FromType = RuntimeMethod ("Class", "FromType");
	public static readonly Expression RuntimeUtil_CreateArray = RuntimeMethod ("RuntimeUtil", "CreateArray");

	static Expression RuntimeMethod (string type, string method)
	{
		return new MemberName (new MemberName (Runtime, type, Location.Null), method, Location.Null).GetTypeExpression ();
	}
}
}
