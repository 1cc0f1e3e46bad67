%token ABSTRACT ASSERT BOOL BREAK CASE CATCH CHAR CLASS CONTINUE DEFAULT DEFAULT_COLON DO
%token DOUBLE ELSE EXTENDS FALSE FINAL FINALLY FLOAT FOR IF IMPLEMENTS IMPORT INSTANCEOF
%token INT INTERFACE LONG NATIVE NEW NULL PACKAGE PRIVATE PROTECTED PUBLIC RETURN SBYTE
%token SHORT STATIC SUPER SWITCH SYNCHRONIZED THIS THROW THROWS TRANSIENT TRUE TRY VOID
%token VOLATILE WHILE
%token IDENTIFIER LITERAL_INTEGER LITERAL_DOUBLE LITERAL_CHARACTER LITERAL_STRING EOF GENERIC_DIMENSION OP_GENERICS_LT OP_GENERICS_GT OPEN_BRACE
%token CLOSE_BRACE OPEN_BRACKET CLOSE_BRACKET OPEN_PARENS CLOSE_PARENS DOT COMMA COLON SEMICOLON TILDE
%token PLUS MINUS BANG ASSIGN OP_LT OP_GT BITWISE_AND BITWISE_OR STAR PERCENT
%token DIV CARRET INTERR OP_INC OP_DEC OP_SHIFT_LEFT OP_SHIFT_RIGHT OP_SHIFT_RIGHT_UNSIGNED OP_LE OP_GE
%token OP_EQ OP_NE OP_AND OP_OR OP_MULT_ASSIGN OP_DIV_ASSIGN OP_MOD_ASSIGN OP_ADD_ASSIGN OP_SUB_ASSIGN OP_SHIFT_LEFT_ASSIGN
%token OP_SHIFT_RIGHT_ASSIGN OP_SHIFT_RIGHT_ASSIGN_UNSIGNED OP_AND_ASSIGN OP_XOR_ASSIGN OP_OR_ASSIGN
%start goal
/* The Java grammar: rule N here is rule N of YYRules.yyRule. genparser.pl turns byacc's output into C#. */
%%
goal
	: compilation_unit
	;

literal
	: LITERAL_INTEGER
	| LITERAL_DOUBLE
	| TRUE			{ $$ = new BoolLiteral (true, (Location) $1); }
	| FALSE			{ $$ = new BoolLiteral (false, (Location) $1); }
	| LITERAL_CHARACTER
	| LITERAL_STRING
	| NULL			{ $$ = new NullLiteral ((Location) $1); }
	;

type
	: primitive_type
	| reference_type
	;

primitive_type
	: integral_type
	| floating_type
	| BOOL			{ $$ = new TypeExpression (typeof (bool), (Location) $1); }
	;

integral_type
	: SBYTE			{ $$ = new TypeExpression (typeof (sbyte), (Location) $1); }
	| SHORT			{ $$ = new TypeExpression (typeof (short), (Location) $1); }
	| INT			{ $$ = new TypeExpression (typeof (int), (Location) $1); }
	| LONG			{ $$ = new TypeExpression (typeof (long), (Location) $1); }
	| CHAR			{ $$ = new TypeExpression (typeof (char), (Location) $1); }
	;

floating_type
	: FLOAT			{ $$ = new TypeExpression (typeof (float), (Location) $1); }
	| DOUBLE		{ $$ = new TypeExpression (typeof (double), (Location) $1); }
	;

reference_type
	: class_or_interface_type	{ $$ = ((MemberName) $1).GetTypeExpression (); }
	| array_type
	;

/* Class and interface types stay MemberNames: CreateAndPushClass and CreateAnonymousClass take them so. */
class_or_interface_type
	: name
	;

class_type
	: class_or_interface_type
	;

interface_type
	: class_or_interface_type
	;

array_type
	: primitive_type dims	{ $$ = BuildArrayType ((Expression) $1, (int) $2); }
	| name dims		{ $$ = BuildArrayType (((MemberName) $1).GetTypeExpression (), (int) $2); }
	;

name
	: simple_name
	| qualified_name
	;

simple_name
	: identifier opt_type_argument_list
	  {
		LocatedToken lt = (LocatedToken) $1;
		$$ = new MemberName (lt.Value, (TypeArguments) $2, lt.Location);
	  }
	;

qualified_name
	: name DOT identifier opt_type_argument_list
	  {
		LocatedToken lt = (LocatedToken) $3;
		$$ = new MemberName ((MemberName) $1, lt.Value, (TypeArguments) $4, lt.Location);
	  }
	;

opt_type_argument_list
	: /* empty */		{ $$ = null; }
	| OP_GENERICS_LT type_arguments OP_GENERICS_GT	{ $$ = $2; }
	| GENERIC_DIMENSION
	  {
		TypeArguments args = new TypeArguments (lexer.Location);
		for (int i = (int) $1; i > 0; i--)
			args.Add (null);
		$$ = args;
	  }
	;

type_arguments
	: type
	  {
		TypeArguments args = new TypeArguments (((Expression) $1).Location);
		args.Add ((Expression) $1);
		$$ = args;
	  }
	| type_arguments COMMA type	{ ((TypeArguments) $1).Add ((Expression) $3); }
	;

identifier
	: IDENTIFIER
	;

opt_EOF
	: /* empty */
	| EOF
	;

compilation_unit
	: /* empty */
	| package_declaration opt_EOF
	| import_declarations opt_EOF
	| type_declarations opt_EOF
	| package_declaration import_declarations opt_EOF
	| package_declaration type_declarations opt_EOF
	| import_declarations type_declarations opt_EOF
	| package_declaration import_declarations type_declarations opt_EOF
	;

import_declarations
	: import_declaration
	| import_declarations import_declaration
	;

type_declarations
	: type_declaration
	| type_declarations type_declaration
	;

package_declaration
	: PACKAGE name SEMICOLON	{ DeclarePackage ((MemberName) $2); }
	| PACKAGE error			{ CheckIdentifierToken (yyToken, GetLocation ($2)); }
	| PACKAGE name error		{ syntax_error (GetLocation ($3), "`;' expected"); }
	;

import_declaration
	: single_type_import_declaration
	| type_import_on_demand_declaration
	;

single_type_import_declaration
	: IMPORT name SEMICOLON
	  {
		MemberName name = (MemberName) $2;
		current_namespace.UsingAlias (name.Name, name, name.Location);
	  }
	| IMPORT error			{ CheckIdentifierToken (yyToken, GetLocation ($2)); }
	| IMPORT name error		{ syntax_error (GetLocation ($3), "`;' or `.*' expected"); }
	;

type_import_on_demand_declaration
	: IMPORT name DOT STAR SEMICOLON
	  {
		MemberName name = (MemberName) $2;
		current_namespace.Using (name, name.Location);
	  }
	| IMPORT name DOT error		{ CheckIdentifierToken (yyToken, GetLocation ($4)); }
	| IMPORT name DOT STAR error	{ syntax_error (GetLocation ($5), "`;' expected"); }
	;

type_declaration
	: class_declaration
	| interface_declaration
	| empty_statement
	| error				{ syntax_error (GetLocation ($1), "class or interface declaration expected"); }
	;

