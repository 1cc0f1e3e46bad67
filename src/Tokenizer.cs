using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.CSharp;

namespace Mono.JSharp {

// Reads Java source into the parser's tokens. The whole input is buffered so that a `<' can be
// decided (type arguments or less-than) by looking ahead; rows and columns are counted lazily.
public class Tokenizer : yyParser.yyInput {
	static readonly Dictionary<string, int> keywords = new Dictionary<string, int> {
		{ "abstract", Token.ABSTRACT }, { "assert", Token.ASSERT }, { "boolean", Token.BOOL },
		{ "break", Token.BREAK }, { "byte", Token.SBYTE }, { "case", Token.CASE }, { "catch", Token.CATCH },
		{ "char", Token.CHAR }, { "class", Token.CLASS }, { "continue", Token.CONTINUE },
		{ "default", Token.DEFAULT }, { "do", Token.DO }, { "double", Token.DOUBLE }, { "else", Token.ELSE },
		{ "extends", Token.EXTENDS }, { "false", Token.FALSE }, { "final", Token.FINAL },
		{ "finally", Token.FINALLY }, { "float", Token.FLOAT }, { "for", Token.FOR }, { "if", Token.IF },
		{ "implements", Token.IMPLEMENTS }, { "import", Token.IMPORT }, { "instanceof", Token.INSTANCEOF },
		{ "int", Token.INT }, { "interface", Token.INTERFACE }, { "long", Token.LONG },
		{ "native", Token.NATIVE }, { "new", Token.NEW }, { "null", Token.NULL }, { "package", Token.PACKAGE },
		{ "private", Token.PRIVATE }, { "protected", Token.PROTECTED }, { "public", Token.PUBLIC },
		{ "return", Token.RETURN }, { "short", Token.SHORT }, { "static", Token.STATIC },
		{ "super", Token.SUPER }, { "switch", Token.SWITCH }, { "synchronized", Token.SYNCHRONIZED },
		{ "this", Token.THIS }, { "throw", Token.THROW }, { "throws", Token.THROWS },
		{ "transient", Token.TRANSIENT }, { "true", Token.TRUE }, { "try", Token.TRY }, { "void", Token.VOID },
		{ "volatile", Token.VOLATILE }, { "while", Token.WHILE }
	};

	// Matched longest first, so at most four characters are tried.
	static readonly Dictionary<string, int> operators = new Dictionary<string, int> {
		{ "{", Token.OPEN_BRACE }, { "}", Token.CLOSE_BRACE }, { "[", Token.OPEN_BRACKET },
		{ "]", Token.CLOSE_BRACKET }, { "(", Token.OPEN_PARENS }, { ")", Token.CLOSE_PARENS },
		{ ".", Token.DOT }, { ",", Token.COMMA }, { ":", Token.COLON }, { ";", Token.SEMICOLON },
		{ "~", Token.TILDE }, { "+", Token.PLUS }, { "-", Token.MINUS }, { "!", Token.BANG },
		{ "=", Token.ASSIGN }, { "<", Token.OP_LT }, { ">", Token.OP_GT }, { "&", Token.BITWISE_AND },
		{ "|", Token.BITWISE_OR }, { "*", Token.STAR }, { "%", Token.PERCENT }, { "/", Token.DIV },
		{ "^", Token.CARRET }, { "?", Token.INTERR }, { "++", Token.OP_INC }, { "--", Token.OP_DEC },
		{ "<<", Token.OP_SHIFT_LEFT }, { ">>", Token.OP_SHIFT_RIGHT }, { ">>>", Token.OP_SHIFT_RIGHT_UNSIGNED },
		{ "<=", Token.OP_LE }, { ">=", Token.OP_GE }, { "==", Token.OP_EQ }, { "!=", Token.OP_NE },
		{ "&&", Token.OP_AND }, { "||", Token.OP_OR }, { "*=", Token.OP_MULT_ASSIGN },
		{ "/=", Token.OP_DIV_ASSIGN }, { "%=", Token.OP_MOD_ASSIGN }, { "+=", Token.OP_ADD_ASSIGN },
		{ "-=", Token.OP_SUB_ASSIGN }, { "<<=", Token.OP_SHIFT_LEFT_ASSIGN },
		{ ">>=", Token.OP_SHIFT_RIGHT_ASSIGN }, { ">>>=", Token.OP_SHIFT_RIGHT_ASSIGN_UNSIGNED },
		{ "&=", Token.OP_AND_ASSIGN }, { "^=", Token.OP_XOR_ASSIGN }, { "|=", Token.OP_OR_ASSIGN }
	};

