using System.Collections.Generic;
using System;

/// <summary>
/// A boolean expression tree supporting the following binary operators:
/// &(and), |(or), ~(not). They can be constructed using the following EBNF: 
/// AND = OR {"&" OR}
/// OR = TERM {"|" TERM}
/// TERM = {"~"} (("(" AND ")") | IDENT)
/// instances of BoolExpr are somewhat immutable.
/// </summary>
public abstract class BoolExpr {
	/// <summary>
	/// Prevents a default instance of the <see cref="BoolExpr"/> class from being created.
	/// </summary>
	protected BoolExpr() {}
	
	// Two predicate evaluation functions to match two different ways of storing the environment
	
	/// <summary>
	/// Evaluate this BoolExpr using the specified environment.
	/// </summary>
	/// <param name="env">
	/// resolution environment. Environment resolution is different depending on the
	/// signature of this function and the type of the literals:
	///   - Literal(String)                - map environment variables (strings) to boolean constants using the given map (string -> bool)
	///   - Literal{TEnum}(TEnum)          - map environment variables (strings) to enum flags fo the specified type using the given map or reflection (string -> TEnum)
	/// </param>
	public abstract bool Evaluate(IDictionary<string, bool> env);
	
	/// <summary>
	/// Evaluate this BoolExpr using the specified environment.
	/// </summary>
	/// <param name="env">
	/// Environment. Flags map must be given when the expression is created.
	/// </param>
	public abstract bool Evaluate(ulong env);
	
	/// <summary>
	/// A named literal ('variable')
	/// </summary>
	public class Var : BoolExpr {
		/// <summary>
		/// The variable name
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The corresponding flag for this literal
		/// </summary>
		public ulong Flag { get; set; }
		/// <summary>
		/// Returns the bare name, so Nest never wraps a Var in parentheses.
		/// </summary>
		public override string ToString() {
			return Name;
		}
		
		public override bool Evaluate(IDictionary<string, bool> env) {
			bool res;
			if (env.TryGetValue(Name, out res))
				return res;
			// Evaluating against a string map throws on an unknown name instead of treating it as
			// false.
			throw new Exception("Variable \"" + Name + "\" not found in environment.");
		}
		
		public override bool Evaluate(ulong env) {
			// True when any bit of Flag is set in env; a Var parsed without a flag map has Flag 0
			// and so always evaluates to false here.
			return (env&Flag)!=0;
		}
	}
	
	/// <summary>
	/// A boolean expression negation node
	/// </summary>
	public class Not : BoolExpr {
		/// <summary>
		/// The inner expression this is the negation of
		/// </summary>
		public BoolExpr Inner { get; set; }
		public override string ToString() {
			// Negation of a non-Var is parenthesised, e.g. "~(a | b)"; a bare name prints as "~a".
			return "~" + Nest(Inner);
		}
		
		public override bool Evaluate(IDictionary<string, bool> env) {
			return !Inner.Evaluate(env);
		}
		
		public override bool Evaluate(ulong env) {
			return !Inner.Evaluate(env);
		}
	}
	
	/// <summary>
	/// A boolean expression 'and' node
	/// </summary>
	public class And : BoolExpr {
		/// <summary>
		/// The left part of the expression
		/// </summary>
		public BoolExpr Left { get; set; }
		/// <summary>
		/// The right part of the expression
		/// </summary>
		public BoolExpr Right { get; set; }
		public override string ToString() {
			return Nest(Left) + " & " + Nest(Right);
		}
		
		public override bool Evaluate(IDictionary<string, bool> env) {
			// Short-circuits: Right is not evaluated, and cannot throw for a missing variable,
			// when Left is false.
			return Left.Evaluate(env) && Right.Evaluate(env);
		}
		
		public override bool Evaluate(ulong env) {
			return Left.Evaluate(env) && Right.Evaluate(env);
		}
	}
	
	/// <summary>
	/// A boolean expression 'or' node
	/// </summary>
	public class Or : BoolExpr {
		/// <summary>
		/// The left part of the expression
		/// </summary>
		public BoolExpr Left { get; set; }
		/// <summary>
		/// The right part of the expression
		/// </summary>
		public BoolExpr Right { get; set; }
		public override string ToString() {
			return Nest(Left) + " | " + Nest(Right);
		}
		
		public override bool Evaluate(IDictionary<string, bool> env) {
			// Short-circuits: Right is skipped when Left is already true.
			return Left.Evaluate(env) || Right.Evaluate(env);
		}
		
		public override bool Evaluate(ulong env) {
			return Left.Evaluate(env) || Right.Evaluate(env);
		}
	}
	