modifiers
	: modifier
	| modifiers modifier		{ $$ = AddModifier ((int) $1, (int) $2); }
	;

modifier
	: PUBLIC		{ $$ = Modifier (JavaModifiers.PUBLIC, $1); }
	| PROTECTED		{ $$ = Modifier (JavaModifiers.PROTECTED, $1); }
	| PRIVATE		{ $$ = Modifier (JavaModifiers.PRIVATE, $1); }
	| FINAL			{ $$ = Modifier (JavaModifiers.FINAL, $1); }
	| ABSTRACT		{ $$ = Modifier (JavaModifiers.ABSTRACT, $1); }
	| STATIC		{ $$ = Modifier (JavaModifiers.STATIC, $1); }
	| NATIVE		{ $$ = Modifier (JavaModifiers.NATIVE, $1); }
	| SYNCHRONIZED		{ $$ = Modifier (JavaModifiers.SYNCHRONIZED, $1); }
	| TRANSIENT		{ $$ = Modifier (JavaModifiers.TRANSIENT, $1); }
	| VOLATILE		{ $$ = Modifier (JavaModifiers.VOLATILE, $1); }
	;

/* StartClass keeps the blocks and the member around a class declared inside a method. */
class_declaration
	: modifiers CLASS simple_name super interfaces
	  {
		$$ = CreateAndPushClass ((int) $1, (MemberName) $3, (MemberName) $4, (ArrayList) $5, null, (Location) $2);
		StartClass ((Location) $2);
	  }
	  class_body			{ EndClass (); $$ = $6; }
	| CLASS simple_name super interfaces
	  {
		$$ = CreateAndPushClass (0, (MemberName) $2, (MemberName) $3, (ArrayList) $4, null, (Location) $1);
		StartClass ((Location) $1);
	  }
	  class_body			{ EndClass (); $$ = $5; }
	| modifiers CLASS error		{ CheckIdentifierToken (yyToken, GetLocation ($3)); }
	| CLASS error			{ CheckIdentifierToken (yyToken, GetLocation ($2)); }
	| CLASS identifier error	{ syntax_error (GetLocation ($3), "`{' expected"); }
	| modifiers CLASS identifier error	{ syntax_error (GetLocation ($4), "`{' expected"); }
	;

super
	: /* empty */			{ $$ = null; }
	| EXTENDS class_type		{ $$ = $2; }
	| EXTENDS class_type error	{ syntax_error (GetLocation ($3), "`{' expected"); $$ = $2; }
	| EXTENDS error			{ syntax_error (GetLocation ($2), "type name expected"); $$ = null; }
	;

interfaces
	: /* empty */			{ $$ = null; }
	| IMPLEMENTS interface_type_list	{ $$ = $2; }
	| IMPLEMENTS error		{ syntax_error (GetLocation ($2), "type name expected"); $$ = null; }
	;

interface_type_list
	: interface_type		{ $$ = List ($1); }
	| interface_type_list COMMA interface_type	{ $$ = Append ($1, $3); }
	| interface_type_list COMMA error	{ syntax_error (GetLocation ($3), "type name expected"); }
	;

class_body
	: OPEN_BRACE CLOSE_BRACE
	| OPEN_BRACE class_body_declarations CLOSE_BRACE
	;

class_body_declarations
	: class_body_declaration
	| class_body_declarations class_body_declaration
	;

class_body_declaration
	: class_member_declaration
	| static_initializer
	| constructor_declaration
	| block				{ current_container.AddInstanceInitializer ((Block) $1); }
	;

class_member_declaration
	: field_declaration
	| method_declaration
	| class_declaration
	| interface_declaration
	| empty_statement
	;

field_declaration
	: type variable_declarators SEMICOLON		{ DeclareFields (0, (Expression) $1, (ArrayList) $2, null); }
	| modifiers type variable_declarators SEMICOLON	{ DeclareFields ((int) $1, (Expression) $2, (ArrayList) $3, null); }
	;

variable_declarators
	: variable_declarator		{ $$ = List ($1); }
	| variable_declarators COMMA variable_declarator	{ $$ = Append ($1, $3); }
	| variable_declarators COMMA error	{ CheckIdentifierToken (yyToken, GetLocation ($3)); }
	;

variable_declarator
	: variable_declarator_id	{ $$ = new VariableDeclarator ((IdentifierAndDims) $1, null); }
	| variable_declarator_id ASSIGN variable_initializer	{ $$ = new VariableDeclarator ((IdentifierAndDims) $1, $3); }
	| variable_declarator_id ASSIGN error
	  {
		$$ = new VariableDeclarator ((IdentifierAndDims) $1, ErrorExpression ($3, "expression expected"));
	  }
	| variable_declarator_id ASSIGN variable_initializer error
	  {
		syntax_error (GetLocation ($4), "`,' or `;' expected");
		$$ = new VariableDeclarator ((IdentifierAndDims) $1, $3);
	  }
	;

variable_declarator_id
	: identifier			{ $$ = new IdentifierAndDims ((LocatedToken) $1, 0); }
	| identifier dims		{ $$ = new IdentifierAndDims ((LocatedToken) $1, (int) $2); }
	;

variable_initializer
	: expression
	| array_initializer
	;

method_declaration
	: method_header method_body	{ EndMethod ((Method) $1, $2); }
	| method_header error		{ syntax_error (GetLocation ($2), "`{' or `;' expected"); EndMethod ((Method) $1, null); }
	;

method_header
	: type method_declarator throws
	  {
		MethodDeclarator md = (MethodDeclarator) $2;
		$$ = BuildMethod (BuildArrayType ((Expression) $1, DimsCount (md)), MethodModifiers (0), md, null);
	  }
	| VOID method_declarator throws	{ $$ = BuildMethod (TypeManager.system_void_expr, MethodModifiers (0), (MethodDeclarator) $2, null); }
	| modifiers type method_declarator throws
	  {
		MethodDeclarator md = (MethodDeclarator) $3;
		$$ = BuildMethod (BuildArrayType ((Expression) $2, DimsCount (md)), MethodModifiers ((int) $1), md, null);
	  }
	| modifiers VOID method_declarator throws	{ $$ = BuildMethod (TypeManager.system_void_expr, MethodModifiers ((int) $1), (MethodDeclarator) $3, null); }
	| type error			{ $$ = ErrorMethod ($2); }
	| modifiers type error		{ $$ = ErrorMethod ($3); }
	| VOID error			{ $$ = ErrorMethod ($2); }
	| modifiers VOID error		{ $$ = ErrorMethod ($3); }
	| modifiers error		{ $$ = ErrorMethod ($2); }
	;

method_declarator
	: identifier OPEN_PARENS CLOSE_PARENS	{ $$ = new MethodDeclarator ((LocatedToken) $1, null); }
	| identifier OPEN_PARENS formal_parameter_list CLOSE_PARENS
	  {
		$$ = new MethodDeclarator ((LocatedToken) $1, ToParameters ((ArrayList) $3));
	  }
	| method_declarator OPEN_BRACKET CLOSE_BRACKET	{ ((MethodDeclarator) $1).Dims += "[]"; }
	| identifier OPEN_PARENS error
	  {
		syntax_error (GetLocation ($3), "`)' expected");
		$$ = new MethodDeclarator ((LocatedToken) $1, null);
	  }
	| method_declarator OPEN_BRACKET error	{ syntax_error (GetLocation ($3), "`]' expected"); }
	;

