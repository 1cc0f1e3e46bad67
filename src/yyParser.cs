using System;

namespace Mono.JSharp {

public partial class JSharpParser {

	const int yyErrorCode = 256;
	yydebug.yyDebug debug;

	public JSharpParser (Tokenizer lexer, string file)
	{
		this.lexer = lexer;
		this.file = file;
		// Types and imports before any package declaration belong to the unnamed package.
		DeclarePackage (null);
	}

	public object yyparse (yyParser.yyInput yyLex, object yyd)
	{
		debug = (yydebug.yyDebug) yyd;
		try {
			return yyparse (yyLex);
		} finally {
			debug = null;
		}
	}

	string yyname (int token)
	{
		return token >= 0 && token < yyNames.Length && yyNames [token] != null ? yyNames [token] : "illegal-symbol";
	}

	// The LALR loop over byacc's tables, with yacc's error recovery: on an error, pop to a state
	// that shifts the error token, then discard tokens until three in a row are shifted. Beside
	// each symbol stands the parser's state from before it began, which the popping puts back.
	public object yyparse (yyParser.yyInput yyLex)
	{
		int [] states = new int [256];
		object [] vals = new object [256];
		Saved [] saved = new Saved [256];
		int top = 0, state = 0, errorFlag = 0, n;
		yyToken = -1;
		object lval = null;
		for (;;) {
			if ((n = yyDefRed [state]) == 0) {
				Read (yyLex, state, ref lval);
				if (Lookup (yySindex, state, yyToken, out n)) {
					if (debug != null)
						debug.shift (state, yyTable [n], errorFlag - 1);
					state = yyTable [n];
					Push (ref states, ref vals, ref saved, ref top, state, lval, Save ());
					yyToken = -1;
					if (errorFlag > 0)
						errorFlag--;
					continue;
				}
				if (Lookup (yyRindex, state, yyToken, out n)) {
					n = yyTable [n];
				} else if (errorFlag != 3 && !Lookup (yySindex, state, yyErrorCode, out n) && (n = SoleReduction (state)) != 0) {
					// byacc keeps no default reduction in a state that also shifts; taking it when
					// the state has no error rule lets the enclosing construct's error rule take the error.
				} else if (errorFlag == 3) {
					// Still recovering: drop the token that cannot follow.
					if (yyToken == 0)
						throw new yyParser.yyException ("irrecoverable syntax error at end-of-file");
					if (debug != null)
						debug.discard (state, yyToken, yyname (yyToken), lval);
					yyToken = -1;
					continue;
				} else {
					// The grammar's error rules do the reporting, so nothing is said here.
					if (errorFlag == 0 && debug != null)
						debug.error ("syntax error");
					errorFlag = 3;
					int from = top;
					while (!Lookup (yySindex, states [top], yyErrorCode, out n)) {
						if (debug != null)
							debug.pop (states [top]);
						if (--top < 0) {
							if (debug != null)
								debug.reject ();
							throw new yyParser.yyException ("irrecoverable syntax error");
						}
					}
					if (top < from)
						Restore (saved [top + 1]);
					if (debug != null)
						debug.shift (states [top], yyTable [n], 3);
					state = yyTable [n];
					Push (ref states, ref vals, ref saved, ref top, state, lval, Save ());
					continue;
				}
			}
			int len = yyLen [n];
			if (debug != null)
				debug.reduce (state, states [top - len], n, YYRules.getRule (n), len);
			Saved before = len > 0 ? saved [top + 1 - len] : Save ();
			object yyVal = yyAction (n, vals, top, len > 0 ? vals [top + 1 - len] : null);
			top -= len;
			state = states [top];
			int lhs = yyLhs [n];
			if (state == 0 && lhs == 0) {
				if (debug != null)
					debug.shift (0, yyFinal, errorFlag > 0 ? errorFlag : -1);
				state = yyFinal;
				Push (ref states, ref vals, ref saved, ref top, state, yyVal, before);
				Read (yyLex, state, ref lval);
				if (yyToken == 0) {
					if (debug != null)
						debug.accept (yyVal);
					return yyVal;
				}
				continue;
			}
			state = Lookup (yyGindex, lhs, state, out n) ? yyTable [n] : yyDgoto [lhs];
			// A goto shifts no token: as many are left to recover as before.
			if (debug != null)
				debug.shift (states [top], state, errorFlag > 0 ? errorFlag : -1);
			Push (ref states, ref vals, ref saved, ref top, state, yyVal, before);
		}
	}

	// Reads the next token, when none is waiting; 0 is the end of the input.
	void Read (yyParser.yyInput yyLex, int state, ref object lval)
	{
		if (yyToken >= 0)
			return;
		yyToken = yyLex.advance () ? yyLex.token () : 0;
		lval = yyToken > 0 ? yyLex.value () : null;
		if (debug != null)
			debug.lex (state, yyToken, yyname (yyToken), lval);
	}

	// The rule that the state reduces by on every token that it reduces on, or 0.
	static int SoleReduction (int state)
	{
		int rule = 0, n;
		for (int token = 0; token < yyNames.Length; token++) {
			if (!Lookup (yyRindex, state, token, out n))
				continue;
			if (rule != 0 && yyTable [n] != rule)
				return 0;
			rule = yyTable [n];
		}
		return rule;
	}

	static bool Lookup (int [] index, int row, int symbol, out int n)
	{
		n = index [row];
		if (n == 0)
			return false;
		n += symbol;
		return n >= 0 && n < yyTable.Length && yyCheck [n] == symbol;
	}

	static void Push (ref int [] states, ref object [] vals, ref Saved [] saved, ref int top, int state, object val, Saved before)
	{
		if (++top == states.Length) {
			Array.Resize (ref states, top * 2);
			Array.Resize (ref vals, top * 2);
			Array.Resize (ref saved, top * 2);
		}
		states [top] = state;
		vals [top] = val;
		saved [top] = before;
	}
}

namespace yyParser {
	public interface yyInput {
		bool advance ();
		int token ();
		object value ();
	}

	public class yyException : Exception {
		public yyException (string message) : base (message)
		{
		}
	}
}

namespace yydebug {
	public interface yyDebug {
		void lex (int state, int token, string name, object value);
		void shift (int from, int to, int errorFlag);
		void pop (int state);
		void discard (int state, int token, string name, object value);
		void reduce (int from, int to, int rule, string text, int len);
		void accept (object value);
		void error (string message);
		void reject ();
	}

	// Prints each step of the parse to the console.
	public class yyDebugSimple : yyDebug {
		public void lex (int state, int token, string name, object value)
		{
			Console.WriteLine ("lex\tstate " + state + "\treading " + name + "\tvalue " + value);
		}

		public void shift (int from, int to, int errorFlag)
		{
			Console.WriteLine ("shift\tfrom state " + from + " to " + to + (errorFlag >= 0 ? "\t" + errorFlag + " left to recover" : ""));
		}

		public void pop (int state)
		{
			Console.WriteLine ("pop\tstate " + state + "\ton error");
		}

		public void discard (int state, int token, string name, object value)
		{
			Console.WriteLine ("discard\tstate " + state + "\ttoken " + name + "\tvalue " + value);
		}

		public void reduce (int from, int to, int rule, string text, int len)
		{
			Console.WriteLine ("reduce\tstate " + from + "\tuncover " + to + "\trule (" + rule + ") " + text);
		}

		public void accept (object value)
		{
			Console.WriteLine ("accept\tvalue " + value);
		}

		public void error (string message)
		{
			Console.WriteLine ("error\t" + message);
		}

		public void reject ()
		{
			Console.WriteLine ("reject");
		}
	}
}
}