	/// <summary>
	/// Utility function to nest and expression
	/// </summary>
	/// <param name="e">
	/// The expression to be nested
	/// </param>
	protected static string Nest(BoolExpr e) {
		// Only names are left unwrapped; every compound subexpression gets parentheses, so the
		// printed string reparses to the same tree.
		if (e is Var) {
			return e.ToString();
		}
		return "(" + e.ToString() + ")";
	}
	
	//----------------- PARSING -----------------
	// To parse boolean expressions adhering to the BNF above
	
	private struct Parser {
		/// <summary>
		/// The parser is a struct, so position changes stay inside this copy; Parse works on a
		/// fresh instance each call.
		/// </summary>
		private string m_str;
		private int m_pos;
		private IDictionary<string, ulong> m_flagmap;
		/// <summary>
		/// Initializes a new instance of the <see cref="Parser"/> struct.
		/// </summary>
		/// <param name="str">
		/// The String to parse, must adhere to the BNF described above.
		/// </param>
		/// <param name="flagmap">
		/// Flag map.
		/// </param>
		public Parser(string str, IDictionary<string, ulong> flagmap = null) {
			m_str = str;
			m_pos = 0;
			m_flagmap = flagmap;
		}
		
		private void SkipWS() {
			while (m_pos < m_str.Length && char.IsWhiteSpace(m_str[m_pos]))
				m_pos++;
		}
		
		/// <summary>
		/// Rewinds to the position saved at the start of the failed rule so the caller can try
		/// another alternative; returns null as the failure marker.
		/// </summary>
		private BoolExpr Fail(int saved) {
			m_pos = saved;
			return null;
		}
		
		private BoolExpr Fail(string why, int saved) {
			UnityEngine.Debug.LogError("Parse: " + why + " at position " + m_pos + " in \"" + m_str + "\"");
			m_pos = saved;
			return null;
		}
		
		private static bool IsIdent(char c, bool first) {
			// A digit may not start a name, so "1a" is rejected while "a1" is accepted.
			if (first && c>='0' && c<='9')
				return false;
			// Only ASCII letters, digits and underscore count; any other character ends the name.
			return (c>='0' && c<='9') || (c>='a' && c<='z') || (c>='A' && c<='Z') || c=='_';
		}
		
		private BoolExpr ParseIdentExpr() {
			int start = m_pos;
			SkipWS();
			
			if (m_pos >= m_str.Length)
				return Fail(start);
			
			int a = m_pos;
			if (!IsIdent(m_str[a], true))
				return Fail(start);
			int b = a;
			
			// The first character was already checked with first=true, so the loop starts one past
			// it.
			do {
				b++;
			} while(b < m_str.Length && IsIdent(m_str[b], false));
			
			m_pos = b;
			
			string name = m_str.Substring(a, b - a);
			
			// With a flag map, an unknown name throws KeyNotFoundException instead of producing a
			// parse failure.
			ulong flag = (m_flagmap == null) ? 0 : m_flagmap[name];
			
			return new Var() {
				Name = name, 
				Flag = flag
			};
		}
		
		private BoolExpr ParseTermExpr() {
			int start = m_pos;
			SkipWS();
			
			if (m_pos >= m_str.Length)
				return Fail(start);
			
			// A parenthesised group restarts at the lowest-precedence rule, so "(a & b) | c"
			// groups as written.
			if (m_str[m_pos] == '(') {
				m_pos++;
				var expr = ParseAndExpr();
				if (expr == null)
					return Fail(start);
				SkipWS();
				if (m_pos >= m_str.Length || m_str[m_pos] != ')')
					return Fail(start);
				m_pos++;
				return expr;
			} else if (m_str[m_pos] == '~') {
				m_pos++;
				// Recursion allows stacked negations such as "~~a".
				var expr = ParseTermExpr();
				if (expr == null)
					return Fail("expected term after ~", start);
				return new Not() {
					Inner = expr
				};
			} else if (IsIdent(m_str[m_pos], true)) {
				var expr = ParseIdentExpr();
				if (expr == null)
					return Fail(start);
				return expr;
			} else {
				return Fail("expected identifier or expression", start);
			}
		}
		
		/// <summary>
		/// '|' binds tighter than '&amp;' here: "a &amp; b | c" parses as a &amp; (b | c). Chains
		/// are right-nested, e.g. "a | b | c" becomes a | (b | c).
		/// </summary>
		private BoolExpr ParseOrExpr() {
			int start = m_pos;
			SkipWS();
			
			// An empty or all-whitespace rest fails quietly without logging.
			if (m_pos == m_str.Length)
				return Fail(start);
			
			var termExpr = ParseTermExpr();
			
			if (termExpr == null) {
				return Fail(start);
			}
			
			SkipWS();
			if (m_pos < m_str.Length && m_str[m_pos] == '|') {
				m_pos++;
				var orExpr = ParseOrExpr();
				if (orExpr == null) {
					return Fail("expected right side of |-expression", start);
				}
				return new Or() {
					Left = termExpr,
					Right = orExpr
				};
			} else {
				return termExpr;
			}
		}
		