	static readonly int [] primitives = {
		Token.BOOL, Token.SBYTE, Token.SHORT, Token.INT, Token.LONG, Token.CHAR, Token.FLOAT, Token.DOUBLE
	};

	TextReader reader;
	string text, file;
	int pos, tok;
	object val;
	Location loc;

	// Where Location was last computed; counting resumes from there.
	int lpos, row = 1, col = 1;

	// Positions of the `<' and `>' characters already known to open and close type arguments.
	readonly HashSet<int> generics = new HashSet<int> ();

	public Tokenizer (TextReader input, string file)
	{
		reader = input;
		text = input.ReadToEnd ();
		this.file = file;
		loc = new Location (file, 1, 1);
	}

	public Location Location {
		get { return loc; }
	}

	public int token ()
	{
		return tok;
	}

	public object value ()
	{
		return val;
	}

	// The input is read already; drop it and the lookahead state, so any later advance () ends.
	public void cleanup ()
	{
		reader?.Dispose ();
		reader = null;
		text = "";
		generics.Clear ();
		tok = Token.EOF;
	}

	public bool advance ()
	{
		if (tok == Token.EOF)
			return false;
		int prev = tok;
		do {
			pos = Skip (pos, true);
			loc = At (pos);
			val = loc;
			tok = pos < text.Length ? Next (prev) : Token.EOF;
		} while (tok < 0);
		// A file without tokens has no EOF token either: it is the empty compilation unit.
		return tok != Token.EOF || prev != 0;
	}

	char Ch (int p)
	{
		return p < text.Length ? text [p] : '\0';
	}

	bool Digit (int p)
	{
		return Ch (p) >= '0' && Ch (p) <= '9';
	}

	Location At (int p)
	{
		if (p < lpos) {
			lpos = 0;
			row = col = 1;
		}
		for (; lpos < p; lpos++) {
			// Java ends a line at LF, CR or CR LF.
			if (text [lpos] == '\n' || text [lpos] == '\r' && Ch (lpos + 1) != '\n') {
				row++;
				col = 1;
			} else {
				col++;
			}
		}
		return new Location (file, row, col);
	}

	void Error (int code, int p, string msg)
	{
		Report.Error (code, At (p), msg);
	}

	// Moves past white space and comments; the lookahead passes report = false.
	int Skip (int p, bool report)
	{
		for (;;) {
			char c = Ch (p);
			if (c == '/' && Ch (p + 1) == '/') {
				p = text.IndexOfAny (new [] { '\n', '\r' }, p);
				if (p < 0)
					return text.Length;
			} else if (c == '/' && Ch (p + 1) == '*') {
				int e = text.IndexOf ("*/", p + 2, StringComparison.Ordinal);
				if (e < 0) {
					if (report)
						Error (1035, text.Length, "End-of-file found, '*/' expected");
					return text.Length;
				}
				p = e + 2;
			} else if (char.IsWhiteSpace (c)) {
				p++;
			} else {
				return p;
			}
		}
	}

	// A \uXXXX escape (any number of u's) at p: its character and e past it, or -1.
	int Unicode (int p, out int e)
	{
		e = p + 1;
		if (Ch (p) != '\\' || Ch (e) != 'u')
			return -1;
		while (Ch (e) == 'u')
			e++;
		int v;
		if (e + 4 > text.Length || !int.TryParse (text.AsSpan (e, 4), NumberStyles.AllowHexSpecifier, null, out v))
			return -1;
		e += 4;
		return v;
	}

