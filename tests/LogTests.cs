/*
 * Tests the methods that record their work in LANTAVO_LogWebService and save the posted XML,
 * instead of doing the work during the call. Each answers one Proceso holding an id, a state and a
 * message. The helpers build cart and approval envelopes, post them and read that Proceso back.
 * WriteState then acts as the processor that finishes an entry, and the next call for the same id
 * answers the new state. Log ids are shared by all tests, so checks take ids from answers or from
 * the table instead of assuming them.
 */
using Xunit;

namespace ElvaRio.Tests;

/// <summary>The web methods that queue work through the web-service log and wait on its state.</summary>
[Collection("service")]
public class LogTests
{
    readonly Service service;

    public LogTests(Service service)
    {
        this.service = service;
    }

    /// <summary>
    /// The cart is object type 23, and every call posts DocEntry "0".
    /// </summary>
    static string Cart(string docEntry) =>
        "<BOM><Evvenix><Documento><BaseDatos>LANTAVO_Test</BaseDatos><Object_Type>23</Object_Type>" +
        $"<DocEntry>{docEntry}</DocEntry><Transaction_Type>A</Transaction_Type><Operacion>VT</Operacion></Documento></Evvenix></BOM>";

    /// <summary>
    /// The Usuario element is included only when withUser is set. Approve sets it for methods
    /// ending in SCP, the variant that logs the user.
    /// </summary>
    static string Approval(string docEntry, bool withUser) =>
        "<BOM><Evvenix><Documento><BaseDatos>LANTAVO_Test</BaseDatos><Object_Type>23</Object_Type>" +
        $"<DocEntry>{docEntry}</DocEntry><Transaction_Type>U</Transaction_Type><Operacion>AP</Operacion><Sucursal>020</Sucursal>" +
        $"<Mensaje>Aprobado por gerencia</Mensaje>{(withUser ? "<Usuario>manager</Usuario>" : "")}</Documento></Evvenix></BOM>";

    /// <summary>iIdLog, sEstado and sMensaje of the one Proceso answered.</summary>
    (int Id, string State, string Message) Process(string method, params (string, string)[] form)
    {
        // Single fails the test unless the answer holds exactly one Proceso.
        var p = service.Call(method, form).Elements().Single();
        return ((int)p.Element(Service.Ns + "iIdLog"), (string)p.Element(Service.Ns + "sEstado"), (string)p.Element(Service.Ns + "sMensaje"));
    }