formal_parameter_list
	: formal_parameter		{ $$ = List ($1); }
	| formal_parameter_list COMMA formal_parameter	{ $$ = Append ($1, $3); }
	;

formal_parameter
	: type variable_declarator_id
	  {
		IdentifierAndDims iad = (IdentifierAndDims) $2;
		$$ = new Parameter (BuildType ((Expression) $1, iad), iad.Identifier.Value, Parameter.Modifier.NONE, null, iad.Identifier.Location);
	  }
	| final type variable_declarator_id
	  {
		IdentifierAndDims iad = (IdentifierAndDims) $3;
		Parameter p = new Parameter (BuildType ((Expression) $2, iad), iad.Identifier.Value, Parameter.Modifier.NONE, null, iad.Identifier.Location);
		p.IsFinal = true;
		$$ = p;
	  }
	| type error
	  {
		$$ = new Parameter ((Expression) $1, ErrorIdentifier ($2).Value, Parameter.Modifier.NONE, null, GetLocation ($2));
	  }
	| final type error
	  {
		$$ = new Parameter ((Expression) $2, ErrorIdentifier ($3).Value, Parameter.Modifier.NONE, null, GetLocation ($3));
	  }
	;

final
	: FINAL
	;

throws
	: /* empty */
	| THROWS class_type_list
	| THROWS error			{ syntax_error (GetLocation ($2), "type name expected"); }
	;

class_type_list
	: class_type
	| class_type_list COMMA class_type
	| class_type_list COMMA error	{ syntax_error (GetLocation ($3), "type name expected"); }
	;

method_body
	: block
	| SEMICOLON			{ $$ = null; }
	;

/* Java's static initializer is the class's static constructor. */
static_initializer
	: static
	  {
		$$ = BuildConstructor (JavaModifiers.STATIC, current_class.MemberName, null, null);
	  }
	  staticable_constructor_body	{ EndMethod ((Constructor) $2, $3); }
	;

static
	: STATIC
	;

constructor_declaration
	: constructor_header constructor_body	{ EndMethod ((Constructor) $1, $2); }
	;

constructor_header
	: simple_name OPEN_PARENS CLOSE_PARENS throws	{ $$ = BuildConstructor (0, (MemberName) $1, null, null); }
	| modifiers simple_name OPEN_PARENS CLOSE_PARENS throws	{ $$ = BuildConstructor (NotStatic ((int) $1), (MemberName) $2, null, null); }
	| simple_name OPEN_PARENS formal_parameter_list CLOSE_PARENS throws
	  {
		$$ = BuildConstructor (0, (MemberName) $1, (ArrayList) $3, null);
	  }
	| modifiers simple_name OPEN_PARENS formal_parameter_list CLOSE_PARENS throws
	  {
		$$ = BuildConstructor (NotStatic ((int) $1), (MemberName) $2, (ArrayList) $4, null);
	  }
	;

constructor_body
	: staticable_constructor_body
	| block_begin explicit_constructor_invocation constructor_block_end	{ $$ = $3; }
	| block_begin explicit_constructor_invocation block_statements constructor_block_end	{ $$ = $4; }
	;

staticable_constructor_body
	: block_begin constructor_block_end	{ $$ = $2; }
	| block_begin block_statements constructor_block_end	{ $$ = $3; }
	;

constructor_block_end
	: block_end
	;

explicit_constructor_invocation
	: THIS OPEN_PARENS CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = new ConstructorThisInitializer (AssembleArguments (null, OuterParameter ((Location) $1), null), (Location) $1);
	  }
	| THIS OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = new ConstructorThisInitializer (AssembleArguments (null, OuterParameter ((Location) $1), (ArrayList) $3), (Location) $1);
	  }
	| SUPER OPEN_PARENS CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = new ConstructorBaseInitializer (null, (Location) $1);
	  }
	| SUPER OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = new ConstructorBaseInitializer ((ArrayList) $3, (Location) $1);
	  }
	| primary DOT SUPER OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = BuildExplicitConstructorArguments ((Expression) $1, (ArrayList) $5, (Location) $3);
	  }
	| primary DOT SUPER OPEN_PARENS CLOSE_PARENS SEMICOLON
	  {
		current_constructor.Initializer = BuildExplicitConstructorArguments ((Expression) $1, null, (Location) $3);
	  }
	;

/* With Java's interface flag, a member interface takes the modifiers of a member class. */
interface_declaration
	: INTERFACE simple_name
	  {
		CreateAndPushInterface (JavaModifiers.INTERFACE, (MemberName) $2, null, null, (Location) $1);
	  }
	  interface_body		{ PopType (); }
	| modifiers INTERFACE simple_name
	  {
		CreateAndPushInterface ((int) $1 | JavaModifiers.INTERFACE, (MemberName) $3, null, null, (Location) $2);
	  }
	  interface_body		{ PopType (); }
	| INTERFACE simple_name extends_interfaces
	  {
		CreateAndPushInterface (JavaModifiers.INTERFACE, (MemberName) $2, (ArrayList) $3, null, (Location) $1);
	  }
	  interface_body		{ PopType (); }
	| modifiers INTERFACE simple_name extends_interfaces
	  {
		CreateAndPushInterface ((int) $1 | JavaModifiers.INTERFACE, (MemberName) $3, (ArrayList) $4, null, (Location) $2);
	  }
	  interface_body		{ PopType (); }
	| INTERFACE identifier error	{ syntax_error (GetLocation ($3), "`{' expected"); }
	| modifiers INTERFACE identifier error	{ syntax_error (GetLocation ($4), "`{' expected"); }
	;

/* An interface's bases go to AddBasesForPart as they are, so they are type expressions here. */
extends_interfaces
	: EXTENDS interface_type	{ $$ = List (((MemberName) $2).GetTypeExpression ()); }
	| extends_interfaces COMMA interface_type	{ $$ = Append ($1, ((MemberName) $3).GetTypeExpression ()); }
	| EXTENDS error			{ syntax_error (GetLocation ($2), "type name expected"); $$ = new ArrayList (); }
	| extends_interfaces COMMA error	{ syntax_error (GetLocation ($3), "type name expected"); }
	;

interface_body
	: OPEN_BRACE CLOSE_BRACE
	| OPEN_BRACE interface_member_declarations CLOSE_BRACE
	;

interface_member_declarations
	: interface_member_declaration
	| interface_member_declarations interface_member_declaration
	;

interface_member_declaration
	: constant_declaration
	| abstract_method_declaration
	| class_declaration
	| interface_declaration
	| empty_statement
	;

constant_declaration
	: field_declaration
	;

abstract_method_declaration
	: method_header SEMICOLON	{ EndMethod ((Method) $1, null); }
	;

