/*
 * Defines small holder types that carry pieces of a declaration from one parsing step to the next,
 * plus a table of grammar rule strings. VariableDeclarator wraps an IdentifierAndDims (a name
 * token and a count of array dimensions) together with an optional initializer object.
 * MethodDeclarator pairs a method name token with its Parameters and an optional dims string.
 * TypeAndIdentifier couples a type Expression with a name token, and YYRules holds the rule text
 * by rule number, with getRule to look one up. The holders share no state and need no call order:
 * each is filled by its constructor and then read through properties, and only Dims and the public
 * fields can change afterwards.
 */
using System;

using Mono.CSharp;

namespace Mono.JSharp
{
	public partial class JSharpParser
	{
		//
		// Represents a single declaration in FieldDeclaration (it can
		// be a simple identifier or a value_assign expression
		//
		public class VariableDeclarator
		{
			/// <summary>
			/// Also returned by the IdentifierId property. Because this field is public,
			/// reassigning it changes what Identifier and Dimension return for this declarator.
			/// </summary>
			public IdentifierAndDims identifierId;
			/// <summary>
			/// Typed as object, so it can hold any initializer value or null, and readers must test
			/// its runtime type before using it. It is null when the declarator was built with the
			/// one-argument constructor.
			/// </summary>
			public object expressionOrArrayList;

			/// <summary>
			/// Builds a declarator with no initializer. It chains to the two-argument constructor
			/// with null, which wraps the token in an IdentifierAndDims with dimension 0. For
			/// example, new VariableDeclarator(tok) ends with Identifier == tok, Dimension == 0 and
			/// ExpressionOrArrayList == null.
			/// </summary>
			public VariableDeclarator (LocatedToken identifier)
				: this (identifier, null)
			{
			}

			/// <summary>
			/// Always wraps the token with a dimension count of 0, so this overload cannot record
			/// brackets written after the name. Callers that need a nonzero count must build the
			/// IdentifierAndDims themselves and use the third constructor.
			/// </summary>
			public VariableDeclarator (LocatedToken identifier, object expressionOrArrayList)
				: this (new IdentifierAndDims (identifier, 0), expressionOrArrayList)
			{
			}

			/// <summary>
			/// Both other constructors end here. It stores both arguments as given and checks
			/// nothing, so a null identifierId is accepted here and fails only later, when
			/// Identifier or Dimension is read.
			/// </summary>
			public VariableDeclarator (IdentifierAndDims identifierId, object expressionOrArrayList)
			{
				this.identifierId = identifierId;
				this.expressionOrArrayList = expressionOrArrayList;
			}

			/// <summary>
			/// Returns the same IdentifierAndDims object the field holds, not a copy. Replacing its
			/// public identifier field through this reference is therefore visible through this
			/// declarator's Identifier property as well.
			/// </summary>
			public IdentifierAndDims IdentifierId {
				get {
					return identifierId;
				}
			}
			
			/// <summary>
			/// Forwards to the wrapped IdentifierAndDims. If identifierId is null, this dereference
			/// throws NullReferenceException.
			/// </summary>
			public LocatedToken Identifier {
				get {
					return identifierId.Identifier;
				}
			}

			/// <summary>
			/// Forwards the wrapped dimension count. It is 0 for every declarator built from a bare
			/// LocatedToken, and it throws NullReferenceException when identifierId is null.
			/// </summary>
			public int Dimension {
				get {
					return identifierId.Dimension;
				}
			}

			/// <summary>
			/// May return null (no initializer); otherwise it returns whatever object was passed to
			/// the constructor or later assigned to the public field.
			/// </summary>
			public object ExpressionOrArrayList {
				get {
					return expressionOrArrayList;
				}
			}
		}

		/// <summary>
		/// Pairs a name token with the number of array dimensions attached to that name. The count
		/// is private and set only by the constructor, while the token is a public field that can
		/// be replaced after construction.
		/// </summary>
		public class IdentifierAndDims
		{
			/// <summary>
			/// Public and writable, so its value can change after construction; the Identifier
			/// property reads this field on each access.
			/// </summary>
			public LocatedToken identifier;
			/// <summary>
			/// There is no range check, so any int, including a negative one, is stored as given.
			/// The VariableDeclarator token overloads always pass 0.
			/// </summary>
			int dimension;

			/// <summary>
			/// Stores both values without validation; a null identifier is kept and returned as
			/// null by Identifier.
			/// </summary>
			public IdentifierAndDims (LocatedToken identifier, int dimension)
			{
				this.identifier = identifier;
				this.dimension = dimension;
			}

			public LocatedToken Identifier {
				get {
					return identifier;
				}
			}

			/// <summary>
			/// Read-only: no member of this class changes the count after the constructor runs.
			/// </summary>
			public int Dimension {
				get {
					return dimension;
				}
			}
		}

