/*
 * Covers the methods that work through stored procedures: login and session data, article search
 * and pricing, partner, warehouse and brand lists, document queries, the alert inbox and two
 * registrations. The helpers ArticleSearch, DocumentSearch and Inbox build each method's full form
 * from fixed values and take only the fields a test varies. Most checks read one field per row
 * through Column, and the expected arrays fix row order as well as values.
 */
using Xunit;

namespace ElvaRio.Tests;

/// <summary>The web methods that read or write through stored procedures on the SQL Server stand-in.</summary>
[Collection("service")]
public class ProcedureTests
{
    static readonly (string, string) Empresa = ("sEmpresa", "LANTAVO_Test");
    readonly Service service;

    public ProcedureTests(Service service)
    {
        this.service = service;
    }

    /// <summary>
    /// Gives null when the row has no such element, through the XElement string conversion.
    /// </summary>
    static string Field(System.Xml.Linq.XElement row, string name) => (string)row.Element(Service.Ns + name);

    (string, string)[] ArticleSearch(string name, string withStock) => new[] { Empresa, ("sUSER_CODE", "manager"), ("sItemName", name),
        ("sU_STR_CODANT", ""), ("sCStock", withStock), ("dTipoCambioSap", "3.76"), ("sProject", "LIM"), ("sWhsCode", "ALM01"),
        ("dValImpuesto", "18"), ("sCardCode", "C00000002"), ("iListNum", "1"), ("sFirmCode", ""), ("dTCCompra", "3.75"), ("dTCVenta", "3.78") };

    (string, string)[] DocumentSearch(string type, string subtype, string state) => new[] { ("sSucursal", "020"), Empresa,
        ("iTipoDoc", type), ("sSubTipoDoc", subtype), ("sDocEntry", ""), ("sDocNum", ""), ("sNumAtCard", ""), ("sCardCode", ""),
        ("sCardName", ""), ("sSlpCode", ""), ("sProject", ""), ("sEstado", state), ("sFecha", ""), ("sFechaFin", ""),
        ("sMisAlmacenes", ""), ("sUserCode", "manager"), ("sGeneraGuia", "") };

    (string, string)[] Inbox(string branch, string opened) => new[] { Empresa, ("sSucursal", branch), ("iUserId", "1"),
        ("sOpened", opened), ("sWasRead", ""), ("sUserCode", "manager") };

    [Fact]
    public void LoginUsuarioAcceptsTheRightPasswordOnly()
    {
        // A wrong password is answered as message text, not as an HTTP error.
        Assert.Equal("OK", service.Text("LoginUsuario", Empresa, ("user", "manager"), ("password", "clave123")));
        Assert.Equal("Usuario o clave incorrectos", service.Text("LoginUsuario", Empresa, ("user", "manager"), ("password", "otra")));
    }

    [Fact]
    public void DevolverDatosInicialesxUsuarioGivesTheSessionOfTheUser()
    {
        var session = service.Call("DevolverDatosInicialesxUsuario", Empresa, ("sUserCode", "manager"), ("sUserPassword", "clave123")).Elements().Single();
        Assert.Equal("Ana Torres", Field(session, "Usuario"));
        // TCambioSAP is 3.76, the same rate that ArticleSearch posts.
        Assert.Equal("3.76", Field(session, "TCambioSAP"));
        Assert.Equal("Lista Lima Minorista", Field(session, "CListName"));
        Assert.Equal("LANTAVO_Test", Field(session, "BaseDatos"));
        // A wrong password gives no session row at all, not an error row.
        Assert.Empty(service.Call("DevolverDatosInicialesxUsuario", Empresa, ("sUserCode", "manager"), ("sUserPassword", "x")).Elements());
    }

    [Fact]
    public void DevolverDatosInicialesxEmpresaGivesTheCompany()
    {
        Assert.Equal(new[] { "20123456789" }, service.Column("DevolverDatosInicialesxEmpresa", "sTaxIdNum", Empresa));
    }

    [Fact]
    public void OfertaBusquedaArticuloPricesTheMatchingItems()
    {
        // A name search for "martillo" with no stock filter. A0004 comes before A0001, so the rows
        // are not sorted by code.
        var rows = service.Call("OfertaBusquedaArticulo", ArticleSearch("martillo", "N")).Elements().ToList();
        Assert.Equal(new[] { "A0004", "A0001" }, rows.Select(r => Field(r, "ItemCode")));
        // rows[1] is A0001, and its five fields are compared in the order listed.
        Assert.Equal(new[] { "41.30", "11.01", "120", "135", "Descuento 5%" },
            new[] { "Price_SOL", "Price_USD", "OnHand", "PrjOnHand", "FDescuento" }.Select(f => Field(rows[1], f)));
    }

    [Fact]
    public void OfertaBusquedaArticuloFiltersByNameAndStock()
    {
        Assert.Empty(service.Call("OfertaBusquedaArticulo", ArticleSearch("no existe", "N")).Elements());
        Assert.Single(service.Call("OfertaBusquedaArticulo", ArticleSearch("destornilladores", "N")).Elements());
        // sCStock S keeps only items that have stock, so the single screwdriver match drops out.
        Assert.Empty(service.Call("OfertaBusquedaArticulo", ArticleSearch("destornilladores", "S")).Elements());
    }

