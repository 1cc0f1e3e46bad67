/*
 * Helpers for a yacc-style parser that turns Java-like source into Mono.CSharp syntax trees.
 * Shared fields track where parsing stands: current_namespace, current_class and current_container
 * for type nesting, and current_block, top_current_block and current_local_parameters for
 * statement nesting. PushType/PopType and BeforeBlockStatements/AfterBlockStatements must be
 * called in matched pairs, because each pair moves these fields down and back up. Anonymous
 * classes save the block state on oob_stack and receive captured final locals and parameters as
 * extra constructor arguments. Inner classes get a this$0 field and constructor parameter, and
 * array types are built as a generic member access with the element type as their one type
 * argument.
 */
namespace Mono.JSharp
{
    using Mono.CSharp;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public partial class JSharpParser
    {
        /// <summary>
        /// An Invocation here is reported as a missing semicolon (error 1002). Any other expression
        /// gets error 201, which lists the expression kinds allowed as a statement.
        /// </summary>
        private void Error_ExpectingTypeName(Expression expr)
        {
            if (expr is Invocation)
            {
                Report.Error(1002, expr.Location, "Expecting `;'");
                return;
            }
            Report.Error(201, expr.Location, "Only assignment, call, increment, decrement, and new object expressions can be used as a statement");
        }

        /// <summary>
        /// Static, so grammar actions can call it without a parser instance; reports error 631 at
        /// loc.
        /// </summary>
        public static void Error_ParameterModifierNotValid(Location loc)
        {
            Report.Error(631, loc, "The modifiers `ref' and `out' are not valid in this context");
        }

        /// <summary>
        /// Reports error 1003, with "Syntax error, " put in front of msg.
        /// </summary>
        private void syntax_error(Location l, string msg)
        {
            Report.Error(1003, l, "Syntax error, " + msg);
        }

        /// <summary>
        /// Takes a message and discards it, so calls to it have no effect.
        /// </summary>
        private void note(string s)
        {
        }

        /// <summary>
        /// Tokens outside that numeric range are reported with msg alone, under the given error
        /// code.
        /// </summary>
        private static void CheckToken(int error, int yyToken, string msg, Location loc)
        {
            // Only the tokens ABSTRACT and ASSERT get the "is a keyword" suffix. The name comes from
            // yyNames in lower case.
            if ((yyToken >= Token.ABSTRACT) && (yyToken <= Token.ASSERT))
            {
                Report.Error(error, loc, "{0}: `{1}' is a keyword", msg, yyNames[yyToken].ToLower());
            }
            else
            {
                Report.Error(error, loc, msg);
            }
        }

        /// <summary>
        /// Reports error 1041. A token in the ABSTRACT..ASSERT range also gets the keyword name
        /// added by CheckToken.
        /// </summary>
        private void CheckIdentifierToken(int yyToken, Location loc)
        {
            CheckToken(1041, yyToken, "Identifier expected", loc);
        }

        /// <summary>
        /// Tries MemberCore, MemberName, LocatedToken and a boxed Location, in that order. Anything
        /// else, null included, falls back to the lexer's current position, because each `as`
        /// yields null and the `is` test fails.
        /// </summary>
        private Location GetLocation(object obj)
        {
            MemberCore core = obj as MemberCore;
            if (core != null)
            {
                return core.Location;
            }
            MemberName name = obj as MemberName;
            if (name != null)
            {
                return name.Location;
            }
            LocatedToken token = obj as LocatedToken;
            if (token != null)
            {
                return token.Location;
            }
            if (obj is Location)
            {
                return (Location) obj;
            }
            return this.lexer.Location;
        }

        /// <summary>
        /// Exposes the tokenizer the parser reads from.
        /// </summary>
        public Tokenizer Lexer
        {
            get
            {
                return this.lexer;
            }
        }

        /// <summary>
        /// Post-increments the counter. If uniqueNumber is 3, this returns "$$3$" and leaves the
        /// counter at 4, so names differ only within this parser's own counter. The anonymous class
        /// builders below use these names.
        /// </summary>
        public string GetUniqueName()
        {
            return ("$$" + Convert.ToString(this.uniqueNumber++) + "$");
        }

        /// <summary>
        /// Opens a namespace entry nested in the current one; a null name passes null as the
        /// namespace name. The slave decl space and its partial container then become current, so
        /// later type declarations land in this package.
        /// </summary>
        private void DeclarePackage(MemberName name)
        {
            this.current_namespace = new NamespaceEntry(this.current_namespace, this.file, (name != null) ? name.GetName() : null);
            this.current_class = this.current_namespace.SlaveDeclSpace;
            this.current_container = this.current_class.PartialContainer;
            // Adds JavaTypeManager.MemberName_java_lang as a using of the new entry.
            this.current_namespace.Using(JavaTypeManager.MemberName_java_lang, Location.Null);
        }

        /// <summary>
        /// Runs the generated yyparse, with a debug tracer when yacc_verbose_flag is above 1. Any
        /// exception is caught so parsing ends with a report rather than a crash.
        /// </summary>
        public void parse()
        {
            int errors = Report.Errors;
            try
            {
                if (yacc_verbose_flag > 1)
                {
                    this.yyparse(this.lexer, new yydebug.yyDebugSimple());
                }
                else
                {
                    this.yyparse(this.lexer);
                }
                // Reached only when yyparse returns normally; an exception skips the lexer
                // cleanup.
                this.lexer.cleanup();
            }
            catch (Exception exception)
            {
                // If nothing was reported during the failed parse, the generic error -25 is added,
                // so a failure is never silent.
                if (Report.Errors == errors)
                {
                    Report.Error(-25, this.lexer.Location, "Parsing error");
                }
                if (yacc_verbose_flag > 0)
                {
                    Console.WriteLine(exception);
                }
            }
            // Outside the try, so this check runs after both success and failure. If it fails, its
            // exception reaches the caller.
            if (RootContext.ToplevelTypes.NamespaceEntry != null)
            {
                throw new InternalErrorException("who set it?");
            }
        }

        /// <summary>
        /// Pushes parameters, then block, then top block. Nulling both blocks makes the first
        /// member body inside the anonymous class start a fresh ToplevelBlock in
        /// BeforeBlockStatements.
        /// </summary>
        private void start_anonymous_class(Location loc)
        {
            oob_stack.Push(this.current_local_parameters);
            oob_stack.Push(this.current_block);
            oob_stack.Push(this.top_current_block);
            this.top_current_block = null;
            this.current_block = null;
        }

        /// <summary>
        /// Pops in the reverse of the push order. It must run once per start_anonymous_class, with
        /// nothing else left on oob_stack above those three entries, because the pops are matched
        /// by position.
        /// </summary>
        private void end_anonymous_class(Location loc)
        {
            this.top_current_block = (Block) oob_stack.Pop();
            this.current_block = (Block) oob_stack.Pop();
            this.current_local_parameters = (Parameters) oob_stack.Pop();
        }

        /// <summary>
        /// Qualifies the name with the enclosing type if there is one, otherwise with the
        /// namespace, otherwise leaves it as is. Example: class A in package p, outside any type,
        /// becomes MemberName(p, A); in the unnamed package it stays A.
        /// </summary>
        private MemberName MakeName(MemberName class_name)
        {
            Namespace ns = this.current_namespace.NS;
            if (this.current_container.Name.Length != 0)
            {
                return new MemberName(this.current_container.MemberName, class_name);
            }
            if (ns.Name.Length != 0)
            {
                return new MemberName(ns.MemberName, class_name);
            }
            return class_name;
        }

        /// <summary>
        /// Turns the superclass, then each interface, into type expressions, so the superclass
        /// always comes first in the base list. Capacity 4 is only an initial size.
        /// </summary>
        private JavaClass CreateAndPushClass(int mod_flags, MemberName name, MemberName super, ArrayList interfaces, Attributes attrs, Location location)
        {
            ArrayList bases = new ArrayList(4);
            if (super != null)
            {
                bases.Add(super.GetTypeExpression());
            }
            if (interfaces != null)
            {
                foreach (MemberName iface in interfaces)
                {
                    bases.Add(iface.GetTypeExpression());
                }
            }
            return this.CreateAndPushClass(mod_flags, name, bases, attrs, location);
        }

        /// <summary>
        /// has_parent tells the modifier conversion whether the class is nested. The STATIC flag is
        /// passed on separately from the converted modifiers.
        /// </summary>
        private JavaClass CreateAndPushClass(int mod_flags, MemberName name, ArrayList bases, Attributes attrs, Location location)
        {
            bool has_parent = this.current_class.Parent != null;
            int mod = JavaModifiers.ToClassModifier(ref attrs, mod_flags, has_parent, location);
            JavaClass cls = new JavaClass(this.current_namespace, this.current_class, this.MakeName(name), mod, (mod_flags & JavaModifiers.STATIC) != 0, attrs);
            // The class is pushed before its bases are added, so current_class is the new class
            // when AddBasesForPart runs.
            this.PushType(cls, false);
            if ((bases != null) && (bases.Count > 0))
            {
                cls.AddBasesForPart(this.current_class, bases);
            }
            cls.SetParameterInfo(null);
            // For an inner class, builds the qualified type of its enclosing instance and declares
            // a private this$0 field of that type.
            if (cls.IsInner)
            {
                MemberName outer_name = null;
                DeclSpace parent = this.current_class.Parent;
                // Each enclosing type keeps its type arguments, as the this$0 parameter's type does.
                List<DeclSpace> outer_types = new List<DeclSpace>();
                // Stops at the first ancestor whose Parent is null and leaves that ancestor out.
                // Example: for chain C, B, A, X with X.Parent null, the list gets B, A and is
                // reversed to A, B, giving outer_name A.B.
                while (parent.Parent != null)
                {
                    outer_types.Add(parent);
                    parent = parent.Parent;
                }
                outer_types.Reverse();
                foreach (DeclSpace type in outer_types)
                {
                    if (outer_name == null)
                    {
                        outer_name = new MemberName(type.Basename, type.MemberName.TypeArguments, cls.Location);
                        continue;
                    }
                    outer_name = new MemberName(outer_name, type.Basename, type.MemberName.TypeArguments, cls.Location);
                }
                // An empty chain, where the parent itself has a null Parent, leaves outer_name
                // null and is treated as an internal error.
                if (outer_name == null)
                {
                    throw new InternalErrorException();
                }
                ArrayList declarators = new ArrayList();
                VariableDeclarator item = new VariableDeclarator(new LocatedToken(cls.Location, "this$0"));
                declarators.Add(item);
                // DeclareFields adds the field to current_container, which after PushType is the
                // new class's container.
                this.DeclareFields(JavaModifiers.PRIVATE, outer_name.GetTypeExpression(), declarators, null);
            }
            return cls;
        }

        /// <summary>
        /// Unlike classes, has_parent is always false and the interface list goes to
        /// AddBasesForPart as given, without GetTypeExpression conversion.
        /// </summary>
        private void CreateAndPushInterface(int mod_flags, MemberName name, ArrayList interfaces, Attributes attrs, Location location)
        {
            int mod = JavaModifiers.ToClassModifier(ref attrs, mod_flags, false, location);
            Interface container = new Interface(this.current_namespace, this.current_class, this.MakeName(name), mod, attrs);
            this.PushType(container, true);
            this.current_container.AddBasesForPart(this.current_class, interfaces);
            container.SetParameterInfo(null);
        }

        /// <summary>
        /// current_container takes whatever AddTypeContainer returns, while current_class becomes
        /// the declared type itself. PopType later restores both from that type's Parent.
        /// </summary>
        private void PushType(TypeContainer typeContainer, bool isInterface)
        {
            this.current_container = this.current_container.AddTypeContainer(typeContainer);
            this.current_class = typeContainer;
        }

        /// <summary>
        /// Moves back to the parent type and its partial container, and returns the type just
        /// closed. It must be paired with PushType.
        /// </summary>
        private DeclSpace PopType()
        {
            DeclSpace popped = this.current_class;
            this.current_class = this.current_class.Parent;
            this.current_container = this.current_class.PartialContainer;
            return popped;
        }

        /// <summary>
        /// Captured variables are collected before start_anonymous_class clears current_block,
        /// because MakeFinalLocalVars reads that block and current_local_parameters.
        /// </summary>
        private InnerAnonymousClass CreateInnerAnonymousClass(Expression parent_expr, string name, Location loc)
        {
            ArrayList finalLocalVars = this.MakeFinalLocalVars(loc);
            this.start_anonymous_class(loc);
            string uniqueName = this.GetUniqueName();
            return new InnerAnonymousClass(this.current_namespace, this.current_class, name, uniqueName, finalLocalVars, null, loc);
        }

        /// <summary>
        /// Same order as for inner anonymous classes. Here the base type comes as a MemberName and
        /// is turned into a type expression.
        /// </summary>
        private AnonymousClass CreateAnonymousClass(MemberName baseType, Location loc)
        {
            ArrayList finalLocalVars = this.MakeFinalLocalVars(loc);
            this.start_anonymous_class(loc);
            string uniqueName = this.GetUniqueName();
            return new AnonymousClass(this.current_namespace, this.current_class, baseType.GetTypeExpression(), uniqueName, finalLocalVars, null);
        }

        /// <summary>
        /// Collects what an anonymous class captures. First come the final locals of current_block,
        /// in the order of GetKnownVariableNames. Then come the final fixed parameters whose name
        /// matches no known local. A null current_block or current_local_parameters would fail
        /// here.
        /// </summary>
        private ArrayList MakeFinalLocalVars(Location loc)
        {
            ArrayList list = new ArrayList();
            string[] knownVariableNames = this.current_block.GetKnownVariableNames();
            int index = 0;
            int length = knownVariableNames.Length;
            while (index < length)
            {
                string name = knownVariableNames[index];
                LocalInfo localInfo = this.current_block.GetLocalInfo(name);
                if (localInfo.IsFinal)
                {
                    // Each captured local becomes a plain parameter with its declared type and
                    // name, so the anonymous class can receive its value.
                    Parameter local = new Parameter(localInfo.Type, localInfo.Name, Parameter.Modifier.NONE, null, loc);
                    list.Add(local);
                }
                index++;
            }
            Parameter[] fixedParameters = this.current_local_parameters.FixedParameters;
            int paramIndex = 0;
            int paramCount = fixedParameters.Length;
            while (paramIndex < paramCount)
            {
                Parameter parameter = fixedParameters[paramIndex];
                if (parameter.IsFinal)
                {
                    string paramName = parameter.Name;
                    bool shadowed = false;
                    int localIndex = 0;
                    int localCount = knownVariableNames.Length;
                    // Every known local name shadows, final or not. Example: with parameters
                    // (final int a, final int b) and locals final x and plain b, the list is [x,
                    // a].
                    while (localIndex < localCount)
                    {
                        string localName = knownVariableNames[localIndex];
                        if (paramName == localName)
                        {
                            shadowed = true;
                            break;
                        }
                        localIndex++;
                    }
                    if (!shadowed)
                    {
                        list.Add(parameter);
                    }
                }
                paramIndex++;
            }
            return list;
        }

        /// <summary>
        /// Same assembly, with no enclosing-instance argument.
        /// </summary>
        private static ArrayList AssembleArguments(ArrayList finalLocalVars, ArrayList arguments)
        {
            return AssembleArguments(finalLocalVars, null, arguments);
        }

        /// <summary>
        /// The order is enclosing instance, then explicit arguments, then one name reference per
        /// captured variable. Example: parent_expr o, arguments (1, 2) and captures [x, a] give (o,
        /// 1, 2, x, a). The captures must stay in MakeFinalLocalVars order so they match the
        /// class's parameters.
        /// </summary>
        private static ArrayList AssembleArguments(ArrayList finalLocalVars, Expression parent_expr, ArrayList arguments)
        {
            ArrayList list = new ArrayList();
            if (parent_expr != null)
            {
                list.Add(new Argument(parent_expr, Argument.AType.Expression));
            }
            if (arguments != null)
            {
                list.AddRange(arguments);
            }
            if (finalLocalVars != null)
            {
                foreach (Parameter current in finalLocalVars)
                {
                    MemberName name = new MemberName(current.Name);
                    // Refers to the captured variable by its simple name, resolved where the class
                    // is created.
                    Argument item = new Argument(name.GetTypeExpression(), Argument.AType.Expression);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Takes the captures from the class itself so arguments line up with its parameters; the
        /// location is the lexer's current position.
        /// </summary>
        private NewInnerAnonymousClass BuildInnerAnonymousNew(Expression parent_expr, InnerAnonymousClass anonymous_class, ArrayList arguments)
        {
            ArrayList list = AssembleArguments(anonymous_class.FinalLocalVars, parent_expr, arguments);
            return new NewInnerAnonymousClass(anonymous_class, list, this.lexer.Location);
        }

        /// <summary>
        /// Same as the inner variant, but with no enclosing-instance argument.
        /// </summary>
        private NewAnonymousClass BuildAnonymousNew(AnonymousClass anonymous_class, ArrayList arguments)
        {
            ArrayList list = AssembleArguments(anonymous_class.FinalLocalVars, arguments);
            return new NewAnonymousClass(anonymous_class, list, this.lexer.Location);
        }

        /// <summary>
        /// Wraps the base type once per dimension written after the declarator's identifier.
        /// Example: type int with Dimension 2 gives the array wrapper of the array wrapper of int;
        /// 0 returns type unchanged.
        /// </summary>
        private static Expression BuildType(Expression type, IdentifierAndDims iad)
        {
            if (iad.Dimension == 0)
            {
                return type;
            }
            for (int i = 0; i < iad.Dimension; i++)
            {
                type = MakeArrayExpression(type);
            }
            return type;
        }

        /// <summary>
        /// Modifiers are converted once and shared by every declarator. Each declarator applies its
        /// own dimensions, so `int a, b[]` gives an int field and an int-array field.
        /// </summary>
        private void DeclareFields(int mod, Expression type, ArrayList declarators, Attributes attrs)
        {
            int modFlags;
            if (this.current_class is Interface)
            {
                modFlags = JavaModifiers.ToInterfaceFieldModifier(ref attrs, mod, type.Location);
            }
            else
            {
                modFlags = JavaModifiers.ToFieldModifier(ref attrs, mod, type.Location);
            }
            foreach (VariableDeclarator declarator in declarators)
            {
                Expression field_type = BuildType(type, declarator.IdentifierId);
                FieldBase field = null;
                // In an interface every field becomes a Const, which needs an initializer.
                if (this.current_class is Interface)
                {
                    field = new Const(this.current_class, field_type, declarator.Identifier.Value, null, modFlags, attrs, declarator.Identifier.Location);
                }
                else
                {
                    field = new Field(this.current_class, field_type, modFlags, declarator.Identifier.Value, attrs, declarator.Identifier.Location);
                }
                Expression initializer = ExpressionOrArrayListToExpression(declarator, field_type);
                field.Initializer = initializer;
                // A Const without a value is still added after error 145 is reported.
                if ((field is Const) && (initializer == null))
                {
                    Report.Error(145, declarator.Identifier.Location, "A const field requires a value to be provided");
                }
                this.current_container.AddField(field);
            }
        }

        /// <summary>
        /// Uses current_block with isFinal false.
        /// </summary>
        private Block DeclareLocalVariables(Expression type, ArrayList variable_declarators, Location loc)
        {
            return this.DeclareLocalVariables(type, variable_declarators, false, loc);
        }

        /// <summary>
        /// Uses current_block as the target block.
        /// </summary>
        private Block DeclareLocalVariables(Expression type, ArrayList variable_declarators, bool isFinal, Location loc)
        {
            return DeclareLocalVariables(this.current_block, type, variable_declarators, isFinal, loc);
        }

        /// <summary>
        /// Uses isFinal false.
        /// </summary>
        private static Block DeclareLocalVariables(Block block, Expression type, ArrayList variable_declarators, Location loc)
        {
            return DeclareLocalVariables(block, type, variable_declarators, false, loc);
        }

        /// <summary>
        /// Declares all variables first, then appends one assignment per initialized declarator, in
        /// declaration order. Example: `int a = 1, b, c = a;` declares a, b and c, then adds `a =
        /// 1` and `c = a`. A declarator whose AddVariable call returns null gets no assignment. The
        /// caller must use the returned block.
        /// </summary>
        private static Block DeclareLocalVariables(Block block, Expression type, ArrayList variable_declarators, bool isFinal, Location loc)
        {
            Block target;
            ArrayList initialized = null;
            // When block.Used is set, the variables go into a new child block at loc, not into
            // block.
            if (block.Used)
            {
                target = new Block(block, Block.Flags.Unchecked, loc, loc);
            }
            else
            {
                target = block;
            }
            foreach (VariableDeclarator declarator in variable_declarators)
            {
                Expression var_type = BuildType(type, declarator.IdentifierId);
                if (target.AddVariable(var_type, declarator.Identifier.Value, isFinal, declarator.Identifier.Location) != null)
                {
                    if (declarator.ExpressionOrArrayList == null)
                    {
                        continue;
                    }
                    if (initialized == null)
                    {
                        initialized = new ArrayList(4);
                    }
                    initialized.Add(declarator);
                }
            }
            if (initialized == null)
            {
                return target;
            }
            foreach (VariableDeclarator declarator in initialized)
            {
                Expression var_type = BuildType(type, declarator.IdentifierId);
                LocalVariableReference targetExpr = new LocalVariableReference(target, declarator.Identifier.Value, loc);
                Expression initializer = ExpressionOrArrayListToExpression(declarator, var_type);
                Assign assign = new Assign(targetExpr, initializer, declarator.Identifier.Location);
                target.AddStatement(new StatementExpression(assign));
            }
            return target;
        }

        /// <summary>
        /// A brace initializer (an ArrayList) is accepted only when the variable type has the shape
        /// MakeArrayExpression builds: the array wrapper with exactly one type argument. Example:
        /// `int[] x = {1, 2}` gives new &lt;var type&gt;(new int[] {1, 2}). Any other type reports
        /// error 622 and yields a null literal so parsing can go on.
        /// </summary>
        private static Expression ExpressionOrArrayListToExpression(VariableDeclarator decl, Expression varType)
        {
            if (decl.ExpressionOrArrayList is ArrayList)
            {
                MemberAccess access = varType as MemberAccess;
                if ((((access != null) && (access.Identifier == JavaTypeManager.MemberName_JavaArray.Name)) && ((access.Expr is SimpleName) && (((SimpleName) access.Expr).Name == JavaTypeManager.MemberName_JavaArray.Left.Name))) && ((access.TypeArguments != null) && (access.TypeArguments.Count == 1)))
                {
                    // The element type is the single type argument; for int[][] that is the
                    // wrapper of int.
                    Expression type = access.TypeArguments.GetArgument(0);
                    ArrayCreation expr = new ArrayCreation(new ComposedCast(type, "[]", varType.Location), "", (ArrayList) decl.ExpressionOrArrayList, decl.Identifier.Location);
                    ArrayList arguments = new ArrayList();
                    arguments.Add(new Argument(expr));
                    return new New(varType, arguments, varType.Location);
                }
                Report.Error(622, decl.Identifier.Location, "Can only use array initializer expressions to assign to array types. Try using a new expression instead.");
                return new NullLiteral(varType.Location);
            }
            // A plain expression is returned as is, and a missing initializer stays null.
            return (Expression) decl.ExpressionOrArrayList;
        }

        /// <summary>
        /// Applies dims array wrappers; 0 or less returns type unchanged.
        /// </summary>
        private Expression BuildArrayType(Expression type, int dims)
        {
            for (int i = 0; i < dims; i++)
            {
                type = MakeArrayExpression(type);
            }
            return type;
        }

        /// <summary>
        /// dims counts all bracket pairs. The element type gets dims - 1 wrappers, is filled from
        /// init as a C# array, and that array is passed to the constructor of the fully wrapped
        /// type. Example: int with dims 1 gives new &lt;wrapper of int&gt;(new int[] {…}).
        /// </summary>
        private Expression BuildArrayCreation(Expression type, int dims, ArrayList init, Location l)
        {
            type = this.BuildArrayType(type, dims - 1);
            ArrayCreation expr = new ArrayCreation(type, "[]", init, l);
            ArrayList arguments = new ArrayList();
            arguments.Add(new Argument(expr));
            type = MakeArrayExpression(type);
            return new New(type, arguments, l);
        }

        /// <summary>
        /// dims counts only the trailing empty brackets, and an empty dim_exprs list is an internal
        /// error. Example: `new int[2][]` builds two wrappers and passes 2 to the constructor.
        /// </summary>
        private Expression BuildArrayCreation(Expression type, ArrayList dim_exprs, int dims, Location location)
        {
            if (dim_exprs.Count == 0)
            {
                throw new InternalErrorException();
            }
            Expression array_type = this.BuildArrayType(type, dims + dim_exprs.Count);
            if (dim_exprs.Count == 1)
            {
                ArrayList args = new ArrayList(1);
                args.Add(new Argument((Expression) dim_exprs[0], Argument.AType.Expression));
                return new New(array_type, args, location);
            }
            // With several sizes, RuntimeUtil_CreateArray gets typeof of the base type, the
            // trailing empty count, then each size, and its result is cast. Example: `new
            // int[2][3][]` gives (typeof(int), 1, 2, 3) cast to three wrappers.
            ArrayList arguments = new ArrayList();
            arguments.Add(new Argument(new TypeOf(type, location)));
            arguments.Add(new Argument(new IntLiteral(dims, location)));
            foreach (Expression dim in dim_exprs)
            {
                arguments.Add(new Argument(dim));
            }
            Expression expr = new Invocation(JavaTypeManager.RuntimeUtil_CreateArray, arguments);
            return new Cast(array_type, expr);
        }

        /// <summary>
        /// Builds Left.Name&lt;type&gt; from JavaTypeManager.MemberName_JavaArray, with type as the
        /// one type argument, at type's location.
        /// </summary>
        private static Expression MakeArrayExpression(Expression type)
        {
            TypeArguments typeArguments = new TypeArguments(type.Location);
            typeArguments.Add(type);
            return new MemberAccess(JavaTypeManager.MemberName_JavaArray.Left.GetTypeExpression(), JavaTypeManager.MemberName_JavaArray.Name, typeArguments, type.Location);
        }

        /// <summary>
        /// A null list yields the shared empty instance. Otherwise the elements are copied into a
        /// Parameter array, and CopyTo throws InvalidCastException if any element is not a
        /// Parameter.
        /// </summary>
        private static Parameters ToParameters(ArrayList parameterList)
        {
            if (parameterList != null)
            {
                Parameter[] array = new Parameter[parameterList.Count];
                parameterList.CopyTo(array);
                return new Parameters(array);
            }
            return Parameters.EmptyReadOnlyParameters;
        }

        private Constructor BuildConstructor(int mod, MemberName name, ArrayList parameter_list, Attributes attrs)
        {
            bool isDefault = false;
            // A method written without its return type is taken for a constructor.
            if (name.Name != this.current_class.Basename)
            {
                // A mismatched name is reported, but a constructor is still built.
                Report.Error(1520, name.Location, "Class, struct, or interface method must have a return type");
            }
            Class cls = this.current_class as Class;
            // A non-static inner class whose parent is a Class gets this$0, typed as that parent,
            // inserted as its first parameter. A caller's list is changed in place, and the flag
            // passed to Constructor is set.
            if (((cls != null) && cls.IsInner) && ((mod & JavaModifiers.STATIC) == 0))
            {
                Class parent = cls.Parent as Class;
                if (parent != null)
                {
                    isDefault = true;
                    Expression expression = parent.MemberName.GetTypeExpression();
                    Parameter item = new Parameter(expression, "this$0", Parameter.Modifier.NONE, null, name.Location);
                    if (parameter_list == null)
                    {
                        parameter_list = new ArrayList();
                    }
                    parameter_list.Insert(0, item);
                }
            }
            int js_mod = JavaModifiers.ToConstructorModifier(ref attrs, mod, name.Location);
            // Stored so block parsing and MakeFinalLocalVars see the constructor's parameters.
            this.current_local_parameters = ToParameters(parameter_list);
            Constructor constructor = new Constructor(this.current_class, name.Name, js_mod, this.current_local_parameters, null, isDefault, name.Location) {
                OptAttributes = attrs
            };
            this.current_constructor = constructor;
            this.anonymous_host = constructor;
            return constructor;
        }

        /// <summary>
        /// Puts left first, before the listed arguments. Example: left o with arguments (a, b)
        /// gives (o, a, b) for the base constructor call.
        /// </summary>
        private ConstructorBaseInitializer BuildExplicitConstructorArguments(Expression left, ArrayList argument_list, Location loc)
        {
            Argument item = new Argument(left, Argument.AType.Expression);
            ArrayList arguments = new ArrayList();
            arguments.Add(item);
            if (argument_list != null)
            {
                arguments.AddRange(argument_list);
            }
            return new ConstructorBaseInitializer(arguments, loc);
        }

        /// <summary>
        /// Makes the method the anonymous host and makes its parameters current, so blocks and
        /// anonymous classes in its body use md.Parameters.
        /// </summary>
        private Method BuildMethod(Expression type, int mod, MethodDeclarator md, Attributes attrs)
        {
            MemberName member_name = new MemberName(md.Identifier.Value, md.Identifier.Location);
            int modFlags = JavaModifiers.ToMethodModifier(ref attrs, mod, md.Identifier.Location);
            Method method = new Method(this.current_class, null, type, modFlags, false, member_name, md.Parameters, attrs);
            this.anonymous_host = method;
            this.current_local_parameters = md.Parameters;
            return method;
        }

        /// <summary>
        /// Opens a block in one of three ways. After an anonymous method header it opens a
        /// ToplevelBlock registered as an anonymous child of current_block, then resets the flag so
        /// only this block is affected. With no current block, as at the start of a member body, it
        /// opens a ToplevelBlock under top_current_block. Otherwise it nests a plain Block.
        /// </summary>
        public void BeforeBlockStatements(Location location)
        {
            if (this.parsing_anonymous_method)
            {
                this.top_current_block = new ToplevelBlock(this.current_block, this.current_local_parameters, null, location);
                if (this.current_block != null)
                {
                    this.current_block.AddAnonymousChild((ToplevelBlock) this.top_current_block);
                }
                this.current_block = this.top_current_block;
                this.parsing_anonymous_method = false;
            }
            else if (this.current_block == null)
            {
                this.current_block = new ToplevelBlock((ToplevelBlock) this.top_current_block, this.current_local_parameters, location);
                this.top_current_block = this.current_block;
            }
            else
            {
                this.current_block = new Block(this.current_block, location, location);
            }
        }

        /// <summary>
        /// Skips implicit blocks, closes the innermost other block at location and returns it.
        /// Leaving the outermost block clears top_current_block. It must match an earlier opening.
        /// </summary>
        public Block AfterBlockStatements(Location location)
        {
            while (this.current_block.Implicit)
            {
                this.current_block = this.current_block.Parent;
            }
            Block closed = this.current_block;
            this.current_block.SetEndLocation(location);
            this.current_block = this.current_block.Parent;
            if (this.current_block == null)
            {
                this.top_current_block = null;
            }
            return closed;
        }

        /// <summary>
        /// The label statement is added only when AddLabel accepts it, but it is returned either
        /// way.
        /// </summary>
        private LabeledStatement BuildLabeledStatement(string name, Location l)
        {
            LabeledStatement labeled = new LabeledStatement(name, l);
            if (this.current_block.AddLabel(labeled))
            {
                this.current_block.AddStatement(labeled);
            }
            return labeled;
        }

        /// <summary>
        /// Warns (642, level 3) when a branch is the shared EmptyStatement.Value, compared by
        /// reference, as in `if (c);`. A null else branch gives no warning.
        /// </summary>
        private static If BuildIfElseStatement(Expression condExpr, Statement trueStmt, Statement elseStmt, Location l)
        {
            If @if = new If(condExpr, trueStmt, elseStmt, l);
            if (trueStmt == EmptyStatement.Value)
            {
                Report.Warning(642, 3, l, "Possible mistaken empty statement");
            }
            if (elseStmt == EmptyStatement.Value)
            {
                Report.Warning(642, 3, l, "Possible mistaken empty statement");
            }
            return @if;
        }

        /// <summary>
        /// Adds the loop to current_block and closes that block, so the caller must already have
        /// opened it, with any initializer statements inside. The closed block, holding the For, is
        /// returned.
        /// </summary>
        private Block BuildForBlock(Expression expression, Statement for_update, Statement statement, Location location, Location endLocation)
        {
            For @for = new For(null, expression, for_update, this.MakeBlock(statement), location);
            this.current_block.AddStatement(@for);
            return this.AfterBlockStatements(endLocation);
        }

        /// <summary>
        /// A Block is used as is. Any other statement is wrapped in a fresh block opened and closed
        /// at its own location, so loop bodies are always blocks.
        /// </summary>
        private Block MakeBlock(Statement stmt)
        {
            Block block = stmt as Block;
            if (block != null)
            {
                return block;
            }
            this.BeforeBlockStatements(stmt.loc);
            this.current_block.AddStatement(stmt);
            return this.AfterBlockStatements(stmt.loc);
        }

        private While BuildWhile(Expression expr, Statement stmt)
        {
            return new While(expr, this.MakeBlock(stmt), expr.Location);
        }

        private Do BuildDo(Location location, Statement stmt, Expression expr)
        {
            return new Do(this.MakeBlock(stmt), expr, location);
        }

        private Block BuildLabeledStatement(LocatedToken lt, Statement stmt)
        {
            // Opens the block directly rather than through BeforeBlockStatements, then closes it
            // with AfterBlockStatements.
            this.current_block = new Block(this.current_block, lt.Location, this.lexer.Location);
            this.current_block.AddStatement(stmt);
            // The continue label is attached to the statement whatever its kind.
            stmt.AddContinueLabel(LabeledStatement.CreateContinueLabel(lt.Value, lt.Location));
            // The break label is placed after the statement only for those that can hold a `break
            // label` (blocks, loops, if, switch, try and synchronized), so it exits past them.
            if ((stmt is Block) || (stmt is LoopStatement) || (stmt is If) || (stmt is Switch) || (stmt is Try) || (stmt is Lock))
            {
                LabeledStatement break_label = LabeledStatement.CreateBreakLabel(lt.Value, lt.Location);
                if (this.current_block.AddLabel(break_label))
                {
                    this.current_block.AddStatement(break_label);
                }
            }
            return this.AfterBlockStatements(this.lexer.Location);
        }

        /// <summary>
        /// The thrown expression goes through an ExceptionConverter_Wrap call, and the throw
        /// statement throws that call's result.
        /// </summary>
        private static Throw BuildThrow(Expression expr, Location loc)
        {
            ArrayList list = new ArrayList();
            list.Add(new Argument(expr));
            Invocation exception = new Invocation(JavaTypeManager.ExceptionConverter_Wrap, list);
            return new Throw(exception, loc);
        }
    }
}