array_initializer
	: OPEN_BRACE CLOSE_BRACE	{ $$ = new ArrayList (); }
	| OPEN_BRACE variable_initializers CLOSE_BRACE	{ $$ = $2; }
	| OPEN_BRACE COMMA CLOSE_BRACE	{ $$ = new ArrayList (); }
	| OPEN_BRACE variable_initializers COMMA CLOSE_BRACE	{ $$ = $2; }
	;

variable_initializers
	: variable_initializer		{ $$ = List ($1); }
	| variable_initializers COMMA variable_initializer	{ $$ = Append ($1, $3); }
	;

block
	: block_begin block_end		{ $$ = $2; }
	| block_begin block_statements block_end	{ $$ = $3; }
	;

block_begin
	: OPEN_BRACE			{ BeforeBlockStatements ((Location) $1); }
	;

block_end
	: CLOSE_BRACE			{ $$ = AfterBlockStatements ((Location) $1); }
	;

block_statements
	: block_statement
	| block_statements block_statement
	;

block_statement
	: local_variable_declaration_statement
	| statement			{ current_block.AddStatement ((Statement) $1); }
	| class_declaration
	;

local_variable_declaration_statement
	: local_variable_declaration SEMICOLON
	;

local_variable_declaration
	: type variable_declarators	{ DeclareLocals ($1, $2, false); }
	| final type variable_declarators	{ DeclareLocals ($2, $3, true); }
	;

statement
	: statement_without_trailing_substatement
	| labeled_statement
	| if_then_statement
	| if_then_else_statement
	| while_statement
	| for_statement
	;

statement_nsi
	: statement_without_trailing_substatement
	| labeled_statement_nsi
	| if_then_else_statement_nsi
	| while_statement_nsi
	| for_statement_nsi
	;

statement_without_trailing_substatement
	: block
	| empty_statement
	| expression_statement
	| switch_statement
	| do_statement
	| break_statement
	| continue_statement
	| return_statement
	| synchronized_statement
	| throw_statement
	| try_statement
	| assert_statement
	;

empty_statement
	: SEMICOLON			{ $$ = EmptyStatement.Value; }
	;

label_decl
	: identifier COLON
	;

labeled_statement
	: label_decl statement		{ $$ = BuildLabeledStatement ((LocatedToken) $1, (Statement) $2); }
	;

labeled_statement_nsi
	: label_decl statement_nsi	{ $$ = BuildLabeledStatement ((LocatedToken) $1, (Statement) $2); }
	;

/* A constructor call or a misplaced `super' or `this' call is reported where it stands. */
expression_statement
	: statement_expression SEMICOLON	{ $$ = new StatementExpression ((Expression) $1); }
	| error SEMICOLON		{ $$ = ErrorStatement ($1, "statement expected"); }
	| error OPEN_BRACE		{ $$ = ErrorStatement ($1, "statement expected"); }
	| error CLOSE_BRACE		{ $$ = ErrorStatement ($1, "statement expected"); }
	| SUPER OPEN_PARENS error	{ $$ = ErrorStatement ($3, "`)' expected"); }
	| SUPER OPEN_PARENS CLOSE_PARENS error	{ $$ = ErrorStatement ($1, CallFirst); }
	| SUPER OPEN_PARENS argument_list error	{ $$ = ErrorStatement ($4, "`)' expected"); }
	| SUPER OPEN_PARENS argument_list CLOSE_PARENS error	{ $$ = ErrorStatement ($1, CallFirst); }
	| THIS OPEN_PARENS error	{ $$ = ErrorStatement ($3, "`)' expected"); }
	| THIS OPEN_PARENS CLOSE_PARENS error	{ $$ = ErrorStatement ($1, CallFirst); }
	| THIS OPEN_PARENS argument_list error	{ $$ = ErrorStatement ($4, "`)' expected"); }
	| THIS OPEN_PARENS argument_list CLOSE_PARENS error	{ $$ = ErrorStatement ($1, CallFirst); }
	| name DOT SUPER error		{ $$ = ErrorStatement ($4, "`(' expected"); }
	| name DOT SUPER OPEN_PARENS error	{ $$ = ErrorStatement ($5, "`)' expected"); }
	| name DOT SUPER OPEN_PARENS argument_list error	{ $$ = ErrorStatement ($6, "`)' expected"); }
	| name DOT SUPER OPEN_PARENS argument_list CLOSE_PARENS error	{ $$ = OuterSuper ($1, $5, $3, $7); }
	| name DOT SUPER OPEN_PARENS CLOSE_PARENS error	{ $$ = OuterSuper ($1, null, $3, $6); }
	;

statement_expression
	: assignment
	| pre_increment_expression
	| pre_decrement_expression
	| post_increment_expression
	| post_decrement_expression
	| method_invocation
	| class_instance_creation_expression
	;

if_then_statement
	: IF OPEN_PARENS expression CLOSE_PARENS statement
	  {
		$$ = BuildIfElseStatement ((Expression) $3, (Statement) $5, null, (Location) $1);
	  }
	| IF error			{ $$ = ErrorStatement ($2, "`(' expected"); }
	| IF OPEN_PARENS error		{ $$ = ErrorStatement ($3, "expression expected"); }
	| IF OPEN_PARENS expression error	{ $$ = ErrorStatement ($4, "`)' expected"); }
	;

if_then_else_statement
	: IF OPEN_PARENS expression CLOSE_PARENS statement_nsi ELSE statement
	  {
		$$ = BuildIfElseStatement ((Expression) $3, (Statement) $5, (Statement) $7, (Location) $1);
	  }
	;

if_then_else_statement_nsi
	: IF OPEN_PARENS expression CLOSE_PARENS statement_nsi ELSE statement_nsi
	  {
		$$ = BuildIfElseStatement ((Expression) $3, (Statement) $5, (Statement) $7, (Location) $1);
	  }
	;

switch_statement
	: switch_expression
	  {
		$$ = lexer.Location;
	  }
	  switch_block			{ $$ = new Switch ((Expression) $1, (ArrayList) $3, (Location) $2); }
	;

switch_expression
	: SWITCH OPEN_PARENS expression CLOSE_PARENS	{ $$ = $3; }
	| SWITCH error			{ $$ = ErrorExpression ($2, "`(' expected"); }
	| SWITCH OPEN_PARENS error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| SWITCH OPEN_PARENS expression CLOSE_PARENS error	{ syntax_error (GetLocation ($5), "`{' expected"); $$ = $3; }
	;

/* Labels with no statements after them close the switch with a section of their own. */
switch_block
	: OPEN_BRACE CLOSE_BRACE	{ $$ = new ArrayList (); }
	| OPEN_BRACE switch_labels CLOSE_BRACE	{ $$ = List (new SwitchSection ((ArrayList) $2, new Block (current_block))); }
	| OPEN_BRACE switch_block_statement_groups CLOSE_BRACE	{ $$ = $2; }
	| OPEN_BRACE switch_block_statement_groups switch_labels CLOSE_BRACE
	  {
		$$ = Append ($2, new SwitchSection ((ArrayList) $3, new Block (current_block)));
	  }
	;

switch_block_statement_groups
	: switch_block_statement_group	{ $$ = List ($1); }
	| switch_block_statement_groups switch_block_statement_group	{ $$ = Append ($1, $2); }
	;

