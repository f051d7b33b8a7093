/*
 * Tests the web methods that pass partner and quotation XML on to the ERP, posting forms through
 * the shared Service fixture and comparing the text each one answers. The static builders write
 * the XML envelopes, whose Documento header names the database, object type, key and transaction
 * type. The instance Partner overload posts one such envelope to InsertarSocioNegocio. All tests
 * share one running service and ERP, so each test uses its own card code and an add in one test
 * cannot collide with another.
 */
using Xunit;

namespace ElvaRio.Tests;

/// <summary>The web methods that go to the ERP through its DI API (the stand-in in stubs/SAPbobsCOM).</summary>
[Collection("service")]
public class ErpTests
{
    readonly Service service;

    public ErpTests(Service service)
    {
        this.service = service;
    }

    /// <summary>
    /// In these tests Transaction_Type is A, U, D or C. DocEntry holds the partner's code for U and
    /// D and is empty for an add.
    /// </summary>
    static string Partner(string transaction, string key, string cardCode, string cardName) =>
        "<BOM><Evvenix><Documento><BaseDatos>LANTAVO_Test</BaseDatos><Object_Type>2</Object_Type>" +
        $"<DocEntry>{key}</DocEntry><Transaction_Type>{transaction}</Transaction_Type><Operacion>SN</Operacion></Documento></Evvenix>" +
        $"<BO><BusinessPartners><CardCode>{cardCode}</CardCode><CardName>{cardName}</CardName></BusinessPartners></BO></BOM>";

    /// <summary>
    /// Builds a one-line quotation for item A0001, quantity 2. Unlike the partner envelope it has
    /// no Evvenix header.
    /// </summary>
    static string Quotation(string cardCode) =>
        $"<BOM><BO><Documents><row><CardCode>{cardCode}</CardCode></row></Documents>" +
        "<Document_Lines><row><ItemCode>A0001</ItemCode><Quantity>2</Quantity></row></Document_Lines></BO></BOM>";

    /// <summary>
    /// The partner name is always "Cliente de prueba", so only the transaction, key and card code
    /// differ between calls.
    /// </summary>
    string Partner(string transaction, string key, string cardCode) =>
        service.Text("InsertarSocioNegocio", ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Partner(transaction, key, cardCode, "Cliente de prueba")));

    [Fact]
    public void ServicePageListsEveryWebMethod()
    {
        string page = service.Page();
        // Counts distinct op= names, so an operation linked twice on the page counts once. The
        // page must link 40 methods.
        Assert.Equal(40, System.Text.RegularExpressions.Regex.Matches(page, @"op=(\w+)").Select(m => m.Groups[1].Value).Distinct().Count());
        Assert.Contains("op=ResponderAlertaACSCP", page);
    }

    [Fact]
    public void ModificarArticuloConnectsToTheErp()
    {
        Assert.Equal("Se grabo con Exito", service.Text("ModificarArticulo", ("sCardCode", "A0001"), ("sCardName", "Martillo")));
    }

    [Fact]
    public void InsertarSocioNegocioAddsAPartnerOnce()
    {
        Assert.Equal("Se grabo con Exito, Cliente C90000001", Partner("A", "", "C90000001"));
        // A repeated add comes back as the ERP's error text with status 200. Text goes through
        // Call, which fails the test on any other status.
        Assert.Equal("A business partner with code 'C90000001' already exists", Partner("A", "", "C90000001"));
    }

    [Fact]
    public void InsertarSocioNegocioUpdatesAndRemovesAnExistingPartner()
    {
        Partner("A", "", "C90000002");
        Assert.Equal("Se grabo con Exito, Cliente C90000002", Partner("U", "C90000002", "C90000002"));
        Assert.Equal("Se grabo con Exito, Cliente C90000002", Partner("D", "C90000002", "C90000002"));
        // After the delete, an update on the same key has nothing to read.
        Assert.Equal("No business partner was read to update", Partner("U", "C90000002", "C90000002"));
        // A cancel is refused for partners even for a code that was never added.
        Assert.Equal("Business partners cannot be cancelled", Partner("C", "C90000003", "C90000003"));
    }

    [Fact]
    public void LeerXmlRenamesAPartner()
    {
        Partner("A", "", "C90000004");
        // LeerXml gets no sEmpresa and an empty DocEntry, so the partner is found by CardCode. The
        // unknown C90000099 gets the read error.
        Assert.Equal("Se grabo con Exito", service.Text("LeerXml", ("__Xmlcan", Partner("U", "", "C90000004", "Nombre Nuevo"))));
        Assert.Equal("No business partner was read to update", service.Text("LeerXml", ("__Xmlcan", Partner("U", "", "C90000099", "Nombre Nuevo"))));
    }

    [Fact]
    public void GenerarOfertaCarritoBackupAddsAQuotationEachTime()
    {
        Partner("A", "", "C90000005");
        string first = service.Text("GenerarOfertaCarritoBackup", ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Quotation("C90000005")));
        string second = service.Text("GenerarOfertaCarritoBackup", ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Quotation("C90000005")));
        Assert.Matches(@"^Se grabo con Exito, DocEntry \d+$", first);
        Assert.Matches(@"^Se grabo con Exito, DocEntry \d+$", second);
        // Posting the same cart twice makes two documents, each with its own DocEntry.
        Assert.NotEqual(first, second);
    }

    [Fact]
    public void GenerarOfertaCarritoBackupAnswersTheErpErrorForAnUnknownCustomer()
    {
        // An unknown customer is reported as answer text with status 200, not as an HTTP error.
        Assert.Equal("No business partner with code 'C99999999' for the document",
            service.Text("GenerarOfertaCarritoBackup", ("sEmpresa", "LANTAVO_Test"), ("__Xmlcan", Quotation("C99999999"))));
    }
}