		/// <summary>
		/// Collects the name token, the parameter list and an optional dims text for a method
		/// declaration. Unlike IdentifierAndDims, dimension information here is a string, and it is
		/// the only value with a public setter, so it can be filled in or changed after the
		/// declarator exists.
		/// </summary>
		public class MethodDeclarator
		{
			private LocatedToken identifier;
			/// <summary>
			/// Never holds a null that a caller passed in, because the constructor substitutes the
			/// shared empty parameter set.
			/// </summary>
			private Parameters parameters;
			/// <summary>
			/// Null means no dims were given; the two-argument constructor always leaves it null
			/// until the Dims setter is used.
			/// </summary>
			private string dims;

			/// <summary>
			/// Delegates to the three-argument constructor with null dims, so Dims reads null until
			/// it is set.
			/// </summary>
			public MethodDeclarator (Mono.CSharp.LocatedToken identifier, Mono.CSharp.Parameters parameters)
				: this (identifier, parameters, null)
			{
			}

			public MethodDeclarator (LocatedToken identifier, Parameters parameters, string dims)
			{
				this.identifier = identifier;
				// A null parameter list is replaced by Parameters.EmptyReadOnlyParameters, so code
				// that reads Parameters can treat "no parameters" the same way as a list of length
				// zero instead of checking for null. A non-null argument is stored by reference.
				this.parameters = parameters != null ? parameters : Parameters.EmptyReadOnlyParameters;
				this.dims = dims;
			}

			public LocatedToken Identifier {
				get {
					return identifier;
				}
			}

			/// <summary>
			/// Returns either the list given to the constructor or
			/// Parameters.EmptyReadOnlyParameters, never a null that a caller supplied.
			/// </summary>
			public Parameters Parameters {
				get {
					return parameters;
				}
			}

			public string Dims {
				get {
					return dims;
				}

				// Accepts any string, including null, which resets the declarator to the "no dims"
				// state the two-argument constructor produces.
				set {
					dims = value;
				}
			}
		}

