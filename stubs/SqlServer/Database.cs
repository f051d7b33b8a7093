// Stand-in for Microsoft SQL Server (see Program.cs): the SQL side. Each database name listed in
// databases.txt is an in-memory SQLite database made from schema.sql on first use. Given text SQL
// is rewritten only where SQLite reads it otherwise; a stored procedure is the SQLite script
// procedimientos/<name>.sql, which reads its inputs as @Name parameters.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class SqlError : Exception
{
    public readonly int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

class Param
{
    public string Name;
    public bool Output;
    public byte Type;
    public byte[] TypeInfo;
    public int MaxLen;
    public byte Scale;
    public object Value;
}

/// <summary>Kind: 'i' int, 'l' bigint, 'd' decimal (with Scale), 's' nvarchar.</summary>
class Column
{
    public string Name;
    public char Kind;
    public int Scale;
}

class ResultSet
{
    public Column[] Columns;
    public List<object[]> Rows = new List<object[]>();
}

class Outcome
{
    public List<ResultSet> Sets = new List<ResultSet>();
    public int Changes;
    public Dictionary<string, object> Outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
}

class Database
{
    public static string Folder;
    static readonly Dictionary<string, Database> open = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
    const RegexOptions I = RegexOptions.IgnoreCase;
    readonly SqliteConnection connection;

    public static Database Open(string name)
    {
        lock (open)
        {
            if (open.TryGetValue(name, out var db)) return db;
            string listed = File.ReadAllLines(Path.Combine(Folder, "databases.txt")).Select(l => l.Trim())
                .FirstOrDefault(l => l.Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? throw new SqlError(4060, $"Cannot open database \"{name}\" requested by the login. The login failed.");
            // Each database is built in memory from schema.sql on first open, and its data is lost
            // when the process ends, unlike SQL Server, which keeps databases on disk.
            return open[name] = new Database(listed);
        }
    }

    Database(string name)
    {
        connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        connection.CreateFunction("db_name", () => name);
        using var cmd = connection.CreateCommand();
        cmd.CommandText = File.ReadAllText(Path.Combine(Folder, "schema.sql"));
        cmd.ExecuteNonQuery();
    }

    public Outcome Execute(string sql, List<Param> ps)
    {
        return Run(Rewrite(sql), ps, false, false);
    }

    public Outcome Call(string procedure, List<Param> ps)
    {
        string name = procedure.Replace("[", "").Replace("]", "");
        if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
        string file = Directory.GetFiles(Path.Combine(Folder, "procedimientos"), "*.sql")
            .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase))
            ?? throw new SqlError(2812, $"Could not find stored procedure '{procedure}'.");
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in ps)
            if (!seen.Add(Key(p.Name))) throw new SqlError(8143, $"Parameter '{p.Name.Trim()}' was supplied multiple times.");
        // A script parameter that the caller does not supply becomes NULL, and a supplied
        // parameter that the script never names is ignored. SQL Server instead uses the declared
        // default or raises an error for a missing parameter, and raises an error for one the
        // procedure does not declare.
        return Run(File.ReadAllText(file), ps, true, ps.Any(p => p.Output));
    }

    /// <summary>A parameter's name as procedures match it: without '@' and surrounding blanks.</summary>
    public static string Key(string name) => name.Trim().TrimStart('@');

    Outcome Run(string sql, List<Param> ps, bool missingIsNull, bool outputRow)
    {
        var outcome = new Outcome();
        lock (this)
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            foreach (string name in ParameterNames(sql))
            {
                var p = ps.FirstOrDefault(x => Key(x.Name).Equals(name.Substring(1), StringComparison.OrdinalIgnoreCase));
                if (p == null && !missingIsNull) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
                cmd.Parameters.AddWithValue(name, p?.Value ?? DBNull.Value);
            }
            try
            {
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount > 0) outcome.Sets.Add(Read(reader));
                } while (reader.NextResult());
                outcome.Changes = Math.Max(reader.RecordsAffected, 0);
            }
            catch (SqliteException e)
            {
                // Every SQLite failure is reported under number 50000, whereas SQL Server gives
                // each kind of error its own number.
                throw new SqlError(50000, e.Message);
            }
        }
        if (outputRow && outcome.Sets.Count > 0)
        {
            var last = outcome.Sets[^1];
            outcome.Sets.RemoveAt(outcome.Sets.Count - 1);
            for (int i = 0; i < last.Columns.Length && last.Rows.Count > 0; i++)
                outcome.Outputs[last.Columns[i].Name] = last.Rows[0][i];
        }
        return outcome;
    }

    /// <summary>The @names in the SQL, outside strings, quoted names and comments.</summary>
    static HashSet<string> ParameterNames(string sql)
    {
        var names = new HashSet<string>();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'' || c == '"' || c == '[')
                i = Math.Max(i, sql.IndexOf(c == '[' ? ']' : c, i + 1));
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                i = sql.IndexOf('\n', i) is var end && end < 0 ? sql.Length : end;
            else if (c == '@')
            {
                var m = Regex.Match(sql.Substring(i), @"^@[A-Za-z_]\w*");
                if (m.Success) names.Add(m.Value);
                i += Math.Max(m.Length - 1, 0);
            }
            if (i < 0) break;
        }
        return names;
    }

    static ResultSet Read(SqliteDataReader reader)
    {
        int n = reader.FieldCount;
        var set = new ResultSet { Columns = new Column[n] };
        var declared = new string[n];
        while (reader.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++)
            {
                row[i] = reader.GetValue(i);
                if (declared[i] == null && row[i] != DBNull.Value) declared[i] = reader.GetDataTypeName(i).ToUpperInvariant();
            }
            set.Rows.Add(row);
        }
        for (int i = 0; i < n; i++)
        {
            string d = declared[i] ?? "";
            // A column's kind comes from the SQLite type name of its first non-null value. A
            // column with no such value, or with a date or time type, is sent as text, whereas SQL
            // Server reports each column's declared type, including date and time types.
            char kind = Regex.IsMatch(d, "CHAR|TEXT|DATE|TIME|BLOB") || d == "" ? 's' : Regex.IsMatch(d, "INT|BIT") ? 'i' : 'd';
            set.Columns[i] = Typed(reader.GetName(i), kind, set.Rows, i);
        }
        return set;
    }

    /// <summary>Converts column i of the rows to the kind, or to the next wider kind where a value does not fit.</summary>
    static Column Typed(string name, char kind, List<object[]> rows, int i)
    {
        var inv = CultureInfo.InvariantCulture;
        var values = rows.Select(r => r[i]).Where(v => v != DBNull.Value).ToList();
        try
        {
            if (kind == 'i')
            {
                if (values.Any(v => v is double x && x != Math.Floor(x))) throw new FormatException();
                var longs = values.Select(v => Convert.ToInt64(v, inv)).ToList();
                foreach (var r in rows) if (r[i] != DBNull.Value) r[i] = Convert.ToInt64(r[i], inv);
                return new Column { Name = name, Kind = longs.All(x => x >= int.MinValue && x <= int.MaxValue) ? 'i' : 'l' };
            }
            if (kind == 'd')
            {
                var decimals = values.Select(v => Convert.ToDecimal(v, inv)).ToList();
                foreach (var r in rows) if (r[i] != DBNull.Value) r[i] = Convert.ToDecimal(r[i], inv);
                int scale = decimals.Select(x => (decimal.GetBits(x)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                return new Column { Name = name, Kind = 'd', Scale = Math.Min(scale, 10) };
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            return Typed(name, kind == 'i' ? 'd' : 's', rows, i);
        }
        foreach (var r in rows)
            if (r[i] != DBNull.Value) r[i] = r[i] is double x ? x.ToString("R", inv) : Convert.ToString(r[i], inv);
        return new Column { Name = name, Kind = 's' };
    }

    /// <summary>Rewrites what SQLite reads otherwise: SET options, with(nolock), isnull(, TOP n, alias=expr.</summary>
    static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"\bSET\s+\w+\s+(ON|OFF)\b\s*;?", "", I);
        sql = Regex.Replace(sql, @"\bwith\s*\(\s*nolock\s*\)", "", I);
        sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", I);
        var top = Regex.Match(sql, @"\bTOP\s+(\d+)\s+", I);
        if (top.Success) sql = sql.Remove(top.Index, top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
        return Aliases(sql);
    }

    static readonly Regex selectKeyword = new Regex(@"\bselect\b", I);
    static readonly Regex listEnd = new Regex(@"\G(from|union|order|where|group|having)\b", I);
    static readonly Regex aliasItem = new Regex(@"^(\s*)([A-Za-z_]\w*)\s*=(?!=)(.*?)(\s*)$", RegexOptions.Singleline);

    /// <summary>Turns each select-list item "alias=expr" into "expr AS alias".</summary>
    static string Aliases(string sql)
    {
        var result = new StringBuilder();
        int pos = 0;
        foreach (Match m in selectKeyword.Matches(sql))
        {
            if (m.Index < pos) continue;
            int start = m.Index + m.Length, itemStart = start, depth = 0, i = start;
            var items = new List<string>();
            for (; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') { i = sql.IndexOf('\'', i + 1); if (i < 0) i = sql.Length; }
                else if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) break;
                else if (depth == 0 && c == ',') { items.Add(sql.Substring(itemStart, i - itemStart)); itemStart = i + 1; }
                else if (depth == 0 && !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_' && listEnd.IsMatch(sql, i)) break;
            }
            i = Math.Min(i, sql.Length);
            items.Add(sql.Substring(itemStart, i - itemStart));
            result.Append(sql, pos, start - pos);
            result.Append(string.Join(",", items.Select(item => aliasItem.Replace(item, "$1$3 AS $2 $4"))));
            pos = i;
        }
        return result.Append(sql, pos, sql.Length - pos).ToString();
    }
}