    [Fact]
    public void OfertaListarPreciosArticuloConvertsEachListOfTheProject()
    {
        (string, string)[] Args(string filial) => new[] { Empresa, ("sItemCode", "A0002"), ("dTCVenta", "3.78"), ("dTCCompra", "3.75"),
            ("dValImpuesto", "18"), ("sProject", "LIM"), ("iCFilial", filial) };
        // iCFilial decides which lists come back: 0 gives two rows in soles, 1 gives lists 1, 2
        // and 4.
        Assert.Equal(new[] { "423.74", "392.52" }, service.Column("OfertaListarPreciosArticulo", "PrecioSOL", Args("0")));
        Assert.Equal(new[] { "1", "2", "4" }, service.Column("OfertaListarPreciosArticulo", "PriceList", Args("1")));
    }

    [Fact]
    public void OfertaListarStocksArticuloGivesTheStockPerWarehouse()
    {
        // An empty sWhsCode lists every warehouse that holds the item; a code narrows the list to
        // that warehouse.
        Assert.Equal(new[] { "120", "15", "40" }, service.Column("OfertaListarStocksArticulo", "OnHand", Empresa, ("sItemCode", "A0001"), ("sWhsCode", "")));
        Assert.Equal(new[] { "Tienda Miraflores" }, service.Column("OfertaListarStocksArticulo", "WhsName", Empresa, ("sItemCode", "A0001"), ("sWhsCode", "ALM02")));
    }

    [Fact]
    public void OfertaDevolverPrecioSAPTakesTheLargerDiscount()
    {
        (string, string)[] Args(string quantity) => new[] { Empresa, ("sCardCode", "C00000002"), ("sItemCode", "A0001"),
            ("dQuantity", quantity), ("iPriceList", "1") };
        // Only the quantity changes between the two calls. Twenty units get a lower price than
        // one.
        Assert.Equal(new[] { "31.5" }, service.Column("OfertaDevolverPrecioSAP", "Price", Args("20")));
        Assert.Equal(new[] { "33.25" }, service.Column("OfertaDevolverPrecioSAP", "Price", Args("1")));
    }

    [Fact]
    public void OfertaBusquedaSocioNegocioListsTheActivePartners()
    {
        // C00000004 is missing, and the order is not by code.
        Assert.Equal(new[] { "C00000001", "C00000003", "C00000002", "C00000005" }, service.Column("OfertaBusquedaSocioNegocio", "CardCode",
            ("sSucursal", "020"), Empresa, ("sCardCode", ""), ("sCardName", ""), ("CardType", "C"), ("Project", "LIM")));
    }

    [Fact]
    public void DevolverAlmacenesListsTheWarehousesOfTheUserInTheProject()
    {
        // Lists only the warehouses of user manager that belong to project LIM.
        Assert.Equal(new[] { "ALM01", "ALM02" }, service.Column("Devolver_Almacenes", "Code", Empresa, ("sUserCode", "manager"), ("sProject", "LIM")));
    }

    [Fact]
    public void DevolverMarcasListsTheBrands()
    {
        Assert.Equal(new[] { "Bosch", "Stanley", "Truper" }, service.Column("Devolver_Marcas", "Name", Empresa));
    }

    [Fact]
    public void NuevaOfertaCAddsAnOfferSentToday()
    {
        // The field is posted as SCardCode with a capital S, and no sEmpresa is sent. "1" is the
        // success answer.
        Assert.Equal("1", service.Text("NuevaOfertaC", ("SCardCode", "C00000003"), ("sCardName", "Constructora Andina S.A."),
            ("sComments", "Oferta de la prueba"), ("sLicTradNum", "20567890123")));
        // The new offer appears among today's sent documents of type 23, which is how the test
        // finds it.
        var sent = service.Column("ConsultarOrdenesEnviadas", "Comments", Empresa, ("UserCode", "manager"), ("sTipoDoc", "23"));
        Assert.Contains("Oferta de la prueba", sent);
    }

    [Fact]
    public void ConsultarOrdenesEnviadasListsTodaysDocumentsOfTheUser()
    {
        var sent = service.Column("ConsultarOrdenesEnviadas", "DocEntry", Empresa, ("UserCode", "manager"), ("sTipoDoc", "23"));
        Assert.Contains("1", sent);
        Assert.Contains("5", sent);
        // Type 17 has a single sent row today, with Id_Log 1.
        Assert.Equal(new[] { "1" }, service.Column("ConsultarOrdenesEnviadas", "Id_Log", Empresa, ("UserCode", "manager"), ("sTipoDoc", "17")));
    }

    [Fact]
    public void ConsultarOrdenCFiltersTheHeaders()
    {
        // Type 17 with no state filter gives documents 2 and 3; state O keeps only 2.
        Assert.Equal(new[] { "2", "3" }, service.Column("ConsultarOrdenC", "DocEntry", DocumentSearch("17", "", "")));
        Assert.Equal(new[] { "2" }, service.Column("ConsultarOrdenC", "DocEntry", DocumentSearch("17", "", "O")));
    }

