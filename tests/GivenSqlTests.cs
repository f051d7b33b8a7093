/*
 * Checks the web methods whose results come from SQL text that the service runs itself. Most of
 * them return lists of places, payment terms, customers or guests, read through Service.Column.
 * Two methods insert rows, and their tests read the table back with Service.Sql. The expected
 * arrays fix order as well as content, so a change in sorting or filtering fails them. The last
 * test posts an unknown database to show that the error reaches the caller as HTTP 500, not as an
 * empty list.
 */
using System.Net;
using Xunit;

namespace ElvaRio.Tests;

/// <summary>The web methods that run the service's own SQL text on the SQL Server stand-in.</summary>
[Collection("service")]
public class GivenSqlTests
{
    /// <summary>
    /// This is the same database that the direct Sql checks below read.
    /// </summary>
    static readonly (string, string) Empresa = ("sEmpresa", "LANTAVO_Test");
    readonly Service service;

    public GivenSqlTests(Service service)
    {
        this.service = service;
    }

    [Fact]
    public void PlacesListTheirRowsAndTheEmptyChoice()
    {
        // The "-1" code and the "-" names are the empty choice that these lists carry besides
        // their rows. The country list has no empty choice.
        Assert.Equal(new[] { "Chile", "Ecuador", "Peru" }, service.Column("Devolver_Pais", "Name", Empresa));
        Assert.Equal(new[] { "-1", "04", "08", "15" }, service.Column("Devolver_Departamento", "Code", Empresa, ("sCodePais", "PE")));
        Assert.Equal(new[] { "-", "Huaral", "Lima" }, service.Column("Devolver_Provincia", "Name", Empresa, ("sCodeDepart", "15")));
        Assert.Equal(new[] { "-", "Lima", "Miraflores", "Santiago de Surco" },
            service.Column("Devolver_Distrito", "Name", Empresa, ("sCodeProvincia", "1501")));
    }

    [Fact]
    public void AllPlacesCarryTheirParentCode()
    {
        // Each All list starts with the "-" row, and User1 gives the parent code: a department's
        // country, a province's department.
        Assert.Equal(new[] { "-", "PE", "PE", "PE", "CL" }, service.Column("Devolver_All_Departamento", "User1", Empresa));
        Assert.Equal(new[] { "-", "04", "08", "15", "15" }, service.Column("Devolver_All_Provincia", "User1", Empresa));
        // Only the number of district rows is fixed here.
        Assert.Equal(6, service.Column("Devolver_All_Distrito", "Code", Empresa).Count);
    }

    [Fact]
    public void CondicionPagoListsTheSalesTermsOnly()
    {
        // sSucursal is posted as well. Only the three sales terms may come back.
        Assert.Equal(new[] { "1", "2", "3" }, service.Column("Devolver_CondicionPago", "Code", ("sSucursal", "010"), Empresa));
    }

    [Fact]
    public void OfertaBusquedaArticuloSPReturnsTheFirstItems()
    {
        // No form fields are posted, so the database and the five-row limit are fixed inside the
        // method.
        var rows = service.Call("OfertaBusquedaArticuloSP").Elements().ToList();
        Assert.Equal(5, rows.Count);
        Assert.Equal("MT-16", (string)rows.Single(r => (string)r.Element(Service.Ns + "ItemCode") == "A0001").Element(Service.Ns + "U_STR_CODANT"));
    }

    [Fact]
    public void ClienteContadoListsTheActiveCashCustomersOfTheProject()
    {
        // Only customers of project LIM that are active and cash customers are expected.
        Assert.Equal(new[] { "C00000001", "C00000005" }, service.Column("Devolver_ClienteContado", "CardCode", Empresa, ("sProject", "LIM")));
    }

    [Fact]
    public void NuevoClienteSimpleInsertsTheCustomer()
    {
        Assert.Equal("1", service.Text("NuevoClienteSimple", ("nombre", "Jorge Salas"), ("telefono", "987654321")));
        // The expected value is an int, so Telefono is stored as a number converted from the
        // posted text. A bigint column would come back as a long and fail this check.
        Assert.Equal(987654321, service.Sql("LANTAVO_Test", "select Telefono from Clientes where Nombre=@n", ("@n", "Jorge Salas")).Rows[0][0]);
    }

    [Fact]
    public void TestBateriaRecordsTheReading()
    {
        // The method name Test_Barteria is used as the service spells it.
        Assert.Equal("Se ingreso", service.Text("Test_Barteria", Empresa, ("sFecha_Hora", "2026-12-14 09:30"), ("sBateria", "87")));
        // The stored reading compares equal to the string "87", so the column holds text.
        Assert.Equal("87", service.Sql("LANTAVO_Test", "select Bateria from LANTAVO_TestBateria where Fecha_Hora=@f", ("@f", "2026-12-14 09:30")).Rows[0][0]);
    }

    [Fact]
    public void AttendanceListsAllGuestsOrThoseWhoCame()
    {
        // Type T lists every guest, and type A lists only the guests marked present.
        Assert.Contains("Rosa Flores", service.Column("Listar_Asistencia", "Code", ("sTipoConsulta", "T")));
        var came = service.Column("Listar_Asistencia", "Code", ("sTipoConsulta", "A"));
        Assert.Contains("Alberto Vega", came);
        Assert.DoesNotContain("Rosa Flores", came);
        // The _Dataset variant answers a serialized dataset, checked as text by its NOMBRE
        // elements.
        string all = service.Call("Listar_Asistencia_Dataset", ("sTipoConsulta", "T")).ToString();
        string present = service.Call("Listar_Asistencia_Dataset", ("sTipoConsulta", "A")).ToString();
        Assert.Contains("<NOMBRE>Rosa Flores</NOMBRE>", all);
        Assert.Contains("<NOMBRE>Alberto Vega</NOMBRE>", present);
        Assert.DoesNotContain("Rosa Flores", present);
    }

    [Fact]
    public void ADatabaseTheServerDoesNotHoldIsAFault()
    {
        // This uses Post, not Call, because Call would fail the test on the 500 before the body
        // could be checked.
        var (status, body) = service.Post("Devolver_Pais", ("sEmpresa", "NO_EXISTE"));
        Assert.Equal(HttpStatusCode.InternalServerError, status);
        Assert.Contains("Cannot open database", body);
    }
}