		partial class YYRules : MarshalByRefObject
		{
			#pragma warning disable 169
			/// <summary>
			/// Each entry is one grammar production written as "left side : right-side symbols",
			/// and its position is its rule number: "$accept : goal" is 0, "goal :
			/// compilation_unit" is 1, and the alternatives for literal fill 2 to 8. An entry with
			/// nothing after the colon matches empty input, "error" productions handle recovery
			/// after bad input, and "$$N" entries are empty rules marking where an action runs
			/// partway through the rule that follows. The statement_nsi forms exclude an if without
			/// an else, so in if_then_else_statement the branch before ELSE cannot end in an open
			/// if, and each else binds to the nearest if.
			/// </summary>
			public static string [] yyRule = {
				"$accept : goal",
				"goal : compilation_unit",
				"literal : LITERAL_INTEGER",
				"literal : LITERAL_DOUBLE",
				"literal : TRUE",
				"literal : FALSE",
				"literal : LITERAL_CHARACTER",
				"literal : LITERAL_STRING",
				"literal : NULL",
				"type : primitive_type",
				"type : reference_type",
				"primitive_type : integral_type",
				"primitive_type : floating_type",
				"primitive_type : BOOL",
				"integral_type : SBYTE",
				"integral_type : SHORT",
				"integral_type : INT",
				"integral_type : LONG",
				"integral_type : CHAR",
				"floating_type : FLOAT",
				"floating_type : DOUBLE",
				"reference_type : class_or_interface_type",
				"reference_type : array_type",
				"class_or_interface_type : name",
				"class_type : class_or_interface_type",
				"interface_type : class_or_interface_type",
				"array_type : primitive_type dims",
				"array_type : name dims",
				"name : simple_name",
				"name : qualified_name",
				"simple_name : identifier opt_type_argument_list",
				"qualified_name : name DOT identifier opt_type_argument_list",
				"opt_type_argument_list :",
				"opt_type_argument_list : OP_GENERICS_LT type_arguments OP_GENERICS_GT",
				"opt_type_argument_list : GENERIC_DIMENSION",
				"type_arguments : type",
				"type_arguments : type_arguments COMMA type",
				"identifier : IDENTIFIER",
				"opt_EOF :",
				"opt_EOF : EOF",
				"compilation_unit :",
				"compilation_unit : package_declaration opt_EOF",
				"compilation_unit : import_declarations opt_EOF",
				"compilation_unit : type_declarations opt_EOF",
				"compilation_unit : package_declaration import_declarations opt_EOF",
				"compilation_unit : package_declaration type_declarations opt_EOF",
				"compilation_unit : import_declarations type_declarations opt_EOF",
				"compilation_unit : package_declaration import_declarations type_declarations opt_EOF",
				"import_declarations : import_declaration",
				"import_declarations : import_declarations import_declaration",
				"type_declarations : type_declaration",
				"type_declarations : type_declarations type_declaration",
				"package_declaration : PACKAGE name SEMICOLON",
				"package_declaration : PACKAGE error",
				"package_declaration : PACKAGE name error",
				"import_declaration : single_type_import_declaration",
				"import_declaration : type_import_on_demand_declaration",
				"single_type_import_declaration : IMPORT name SEMICOLON",
				"single_type_import_declaration : IMPORT error",
				"single_type_import_declaration : IMPORT name error",
				"type_import_on_demand_declaration : IMPORT name DOT STAR SEMICOLON",
				"type_import_on_demand_declaration : IMPORT name DOT error",
				"type_import_on_demand_declaration : IMPORT name DOT STAR error",
				"type_declaration : class_declaration",
				"type_declaration : interface_declaration",
				"type_declaration : empty_statement",
				"type_declaration : error",
				"modifiers : modifier",
				"modifiers : modifiers modifier",
				"modifier : PUBLIC",
				"modifier : PROTECTED",
				"modifier : PRIVATE",
				"modifier : FINAL",
				"modifier : ABSTRACT",
				"modifier : STATIC",
				"modifier : NATIVE",
				"modifier : SYNCHRONIZED",
				"modifier : TRANSIENT",
				"modifier : VOLATILE",
				"$$1 :",
				"class_declaration : modifiers CLASS simple_name super interfaces $$1 class_body",
				"$$2 :",
				"class_declaration : CLASS simple_name super interfaces $$2 class_body",
				"class_declaration : modifiers CLASS error",
				"class_declaration : CLASS error",
				"class_declaration : CLASS identifier error",
				"class_declaration : modifiers CLASS identifier error",
				"super :",
				"super : EXTENDS class_type",
				"super : EXTENDS class_type error",
				"super : EXTENDS error",
				"interfaces :",
				"interfaces : IMPLEMENTS interface_type_list",
				"interfaces : IMPLEMENTS error",
				"interface_type_list : interface_type",
				"interface_type_list : interface_type_list COMMA interface_type",
				"interface_type_list : interface_type_list COMMA error",
				"class_body : OPEN_BRACE CLOSE_BRACE",
				"class_body : OPEN_BRACE class_body_declarations CLOSE_BRACE",
				"class_body_declarations : class_body_declaration",
				"class_body_declarations : class_body_declarations class_body_declaration",
				"class_body_declaration : class_member_declaration",
				"class_body_declaration : static_initializer",
				"class_body_declaration : constructor_declaration",
				"class_body_declaration : block",
				"class_member_declaration : field_declaration",
				"class_member_declaration : method_declaration",
				"class_member_declaration : class_declaration",
				"class_member_declaration : interface_declaration",
				"class_member_declaration : empty_statement",
				"field_declaration : type variable_declarators SEMICOLON",
				"field_declaration : modifiers type variable_declarators SEMICOLON",
				"variable_declarators : variable_declarator",
				"variable_declarators : variable_declarators COMMA variable_declarator",
				"variable_declarators : variable_declarators COMMA error",
				"variable_declarator : variable_declarator_id",
				"variable_declarator : variable_declarator_id ASSIGN variable_initializer",
				"variable_declarator : variable_declarator_id ASSIGN error",
				"variable_declarator : variable_declarator_id ASSIGN variable_initializer error",
				"variable_declarator_id : identifier",
				"variable_declarator_id : identifier dims",
				"variable_initializer : expression",
				"variable_initializer : array_initializer",
				"method_declaration : method_header method_body",
				"method_declaration : method_header error",
				"method_header : type method_declarator throws",
				"method_header : VOID method_declarator throws",
				"method_header : modifiers type method_declarator throws",
				"method_header : modifiers VOID method_declarator throws",
				"method_header : type error",
				"method_header : modifiers type error",
				"method_header : VOID error",
				"method_header : modifiers VOID error",
				"method_header : modifiers error",
				"method_declarator : identifier OPEN_PARENS CLOSE_PARENS",
				"method_declarator : identifier OPEN_PARENS formal_parameter_list CLOSE_PARENS",
				"method_declarator : method_declarator OPEN_BRACKET CLOSE_BRACKET",
				"method_declarator : identifier OPEN_PARENS error",
				"method_declarator : method_declarator OPEN_BRACKET error",
				"formal_parameter_list : formal_parameter",
				"formal_parameter_list : formal_parameter_list COMMA formal_parameter",
				"formal_parameter : type variable_declarator_id",
				"formal_parameter : final type variable_declarator_id",
				"formal_parameter : type error",
				"formal_parameter : final type error",
				"final : FINAL",
				"throws :",
				"throws : THROWS class_type_list",
				"throws : THROWS error",
				"class_type_list : class_type",
				"class_type_list : class_type_list COMMA class_type",
				"class_type_list : class_type_list COMMA error",
				"method_body : block",
				"method_body : SEMICOLON",
				"$$3 :",
				"static_initializer : static $$3 staticable_constructor_body",
				"static : STATIC",
				"constructor_declaration : constructor_header constructor_body",
				"constructor_header : simple_name OPEN_PARENS CLOSE_PARENS throws",
				"constructor_header : modifiers simple_name OPEN_PARENS CLOSE_PARENS throws",
				"constructor_header : simple_name OPEN_PARENS formal_parameter_list CLOSE_PARENS throws",
				"constructor_header : modifiers simple_name OPEN_PARENS formal_parameter_list CLOSE_PARENS throws",
				"constructor_body : staticable_constructor_body",
				"constructor_body : block_begin explicit_constructor_invocation constructor_block_end",
				"constructor_body : block_begin explicit_constructor_invocation block_statements constructor_block_end",
				"staticable_constructor_body : block_begin constructor_block_end",
				"staticable_constructor_body : block_begin block_statements constructor_block_end",
				"constructor_block_end : block_end",
				"explicit_constructor_invocation : THIS OPEN_PARENS CLOSE_PARENS SEMICOLON",
				"explicit_constructor_invocation : THIS OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON",
				"explicit_constructor_invocation : SUPER OPEN_PARENS CLOSE_PARENS SEMICOLON",
				"explicit_constructor_invocation : SUPER OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON",
				"explicit_constructor_invocation : primary DOT SUPER OPEN_PARENS argument_list CLOSE_PARENS SEMICOLON",
				"explicit_constructor_invocation : primary DOT SUPER OPEN_PARENS CLOSE_PARENS SEMICOLON",
				"$$4 :",
				"interface_declaration : INTERFACE simple_name $$4 interface_body",
				"$$5 :",
				"interface_declaration : modifiers INTERFACE simple_name $$5 interface_body",
				"$$6 :",
				"interface_declaration : INTERFACE simple_name extends_interfaces $$6 interface_body",
				"$$7 :",
				"interface_declaration : modifiers INTERFACE simple_name extends_interfaces $$7 interface_body",
				"interface_declaration : INTERFACE identifier error",
				"interface_declaration : modifiers INTERFACE identifier error",
				"extends_interfaces : EXTENDS interface_type",
				"extends_interfaces : extends_interfaces COMMA interface_type",
				"extends_interfaces : EXTENDS error",
				"extends_interfaces : extends_interfaces COMMA error",
				"interface_body : OPEN_BRACE CLOSE_BRACE",
				"interface_body : OPEN_BRACE interface_member_declarations CLOSE_BRACE",
				"interface_member_declarations : interface_member_declaration",
				"interface_member_declarations : interface_member_declarations interface_member_declaration",
				"interface_member_declaration : constant_declaration",
				"interface_member_declaration : abstract_method_declaration",
				"interface_member_declaration : class_declaration",
				"interface_member_declaration : interface_declaration",
				"interface_member_declaration : empty_statement",
				"constant_declaration : field_declaration",
				"abstract_method_declaration : method_header SEMICOLON",
				"array_initializer : OPEN_BRACE CLOSE_BRACE",
				"array_initializer : OPEN_BRACE variable_initializers CLOSE_BRACE",
				"array_initializer : OPEN_BRACE COMMA CLOSE_BRACE",
				"array_initializer : OPEN_BRACE variable_initializers COMMA CLOSE_BRACE",
				"variable_initializers : variable_initializer",
				"variable_initializers : variable_initializers COMMA variable_initializer",
				"block : block_begin block_end",
				"block : block_begin block_statements block_end",
				"block_begin : OPEN_BRACE",
				"block_end : CLOSE_BRACE",
				"block_statements : block_statement",
				"block_statements : block_statements block_statement",
				"block_statement : local_variable_declaration_statement",
				"block_statement : statement",
				"block_statement : class_declaration",
				"local_variable_declaration_statement : local_variable_declaration SEMICOLON",
				"local_variable_declaration : type variable_declarators",
				"local_variable_declaration : final type variable_declarators",
				"statement : statement_without_trailing_substatement",
				"statement : labeled_statement",
				"statement : if_then_statement",
				"statement : if_then_else_statement",
				"statement : while_statement",
				"statement : for_statement",
				"statement_nsi : statement_without_trailing_substatement",
				"statement_nsi : labeled_statement_nsi",
				"statement_nsi : if_then_else_statement_nsi",
				"statement_nsi : while_statement_nsi",
				"statement_nsi : for_statement_nsi",
				"statement_without_trailing_substatement : block",
				"statement_without_trailing_substatement : empty_statement",
				"statement_without_trailing_substatement : expression_statement",
				"statement_without_trailing_substatement : switch_statement",
				"statement_without_trailing_substatement : do_statement",
				"statement_without_trailing_substatement : break_statement",
				"statement_without_trailing_substatement : continue_statement",
				"statement_without_trailing_substatement : return_statement",
				"statement_without_trailing_substatement : synchronized_statement",
				"statement_without_trailing_substatement : throw_statement",
				"statement_without_trailing_substatement : try_statement",
				"statement_without_trailing_substatement : assert_statement",
				"empty_statement : SEMICOLON",
				"label_decl : identifier COLON",
				"labeled_statement : label_decl statement",
				"labeled_statement_nsi : label_decl statement_nsi",
				"expression_statement : statement_expression SEMICOLON",
				"expression_statement : error SEMICOLON",
				"expression_statement : error OPEN_BRACE",
				"expression_statement : error CLOSE_BRACE",
				"expression_statement : SUPER OPEN_PARENS error",
				"expression_statement : SUPER OPEN_PARENS CLOSE_PARENS error",
				"expression_statement : SUPER OPEN_PARENS argument_list error",
				"expression_statement : SUPER OPEN_PARENS argument_list CLOSE_PARENS error",
				"expression_statement : THIS OPEN_PARENS error",
				"expression_statement : THIS OPEN_PARENS CLOSE_PARENS error",
				"expression_statement : THIS OPEN_PARENS argument_list error",
				"expression_statement : THIS OPEN_PARENS argument_list CLOSE_PARENS error",
				"expression_statement : name DOT SUPER error",
				"expression_statement : name DOT SUPER OPEN_PARENS error",
				"expression_statement : name DOT SUPER OPEN_PARENS argument_list error",
				"expression_statement : name DOT SUPER OPEN_PARENS argument_list CLOSE_PARENS error",
				"expression_statement : name DOT SUPER OPEN_PARENS CLOSE_PARENS error",
				"statement_expression : assignment",
				"statement_expression : pre_increment_expression",
				"statement_expression : pre_decrement_expression",
				"statement_expression : post_increment_expression",
				"statement_expression : post_decrement_expression",
				"statement_expression : method_invocation",
				"statement_expression : class_instance_creation_expression",
				"if_then_statement : IF OPEN_PARENS expression CLOSE_PARENS statement",
				"if_then_statement : IF error",
				"if_then_statement : IF OPEN_PARENS error",
				"if_then_statement : IF OPEN_PARENS expression error",
				"if_then_else_statement : IF OPEN_PARENS expression CLOSE_PARENS statement_nsi ELSE statement",
				"if_then_else_statement_nsi : IF OPEN_PARENS expression CLOSE_PARENS statement_nsi ELSE statement_nsi",
				"$$8 :",
				"switch_statement : switch_expression $$8 switch_block",
				"switch_expression : SWITCH OPEN_PARENS expression CLOSE_PARENS",
				"switch_expression : SWITCH error",
				"switch_expression : SWITCH OPEN_PARENS error",
				"switch_expression : SWITCH OPEN_PARENS expression CLOSE_PARENS error",
				"switch_block : OPEN_BRACE CLOSE_BRACE",
				"switch_block : OPEN_BRACE switch_labels CLOSE_BRACE",
				"switch_block : OPEN_BRACE switch_block_statement_groups CLOSE_BRACE",
				"switch_block : OPEN_BRACE switch_block_statement_groups switch_labels CLOSE_BRACE",
				"switch_block_statement_groups : switch_block_statement_group",
				"switch_block_statement_groups : switch_block_statement_groups switch_block_statement_group",
				"$$9 :",
				"switch_block_statement_group : switch_labels $$9 block_statements",
				"switch_labels : switch_label",
				"switch_labels : switch_labels switch_label",
				"switch_label : CASE constant_expression COLON",
				"switch_label : DEFAULT_COLON",
				"switch_label : CASE error",
				"switch_label : CASE constant_expression error",
				"switch_label : DEFAULT error",
				"while_expression : WHILE OPEN_PARENS expression CLOSE_PARENS",
				"while_statement : while_expression statement",
				"while_statement : WHILE error",
				"while_statement : WHILE OPEN_PARENS error",
				"while_statement : WHILE OPEN_PARENS expression error",
				"while_statement_nsi : while_expression statement_nsi",
				"do_statement_begin : DO",
				"do_statement : do_statement_begin statement WHILE OPEN_PARENS expression CLOSE_PARENS SEMICOLON",
				"for_statement : for_begin SEMICOLON expression SEMICOLON for_update CLOSE_PARENS statement",
				"for_statement : for_begin SEMICOLON SEMICOLON for_update CLOSE_PARENS statement",
				"for_statement : for_begin SEMICOLON error",
				"for_statement : for_begin SEMICOLON expression SEMICOLON error",
				"for_statement : for_begin SEMICOLON SEMICOLON error",
				"for_statement_nsi : for_begin SEMICOLON expression SEMICOLON for_update CLOSE_PARENS statement_nsi",
				"for_statement_nsi : for_begin SEMICOLON SEMICOLON for_update CLOSE_PARENS statement_nsi",
				"for_header : FOR OPEN_PARENS",
				"for_header : FOR error",
				"for_header : FOR OPEN_PARENS error",
				"for_begin : for_header for_init",
				"for_init :",
				"for_init : statement_expression_list",
				"for_init : local_variable_declaration",
				"for_init : statement_expression_list error",
				"for_update :",
				"for_update : statement_expression_list",
				"statement_expression_list : statement_expression",
				"statement_expression_list : statement_expression_list COMMA statement_expression",
				"statement_expression_list : statement_expression_list COMMA error",
				"break_statement : BREAK SEMICOLON",
				"break_statement : BREAK identifier SEMICOLON",
				"break_statement : BREAK error",
				"break_statement : BREAK identifier error",
				"continue_statement : CONTINUE SEMICOLON",
				"continue_statement : CONTINUE identifier SEMICOLON",
				"return_statement : RETURN SEMICOLON",
				"return_statement : RETURN expression SEMICOLON",
				"return_statement : RETURN error",
				"return_statement : RETURN expression error",
				"throw_statement : THROW expression SEMICOLON",
				"assert_statement : ASSERT expression COLON expression SEMICOLON",
				"assert_statement : ASSERT expression SEMICOLON",
				"assert_statement : ASSERT error",
				"assert_statement : ASSERT expression error",
				"synchronized_statement : synchronized OPEN_PARENS expression CLOSE_PARENS block",
				"synchronized_statement : synchronized OPEN_PARENS expression CLOSE_PARENS error",
				"synchronized_statement : synchronized error",
				"synchronized_statement : synchronized OPEN_PARENS error CLOSE_PARENS",
				"synchronized_statement : synchronized OPEN_PARENS error",
				"synchronized : SYNCHRONIZED",
				"try_statement : TRY block catches",
				"try_statement : TRY block finally",
				"try_statement : TRY block catches finally",
				"try_statement : TRY error",
				"catches : catch_clause",
				"catches : catches catch_clause",
				"$$10 :",
				"catch_clause : catch_clause_parameter $$10 block",
				"catch_clause_parameter : CATCH OPEN_PARENS type identifier CLOSE_PARENS",
				"catch_clause_parameter : CATCH error",
				"catch_clause_parameter : CATCH OPEN_PARENS error",
				"catch_clause_parameter : CATCH OPEN_PARENS error CLOSE_PARENS",
				"finally : FINALLY block",
				"finally : FINALLY error",
				"primary : primary_no_new_array",
				"primary : array_creation_uninitialized",
				"primary : array_creation_initialized",
				"primary_no_new_array : literal",
				"primary_no_new_array : THIS",
				"primary_no_new_array : OPEN_PARENS expression CLOSE_PARENS",
				"primary_no_new_array : class_instance_creation_expression",
				"primary_no_new_array : field_access",
				"primary_no_new_array : method_invocation",
				"primary_no_new_array : array_access",
				"primary_no_new_array : type_literals",
				"primary_no_new_array : name DOT THIS",
				"primary_no_new_array : OPEN_PARENS expression error",
				"primary_no_new_array : name DOT error",
				"primary_no_new_array : primitive_type DOT error",
				"primary_no_new_array : VOID DOT error",
				"type_literals : name DOT CLASS",
				"type_literals : array_type DOT CLASS",
				"type_literals : primitive_type DOT CLASS",
				"type_literals : VOID DOT CLASS",
				"class_instance_creation_expression : NEW class_type OPEN_PARENS argument_list CLOSE_PARENS",
				"class_instance_creation_expression : NEW class_type OPEN_PARENS CLOSE_PARENS",
				"class_instance_creation_expression : anonymous_class_creation",
				"class_instance_creation_expression : something_dot_new identifier OPEN_PARENS CLOSE_PARENS",
				"$$11 :",
				"$$12 :",
				"$$13 :",
				"class_instance_creation_expression : something_dot_new identifier OPEN_PARENS CLOSE_PARENS $$11 $$12 $$13 class_body",
				"class_instance_creation_expression : something_dot_new identifier OPEN_PARENS argument_list CLOSE_PARENS",
				"$$14 :",
				"$$15 :",
				"$$16 :",
				"class_instance_creation_expression : something_dot_new identifier OPEN_PARENS argument_list CLOSE_PARENS $$14 $$15 $$16 class_body",
				"class_instance_creation_expression : NEW error SEMICOLON",
				"class_instance_creation_expression : NEW class_type error",
				"class_instance_creation_expression : NEW class_type OPEN_PARENS error",
				"class_instance_creation_expression : NEW class_type OPEN_PARENS argument_list error",
				"class_instance_creation_expression : something_dot_new error",
				"class_instance_creation_expression : something_dot_new identifier error",
				"$$17 :",
				"$$18 :",
				"$$19 :",
				"anonymous_class_creation : NEW class_type OPEN_PARENS CLOSE_PARENS $$17 $$18 $$19 class_body",
				"$$20 :",
				"$$21 :",
				"$$22 :",
				"anonymous_class_creation : NEW class_type OPEN_PARENS argument_list CLOSE_PARENS $$20 $$21 $$22 class_body",
				"something_dot_new : name DOT NEW",
				"something_dot_new : primary DOT NEW",
				"argument_list : expression",
				"argument_list : argument_list COMMA expression",
				"argument_list : argument_list COMMA error",
				"array_creation_uninitialized : NEW primitive_type dim_exprs",
				"array_creation_uninitialized : NEW class_or_interface_type dim_exprs",
				"array_creation_uninitialized : NEW primitive_type dim_exprs dims",
				"array_creation_uninitialized : NEW class_or_interface_type dim_exprs dims",
				"array_creation_uninitialized : NEW error CLOSE_BRACKET",
				"array_creation_uninitialized : NEW error OPEN_BRACKET",
				"array_creation_initialized : NEW class_or_interface_type dims array_initializer",
				"array_creation_initialized : NEW primitive_type dims array_initializer",
				"dim_exprs : dim_expr",
				"dim_exprs : dim_exprs dim_expr",
				"dim_expr : OPEN_BRACKET expression CLOSE_BRACKET",
				"dims : OPEN_BRACKET CLOSE_BRACKET",
				"dims : dims OPEN_BRACKET CLOSE_BRACKET",
				"field_access : primary DOT identifier",
				"field_access : SUPER DOT identifier",
				"method_invocation : name OPEN_PARENS CLOSE_PARENS",
				"method_invocation : name OPEN_PARENS argument_list CLOSE_PARENS",
				"method_invocation : primary DOT identifier OPEN_PARENS CLOSE_PARENS",
				"method_invocation : primary DOT identifier OPEN_PARENS argument_list CLOSE_PARENS",
				"method_invocation : SUPER DOT identifier OPEN_PARENS CLOSE_PARENS",
				"method_invocation : SUPER DOT identifier OPEN_PARENS argument_list CLOSE_PARENS",
				"method_invocation : SUPER DOT error CLOSE_PARENS",
				"method_invocation : SUPER DOT error DOT",
				"array_access : name OPEN_BRACKET expression CLOSE_BRACKET",
				"array_access : primary_no_new_array OPEN_BRACKET expression CLOSE_BRACKET",
				"array_access : array_creation_initialized OPEN_BRACKET expression CLOSE_BRACKET",
				"array_access : name OPEN_BRACKET error",
				"array_access : name OPEN_BRACKET expression error",
				"array_access : primary_no_new_array OPEN_BRACKET error",
				"array_access : primary_no_new_array OPEN_BRACKET expression error",
				"array_access : array_creation_initialized OPEN_BRACKET error",
				"array_access : array_creation_initialized OPEN_BRACKET expression error",
				"postfix_expression : primary",
				"postfix_expression : name",
				"postfix_expression : post_increment_expression",
				"postfix_expression : post_decrement_expression",
				"post_increment_expression : postfix_expression OP_INC",
				"post_decrement_expression : postfix_expression OP_DEC",
				"trap_overflow_corner_case : pre_increment_expression",
				"trap_overflow_corner_case : pre_decrement_expression",
				"trap_overflow_corner_case : PLUS unary_expression",
				"trap_overflow_corner_case : unary_expression_not_plus_minus",
				"trap_overflow_corner_case : PLUS error",
				"unary_expression : trap_overflow_corner_case",
				"unary_expression : MINUS trap_overflow_corner_case",
				"unary_expression : MINUS error",
				"pre_increment_expression : OP_INC unary_expression",
				"pre_increment_expression : OP_INC error",
				"pre_decrement_expression : OP_DEC unary_expression",
				"pre_decrement_expression : OP_DEC error",
				"unary_expression_not_plus_minus : postfix_expression",
				"unary_expression_not_plus_minus : BANG unary_expression",
				"unary_expression_not_plus_minus : TILDE unary_expression",
				"unary_expression_not_plus_minus : cast_expression",
				"unary_expression_not_plus_minus : BANG error",
				"unary_expression_not_plus_minus : TILDE error",
				"cast_expression : OPEN_PARENS primitive_type dims CLOSE_PARENS unary_expression",
				"cast_expression : OPEN_PARENS primitive_type CLOSE_PARENS unary_expression",
				"cast_expression : OPEN_PARENS expression CLOSE_PARENS unary_expression_not_plus_minus",
				"cast_expression : OPEN_PARENS name dims CLOSE_PARENS unary_expression_not_plus_minus",
				"cast_expression : OPEN_PARENS primitive_type OPEN_BRACKET error",
				"cast_expression : OPEN_PARENS error",
				"cast_expression : OPEN_PARENS primitive_type dims CLOSE_PARENS error",
				"cast_expression : OPEN_PARENS primitive_type CLOSE_PARENS error",
				"cast_expression : OPEN_PARENS name dims CLOSE_PARENS error",
				"multiplicative_expression : unary_expression",
				"multiplicative_expression : multiplicative_expression STAR unary_expression",
				"multiplicative_expression : multiplicative_expression DIV unary_expression",
				"multiplicative_expression : multiplicative_expression PERCENT unary_expression",
				"multiplicative_expression : multiplicative_expression STAR error",
				"multiplicative_expression : multiplicative_expression DIV error",
				"multiplicative_expression : multiplicative_expression PERCENT error",
				"additive_expression : multiplicative_expression",
				"additive_expression : additive_expression PLUS multiplicative_expression",
				"additive_expression : additive_expression MINUS multiplicative_expression",
				"additive_expression : additive_expression PLUS error",
				"additive_expression : additive_expression MINUS error",
				"shift_expression : additive_expression",
				"shift_expression : shift_expression OP_SHIFT_LEFT additive_expression",
				"shift_expression : shift_expression OP_SHIFT_RIGHT additive_expression",
				"shift_expression : shift_expression OP_SHIFT_RIGHT_UNSIGNED additive_expression",
				"shift_expression : shift_expression OP_SHIFT_LEFT error",
				"shift_expression : shift_expression OP_SHIFT_RIGHT error",
				"shift_expression : shift_expression OP_SHIFT_RIGHT_UNSIGNED error",
				"relational_expression : shift_expression",
				"relational_expression : relational_expression OP_LT shift_expression",
				"relational_expression : relational_expression OP_GT shift_expression",
				"relational_expression : relational_expression OP_LE shift_expression",
				"relational_expression : relational_expression OP_GE shift_expression",
				"relational_expression : relational_expression INSTANCEOF reference_type",
				"relational_expression : relational_expression OP_LT error",
				"relational_expression : relational_expression OP_GT error",
				"relational_expression : relational_expression OP_LE error",
				"relational_expression : relational_expression OP_GE error",
				"relational_expression : relational_expression INSTANCEOF error",
				"equality_expression : relational_expression",
				"equality_expression : equality_expression OP_EQ relational_expression",
				"equality_expression : equality_expression OP_NE relational_expression",
				"equality_expression : equality_expression OP_EQ error",
				"equality_expression : equality_expression OP_NE error",
				"and_expression : equality_expression",
				"and_expression : and_expression BITWISE_AND equality_expression",
				"and_expression : and_expression BITWISE_AND error",
				"exclusive_or_expression : and_expression",
				"exclusive_or_expression : exclusive_or_expression CARRET and_expression",
				"exclusive_or_expression : exclusive_or_expression CARRET error",
				"inclusive_or_expression : exclusive_or_expression",
				"inclusive_or_expression : inclusive_or_expression BITWISE_OR exclusive_or_expression",
				"inclusive_or_expression : inclusive_or_expression BITWISE_OR error",
				"conditional_and_expression : inclusive_or_expression",
				"conditional_and_expression : conditional_and_expression OP_AND inclusive_or_expression",
				"conditional_and_expression : conditional_and_expression OP_AND error",
				"conditional_or_expression : conditional_and_expression",
				"conditional_or_expression : conditional_or_expression OP_OR conditional_and_expression",
				"conditional_or_expression : conditional_or_expression OP_OR error",
				"conditional_expression : conditional_or_expression",
				"conditional_expression : conditional_or_expression INTERR expression COLON conditional_expression",
				"conditional_expression : conditional_or_expression INTERR COLON error",
				"conditional_expression : conditional_or_expression INTERR error",
				"conditional_expression : conditional_or_expression INTERR expression COLON error",
				"assignment_expression : conditional_expression",
				"assignment_expression : assignment",
				"assignment : left_hand_side ASSIGN assignment_expression",
				"assignment : left_hand_side OP_MULT_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_DIV_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_MOD_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_ADD_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_SUB_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_SHIFT_LEFT_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_SHIFT_RIGHT_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_SHIFT_RIGHT_ASSIGN_UNSIGNED assignment_expression",
				"assignment : left_hand_side OP_AND_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_OR_ASSIGN assignment_expression",
				"assignment : left_hand_side OP_XOR_ASSIGN assignment_expression",
				"assignment : left_hand_side assignment_operator error",
				"assignment_operator : OP_ADD_ASSIGN",
				"assignment_operator : OP_SUB_ASSIGN",
				"assignment_operator : OP_MULT_ASSIGN",
				"assignment_operator : OP_DIV_ASSIGN",
				"assignment_operator : OP_MOD_ASSIGN",
				"assignment_operator : OP_SHIFT_LEFT_ASSIGN",
				"assignment_operator : OP_SHIFT_RIGHT_ASSIGN",
				"assignment_operator : OP_SHIFT_RIGHT_ASSIGN_UNSIGNED",
				"assignment_operator : OP_AND_ASSIGN",
				"assignment_operator : OP_XOR_ASSIGN",
				"assignment_operator : OP_OR_ASSIGN",
				"left_hand_side : name",
				"left_hand_side : field_access",
				"left_hand_side : array_access",
				"expression : assignment_expression",
				"constant_expression : expression",

			};
			#pragma warning restore 169
			/// <summary>
			/// Maps a rule number to its production text. Because the number is only a position in
			/// yyRule, inserting, removing or reordering entries changes the text returned for
			/// every later index.
			/// </summary>
			public static string getRule (int index)
			{
				// No bounds check is made: an index below 0 or at or past yyRule.Length throws
				// IndexOutOfRangeException. For example, getRule(0) returns "$accept : goal" and
				// getRule(2) returns "literal : LITERAL_INTEGER".
				return yyRule [index];
			}
		}

		/// <summary>
		/// A value type, so assigning or passing it copies both fields. The default value has both
		/// Type and Identifier null, and a copy still refers to the same Expression and
		/// LocatedToken objects.
		/// </summary>
		private struct TypeAndIdentifier
		{
			/// <summary>
			/// Public and writable; changing it on a copy does not affect the struct it was copied
			/// from.
			/// </summary>
			public Expression Type;
			public LocatedToken Identifier;

			/// <summary>
			/// Assigns both fields without checks, so null for either argument is stored as given.
			/// </summary>
			public TypeAndIdentifier (Expression type, LocatedToken identifier)
			{
				Type = type;
				Identifier = identifier;
			}
		}
	}
}