	// The identifier or keyword at p, or null; Java allows \u escapes in it.
	string Word (ref int p)
	{
		StringBuilder sb = null;
		for (;;) {
			int e = p + 1, c = Ch (p);
			if (c == '\\')
				c = Unicode (p, out e);
			if (c < 0 || !(char.IsLetter ((char) c) || c == '_' || c == '$' || sb != null && char.IsLetterOrDigit ((char) c)))
				return sb == null ? null : sb.ToString ();
			(sb ??= new StringBuilder ()).Append ((char) c);
			p = e;
		}
	}

	// Returns the token at pos (not at the end) and moves past it; -1 when nothing was read.
	int Next (int prev)
	{
		int p = pos, t;
		char c = text [p];
		string w = Word (ref p);
		if (w != null) {
			pos = p;
			if (!keywords.TryGetValue (w, out t)) {
				val = new LocatedToken (loc, w);
				return Token.IDENTIFIER;
			}
			if (t == Token.DEFAULT && Ch (p = Skip (p, false)) == ':') {
				pos = p + 1;
				return Token.DEFAULT_COLON;
			}
			return t;
		}
		if (Digit (pos) || c == '.' && Digit (pos + 1))
			return Number ();
		if (c == '"' || c == '\'')
			return Quoted (c);
		if (c == '<' && prev == Token.IDENTIFIER && !generics.Contains (pos)) {
			int n = 1;
			while (Ch (p = Skip (p + 1, false)) == ',')
				n++;
			if (Ch (p) == '>') {
				pos = p + 1;
				val = n;
				return Token.GENERIC_DIMENSION;
			}
			TypeArguments (pos);
		}
		if (generics.Contains (pos)) {
			pos++;
			return c == '<' ? Token.OP_GENERICS_LT : Token.OP_GENERICS_GT;
		}
		for (int n = Math.Min (4, text.Length - pos); n > 0; n--) {
			if (operators.TryGetValue (text.Substring (pos, n), out t)) {
				pos += n;
				return t;
			}
		}
		Error (1056, pos++, "Unexpected character `" + c + "'");
		return -1;
	}

	// Decides whether up to the `>' matching the `<' at p only types follow; if so, keeps the
	// positions of the `<'s and `>'s. A `>>' closes two lists, and is a shift when fewer are open.
	void TypeArguments (int p)
	{
		var found = new List<int> { p++ };
		// last: 0 when a type is wanted, 1 after a name, 2 after another end of a type
		int depth = 1, last = 0, q, t;
		while (depth > 0) {
			char c = Ch (q = p = Skip (p, false));
			string w = Word (ref q);
			if (w != null) {
				bool kw = keywords.TryGetValue (w, out t);
				if (last != 0 || kw && Array.IndexOf (primitives, t) < 0)
					return;
				last = kw ? 2 : 1;
				p = q;
			} else if (c == '<' && last == 1) {
				found.Add (p++);
				depth++;
				last = 0;
			} else if (last == 0) {
				return;
			} else if (c == '.' || c == ',') {
				p++;
				last = 0;
			} else if (c == '[' && Ch (q = Skip (p + 1, false)) == ']') {
				p = q + 1;
				last = 2;
			} else if (c == '>') {
				for (; Ch (p) == '>'; depth--)
					found.Add (p++);
				if (depth < 0 || Ch (p) == '=')
					return;
				last = 2;
			} else {
				return;
			}
		}
		generics.UnionWith (found);
	}