switch_block_statement_group
	: switch_labels
	  {
		BeforeBlockStatements (lexer.Location);
	  }
	  block_statements		{ $$ = new SwitchSection ((ArrayList) $1, AfterBlockStatements (lexer.Location)); }
	;

switch_labels
	: switch_label			{ $$ = List ($1); }
	| switch_labels switch_label	{ $$ = Append ($1, $2); }
	;

switch_label
	: CASE constant_expression COLON	{ $$ = new SwitchLabel ((Expression) $2, (Location) $1); }
	| DEFAULT_COLON			{ $$ = new SwitchLabel (null, (Location) $1); }
	| CASE error			{ $$ = new SwitchLabel (ErrorExpression ($2, "expression expected"), (Location) $1); }
	| CASE constant_expression error	{ syntax_error (GetLocation ($3), "`:' expected"); $$ = new SwitchLabel ((Expression) $2, (Location) $1); }
	| DEFAULT error			{ syntax_error (GetLocation ($2), "`:' expected"); $$ = new SwitchLabel (null, (Location) $1); }
	;

while_expression
	: WHILE OPEN_PARENS expression CLOSE_PARENS	{ $$ = $3; }
	;

while_statement
	: while_expression statement	{ $$ = BuildWhile ((Expression) $1, (Statement) $2); }
	| WHILE error			{ $$ = ErrorStatement ($2, "`(' expected"); }
	| WHILE OPEN_PARENS error	{ $$ = ErrorStatement ($3, "expression expected"); }
	| WHILE OPEN_PARENS expression error	{ $$ = ErrorStatement ($4, "`)' expected"); }
	;

while_statement_nsi
	: while_expression statement_nsi	{ $$ = BuildWhile ((Expression) $1, (Statement) $2); }
	;

do_statement_begin
	: DO
	;

do_statement
	: do_statement_begin statement WHILE OPEN_PARENS expression CLOSE_PARENS SEMICOLON
	  {
		$$ = BuildDo ((Location) $1, (Statement) $2, (Expression) $5);
	  }
	;

/* for_header opens the block that holds the initializer and the loop; BuildForBlock closes it. */
for_statement
	: for_begin SEMICOLON expression SEMICOLON for_update CLOSE_PARENS statement
	  {
		$$ = BuildForBlock ((Expression) $3, (Statement) $5, (Statement) $7, (Location) $1, lexer.Location);
	  }
	| for_begin SEMICOLON SEMICOLON for_update CLOSE_PARENS statement
	  {
		$$ = BuildForBlock (null, (Statement) $4, (Statement) $6, (Location) $1, lexer.Location);
	  }
	| for_begin SEMICOLON error	{ $$ = ErrorFor ($3, "expression expected"); }
	| for_begin SEMICOLON expression SEMICOLON error	{ $$ = ErrorFor ($5, "`)' expected"); }
	| for_begin SEMICOLON SEMICOLON error	{ $$ = ErrorFor ($4, "`)' expected"); }
	;

for_statement_nsi
	: for_begin SEMICOLON expression SEMICOLON for_update CLOSE_PARENS statement_nsi
	  {
		$$ = BuildForBlock ((Expression) $3, (Statement) $5, (Statement) $7, (Location) $1, lexer.Location);
	  }
	| for_begin SEMICOLON SEMICOLON for_update CLOSE_PARENS statement_nsi
	  {
		$$ = BuildForBlock (null, (Statement) $4, (Statement) $6, (Location) $1, lexer.Location);
	  }
	;

for_header
	: FOR OPEN_PARENS		{ BeforeBlockStatements ((Location) $1); }
	| FOR error			{ BeforeBlockStatements ((Location) $1); syntax_error (GetLocation ($2), "`(' expected"); }
	| FOR OPEN_PARENS error		{ BeforeBlockStatements ((Location) $1); syntax_error (GetLocation ($3), "`;' expected"); }
	;

for_begin
	: for_header for_init
	;

for_init
	: /* empty */
	| statement_expression_list
	  {
		foreach (Statement s in (ArrayList) $1)
			current_block.AddStatement (s);
	  }
	| local_variable_declaration
	| statement_expression_list error
	  {
		ArrayList list = (ArrayList) $1;
		Error_ExpectingTypeName (((StatementExpression) list [list.Count - 1]).Expr);
	  }
	;

for_update
	: /* empty */			{ $$ = null; }
	| statement_expression_list	{ $$ = new StatementList ((ArrayList) $1, lexer.Location); }
	;

statement_expression_list
	: statement_expression		{ $$ = List (new StatementExpression ((Expression) $1)); }
	| statement_expression_list COMMA statement_expression	{ $$ = Append ($1, new StatementExpression ((Expression) $3)); }
	| statement_expression_list COMMA error	{ syntax_error (GetLocation ($3), "expression expected"); }
	;

/* Labeled break and continue jump to the labels that BuildLabeledStatement places. */
break_statement
	: BREAK SEMICOLON		{ $$ = new Break ((Location) $1); }
	| BREAK identifier SEMICOLON
	  {
		LocatedToken lt = (LocatedToken) $2;
		$$ = BuildGoto (LabeledStatement.CreateBreakLabel (lt.Value, lt.Location));
	  }
	| BREAK error			{ $$ = ErrorStatement ($2, "`;' expected"); }
	| BREAK identifier error	{ $$ = ErrorStatement ($3, "`;' expected"); }
	;

continue_statement
	: CONTINUE SEMICOLON		{ $$ = new Continue ((Location) $1); }
	| CONTINUE identifier SEMICOLON
	  {
		LocatedToken lt = (LocatedToken) $2;
		$$ = BuildGoto (LabeledStatement.CreateContinueLabel (lt.Value, lt.Location));
	  }
	;

return_statement
	: RETURN SEMICOLON		{ $$ = new Return (null, (Location) $1); }
	| RETURN expression SEMICOLON	{ $$ = new Return ((Expression) $2, (Location) $1); }
	| RETURN error			{ $$ = ErrorStatement ($2, "expression expected"); }
	| RETURN expression error	{ $$ = ErrorStatement ($3, "`;' expected"); }
	;

throw_statement
	: THROW expression SEMICOLON	{ $$ = BuildThrow ((Expression) $2, (Location) $1); }
	;

assert_statement
	: ASSERT expression COLON expression SEMICOLON	{ $$ = BuildAssert ((Expression) $2, (Expression) $4, (Location) $1); }
	| ASSERT expression SEMICOLON	{ $$ = BuildAssert ((Expression) $2, null, (Location) $1); }
	| ASSERT error			{ $$ = ErrorStatement ($2, "expression expected"); }
	| ASSERT expression error	{ $$ = ErrorStatement ($3, "`:' or `;' expected"); }
	;

synchronized_statement
	: synchronized OPEN_PARENS expression CLOSE_PARENS block	{ $$ = new Lock ((Expression) $3, (Block) $5, (Location) $1); }
	| synchronized OPEN_PARENS expression CLOSE_PARENS error	{ $$ = ErrorStatement ($5, "`{' expected"); }
	| synchronized error		{ $$ = ErrorStatement ($2, "`(' expected"); }
	| synchronized OPEN_PARENS error CLOSE_PARENS	{ $$ = ErrorStatement ($3, "expression expected"); }
	| synchronized OPEN_PARENS error	{ $$ = ErrorStatement ($3, "expression expected"); }
	;