    (int Id, string State, string Message) Cart(string idLog, string estadoD) => Process("GenerarOfertaCarrito",
        ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Cart("0")), ("sID_Dispositivo", "TABLET-01"), ("sId_Log", idLog), ("sEstadoD", estadoD));

    (int Id, string State, string Message) Approve(string method, string docEntry) => Process(method,
        ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Approval(docEntry, method.EndsWith("SCP"))), ("sID_Dispositivo", "TABLET-01"));

    /// <summary>
    /// Returns the newest log id for a document key; max picks the latest when several entries
    /// share the key.
    /// </summary>
    int LogOf(string docEntry) => Convert.ToInt32(service.Sql("LANTAVO_Test",
        "select max(Id_Log) from LANTAVO_LogWebService where Obj_Key_Value=@k", ("@k", docEntry)).Rows[0][0]);

    /// <summary>
    /// Despite the name, this returns how many entries have the id: 0 until the service has
    /// inserted it.
    /// </summary>
    int LogOf(int idLog) => Convert.ToInt32(service.Sql("LANTAVO_Test",
        "select count(*) from LANTAVO_LogWebService where Id_Log=@i", ("@i", idLog)).Rows[0][0]);

    [Fact]
    public void GenerarOfertaCarritoQueuesTheCartAndAnswersItsState()
    {
        // An empty sId_Log asks for a new entry, which starts in state P.
        var queued = Cart("", "");
        Assert.Equal(("P", "Pedido en Proceso"), (queued.State, queued.Message));
        // Path.Combine does not treat the Windows-style path as rooted on the bash host, so it
        // becomes one name under RunFolder. For id 7 that gives RunFolder/C:\Temp\TempWS\7.xml.
        Assert.True(File.Exists(Path.Combine(service.RunFolder, $"C:\\Temp\\TempWS\\{queued.Id}.xml")));
        service.WriteState(queued.Id, "C", "Oferta creada", "812");
        // Sending the id back reads that entry and answers its state C and its key 812.
        var done = service.Call("GenerarOfertaCarrito", ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Cart("0")),
            ("sID_Dispositivo", "TABLET-01"), ("sId_Log", queued.Id.ToString()), ("sEstadoD", "")).Elements().Single();
        Assert.Equal(("C", "812"), ((string)done.Element(Service.Ns + "sEstado"), (string)done.Element(Service.Ns + "sObj_Key_Value")));
        // sEstadoD E on an existing id resets the entry. The same id goes back to P, and Estado in
        // the table becomes empty.
        var reset = Cart(queued.Id.ToString(), "E");
        Assert.Equal((queued.Id, "P", "Pedido en Proceso"), reset);
        Assert.Equal("", service.Sql("LANTAVO_Test", "select Estado from LANTAVO_LogWebService where Id_Log=@i", ("@i", queued.Id)).Rows[0][0]);
    }

    [Fact]
    public async Task GenerarOfertaCarritoAnswersAStateWrittenWhileItWaits()
    {
        // Predicts the id of the next entry; this relies on ids being assigned as max + 1.
        int next = Convert.ToInt32(service.Sql("LANTAVO_Test", "select max(Id_Log) + 1 from LANTAVO_LogWebService").Rows[0][0]);
        // With an empty id and no state written yet, the call waits, so it runs on a task while
        // the test writes the state.
        var waiting = Task.Run(() => Cart("", ""));
        // Polls up to 50 times, 100 ms apart (about 5 s), until the row exists, so WriteState
        // updates a row that is already inserted.
        for (int i = 0; i < 50 && LogOf(next) == 0; i++) await Task.Delay(100);
        service.WriteState(next, "C", "Oferta creada", "813");
        // The waiting call answers the written state C, not P, so the service reads the log again
        // while it waits.
        Assert.Equal((next, "C", "Oferta creada"), await waiting);
    }

    [Fact]
    public void GenerarOfertaCarritoRefusesAProcessCodeThatIsNotANumber()
    {
        Assert.Equal("El Codigo de Proceso no es Valido", Cart("abc", "").Message);
    }

    [Fact]
    public void ResponderAlertaACLogsTheAnswerAndReturnsItsState()
    {
        // For approvals the answered Id is the DocEntry 901, not the log id, so LogOf("901") is
        // needed to find the entry to update.
        Assert.Equal((901, "P", "Aprobacion en Proceso"), Approve("ResponderAlertaAC", "901"));
        service.WriteState(LogOf("901"), "A", "Documento aprobado", "901");
        Assert.Equal((901, "A", "Documento aprobado"), Approve("ResponderAlertaAC", "901"));
    }

    [Fact]
    public void ResponderAlertaACSCPLogsTheAnswerWithItsUser()
    {
        Assert.Equal((902, "P", "Aprobacion en Proceso"), Approve("ResponderAlertaACSCP", "902"));
        // The SCP variant stores the posted Usuario in the log row.
        Assert.Equal("manager", service.Sql("LANTAVO_Test", "select Usuario from LANTAVO_LogWebService where Id_Log=@i", ("@i", LogOf("902"))).Rows[0][0]);
    }

    [Fact]
    public void ResponderAlertaACRefusesADocEntryThatIsNotANumber()
    {
        // Both variants check DocEntry before they log anything.
        Assert.Equal("DocEntry no Valido", Approve("ResponderAlertaAC", "abc").Message);
        Assert.Equal("DocEntry no Valido", Approve("ResponderAlertaACSCP", "abc").Message);
    }

    [Fact]
    public void LogIdsBeyondTheSmallIntRangeAreAnswered()
    {
        // An id of 40000 is above 32767, the smallint limit, so every id assigned after it lies
        // outside that range.
        service.Sql("LANTAVO_Test", "insert into LANTAVO_LogWebService (Id_Log, Estado) values (@i, 'C')", ("@i", 40000));
        Assert.Equal((40001, "P", "Pedido en Proceso"), Cart("", ""));
        // The approvals took log ids 40002 and 40003 but answer their DocEntry values.
        Assert.Equal((40903, "P", "Aprobacion en Proceso"), Approve("ResponderAlertaAC", "40903"));
        Assert.Equal((40904, "P", "Aprobacion en Proceso"), Approve("ResponderAlertaACSCP", "40904"));
        // The entry for 40904 was the third after 40000, so its log id is 40003.
        Assert.Equal(40003, LogOf("40904"));
    }
}