		/// <summary>
		/// Top-level rule; '&amp;' chains are right-nested like '|'.
		/// </summary>
		private BoolExpr ParseAndExpr() {
			int start = m_pos;
			SkipWS();
			
			if (m_pos == m_str.Length)
				return Fail(start);
			
			var orExpr = ParseOrExpr();
			
			if (orExpr == null) {
				return Fail(start);
			}
			
			SkipWS();
			if (m_pos < m_str.Length && m_str[m_pos] == '&') {
				m_pos++;
				var andExpr = ParseAndExpr();
				if (andExpr == null) {
					return Fail("expected right side of &-expression", start);
				}
				return new And() {
					Left = orExpr,
					Right = andExpr
				};
			} else {
				return orExpr;
			}
		}
		
		/// <summary>
		/// Parse the instance provided to the constructor.
		/// </summary>
		public BoolExpr Parse() {
			// On failure be is null; trailing text such as a stray ')' is reported separately
			// below.
			BoolExpr be = ParseAndExpr();
			SkipWS();
			// Rejects partial matches, e.g. "a b" stops after "a" and fails here, returning null.
			if (m_pos != m_str.Length) {
				return Fail("could not parse entire string", 0);
			}
			return be;
		}
	}
	
	/// <summary>
	/// Parses a BoolExpr to be evaluated with string->bool environments or with a reflection or provided mapping to enum flags
	/// </summary>
	/// <param name="str">
	/// String to parse.
	/// </param>
	/// <param name="flagmap">
	/// Flag map for ulong type env evaluation.
	/// </param>
	public static BoolExpr Parse(string str, IDictionary<string, ulong> flagmap = null) {
		// Returns null rather than throwing on a syntax error, so callers that evaluate at once
		// will get a NullReferenceException on bad input.
		return new Parser(str, flagmap).Parse();
	}
	
	/// <summary>
	/// Helper method to quickly evaluate a string without managing environments etc.
	/// </summary>
	/// <param name="str">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="env">
	/// A <see cref="IDictionary`2"/>
	/// </param>
	/// <returns>
	/// boolean evaluation of string 
	/// </returns>
	public static bool Eval(string str, IDictionary<string, bool> env) {
		return Parse(str).Evaluate(env);
	}
	
	/// <summary>
	/// Helper method to quickly evaluate a string without managing environments etc.
	/// </summary>
	/// <param name="str">
	/// String representation.
	/// </param>
	/// <param name="env">
	/// Boolean flags. Use explicit casting to specify a specific byte/int/short env.
	/// </param>
	/// <param name="flagmap">
	/// Flag map.
	/// </param>
	public static bool Eval(string str, ulong env, IDictionary<string, ulong> flagmap) {
		return Parse(str, flagmap).Evaluate(env);
	}
	
	/// <summary>
	/// Helper method to quickly evaluate a string without managing environments etc.
	/// </summary>
	/// <param name="str">
	/// String representation.
	/// </param>
	/// <param name="env">
	/// Boolean flags as TEnum.
	/// </param>
	/// <param name="flagmap">
	/// Flag map.
	/// </param>
	public static bool Eval<TEnum>(string str, TEnum env, IDictionary<string, ulong> flagmap) where TEnum : struct, IConvertible {
		BoolExpr expr = Parse(str, flagmap);
		// IConvertible.ToUInt64 widens the enum value so its bits line up with the flag map from
		// MakeFlagMap.
		return expr.Evaluate(env.ToUInt64(null));
	}
	
	/// <summary>
	/// Generates flag map for Enum. Cache this map to avoid reflection overhead when you have many BoolExprs to parse with the same enum type.
	/// </summary>
	public static IDictionary<string, ulong> MakeFlagMap<TEnum>() where TEnum : struct, IConvertible {
		var type = typeof(TEnum);
		var names = Enum.GetNames(type);
		var flags = Enum.GetValues(type);
		var dict = new Dictionary<string, ulong>();
		for (int i = 0; i < names.Length; i++) {
			// Enum.GetNames and Enum.GetValues are indexed together here; enum members sharing a
			// value each get their own entry.
			dict[names[i]] = ((TEnum)flags.GetValue(i)).ToUInt64(null);
		}
		return dict;
	}
}
