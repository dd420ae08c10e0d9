// Stand-in: part of the dialect relay that puts the Sage 100 (MAS 90/200) SQL dialect in front of
// MariaDB for the MAS database stand-in. It rewrites exactly two things in a SQL text:
//   SELECT TOP n ...                      -> SELECT ... LIMIT n
//   a + chain holding a string literal    -> CONCAT(...)
// Everything else in the text is kept character for character.
using System;
using System.Collections.Generic;
using System.Text;

namespace TcMasRelay
{
    public static class SqlRewriter
    {
        enum K { Space, Comment, Str, Num, Word, QuotedId, Punct }

        struct Tok
        {
            public K Kind;
            public int Start, End;
        }

        // Words that are never operands of a + chain.
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "ON", "AS", "THEN", "ELSE", "WHEN", "END", "CASE",
            "IN", "IS", "LIKE", "BETWEEN", "BY", "ORDER", "GROUP", "HAVING", "UNION", "EXCEPT", "INTERSECT",
            "DISTINCT", "ALL", "TOP", "LIMIT", "SET", "VALUES", "INTO", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER",
            "CROSS", "UPDATE", "DELETE", "INSERT", "ASC", "DESC", "WITH", "EXISTS", "ANY", "SOME", "DIV", "MOD",
            "XOR", "REGEXP", "ESCAPE", "COLLATE", "OFFSET", "USING", "PERCENT"
        };

        /// <summary>Returns the rewritten text, or the same string instance when nothing changes.</summary>
        public static string Rewrite(string sql)
        {
            if (sql == null || (sql.IndexOf('+') < 0 && sql.IndexOf("TOP", StringComparison.OrdinalIgnoreCase) < 0))
                return sql;
            List<Tok> toks = Lex(sql);
            if (toks == null) return sql;
            var r = new Run(sql, toks);
            string result = r.Level(0, toks.Count);
            return r.Changed ? result : sql;
        }

