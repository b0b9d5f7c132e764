// Stand-in for Microsoft SQL Server, written for this project's tests and example.
// Rewrites the T-SQL forms the project sends into PostgreSQL's SQL, token by token, leaving
// string literals alone: @name -> $n, TOP -> LIMIT, [name] -> name, alias = expr -> expr AS alias,
// CONVERT(type, x[, style]) -> CAST, SCOPE_IDENTITY()/@@IDENTITY -> lastval(), table hints dropped,
// N'..' -> '..', dbo. prefix dropped (search_path is public,dbo), COUNT(..) -> integer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum K { Word, Quoted, Str, Param, Num, Op }

    sealed class Tok
    {
        public K Kind; public string T; public bool Sp;
        public Tok(K kind, string t, bool sp) { Kind = kind; T = t; Sp = sp; }
        public string Low => T.ToLowerInvariant();
    }

    sealed class Statement
    {
        public string Sql;                       // PostgreSQL text, parameters as $1..$n
        public List<string> Params = new();      // T-SQL parameter name (lower case, no '@') of $1..$n
        public Dictionary<string, string> Names = new(); // lower-cased identifier -> first spelling in the text
        public string Verb = "";                 // first word, lower case
    }

    static class SqlRewriter
    {
        /// <summary>
        /// A WITH (...) that holds only these locking hints is removed, so the hints have no effect
        /// here, unlike SQL Server, where they change how the statement locks rows.
        /// </summary>
        static readonly HashSet<string> Hints = new() { "nolock", "updlock", "rowlock", "holdlock", "readpast",
            "readuncommitted", "readcommitted", "repeatableread", "serializable", "tablock", "tablockx", "paglock", "xlock", "nowait" };
        static readonly HashSet<string> ListEnd = new() { "from", "into", "where", "group", "order", "having", "union", "except", "intersect", "for" };
        /// <summary>
        /// A CONVERT style that is missing from this table is ignored and gives a plain CAST. A
        /// listed style applies only when the target is a character type, whereas SQL Server
        /// formats by each of its own styles, such as 101.
        /// </summary>
        static readonly Dictionary<string, string> Styles = new() {
            ["20"] = "YYYY-MM-DD HH24:MI:SS", ["120"] = "YYYY-MM-DD HH24:MI:SS", ["21"] = "YYYY-MM-DD HH24:MI:SS.MS",
            ["121"] = "YYYY-MM-DD HH24:MI:SS.MS", ["23"] = "YYYY-MM-DD", ["102"] = "YYYY.MM.DD", ["111"] = "YYYY/MM/DD",
            ["112"] = "YYYYMMDD", ["8"] = "HH24:MI:SS", ["108"] = "HH24:MI:SS" };
        static readonly Dictionary<string, string> Types = new() {
            ["nvarchar"] = "varchar", ["nchar"] = "char", ["ntext"] = "text", ["datetime"] = "timestamp", ["smalldatetime"] = "timestamp",
            ["datetime2"] = "timestamp", ["bit"] = "boolean", ["tinyint"] = "smallint", ["money"] = "numeric(19,4)", ["float"] = "float8",
            ["uniqueidentifier"] = "uuid", ["varbinary"] = "bytea", ["image"] = "bytea" };

        public static List<Statement> Rewrite(string tsql)
        {
            var all = Tokenize(tsql);
            var result = new List<Statement>();
            int depth = 0, start = 0;
            for (int i = 0; i <= all.Count; i++)
            {
                if (i < all.Count && all[i].Kind == K.Op) { if (all[i].T == "(") depth++; else if (all[i].T == ")") depth--; }
                // Statements are split only at a semicolon outside parentheses, unlike SQL Server,
                // which also accepts a batch with no semicolons between its statements; such a
                // batch reaches PostgreSQL as one statement.
                if (i == all.Count || (depth == 0 && all[i].Kind == K.Op && all[i].T == ";"))
                {
                    if (i > start) result.Add(RewriteOne(all.GetRange(start, i - start)));
                    start = i + 1;
                }
            }
            return result;
        }

        static Statement RewriteOne(List<Tok> t)
        {
            var st = new Statement();
            if (t[0].Kind == K.Word) st.Verb = t[0].Low;
            foreach (var k in t)
                if ((k.Kind == K.Word || k.Kind == K.Quoted) && !st.Names.ContainsKey(Unquote(k).ToLowerInvariant()))
                    st.Names[Unquote(k).ToLowerInvariant()] = Unquote(k);
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Kind == K.Word && k.Low == "dbo" && At(t, i + 1) == "." && i + 2 < t.Count
                    && (t[i + 2].Kind == K.Word || t[i + 2].Kind == K.Quoted) && At(t, i - 1) != ".")
                { t[i + 2].Sp = k.Sp; t.RemoveRange(i, 2); i--; continue; }
                // Both identity forms become lastval(), which gives the value last taken from any
                // sequence in the session, so a trigger inserting into another table changes it,
                // unlike SCOPE_IDENTITY() in SQL Server.
                if (k.Kind == K.Param && k.Low == "@@identity") { k.Kind = K.Word; k.T = "lastval()"; }
                else if (k.Kind == K.Word && k.Low == "scope_identity") k.T = "lastval";
                else if (k.Kind == K.Param && !k.T.StartsWith("@@"))
                {
                    string name = k.T.Substring(1).ToLowerInvariant();
                    int n = st.Params.IndexOf(name);
                    if (n < 0) { st.Params.Add(name); n = st.Params.Count - 1; }
                    k.T = "$" + (n + 1);
                }
                else if (k.Kind == K.Word && k.Low == "with" && At(t, i + 1) == "(")
                {
                    int e = Match(t, i + 1);
                    var inner = t.GetRange(i + 2, Math.Max(0, e - i - 2));
                    if (e > 0 && inner.Count > 0 && inner.All(x => x.T == "," || (x.Kind == K.Word && Hints.Contains(x.Low))))
                    { t.RemoveRange(i, e - i + 1); i--; }
                }
                else if (k.Kind == K.Word && k.Low == "convert" && At(t, i + 1) == "(") Convert(t, i);
            }
            for (int i = t.Count - 1; i >= 0; i--)
                if (t[i].Kind == K.Word && t[i].Low == "select") Select(t, i);
            for (int i = t.Count - 1; i >= 0; i--)
                if (t[i].Kind == K.Word && (t[i].Low == "count" || t[i].Low == "count_big") && At(t, i + 1) == "(")
                {
                    int e = Match(t, i + 1);
                    if (e < 0 || At(t, e + 1) == "over") continue;
                    t[e].T = ") AS integer)";
                    t[i].T = "CAST(count";
                }
            var sb = new StringBuilder();
            foreach (var k in t) { if (k.Sp && sb.Length > 0) sb.Append(' '); sb.Append(k.T); }
            st.Sql = sb.ToString();
            return st;
        }

        // TOP n / TOP (x) -> LIMIT at the end of this SELECT; "alias = expr" items of the select list -> "expr AS alias".
        static void Select(List<Tok> t, int i)
        {
            int p = i + 1;
            if (At(t, p) == "distinct" || At(t, p) == "all") p++;
            List<Tok> limit = null;
            if (At(t, p) == "top" && p + 1 < t.Count)
            {
                int e = At(t, p + 1) == "(" ? Match(t, p + 1) : p + 1;
                if (e < 0) return;
                limit = t.GetRange(p + 1, e - p);
                t.RemoveRange(p, e - p + 1);
            }
            int depth = 0, item = p, end = p;
            for (; end <= t.Count; end++)
            {
                bool stop = end == t.Count || (depth == 0 && (t[end].T == ")" || (t[end].Kind == K.Word && ListEnd.Contains(t[end].Low))));
                if (stop || (depth == 0 && t[end].T == ","))
                {
                    if (end - item >= 3 && (t[item].Kind == K.Word || t[item].Kind == K.Quoted) && t[item + 1].T == "=")
                    {
                        var alias = t[item];
                        var expr = t.GetRange(item + 2, end - item - 2);
                        expr[0].Sp = alias.Sp;
                        alias.Sp = true;
                        t.RemoveRange(item, end - item);
                        t.InsertRange(item, expr.Append(new Tok(K.Word, "AS", true)).Append(alias));
                    }
                    if (stop) break;
                    item = end + 1;
                }
                else if (t[end].T == "(") depth++;
                else if (t[end].T == ")") depth--;
            }
            if (limit == null) return;
            for (depth = 0; end < t.Count; end++)
            {
                if (t[end].T == "(") depth++;
                else if (t[end].T == ")" && depth-- == 0) break;
            }
            limit[0].Sp = true;
            t.InsertRange(end, new[] { new Tok(K.Word, "LIMIT", true) }.Concat(limit));
        }

        // CONVERT(type, x[, style]) -> CAST(x AS type), or CAST(to_char(x, 'format') AS type) for a date style.
        static void Convert(List<Tok> t, int i)
        {
            int e = Match(t, i + 1);
            if (e < 0) return;
            var args = new List<List<Tok>> { new() };
            int depth = 0;
            for (int j = i + 2; j < e; j++)
            {
                if (t[j].T == "(") depth++; else if (t[j].T == ")") depth--;
                if (depth == 0 && t[j].T == ",") args.Add(new()); else args[^1].Add(t[j]);
            }
            if (args.Count < 2 || args[0].Count == 0) return;
            string type = string.Concat(args[0].Select(x => x.T));
            string word = args[0][0].Low;
            if (Types.TryGetValue(word, out var pg)) type = pg + type.Substring(word.Length);
            if (type.EndsWith("(max)", StringComparison.OrdinalIgnoreCase)) type = type.Substring(0, type.Length - 5);
            string x = string.Concat(args[1].Select((k, n) => (n > 0 && k.Sp ? " " : "") + k.T));
            if (args.Count > 2 && Styles.TryGetValue(string.Concat(args[2].Select(k => k.T)), out var fmt)
                && (type.StartsWith("varchar") || type.StartsWith("char") || type == "text"))
                x = "to_char(" + x + ", '" + fmt + "')";
            var repl = Tokenize("CAST(" + x + " AS " + type + ")");
            repl[0].Sp = t[i].Sp;
            t.RemoveRange(i, e - i + 1);
            t.InsertRange(i, repl);
        }

        static int Match(List<Tok> t, int open)
        {
            for (int j = open, depth = 0; j < t.Count; j++)
            {
                if (t[j].Kind != K.Op) continue;
                if (t[j].T == "(") depth++;
                else if (t[j].T == ")" && --depth == 0) return j;
            }
            return -1;
        }

        static string At(List<Tok> t, int i) => i >= 0 && i < t.Count && t[i].Kind != K.Str ? t[i].Low : null;

        static string Unquote(Tok k) => k.Kind == K.Quoted ? k.T.Substring(1, k.T.Length - 2).Replace("\"\"", "\"") : k.T;

        static bool WordStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
        static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            bool sp = false;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                char d = i + 1 < s.Length ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { sp = true; i++; continue; }
                if (c == '-' && d == '-') { while (i < s.Length && s[i] != '\n') i++; sp = true; continue; }
                if (c == '/' && d == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; sp = true; continue; }
                if ((c == 'N' || c == 'n') && d == '\'') { i++; c = '\''; }
                int start = i;
                K kind;
                string text = null;
                if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < s.Length && (s[i] != c || (i + 1 < s.Length && s[i + 1] == c && i++ >= 0))) i++;
                    i++;
                    kind = c == '\'' ? K.Str : K.Quoted;
                }
                else if (c == '[')
                {
                    var name = new StringBuilder();
                    for (i++; i < s.Length && (s[i] != ']' || (i + 1 < s.Length && s[i + 1] == ']' && i++ >= 0)); i++) name.Append(s[i]);
                    i++;
                    string n = name.ToString();
                    bool plain = n.Length > 0 && WordStart(n[0]) && n.All(WordChar);
                    kind = plain ? K.Word : K.Quoted;
                    text = plain ? n : "\"" + n.Replace("\"", "\"\"") + "\"";
                }
                else if (c == '@')
                {
                    for (i++; i < s.Length && (WordChar(s[i]) || s[i] == '@'); i++) { }
                    kind = K.Param;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                        for (i += 2; i < s.Length && char.IsDigit(s[i]); i++) { }
                    kind = K.Num;
                }
                else if (WordStart(c))
                {
                    while (i < s.Length && WordChar(s[i])) i++;
                    kind = K.Word;
                }
                else
                {
                    string two = "" + c + d;
                    i += two is "<>" or "<=" or ">=" or "!=" or "::" or "||" ? 2 : 1;
                    kind = K.Op;
                }
                list.Add(new Tok(kind, text ?? s.Substring(start, Math.Min(i, s.Length) - start), sp));
                sp = false;
            }
            return list;
        }
    }
}