    [Fact]
    public void ConsultarOrdenCListsTheLinesOfTransferDrafts()
    {
        // Type 112 with subtype 67 answers one row per line, not per header.
        var rows = service.Call("ConsultarOrdenC", DocumentSearch("112", "67", "")).Elements().ToList();
        Assert.Equal(new[] { "A0001", "A0004" }, rows.Select(r => Field(r, "ItemCode")));
        Assert.Equal(new[] { "MT-16", "MG-24" }, rows.Select(r => Field(r, "U_STR_CODANT")));
        // DocDate is ten characters long, a date without a time.
        Assert.Equal(10, Field(rows[0], "DocDate").Length);
    }

    [Fact]
    public void ConsultarOrdenDetalleListsTheDocumentLines()
    {
        var rows = service.Call("ConsultarOrdenDetalle", ("sSucursal", "020"), Empresa, ("sDocEntry", "1"), ("sTipoDoc", "23")).Elements().ToList();
        Assert.Equal(new[] { "A0001", "A0003" }, rows.Select(r => Field(r, "ItemCode")));
        // These checks read the first line, A0001, of document 1.
        Assert.Equal(new[] { "37.17", "120", "1" }, new[] { "PriceIGV", "Stock", "U_LANTAVO_MARCA" }.Select(f => Field(rows[0], f)));
    }

    [Fact]
    public void ConsultarAlertaEntradaListsTheInboxOfTheUser()
    {
        // sOpened N keeps only alerts that have not been opened.
        Assert.Equal(new[] { "1", "2" }, service.Column("ConsultarAlerta_Entrada", "AlertCode", Inbox("020", "")));
        Assert.Equal(new[] { "1" }, service.Column("ConsultarAlerta_Entrada", "AlertCode", Inbox("020", "N")));
        // The LANTAVO variant adds an EstadoAlerta text to each alert.
        Assert.Equal(new[] { "Pendiente", "Aprobado" }, service.Column("ConsultarAlerta_EntradaLANTAVO", "EstadoAlerta", Inbox("020", "")));
    }

    [Fact]
    public void ConsultarAlertaEntradaReadsTheDatabaseOfTheBranch()
    {
        // Branches 020 and 010 read different databases, as each row's EmpresaDB shows.
        Assert.Equal(new[] { "EVVENIX_PROD", "EVVENIX_PROD" }, service.Column("ConsultarAlerta_Entrada", "EmpresaDB", Inbox("020", "")));
        Assert.Equal(new[] { "EVVENIX_PROD_PUC", "EVVENIX_PROD_PUC" }, service.Column("ConsultarAlerta_EntradaLANTAVO", "EmpresaDB", Inbox("010", "")));
    }

    [Fact]
    public void SycArticulosListsTheActiveItems()
    {
        Assert.Equal(new[] { "A0001", "A0002", "A0003", "A0004" }, service.Column("Syc_Articulos", "ItemCode", ("sSucursal", "020"), Empresa));
    }

    [Fact]
    public void RegistrarInvitadoMarksTheGuestPresent()
    {
        // For a guest already on the list, the method marks the guest present and answers this
        // message.
        Assert.Equal("Se actualizo con exito", (string)service.Call("Registrar_Invitado", ("sNOMBRE", "Diana Paredes")).Descendants(Service.Ns + "sMensaje").Single());
        // The answer is not checked here. The list below shows that a new name is added as present
        // too.
        service.Call("Registrar_Invitado", ("sNOMBRE", "Invitado Nuevo"));
        var present = service.Column("Listar_Asistencia", "Code", ("sTipoConsulta", "A"));
        Assert.Contains("Diana Paredes", present);
        Assert.Contains("Invitado Nuevo", present);
    }

    [Fact]
    public void RegistrarClienteInteresadoRecordsTheCustomer()
    {
        var answer = service.Call("Registrar_ClienteInteresado", ("sNombre", "Elena"), ("sAPaterno", "Rojas"), ("sAMaterno", "Diaz"),
            ("sTipoPersona", "Natural"), ("sPais", "PE"), ("sDepartamento", "15"), ("sProvincia", "1501"), ("sDistrito", "150122"),
            ("sTelefono1", "999111222"), ("sTelefono2", ""), ("sObservacion", "Quiere taladros"), ("sFechaCreacion", "2026-12-14"),
            ("sEmail", "elena@correo.pe"), ("sEquipo", "TABLET-02"), ("sTipoDoc", "DNI"));
        Assert.Equal("Se actualizo con exito", (string)answer.Descendants(Service.Ns + "sMensaje").Single());
        // The row is stored in the SURCO database, because this method takes no sEmpresa.
        Assert.Equal("Quiere taladros", service.Sql("SURCO", "select Observacion from LANTAVO_ClienteInteresado where Nombre=@n", ("@n", "Elena")).Rows[0][0]);
    }
}
