/*
 * Starts the service by running host/start.sh from the folder that holds ElvaRio.slnx, waits until
 * the service page answers, and ends the process tree when the tests are done. ServiceCollection
 * shares one instance across every test class in the "service" collection, so those classes run
 * one after another against the same process and databases. Post sends a form, Call requires
 * status 200 and parses the XML, and Text and Column read from that result. Sql and WriteState go
 * straight to the database.
 */
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace ElvaRio.Tests;

/// <summary>Runs the README's start command for the tests, and ends it after them.</summary>
public sealed class Service : IDisposable
{
    /// <summary>
    /// All answer elements are in this namespace, so field names are looked up as Ns + name.
    /// </summary>
    public static readonly XNamespace Ns = "http://salesapp.example/";
    /// <summary>
    /// A new folder for each run, handed to the start script as ELVARIO_RUN.
    /// </summary>
    public readonly string RunFolder = Path.Combine(Path.GetTempPath(), "elvario-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The base has no trailing slash, so "" is the page itself and "ServicioOferta.asmx/m"
    /// replaces the last segment, giving /ServicioOferta.asmx/m. The two-minute timeout covers
    /// calls that wait on the log.
    /// </summary>
    readonly HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/ServicioOferta.asmx"), Timeout = TimeSpan.FromMinutes(2) };
    readonly Process process;

    public Service()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "ElvaRio.slnx"))) root = Path.GetDirectoryName(root);
        var start = new ProcessStartInfo("bash", Path.Combine(root, "host", "start.sh")) { WorkingDirectory = root };
        start.Environment["ELVARIO_RUN"] = RunFolder;
        process = Process.Start(start);
        // Tries 120 times, 500 ms apart, which gives the service about a minute to start.
        for (int i = 0; i < 120; i++)
        {
            try
            {
                // A refused connection surfaces from .Result as an AggregateException, which the
                // loop ignores until the port opens.
                if (http.GetAsync("").Result.StatusCode == HttpStatusCode.OK) return;
            }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
        throw new InvalidOperationException("The service did not start");
    }

    public void Dispose()
    {
        // Kill(true) ends the whole tree, including the service that bash started as a child.
        process.Kill(true);
        process.WaitForExit();
    }

    public string Page() => http.GetStringAsync("").Result;

    /// <summary>Form POST to /ServicioOferta.asmx/method; returns the status and the body.</summary>
    public (HttpStatusCode Status, string Body) Post(string method, params (string Name, string Value)[] form)
    {
        var content = new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));
        var answer = http.PostAsync("ServicioOferta.asmx/" + method, content).Result;
        return (answer.StatusCode, answer.Content.ReadAsStringAsync().Result);
    }

    public XElement Call(string method, params (string Name, string Value)[] form)
    {
        var (status, body) = Post(method, form);
        // The body is the assertion message, so a failure shows the service's error text.
        Assert.True(status == HttpStatusCode.OK, body);
        return XElement.Parse(body);
    }

    /// <summary>
    /// Value joins all text in the answer, which is the whole reply when the method returns a
    /// single string.
    /// </summary>
    public string Text(string method, params (string Name, string Value)[] form) => Call(method, form).Value;

    /// <summary>The value of one field in each returned row.</summary>
    public List<string> Column(string method, string field, params (string Name, string Value)[] form) =>
        Call(method, form).Elements().Select(row => (string)row.Element(Ns + field)).ToList();

    static SqlConnection Connection(string database) =>
        new SqlConnection($"Data Source=127.0.0.1;Database={database};User ID=tests;Password=tests");

    /// <summary>Runs SQL on the SQL Server stand-in, as another program on the same database would.</summary>
    public DataTable Sql(string database, string sql, params (string Name, object Value)[] args)
    {
        using var connection = Connection(database);
        using var command = new SqlCommand(sql, connection);
        // AddWithValue infers the SQL type from the boxed value, so the int 40000 goes as an int.
        foreach (var (name, value) in args) command.Parameters.AddWithValue(name, value);
        connection.Open();
        var table = new DataTable();
        // Load reads every row. For an insert the returned table is empty.
        table.Load(command.ExecuteReader());
        return table;
    }

    /// <summary>Writes a state to a log entry, as the processor of the saved XML does.</summary>
    public void WriteState(int idLog, string state, string message, string key)
    {
        using var connection = Connection("LANTAVO_Test");
        using var command = new SqlCommand("pLANTAVO_MbUpdateEstadoLogWebService", connection) { CommandType = CommandType.StoredProcedure };
        command.Parameters.Add("@Id_Log", SqlDbType.BigInt).Value = idLog;
        command.Parameters.Add("@Estado", SqlDbType.NChar, 10).Value = state;
        command.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Value = message;
        command.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Value = key;
        command.Parameters.Add("@Fecha_Fin", SqlDbType.DateTime).Value = DateTime.Now;
        // Rpta is an output parameter that the procedure sets to say whether the update succeeded.
        command.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
        connection.Open();
        command.ExecuteNonQuery();
        // The state write must report success, or the test fails here.
        Assert.True((bool)command.Parameters["@Rpta"].Value);
    }
}

/// <summary>
/// Ties the name "service" to the shared Service instance that xUnit creates once for the
/// collection.
/// </summary>
[CollectionDefinition("service")]
public class ServiceCollection : ICollectionFixture<Service>
{
}