synchronized
	: SYNCHRONIZED
	;

try_statement
	: TRY block catches		{ $$ = BuildTry ((Block) $2, (ArrayList) $3, null); }
	| TRY block finally		{ $$ = new Try ((Block) $2, null, null, (Block) $3, (Location) $1); }
	| TRY block catches finally	{ $$ = BuildTry ((Block) $2, (ArrayList) $3, (Block) $4); }
	| TRY error			{ $$ = ErrorStatement ($2, "`{' expected"); }
	;

catches
	: catch_clause			{ $$ = List ($1); }
	| catches catch_clause		{ $$ = Append ($1, $2); }
	;

/* The caught variable stands in a block around the catch's own, so that its body sees it. */
catch_clause
	: catch_clause_parameter
	  {
		TypeAndIdentifier ti = (TypeAndIdentifier) $1;
		current_block = new Block (current_block, ti.Identifier.Location, ti.Identifier.Location);
		current_block.AddVariable (ti.Type, ti.Identifier.Value, false, ti.Identifier.Location);
	  }
	  block
	  {
		TypeAndIdentifier ti = (TypeAndIdentifier) $1;
		current_block = current_block.Parent;
		$$ = new Catch (ti.Type, ti.Identifier.Value, (Block) $3, null, ti.Identifier.Location);
	  }
	;

catch_clause_parameter
	: CATCH OPEN_PARENS type identifier CLOSE_PARENS	{ $$ = new TypeAndIdentifier ((Expression) $3, (LocatedToken) $4); }
	| CATCH error			{ $$ = ErrorCatch ($2, "`(' expected"); }
	| CATCH OPEN_PARENS error	{ $$ = ErrorCatch ($3, "type name expected"); }
	| CATCH OPEN_PARENS error CLOSE_PARENS	{ $$ = ErrorCatch ($3, "type name expected"); }
	;

finally
	: FINALLY block			{ $$ = $2; }
	| FINALLY error			{ syntax_error (GetLocation ($2), "`{' expected"); $$ = null; }
	;

primary
	: primary_no_new_array
	| array_creation_uninitialized
	| array_creation_initialized
	;

primary_no_new_array
	: literal
	| THIS				{ $$ = new This ((Location) $1); }
	| OPEN_PARENS expression CLOSE_PARENS	{ $$ = $2; }
	| class_instance_creation_expression
	| field_access
	| method_invocation
	| array_access
	| type_literals
	| name DOT THIS			{ $$ = OuterThis ((MemberName) $1); }
	| OPEN_PARENS expression error	{ syntax_error (GetLocation ($3), "`)' expected"); $$ = $2; }
	| name DOT error		{ $$ = ErrorExpression ($3, "identifier expected"); }
	| primitive_type DOT error	{ $$ = ErrorExpression ($3, "`class' expected"); }
	| VOID DOT error		{ $$ = ErrorExpression ($3, "`class' expected"); }
	;

type_literals
	: name DOT CLASS		{ $$ = BuildGetClass (((MemberName) $1).GetTypeExpression ()); }
	| array_type DOT CLASS		{ $$ = BuildGetClass ((Expression) $1); }
	| primitive_type DOT CLASS	{ $$ = BuildGetClass ((Expression) $1); }
	| VOID DOT CLASS		{ $$ = BuildGetClass (TypeManager.system_void_expr); }
	;

/* `outer.new Inner (...)' hands the outer instance to Inner's this$0 first. */
class_instance_creation_expression
	: NEW class_type OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = new New (((MemberName) $2).GetTypeExpression (), (ArrayList) $4, (Location) $1);
	  }
	| NEW class_type OPEN_PARENS CLOSE_PARENS	{ $$ = new New (((MemberName) $2).GetTypeExpression (), null, (Location) $1); }
	| anonymous_class_creation
	| something_dot_new identifier OPEN_PARENS CLOSE_PARENS
	  {
		$$ = NewInner ((Expression) $1, (LocatedToken) $2, null);
	  }
	| something_dot_new identifier OPEN_PARENS CLOSE_PARENS
	  {
		$$ = Capturing (() => CreateInnerAnonymousClass ((Expression) $1, ((LocatedToken) $2).Value, ((LocatedToken) $2).Location));
	  }
	  {
		PushType ((TypeContainer) $5, false);
	  }
	  {
		SetUpAnonymousClass ((AnonymousClass) $5);
	  }
	  class_body
	  {
		EndClass ();
		$$ = BuildInnerAnonymousNew ((Expression) $1, (InnerAnonymousClass) $5, null);
	  }
	| something_dot_new identifier OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = NewInner ((Expression) $1, (LocatedToken) $2, (ArrayList) $4);
	  }
	| something_dot_new identifier OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = Capturing (() => CreateInnerAnonymousClass ((Expression) $1, ((LocatedToken) $2).Value, ((LocatedToken) $2).Location));
	  }
	  {
		PushType ((TypeContainer) $6, false);
	  }
	  {
		SetUpAnonymousClass ((AnonymousClass) $6);
	  }
	  class_body
	  {
		EndClass ();
		$$ = BuildInnerAnonymousNew ((Expression) $1, (InnerAnonymousClass) $6, (ArrayList) $4);
	  }
	| NEW error SEMICOLON		{ $$ = ErrorExpression ($2, "type name expected"); }
	| NEW class_type error		{ $$ = ErrorExpression ($3, "`(' or `[' expected"); }
	| NEW class_type OPEN_PARENS error	{ $$ = ErrorExpression ($4, "`)' expected"); }
	| NEW class_type OPEN_PARENS argument_list error	{ $$ = ErrorExpression ($5, "`)' expected"); }
	| something_dot_new error	{ $$ = ErrorExpression ($2, "identifier expected"); }
	| something_dot_new identifier error	{ $$ = ErrorExpression ($3, "`(' expected"); }
	;

anonymous_class_creation
	: NEW class_type OPEN_PARENS CLOSE_PARENS
	  {
		$$ = Capturing (() => CreateAnonymousClass ((MemberName) $2, (Location) $1));
	  }
	  {
		PushType ((TypeContainer) $5, false);
	  }
	  {
		SetUpAnonymousClass ((AnonymousClass) $5);
	  }
	  class_body
	  {
		EndClass ();
		$$ = BuildAnonymousNew ((AnonymousClass) $5, null);
	  }
	| NEW class_type OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = Capturing (() => CreateAnonymousClass ((MemberName) $2, (Location) $1));
	  }
	  {
		PushType ((TypeContainer) $6, false);
	  }
	  {
		SetUpAnonymousClass ((AnonymousClass) $6);
	  }
	  class_body
	  {
		EndClass ();
		$$ = BuildAnonymousNew ((AnonymousClass) $6, (ArrayList) $4);
	  }
	;

something_dot_new
	: name DOT NEW			{ $$ = ((MemberName) $1).GetTypeExpression (); }
	| primary DOT NEW
	;