        static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                int st = i;
                char c = s[i];
                K kind;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; kind = K.Space; }
                else if (c == '#' || (c == '-' && i + 1 < n && s[i + 1] == '-' && (i + 2 >= n || char.IsWhiteSpace(s[i + 2]))))
                { while (i < n && s[i] != '\n') i++; kind = K.Comment; }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (e < 0) return null;
                    i = e + 2; kind = K.Comment;
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    // '' (or "" / ``) doubles the quote; a backslash escapes the next character in
                    // strings, as MariaDB reads them.
                    i++;
                    bool closed = false;
                    while (i < n)
                    {
                        if (s[i] == '\\' && c != '`') { i += 2; continue; }
                        if (s[i] == c)
                        {
                            if (i + 1 < n && s[i + 1] == c) { i += 2; continue; }
                            i++; closed = true; break;
                        }
                        i++;
                    }
                    if (!closed) return null;
                    kind = c == '`' ? K.QuotedId : K.Str;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.' || s[i] == '_')) i++;
                    kind = K.Num;
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '$' || c > 127)
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '$' || s[i] > 127)) i++;
                    kind = K.Word;
                }
                else { i++; kind = K.Punct; }
                list.Add(new Tok { Kind = kind, Start = st, End = i });
            }
            return list;
        }

        class Run
        {
            readonly string s;
            readonly List<Tok> t;
            public bool Changed;

            public Run(string sql, List<Tok> toks) { s = sql; t = toks; }

            string Text(int i) { return s.Substring(t[i].Start, t[i].End - t[i].Start); }
            bool IsPunct(int i, char c) { return i < t.Count && t[i].Kind == K.Punct && s[t[i].Start] == c; }
            bool IsWord(int i, string w) { return i < t.Count && t[i].Kind == K.Word && string.Equals(Text(i), w, StringComparison.OrdinalIgnoreCase); }
            bool Blank(int i) { return t[i].Kind == K.Space || t[i].Kind == K.Comment; }

            int SkipBlank(int i, int end) { while (i < end && Blank(i)) i++; return i; }

            // Index of the token that closes the group opened at i: ')' for '(', END for CASE.
            int Close(int i, int end)
            {
                bool paren = IsPunct(i, '(');
                int depth = 0;
                for (int j = i; j < end; j++)
                {
                    if (t[j].Kind == K.Punct && s[t[j].Start] == '(') depth++;
                    else if (t[j].Kind == K.Punct && s[t[j].Start] == ')') { depth--; if (paren && depth == 0) return j; if (depth < 0) return -1; }
                    else if (!paren && t[j].Kind == K.Word)
                    {
                        if (IsWord(j, "CASE")) depth++;
                        else if (IsWord(j, "END")) { depth--; if (depth == 0) return j; }
                    }
                }
                return -1;
            }

            // One operand: literal, number, name (T.Col), function call, (group), CASE..END.
            // Returns the index after it, or -1 when no operand starts at i. stringy tells whether
            // it is a string literal or a group holding a rewritten concatenation.
            int Primary(int i, int end, out string text, out bool stringy)
            {
                text = null; stringy = false;
                if (i >= end) return -1;
                Tok k = t[i];
                if (k.Kind == K.Str) { text = Text(i); stringy = true; return i + 1; }
                if (k.Kind == K.Num) { text = Text(i); return i + 1; }
                if (IsPunct(i, '?')) { text = "?"; return i + 1; }
                if (IsPunct(i, '('))
                {
                    int c = Close(i, end);
                    if (c < 0) return -1;
                    int before = concatCount;
                    string inner = Level(i + 1, c);
                    stringy = concatCount > before && IsSingleConcat(inner);
                    text = "(" + inner + ")";
                    return c + 1;
                }
                if (IsWord(i, "CASE"))
                {
                    int c = Close(i, end);
                    if (c < 0) return -1;
                    text = Text(i) + Level(i + 1, c) + Text(c);
                    return c + 1;
                }
                if (k.Kind == K.Word || k.Kind == K.QuotedId)
                {
                    // LEFT( and RIGHT( are the string functions, not joins
                    if (k.Kind == K.Word && Reserved.Contains(Text(i))
                        && !((IsWord(i, "LEFT") || IsWord(i, "RIGHT")) && IsPunct(SkipBlank(i + 1, end), '('))) return -1;
                    var sb = new StringBuilder(Text(i));
                    int j = i + 1;
                    while (IsPunct(j, '.') && j + 1 < end && (t[j + 1].Kind == K.Word || t[j + 1].Kind == K.QuotedId || IsPunct(j + 1, '*')))
                    {
                        sb.Append('.').Append(Text(j + 1));
                        j += 2;
                    }
                    int p = SkipBlank(j, end);
                    if (p < end && IsPunct(p, '('))
                    {
                        int c = Close(p, end);
                        if (c < 0) return -1;
                        sb.Append(s, t[j].Start, t[p].Start - t[j].Start);
                        sb.Append('(').Append(Level(p + 1, c)).Append(')');
                        j = c + 1;
                    }
                    text = sb.ToString();
                    return j;
                }
                return -1;
            }

            int concatCount;

            static bool IsSingleConcat(string inner)
            {
                string x = inner.Trim();
                return x.StartsWith("CONCAT(", StringComparison.Ordinal) && x.EndsWith(")", StringComparison.Ordinal);
            }

            // A term: primaries joined by * / %. Returns the index after it or -1.
            int Term(int i, int end, out string text, out bool stringy)
            {
                int j = Primary(i, end, out text, out stringy);
                if (j < 0) return -1;
                while (true)
                {
                    int op = SkipBlank(j, end);
                    if (!(IsPunct(op, '*') || IsPunct(op, '/') || IsPunct(op, '%'))) return j;
                    int nx = SkipBlank(op + 1, end);
                    string t2; bool s2;
                    int k = Primary(nx, end, out t2, out s2);
                    if (k < 0) return j;
                    text = text + s.Substring(t[j].Start, t[nx].Start - t[j].Start) + t2;
                    stringy = false;
                    j = k;
                }
            }

            // Rewrites the tokens [from, end) of one nesting level.
            public string Level(int from, int end)
            {
                var sb = new StringBuilder();
                int i = from;
                // SELECT TOP n: the LIMIT goes before the next UNION/EXCEPT/INTERSECT or ';' of this level,
                // or at its end.
                string pendingLimit = null;
                while (i < end)
                {
                    if (IsWord(i, "SELECT"))
                    {
                        sb.Append(Text(i));
                        int j = SkipBlank(i + 1, end);
                        int top = j;
                        if (IsWord(j, "DISTINCT") || IsWord(j, "ALL")) top = SkipBlank(j + 1, end);
                        string limit; int after;
                        if (pendingLimit == null && TopClause(top, end, out limit, out after))
                        {
                            // keep what lies between SELECT and TOP (e.g. DISTINCT), drop "TOP n" and its blank
                            sb.Append(s, t[i + 1].Start, t[top].Start - t[i + 1].Start);
                            i = after;
                            pendingLimit = limit;
                            Changed = true;
                            continue;
                        }
                        i++;
                        continue;
                    }
                    if (pendingLimit != null && (IsPunct(i, ';') || IsWord(i, "UNION") || IsWord(i, "EXCEPT") || IsWord(i, "INTERSECT")))
                    {
                        AppendLimit(sb, pendingLimit);
                        pendingLimit = null;
                    }
                    string text; bool stringy;
                    int k = Term(i, end, out text, out stringy);
                    if (k < 0)
                    {
                        if (IsPunct(i, '('))
                        {
                            int c = Close(i, end);
                            if (c > 0) { sb.Append('(').Append(Level(i + 1, c)).Append(')'); i = c + 1; continue; }
                        }
                        sb.Append(Text(i));
                        i++;
                        continue;
                    }
                    // An additive chain: term (+|- term)*.
                    var parts = new List<string> { text };
                    bool anyString = stringy, minus = false;
                    int last = k;
                    var raw = new StringBuilder(text);
                    while (true)
                    {
                        int op = SkipBlank(last, end);
                        bool plus = IsPunct(op, '+');
                        if (!plus && !IsPunct(op, '-')) break;
                        int nx = SkipBlank(op + 1, end);
                        string t2; bool s2;
                        int k2 = Term(nx, end, out t2, out s2);
                        if (k2 < 0) break;
                        raw.Append(s, t[last].Start, t[nx].Start - t[last].Start).Append(t2);
                        if (!plus) minus = true;
                        parts.Add(t2);
                        anyString |= s2;
                        last = k2;
                    }
                    // Only chains that hold a string literal or a rewritten CONCAT group become
                    // CONCAT. ColA + ColB of two string columns, or + with a ? bound to text,
                    // reaches MariaDB unchanged, and MariaDB evaluates that + as numeric addition
                    // rather than joining the strings.
                    if (parts.Count > 1 && anyString && !minus)
                    {
                        sb.Append("CONCAT(").Append(string.Join(", ", parts)).Append(')');
                        concatCount++;
                        Changed = true;
                    }
                    else sb.Append(raw);
                    i = last;
                }
                if (pendingLimit != null) AppendLimit(sb, pendingLimit);
                return sb.ToString();
            }

            static void AppendLimit(StringBuilder sb, string limit)
            {
                // the LIMIT goes before trailing blanks so "... ;" keeps its form
                int e = sb.Length;
                while (e > 0 && char.IsWhiteSpace(sb[e - 1])) e--;
                sb.Insert(e, " LIMIT " + limit);
            }

            // TOP n or TOP (n) with n an integer literal; not PERCENT / WITH TIES.
            bool TopClause(int i, int end, out string limit, out int after)
            {
                limit = null; after = -1;
                // TOP with a parameter or an expression, such as TOP (?), fails here and is left
                // in the text as written. MariaDB has no TOP, so it rejects such a statement.
                if (!IsWord(i, "TOP")) return false;
                int j = SkipBlank(i + 1, end);
                int n;
                if (IsPunct(j, '('))
                {
                    int a = SkipBlank(j + 1, end);
                    if (a >= end || t[a].Kind != K.Num) return false;
                    int b = SkipBlank(a + 1, end);
                    if (!IsPunct(b, ')')) return false;
                    n = a; j = b + 1;
                }
                else { if (j >= end || t[j].Kind != K.Num) return false; n = j; j++; }
                foreach (char ch in Text(n)) if (!char.IsDigit(ch)) return false;
                int k = SkipBlank(j, end);
                if (IsWord(k, "PERCENT") || IsWord(k, "WITH")) return false;
                limit = Text(n);
                after = k;
                return true;
            }
        }
    }
}