	int Number ()
	{
		int p = pos, s = pos, radix = 10;
		ulong v = 0;
		bool big = false, bad;
		if (Ch (p) == '0' && (Ch (p + 1) | 0x20) == 'x') {
			radix = 16;
			s = p += 2;
			while (Uri.IsHexDigit (Ch (p)))
				p++;
		} else {
			while (Digit (p))
				p++;
			int e = p;
			if (Ch (p) == '.')
				for (p++; Digit (p); p++);
			if ((Ch (p) | 0x20) == 'e') {
				p += Ch (p + 1) == '+' || Ch (p + 1) == '-' ? 2 : 1;
				while (Digit (p))
					p++;
			}
			char f = (char) (Ch (p) | 0x20);
			if (p > e || f == 'f' || f == 'd') {
				double d;
				pos = f == 'f' || f == 'd' ? p + 1 : p;
				bool ok = double.TryParse (text.AsSpan (s, p - s), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
				if (!ok || double.IsInfinity (f == 'f' ? (float) d : d)) {
					Report.Error (ok ? 594 : 1013, loc, ok ? "Floating-point constant is outside the range of type `" + (f == 'f' ? "float'" : "double'") : "Invalid number");
					d = 0;
				}
				val = f == 'f' ? new FloatLiteral ((float) d, loc) : new DoubleLiteral (d, loc);
				return Token.LITERAL_DOUBLE;
			}
			if (Ch (s) == '0' && p > s + 1)
				radix = 8;
		}
		bad = p == s;
		for (int i = s; i < p; i++) {
			ulong d = (ulong) Uri.FromHex (text [i]);
			bad |= d >= (ulong) radix;
			big |= v > (ulong.MaxValue - d) / (ulong) radix;
			v = v * (ulong) radix + d;
		}
		bool l = (Ch (p) | 0x20) == 'l';
		pos = l ? p + 1 : p;
		// Hex and octal may use every bit of their type; decimals only up to its largest value.
		ulong max = l ? (radix == 10 ? long.MaxValue : ulong.MaxValue) : (radix == 10 ? int.MaxValue : uint.MaxValue);
		// One past the largest is taken only after a minus, which the grammar's trap_overflow_corner_case sees.
		if (!bad && !big && radix == 10 && v == max + 1) {
			val = l ? new ULongLiteral (v, loc) : new UIntLiteral ((uint) v, loc);
			return Token.LITERAL_INTEGER;
		}
		if (bad || big || v > max) {
			Report.Error (bad ? 1013 : 1021, loc, bad ? "Invalid number" : "Integral constant is too large");
			v = 0;
		}
		val = l ? new LongLiteral ((long) v, loc) : new IntLiteral ((int) v, loc);
		return Token.LITERAL_INTEGER;
	}

	// Reads the escape sequence at the backslash at p and moves past it.
	char Escape (ref int p)
	{
		int s = p++, v;
		char c = Ch (p);
		int i = "btnfr\"'\\".IndexOf (c);
		if (i >= 0) {
			p++;
			return "\b\t\n\f\r\"'\\" [i];
		}
		if (c >= '0' && c <= '7') {
			// Three digits only when the first is 0-3, so the value fits in a byte.
			for (v = 0, i = c <= '3' ? 3 : 2; i > 0 && Ch (p) >= '0' && Ch (p) <= '7'; i--)
				v = v * 8 + text [p++] - '0';
			return (char) v;
		}
		if ((v = Unicode (s, out i)) >= 0) {
			p = i;
			return (char) v;
		}
		// Drop the backslash and keep the character, unless the line ends there.
		Error (1009, s, "Unrecognized escape sequence");
		return c == '\n' || c == '\r' || p >= text.Length ? '\\' : text [p++];
	}

	// A string or character literal; a character literal holds exactly one character.
	int Quoted (char q)
	{
		var sb = new StringBuilder ();
		int p = pos + 1;
		for (char c; (c = Ch (p)) != q; ) {
			if (c == '\n' || c == '\r' || p >= text.Length) {
				Error (1010, p, "Newline in constant");
				break;
			}
			sb.Append (c == '\\' ? Escape (ref p) : text [p++]);
		}
		bool closed = Ch (p) == q;
		pos = closed ? p + 1 : p;
		if (q == '"') {
			val = new StringLiteral (sb.ToString (), loc);
			return Token.LITERAL_STRING;
		}
		if (closed && sb.Length != 1)
			Report.Error (sb.Length == 0 ? 1011 : 1012, loc, sb.Length == 0 ? "Empty character literal" : "Too many characters in character literal");
		val = new CharLiteral (sb.Length > 0 ? sb [0] : '\0', loc);
		return Token.LITERAL_CHARACTER;
	}
}
}