argument_list
	: expression			{ $$ = Arguments ($1); }
	| argument_list COMMA expression	{ $$ = Append ($1, new Argument ((Expression) $3)); }
	| argument_list COMMA error	{ syntax_error (GetLocation ($3), "expression expected"); }
	;

array_creation_uninitialized
	: NEW primitive_type dim_exprs	{ $$ = BuildArrayCreation ((Expression) $2, (ArrayList) $3, 0, (Location) $1); }
	| NEW class_or_interface_type dim_exprs
	  {
		$$ = BuildArrayCreation (((MemberName) $2).GetTypeExpression (), (ArrayList) $3, 0, (Location) $1);
	  }
	| NEW primitive_type dim_exprs dims	{ $$ = BuildArrayCreation ((Expression) $2, (ArrayList) $3, (int) $4, (Location) $1); }
	| NEW class_or_interface_type dim_exprs dims
	  {
		$$ = BuildArrayCreation (((MemberName) $2).GetTypeExpression (), (ArrayList) $3, (int) $4, (Location) $1);
	  }
	| NEW error CLOSE_BRACKET	{ $$ = ErrorExpression ($2, "type name expected"); }
	| NEW error OPEN_BRACKET	{ $$ = ErrorExpression ($2, "type name expected"); }
	;

array_creation_initialized
	: NEW class_or_interface_type dims array_initializer
	  {
		$$ = BuildArrayCreation (((MemberName) $2).GetTypeExpression (), (int) $3, (ArrayList) $4, (Location) $1);
	  }
	| NEW primitive_type dims array_initializer	{ $$ = BuildArrayCreation ((Expression) $2, (int) $3, (ArrayList) $4, (Location) $1); }
	;

dim_exprs
	: dim_expr			{ $$ = List ($1); }
	| dim_exprs dim_expr		{ $$ = Append ($1, $2); }
	;

dim_expr
	: OPEN_BRACKET expression CLOSE_BRACKET	{ $$ = $2; }
	;

dims
	: OPEN_BRACKET CLOSE_BRACKET	{ $$ = 1; }
	| dims OPEN_BRACKET CLOSE_BRACKET	{ $$ = (int) $1 + 1; }
	;

field_access
	: primary DOT identifier	{ $$ = Access ((Expression) $1, $3); }
	| SUPER DOT identifier		{ $$ = new BaseAccess (((LocatedToken) $3).Value, (Location) $1); }
	;

method_invocation
	: name OPEN_PARENS CLOSE_PARENS	{ $$ = new Invocation (((MemberName) $1).GetTypeExpression (), null); }
	| name OPEN_PARENS argument_list CLOSE_PARENS	{ $$ = new Invocation (((MemberName) $1).GetTypeExpression (), (ArrayList) $3); }
	| primary DOT identifier OPEN_PARENS CLOSE_PARENS	{ $$ = new Invocation (Access ((Expression) $1, $3), null); }
	| primary DOT identifier OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = new Invocation (Access ((Expression) $1, $3), (ArrayList) $5);
	  }
	| SUPER DOT identifier OPEN_PARENS CLOSE_PARENS
	  {
		$$ = new Invocation (new BaseAccess (((LocatedToken) $3).Value, (Location) $1), null);
	  }
	| SUPER DOT identifier OPEN_PARENS argument_list CLOSE_PARENS
	  {
		$$ = new Invocation (new BaseAccess (((LocatedToken) $3).Value, (Location) $1), (ArrayList) $5);
	  }
	| SUPER DOT error CLOSE_PARENS	{ $$ = ErrorExpression ($3, "identifier expected"); }
	| SUPER DOT error DOT		{ $$ = ErrorExpression ($3, "identifier expected"); }
	;

array_access
	: name OPEN_BRACKET expression CLOSE_BRACKET
	  {
		$$ = new ElementAccess (((MemberName) $1).GetTypeExpression (), Arguments ($3), (Location) $2);
	  }
	| primary_no_new_array OPEN_BRACKET expression CLOSE_BRACKET	{ $$ = new ElementAccess ((Expression) $1, Arguments ($3), (Location) $2); }
	| array_creation_initialized OPEN_BRACKET expression CLOSE_BRACKET	{ $$ = new ElementAccess ((Expression) $1, Arguments ($3), (Location) $2); }
	| name OPEN_BRACKET error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| name OPEN_BRACKET expression error	{ $$ = ErrorExpression ($4, "`]' expected"); }
	| primary_no_new_array OPEN_BRACKET error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| primary_no_new_array OPEN_BRACKET expression error	{ $$ = ErrorExpression ($4, "`]' expected"); }
	| array_creation_initialized OPEN_BRACKET error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| array_creation_initialized OPEN_BRACKET expression error	{ $$ = ErrorExpression ($4, "`]' expected"); }
	;

postfix_expression
	: primary
	| name				{ $$ = ((MemberName) $1).GetTypeExpression (); }
	| post_increment_expression
	| post_decrement_expression
	;

post_increment_expression
	: postfix_expression OP_INC	{ $$ = new UnaryMutator ("++", true, (Expression) $1, (Location) $2); }
	;

post_decrement_expression
	: postfix_expression OP_DEC	{ $$ = new UnaryMutator ("--", true, (Expression) $1, (Location) $2); }
	;

trap_overflow_corner_case
	: pre_increment_expression
	| pre_decrement_expression
	| PLUS unary_expression		{ $$ = new Unary ("+", (Expression) $2, (Location) $1); }
	| unary_expression_not_plus_minus
	| PLUS error			{ $$ = ErrorExpression ($2, "expression expected"); }
	;

unary_expression
	: trap_overflow_corner_case	{ $$ = TrapOverflow ($1); }
	| MINUS trap_overflow_corner_case	{ $$ = Negate ($2, $1); }
	| MINUS error			{ $$ = ErrorExpression ($2, "expression expected"); }
	;

pre_increment_expression
	: OP_INC unary_expression	{ $$ = new UnaryMutator ("++", false, (Expression) $2, (Location) $1); }
	| OP_INC error			{ $$ = ErrorExpression ($2, "expression expected"); }
	;

pre_decrement_expression
	: OP_DEC unary_expression	{ $$ = new UnaryMutator ("--", false, (Expression) $2, (Location) $1); }
	| OP_DEC error			{ $$ = ErrorExpression ($2, "expression expected"); }
	;

unary_expression_not_plus_minus
	: postfix_expression
	| BANG unary_expression		{ $$ = new Unary ("!", (Expression) $2, (Location) $1); }
	| TILDE unary_expression	{ $$ = new Unary ("~", (Expression) $2, (Location) $1); }
	| cast_expression
	| BANG error			{ $$ = ErrorExpression ($2, "expression expected"); }
	| TILDE error			{ $$ = ErrorExpression ($2, "expression expected"); }
	;

cast_expression
	: OPEN_PARENS primitive_type dims CLOSE_PARENS unary_expression
	  {
		$$ = new Cast (BuildArrayType ((Expression) $2, (int) $3), (Expression) $5, (Location) $1);
	  }
	| OPEN_PARENS primitive_type CLOSE_PARENS unary_expression	{ $$ = new Cast ((Expression) $2, (Expression) $4, (Location) $1); }
	| OPEN_PARENS expression CLOSE_PARENS unary_expression_not_plus_minus
	  {
		$$ = new Cast ((Expression) $2, TrapOverflow ($4), (Location) $1);
	  }
	| OPEN_PARENS name dims CLOSE_PARENS unary_expression_not_plus_minus
	  {
		$$ = new Cast (BuildArrayType (((MemberName) $2).GetTypeExpression (), (int) $3), TrapOverflow ($5), (Location) $1);
	  }
	| OPEN_PARENS primitive_type OPEN_BRACKET error	{ $$ = ErrorExpression ($4, "`]' expected"); }
	| OPEN_PARENS error		{ $$ = ErrorExpression ($2, "expression expected"); }
	| OPEN_PARENS primitive_type dims CLOSE_PARENS error	{ $$ = ErrorExpression ($5, "expression expected"); }
	| OPEN_PARENS primitive_type CLOSE_PARENS error	{ $$ = ErrorExpression ($4, "expression expected"); }
	| OPEN_PARENS name dims CLOSE_PARENS error	{ $$ = ErrorExpression ($5, "expression expected"); }
	;

multiplicative_expression
	: unary_expression
	| multiplicative_expression STAR unary_expression	{ $$ = BuildBinary ("*", $1, $2, $3); }
	| multiplicative_expression DIV unary_expression	{ $$ = BuildBinary ("/", $1, $2, $3); }
	| multiplicative_expression PERCENT unary_expression	{ $$ = BuildBinary ("%", $1, $2, $3); }
	| multiplicative_expression STAR error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| multiplicative_expression DIV error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| multiplicative_expression PERCENT error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

additive_expression
	: multiplicative_expression
	| additive_expression PLUS multiplicative_expression	{ $$ = BuildBinary ("+", $1, $2, $3); }
	| additive_expression MINUS multiplicative_expression	{ $$ = BuildBinary ("-", $1, $2, $3); }
	| additive_expression PLUS error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| additive_expression MINUS error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

shift_expression
	: additive_expression
	| shift_expression OP_SHIFT_LEFT additive_expression	{ $$ = BuildBinary ("<<", $1, $2, $3); }
	| shift_expression OP_SHIFT_RIGHT additive_expression	{ $$ = BuildBinary (">>", $1, $2, $3); }
	| shift_expression OP_SHIFT_RIGHT_UNSIGNED additive_expression	{ $$ = BuildBinary (">>>", $1, $2, $3); }
	| shift_expression OP_SHIFT_LEFT error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| shift_expression OP_SHIFT_RIGHT error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| shift_expression OP_SHIFT_RIGHT_UNSIGNED error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

relational_expression
	: shift_expression
	| relational_expression OP_LT shift_expression	{ $$ = BuildBinary ("<", $1, $2, $3); }
	| relational_expression OP_GT shift_expression	{ $$ = BuildBinary (">", $1, $2, $3); }
	| relational_expression OP_LE shift_expression	{ $$ = BuildBinary ("<=", $1, $2, $3); }
	| relational_expression OP_GE shift_expression	{ $$ = BuildBinary (">=", $1, $2, $3); }
	| relational_expression INSTANCEOF reference_type	{ $$ = new Is ((Expression) $1, (Expression) $3, (Location) $2); }
	| relational_expression OP_LT error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| relational_expression OP_GT error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| relational_expression OP_LE error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| relational_expression OP_GE error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| relational_expression INSTANCEOF error	{ $$ = ErrorExpression ($3, "type name expected"); }
	;

equality_expression
	: relational_expression
	| equality_expression OP_EQ relational_expression	{ $$ = BuildBinary ("==", $1, $2, $3); }
	| equality_expression OP_NE relational_expression	{ $$ = BuildBinary ("!=", $1, $2, $3); }
	| equality_expression OP_EQ error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| equality_expression OP_NE error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

and_expression
	: equality_expression
	| and_expression BITWISE_AND equality_expression	{ $$ = BuildBinary ("&", $1, $2, $3); }
	| and_expression BITWISE_AND error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

exclusive_or_expression
	: and_expression
	| exclusive_or_expression CARRET and_expression	{ $$ = BuildBinary ("^", $1, $2, $3); }
	| exclusive_or_expression CARRET error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

inclusive_or_expression
	: exclusive_or_expression
	| inclusive_or_expression BITWISE_OR exclusive_or_expression	{ $$ = BuildBinary ("|", $1, $2, $3); }
	| inclusive_or_expression BITWISE_OR error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

conditional_and_expression
	: inclusive_or_expression
	| conditional_and_expression OP_AND inclusive_or_expression	{ $$ = BuildBinary ("&&", $1, $2, $3); }
	| conditional_and_expression OP_AND error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

conditional_or_expression
	: conditional_and_expression
	| conditional_or_expression OP_OR conditional_and_expression	{ $$ = BuildBinary ("||", $1, $2, $3); }
	| conditional_or_expression OP_OR error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

conditional_expression
	: conditional_or_expression
	| conditional_or_expression INTERR expression COLON conditional_expression
	  {
		$$ = new Conditional ((Expression) $1, (Expression) $3, (Expression) $5, (Location) $2);
	  }
	| conditional_or_expression INTERR COLON error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| conditional_or_expression INTERR error	{ $$ = ErrorExpression ($3, "expression expected"); }
	| conditional_or_expression INTERR expression COLON error	{ $$ = ErrorExpression ($5, "expression expected"); }
	;

assignment_expression
	: conditional_expression
	| assignment
	;

assignment
	: left_hand_side ASSIGN assignment_expression	{ $$ = new Assign ((Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_MULT_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("*", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_DIV_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("/", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_MOD_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("%", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_ADD_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("+", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_SUB_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("-", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_SHIFT_LEFT_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("<<", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_SHIFT_RIGHT_ASSIGN assignment_expression	{ $$ = new CompoundAssign (">>", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_SHIFT_RIGHT_ASSIGN_UNSIGNED assignment_expression	{ $$ = new CompoundAssign (">>>", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_AND_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("&", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_OR_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("|", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side OP_XOR_ASSIGN assignment_expression	{ $$ = new CompoundAssign ("^", (Expression) $1, (Expression) $3, (Location) $2); }
	| left_hand_side assignment_operator error	{ $$ = ErrorExpression ($3, "expression expected"); }
	;

assignment_operator
	: OP_ADD_ASSIGN
	| OP_SUB_ASSIGN
	| OP_MULT_ASSIGN
	| OP_DIV_ASSIGN
	| OP_MOD_ASSIGN
	| OP_SHIFT_LEFT_ASSIGN
	| OP_SHIFT_RIGHT_ASSIGN
	| OP_SHIFT_RIGHT_ASSIGN_UNSIGNED
	| OP_AND_ASSIGN
	| OP_XOR_ASSIGN
	| OP_OR_ASSIGN
	;

left_hand_side
	: name				{ $$ = ((MemberName) $1).GetTypeExpression (); }
	| field_access
	| array_access
	;

expression
	: assignment_expression
	;

constant_expression
	: expression
	;

%%
