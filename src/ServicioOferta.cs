/*
 * Publishes SOAP web methods that read and write sales data. Query methods build a Conexion from
 * the company argument or a fixed name, sometimes set its server from a branch code, and call
 * Abrir. They then run a stored procedure or SQL text on its con connection and copy each reader
 * row into a returned array. Write methods either execute a procedure, or connect a SAPbobsCOM
 * Company and change a business object inside a transaction, returning a status string.
 * GenerarOfertaCarrito and the two ResponderAlertaAC methods log the request, then poll Conexion
 * fields on a one-second timer until a status appears or a count limit passes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace ElvaRio
{
/// <summary>
/// Marks the class as an ASMX service whose web methods are published over SOAP under this
/// namespace with a Basic Profile 1.1 binding. ASP.NET creates a new service instance for each
/// request, so the public fields below hold working state for one call only and are not shared
/// between callers.
/// </summary>
[WebService(Namespace = "http://salesapp.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.ComponentModel.ToolboxItem(false)]
public class ServicioOferta : System.Web.Services.WebService
{
    /*DECLARACION DE CLASES */
    public SAPbobsCOM.Company oCompañia;
    public SAPbobsCOM.Items SboItems;
    /// <summary>
    /// Business-partner object taken from the connected company. LeerXml and InsertarSocioNegocio
    /// each get a fresh one with GetBusinessObject, and InsertarSocioNegocio replaces it with one
    /// built from an XML file when the transaction type is "A".
    /// </summary>
    public SAPbobsCOM.BusinessPartners bPartner;
    /// <summary>
    /// Document object used by GenerarOfertaCarritoBackup, where it ends up holding the document
    /// loaded from the saved XML file before Add is called.
    /// </summary>
    public SAPbobsCOM.Documents SbbDoc;
    /*************************/
    /*DECLARACION DE VARIABLES */
    public int RetCode;
    /// <summary>
    /// Result text for most write methods. It holds the SAPbobsCOM error filled in by GetLastError,
    /// an exception's ToString, a status message copied from the Conexion, or a fixed success
    /// phrase. It is returned directly or placed as the last field of a Proceso.
    /// </summary>
    public string sErrorMensaje;
    /// <summary>
    /// Key of the object just added. GetNewObjectCode writes it after a successful Add, and it is
    /// appended to the success message.
    /// </summary>
    public string sNewObjCode;
    /****************************/
    
[WebMethod]
    public int NuevoClienteSimple(string nombre, int telefono)
    {
    // The Conexion is built from a fixed company name, so this method always works against the
    // same target whatever the caller uses elsewhere. The insert uses typed parameters, so the
    // name and the number travel as values and never become part of the SQL text.
    Conexion Cn = new Conexion("LANTAVO_Test");
    int rpta = 0;
    string strSql = "INSERT INTO Clientes (Nombre, Telefono) VALUES (@nombre, @telefono)";

    Cn.Abrir();
    SqlCommand Cmd = new SqlCommand(strSql, Cn.con);
    Cmd.Parameters.Add("@nombre", SqlDbType.NVarChar).Value = nombre;
    Cmd.Parameters.Add("@telefono", SqlDbType.Int).Value = telefono;
    // ExecuteNonQuery returns the rows-affected count, so one inserted row returns 1. A database
    // error is not caught here; it leaves the method and reaches the caller as a SOAP fault.
    rpta = Cmd.ExecuteNonQuery();
    Cn.Cerrar();
    return rpta;
    }

    [WebMethod]
    public int NuevaOfertaC(string SCardCode, string sCardName, string sComments, string sLicTradNum)
    {
        // Only the four arguments vary per call. Every other header value sent to
        // pLANTAVO_InsertarDatosDocs is a constant, today's date, zero or the "--" text
        // placeholder. The returned number is the affected-row count, not a document key.
        Conexion Cn = new Conexion("LANTAVO_Test");
        int rpta = 0;
        string strSql = "pLANTAVO_InsertarDatosDocs";

        Cn.Abrir();
        SqlCommand Cmd = new SqlCommand(strSql, Cn.con);
        // With CommandType.StoredProcedure, strSql is sent as a procedure name and the parameters
        // are bound by name. The order of the Add calls therefore does not matter, but every name
        // must match a parameter the procedure declares, otherwise SQL Server rejects the call.
        Cmd.CommandType = CommandType.StoredProcedure;
        Cmd.CommandText = strSql;

        // The object codes are fixed at 23 for both ObjType and DocObjectCode. DocType is fixed at
        // "I" and DocSubType at "--". None of these come from the caller, so every call produces
        // the same kind of header.
        Cmd.Parameters.Add("@ObjType", SqlDbType.Int).Value = 23;
        Cmd.Parameters.Add("@DocObjectCode", SqlDbType.Int).Value = 23;
        Cmd.Parameters.Add("@DocType", SqlDbType.NVarChar, 1).Value = "I"; ;
        Cmd.Parameters.Add("@DocSubType", SqlDbType.NVarChar, 2).Value = "--"; ;
        // DocDate, DocDueDate, TaxDate and U_STR_FVCMTO all take DateTime.Today, which is the web
        // server's local date at midnight. The due date therefore always equals the posting date.
        Cmd.Parameters.Add("@DocDate", SqlDbType.DateTime).Value = System.DateTime.Today;
        Cmd.Parameters.Add("@DocDueDate", SqlDbType.DateTime).Value = System.DateTime.Today;
        Cmd.Parameters.Add("@TaxDate", SqlDbType.DateTime).Value = System.DateTime.Today;
        Cmd.Parameters.Add("@CardCode", SqlDbType.NVarChar, 20).Value = SCardCode;
        Cmd.Parameters.Add("@CardName", SqlDbType.NVarChar, 300).Value = sCardName;
        Cmd.Parameters.Add("@Address", SqlDbType.NVarChar, 3000).Value = "--"; ;
        Cmd.Parameters.Add("@NumAtCard", SqlDbType.NVarChar, 30).Value = "--"; ;
        // Every monetary field is sent as 0: VAT, discounts, totals, paid amounts and down
        // payments. The same goes for DocRate, while the currency is the fixed text "SOL".
        Cmd.Parameters.Add("@VatSum", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@VatSumFC", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DiscPrcnt", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DiscSum", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DiscSumFc", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DocCur", SqlDbType.NVarChar, 4).Value = "SOL"; ;
        Cmd.Parameters.Add("@DocRate", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DocTotal", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DocTotalFc", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@PaidToDate", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@PaidFC", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DpmAmnt", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DpmAmntFC", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DpmVat", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@DpmVatFc", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@Ref1", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@Ref2", SqlDbType.NVarChar, 20).Value = "--"; ;
        // Comments is declared with a size of 254 characters. SqlParameter sends at most that many
        // characters of a longer string.
        Cmd.Parameters.Add("@Comments", SqlDbType.NVarChar, 254).Value = sComments;
        // GroupNum, SlpCode and UserSign are fixed at 1, the contact code is the text "0" and
        // Series is the SmallInt 12. The header is therefore always written for the same series
        // and sales code, whoever calls.
        Cmd.Parameters.Add("@GroupNum", SqlDbType.Int).Value = 1;
        Cmd.Parameters.Add("@SlpCode", SqlDbType.Int).Value = 1;
        Cmd.Parameters.Add("@CntctCode", SqlDbType.NVarChar, 50).Value = "0";
        Cmd.Parameters.Add("@Series", SqlDbType.SmallInt).Value = 12;
        Cmd.Parameters.Add("@Project", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@DataSource", SqlDbType.NVarChar, 1).Value = "O";
        Cmd.Parameters.Add("@ShipToCode", SqlDbType.NVarChar, 50).Value = "--";
        Cmd.Parameters.Add("@LicTradNum", SqlDbType.NVarChar, 20).Value = sLicTradNum; ;
        Cmd.Parameters.Add("@PaytoCode", SqlDbType.NVarChar, 50).Value = "--";
        Cmd.Parameters.Add("@Address2", SqlDbType.NVarChar, 3000).Value = "--"; ;
        Cmd.Parameters.Add("@UserSign", SqlDbType.Int).Value = 1;

        // The custom header fields are also fixed. Text fields get "--", the Aprobado and Impreso
        // flags get "N", the numeric ones 0, and U_STR_FVCMTO today's date.
        Cmd.Parameters.Add("@U_BPP_MDTD", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDSD", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDCD", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDCT", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDNT", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDDT", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDRT", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_STR_FLGTIPO", SqlDbType.Int).Value = 0;
        Cmd.Parameters.Add("@U_BPP_MDTO", SqlDbType.NVarChar, 3).Value = "--";
        Cmd.Parameters.Add("@U_BPP_MDSO", SqlDbType.NVarChar, 8).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPP_MDCO", SqlDbType.NVarChar, 15).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPV_SERI", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_BPV_NCON2", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_STR_SYSUSER", SqlDbType.NVarChar, 20).Value = "--"; ;
        Cmd.Parameters.Add("@U_LANTAVO_GeneraGR", SqlDbType.NVarChar, 1).Value = "--"; ;
        Cmd.Parameters.Add("@U_LANTAVO_FormaEntrega", SqlDbType.NVarChar, 1).Value = "--"; ;
        Cmd.Parameters.Add("@U_LANTAVO_Aprobado", SqlDbType.NVarChar, 1).Value = "N"; ;
        Cmd.Parameters.Add("@U_LANTAVO_Impreso", SqlDbType.NVarChar, 1).Value = "N"; ;
        Cmd.Parameters.Add("@U_LANTAVO_PorInicial", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@U_LANTAVO_NumCuotas", SqlDbType.Decimal).Value = 0;
        Cmd.Parameters.Add("@U_STR_NRDLIC", SqlDbType.NVarChar, 100).Value = "--"; ;
        Cmd.Parameters.Add("@U_STR_FVCMTO", SqlDbType.DateTime).Value = System.DateTime.Today;
        /*********************/
        Cmd.Parameters.Add("@DocEntry", SqlDbType.Int).Direction = ParameterDirection.Output;
        Cmd.Parameters.Add("@DocNum", SqlDbType.Int).Direction = ParameterDirection.Output;
        Cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
        
        // This is the rows-affected count reported for the procedure. It is -1 when the procedure
        // sets NOCOUNT ON or reports no counts, so callers cannot rely on a positive number to
        // detect success.
        rpta = Cmd.ExecuteNonQuery();
        Cn.Cerrar();
        return rpta;
    }

    [WebMethod]
    public Articulo[] OfertaBusquedaArticulo(string sEmpresa, string sUSER_CODE, string sItemName, string sU_STR_CODANT, string sCStock, decimal dTipoCambioSap, string sProject, string sWhsCode, decimal dValImpuesto, string sCardCode, Int16 iListNum, string sFirmCode, decimal dTCCompra, decimal dTCVenta)
    {
        // Unlike the two methods above, the company comes from the caller in sEmpresa. All
        // filtering and price work happens inside pLANTAVO_MbBuscarArticulo. The procedure
        // receives the user, name filter, U_STR_CODANT, warehouse, stock flag, project, customer,
        // price list, brand code and both exchange rates.
        Conexion Cn = new Conexion(sEmpresa);
        string strSql = "pLANTAVO_MbBuscarArticulo";

        // A placeholder command is created before the try. This gives the finally block something
        // to Dispose even when Abrir throws before the real command is assigned.
        SqlCommand CmdCnx = new SqlCommand();
        List<Articulo> lista_Articulo = new List<Articulo>();

        try
        {
            Cn.Abrir();
            CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            // @ItemName is limited to 30 characters and @Marca, bound from sFirmCode, is VarChar
            // 6. iListNum arrives as Int16 and widens to the Int parameter without loss.
            CmdCnx.Parameters.Add("@USER_CODE", SqlDbType.NVarChar, 50).Value = sUSER_CODE;
            CmdCnx.Parameters.Add("@ItemName", SqlDbType.NVarChar, 30).Value = sItemName;
            CmdCnx.Parameters.Add("@U_STR_CODANT", SqlDbType.NVarChar, 30).Value = sU_STR_CODANT;
            CmdCnx.Parameters.Add("@WhsCode", SqlDbType.NVarChar, 50).Value = sWhsCode;
            CmdCnx.Parameters.Add("@CStock", SqlDbType.NVarChar, 30).Value = sCStock;
            CmdCnx.Parameters.Add("@TipoCambioSap", SqlDbType.Decimal).Value = dTipoCambioSap;
            CmdCnx.Parameters.Add("@Project", SqlDbType.NVarChar, 20).Value = sProject;
            CmdCnx.Parameters.Add("@ValImpuesto", SqlDbType.Decimal).Value = dValImpuesto;
            CmdCnx.Parameters.Add("@CardCode", SqlDbType.VarChar, 20).Value = sCardCode;
            CmdCnx.Parameters.Add("@ListNum", SqlDbType.Int).Value = iListNum;
            CmdCnx.Parameters.Add("@Marca", SqlDbType.VarChar, 6).Value = sFirmCode;
            CmdCnx.Parameters.Add("@TCCompra", SqlDbType.Decimal).Value = dTCCompra;
            CmdCnx.Parameters.Add("@TCVenta", SqlDbType.Decimal).Value = dTCVenta;
            // Each result row becomes one Articulo. Convert.ToString turns a NULL column into an
            // empty string. Convert.ToDecimal on a NULL Price_SOL, Price_USD, OnHand,
            // U_PORC_PERCEPCION, Price or PrjOnHand throws InvalidCastException. A missing column
            // name throws IndexOutOfRangeException. Either exception reaches the catch below.
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            while (Dr1.Read())
            {
                lista_Articulo.Add(new Articulo(Convert.ToString(Dr1["ItemCode"]),
                                           Convert.ToString(Dr1["ItemName"]),
                                           Convert.ToString(Dr1["U_STR_CODANT"]),
                                           Convert.ToString(Dr1["Currency"]),
                                           Convert.ToDecimal(Dr1["Price_SOL"]),
                                           Convert.ToDecimal(Dr1["Price_USD"]),
                                           Convert.ToDecimal(Dr1["OnHand"]),
                                           Convert.ToDecimal(Dr1["U_PORC_PERCEPCION"]),
                                           Convert.ToString(Dr1["U_STR_CCOSTO"]),
                                           Convert.ToDecimal(Dr1["Price"]),
                                           Convert.ToString(Dr1["FDescuento"]),
                                           Convert.ToString(Dr1["U_FLAG_PERCEPCION"]),
                                           Convert.ToDecimal(Dr1["PrjOnHand"])
                                           ));
            }
            Dr1.Dispose();
        }
        catch (Exception)
        {

            // The catch adds no handling. Its bare throw keeps the original stack trace, and the
            // finally still disposes the command and calls Cerrar on both the success and the
            // failure path.
            throw;
        }
        finally
        {
            CmdCnx.Dispose();
            Cn.Cerrar();
        }

        // A search with no matching rows returns an empty array, not null.
        return lista_Articulo.ToArray();
    }


    [WebMethod]
    public Articulo[] OfertaBusquedaArticuloSP()
    {
        // The company name is fixed and the query is plain SELECT text with TOP 10 and no ORDER
        // BY, so SQL Server decides which ten items come back.
        Conexion Cn = new Conexion("LANTAVO_test");
        String SQl = "select TOP 10 ItemCode,ItemName,U_STR_CODANT from OITM";
        Cn.Abrir();
        SqlCommand cmd = new SqlCommand(SQl, Cn.con);
        SqlDataReader dr = cmd.ExecuteReader();
        List<Articulo> lis = new List<Articulo>();
        while (dr.Read())
        {
            // Only the three selected columns carry data. The other ten constructor arguments are
            // placeholders: empty strings, zeros, and "0" in the slot OfertaBusquedaArticulo fills
            // from FDescuento.
            lis.Add(new Articulo(Convert.ToString(dr["ItemCode"]), Convert.ToString(dr["ItemName"]), Convert.ToString(dr["U_STR_CODANT"]),
                                 "", 0, 0, 0, 0, "", 0, "0", "", 0));
        };
        Cn.Cerrar();
        return lis.ToArray();
        }
        
        [WebMethod]
        
        public Precio[] OfertaListarPreciosArticulo(string sEmpresa, 
                                               string sItemCode, 
                                               decimal dTCVenta, 
                                               decimal dTCCompra, 
                                               decimal dValImpuesto,
                                               string sProject,
                                               Int16 iCFilial)
        {
            // Maps the Int16 flag to the Bit parameter. 0 gives false, and any other value, such
            // as 1 or -1, gives true.
            bool CFilial = false;
            if (iCFilial == 0)
            {
                CFilial = false;
            }
            else
            {
                CFilial = true;
            }

            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_ObtenerListaPreciosItems";

            Cn.Abrir();
            // The procedure receives one item code, both exchange rates, the tax value, the
            // project and the branch flag. It returns one row per price list for that item.
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@ItemCode", SqlDbType.NVarChar, 50).Value = sItemCode;
            CmdCnx.Parameters.Add("@TCVenta", SqlDbType.Decimal).Value = dTCVenta;
            CmdCnx.Parameters.Add("@TCCompra", SqlDbType.Decimal).Value = dTCCompra;
            CmdCnx.Parameters.Add("@ValImpuesto", SqlDbType.Decimal).Value = dValImpuesto;
            CmdCnx.Parameters.Add("@Project", SqlDbType.NVarChar, 20).Value = sProject;
            CmdCnx.Parameters.Add("@CFilial", SqlDbType.Bit).Value = CFilial;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Precio> lista_Precios = new List<Precio>();
            while (Dr1.Read())
            {
                // Each row's columns are copied as returned. Any currency conversion behind
                // PrecioSoles and PrecioDolares happens inside the procedure, not in this method.
                // A NULL Price or converted price throws InvalidCastException through
                // Convert.ToDecimal.
                lista_Precios.Add(new Precio(Convert.ToString(Dr1["ItemCode"]),
                                 Convert.ToString(Dr1["PriceList"]),
                                 Convert.ToString(Dr1["ListName"]),
                                 Convert.ToString(Dr1["Currency"]),
                                 Convert.ToDecimal(Dr1["Price"]),
                                 Convert.ToDecimal(Dr1["PrecioSoles"]),
                                 Convert.ToDecimal(Dr1["PrecioDolares"])));
            }
            Cn.Cerrar();
            return lista_Precios.ToArray();
        }


        [WebMethod]
        public Stock[] OfertaListarStocksArticulo(string sEmpresa, string sItemCode, string sWhsCode)
        {
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarStocksArticulo";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            // @ItemCode is NVarChar 30 here, against 50 in the price lookup above. @WhsCode is
            // limited to 10 characters.
            CmdCnx.Parameters.Add("@ItemCode", SqlDbType.NVarChar, 30).Value = sItemCode;
            CmdCnx.Parameters.Add("@WhsCode", SqlDbType.NVarChar, 10).Value = sWhsCode;

            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Stock> lista_Stock = new List<Stock>();

            while (Dr1.Read())
            {
                // The first two columns are read by position. GetString(0) needs a non-NULL string
                // column and GetDecimal(1) a non-NULL decimal column; otherwise the reader throws.
                // WhsCode and PrjCode are read by name through Convert.ToString, which tolerates
                // NULL. Reordering the procedure's columns breaks the first two values without a
                // compile error.
                lista_Stock.Add(new Stock(Dr1.GetString(0),
                                  Dr1.GetDecimal(1),
                                  Convert.ToString(Dr1["WhsCode"]),
                                  Convert.ToString(Dr1["PrjCode"])
                                  ));
            }
            Cn.Cerrar();
            return lista_Stock.ToArray();
        }

     [WebMethod]
     public string LoginUsuario(string sEmpresa,string user, string password)
     {
         // Returns the procedure's @msje output text when the call succeeds and the exception
         // message on any failure. Callers always get a string and must tell a login result from
         // an error by its content.
         Conexion Cn = new Conexion(sEmpresa);
         string rpta = "";
         SqlCommand cmd = new SqlCommand();
         try
         {
             Cn.Abrir();
             cmd = new SqlCommand("pLANTAVO_MbInicioSesion", Cn.con);
             cmd.CommandType = CommandType.StoredProcedure;
             // AddWithValue infers the SQL type from the .NET value, here nvarchar sized to the
             // string. A null user or password leaves the parameter without a value; SQL Server
             // then reports a missing argument, and the catch returns that as the message.
             cmd.Parameters.AddWithValue("@user", user);
             cmd.Parameters.AddWithValue("@clave", password);
             // @msje is VarChar 50, so the text the procedure writes back arrives with at most 50
             // characters. A NULL output becomes an empty string through DBNull's ToString.
             cmd.Parameters.Add("@msje", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
             cmd.ExecuteNonQuery();
             rpta = cmd.Parameters["@msje"].Value.ToString();
         }
         catch (Exception ex)
         {
             rpta = ex.Message;
         }
         finally
         {
             cmd.Dispose();
             Cn.Cerrar();
         }
         return rpta;
     }

        [WebMethod]
        public SesionUsuario[] DevolverDatosInicialesxUsuario(string sEmpresa, string sUserCode, string sUserPassword)
        {
            // Returns one SesionUsuario per row the procedure yields for the code and password
            // pair. When it yields none, the result is an empty array. Both values are VarChar 20
            // parameters.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarDatosInicialesUsuario";

            SqlCommand CmdCnx = new SqlCommand();
            List<SesionUsuario> lista_Usuario = new List<SesionUsuario>();
            try
            {
                Cn.Abrir();
                CmdCnx = new SqlCommand(strSql, Cn.con);
                CmdCnx.CommandType = CommandType.StoredProcedure;
                CmdCnx.CommandText = strSql;
                CmdCnx.Parameters.Add("@UserCode", SqlDbType.VarChar, 20).Value = sUserCode;
                CmdCnx.Parameters.Add("@UserPassword", SqlDbType.VarChar, 20).Value = sUserPassword;
                SqlDataReader Dr1 = CmdCnx.ExecuteReader();
                while (Dr1.Read())
                {
                    // The constructor takes 27 values in this order. SlpCode goes through
                    // Convert.ToInt16, so a value outside -32768 to 32767 throws
                    // OverflowException. A NULL in TCambioSAP, Rate, MontoPercepBoleta or the two
                    // rate columns at the end throws InvalidCastException, which the catch
                    // rethrows.
                    lista_Usuario.Add(new SesionUsuario(
                      Convert.ToString(Dr1["userId"]),
                      Convert.ToString(Dr1["USER_CODE"]),
                      Convert.ToString(Dr1["Usuario"]),
                      Convert.ToString(Dr1["PrjCode"]),
                      Convert.ToDecimal(Dr1["TCambioSAP"]),//5
                      Convert.ToString(Dr1["TaxCode"]),
                      Convert.ToDecimal(Dr1["Rate"]),
                      Convert.ToString(Dr1["ALMVTADF"]),
                      Convert.ToInt16(Dr1["SlpCode"]),//9
                      Convert.ToDecimal(Dr1["MontoPercepBoleta"]),
                      Convert.ToString(Dr1["Percepcion"]),
                      Convert.ToString(Dr1["CCardCode"]),
                      Convert.ToString(Dr1["CCardName"]),//13
                      Convert.ToString(Dr1["CLicTradnum"]),//14
                      Convert.ToString(Dr1["CListNum"]),//15
                      Convert.ToString(Dr1["CListName"]),//16
                      Convert.ToString(Dr1["SerieOferta"]),
                      Convert.ToString(Dr1["SerieOrden"]),
                      Convert.ToString(Dr1["DptCode"]),
                      Convert.ToString(Dr1["DptName"]),
                      Convert.ToString(Dr1["CShipToDef"]),
                      Convert.ToString(Dr1["CBillToDef"]),
                      Convert.ToString(Dr1["NombreEmpresa"]),
                      Convert.ToString(Dr1["BaseDatos"]),
                      Convert.ToString(Dr1["ColorEmpresa"]),
                      Convert.ToDecimal(Dr1["U_LANTAVO_COMPRA"]),//26
                      Convert.ToDecimal(Dr1["U_LANTAVO_Venta"])//27
                       )
                      );
                }
                Dr1.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }

            return lista_Usuario.ToArray();
        }

        [WebMethod]
        public SesionEmpresa[] DevolverDatosInicialesxEmpresa(string sEmpresa)
        {
            // The same sEmpresa value is passed both to the Conexion constructor and to the
            // @BaseDatos parameter, which is VarChar 20.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_ListarDatosCompañia";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@BaseDatos", SqlDbType.VarChar, 20).Value = sEmpresa;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<SesionEmpresa> lista_Empresa = new List<SesionEmpresa>();
            while (Dr1.Read())
            {
                // Ten columns map by name into SesionEmpresa. Only MontoPercepBoleta is numeric
                // and fails on NULL; the other nine become empty strings when NULL.
                lista_Empresa.Add(new SesionEmpresa(
                    Convert.ToString(Dr1["CompnyAddr"]),
                    Convert.ToString(Dr1["TaxIdNum"]),
                    Convert.ToString(Dr1["E_Mail"]),
                    Convert.ToString(Dr1["TarjetHub"]),
                    Convert.ToString(Dr1["MainCurncy"]),//5
                    Convert.ToDecimal(Dr1["MontoPercepBoleta"]),
                    Convert.ToString(Dr1["Percepcion"]),
                    Convert.ToString(Dr1["Procedencia"]),
                    Convert.ToString(Dr1["ProveedorFilial"]),
                    Convert.ToString(Dr1["ClienteFilial"])
                ));
            }
            Dr1.Dispose();
            CmdCnx.Dispose();
            Cn.Cerrar();
            return lista_Empresa.ToArray();
        }


        [WebMethod]
        public string ModificarArticulo(string sCardCode, string sCardName)
        {
            try
            {
                // Builds a SAPbobsCOM Company with a fixed license server, database server, SQL
                // Server 2008 server type, Latin-American Spanish language and a fixed company
                // database. User names and passwords come from the erp.* keys in appSettings, and
                // ConfigurationManager returns null for a missing key.
                oCompañia = new SAPbobsCOM.CompanyClass();
                oCompañia.LicenseServer = "erp-srv1.example:30000";
                oCompañia.Server = "erp-srv1.example";
                oCompañia.DbServerType = SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008;
                oCompañia.language = SAPbobsCOM.BoSuppLangs.ln_Spanish_La;
                oCompañia.UseTrusted = false;
                oCompañia.DbUserName = ConfigurationManager.AppSettings["erp.dbuser"];
                oCompañia.DbPassword = ConfigurationManager.AppSettings["erp.dbpassword"];
                oCompañia.CompanyDB = "LANTAVO_Test";
                oCompañia.UserName = ConfigurationManager.AppSettings["erp.user"];
                oCompañia.Password = ConfigurationManager.AppSettings["erp.password"];
                // Connect returns 0 on success. Any other code makes GetLastError overwrite
                // RetCode and sErrorMensaje with the error number and text, and that text is
                // returned as the result.
                RetCode = oCompañia.Connect();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    return sErrorMensaje;
                }
                oCompañia.StartTransaction();

                oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                oCompañia.Disconnect();
                sErrorMensaje = "Se grabo con Exito";
            }
            catch (Exception ex)
            {
                // Any exception, including a COM failure while connecting, comes back as its full
                // ToString text, with type, message and stack, instead of being thrown.
                sErrorMensaje = ex.ToString();

            }
            finally
            {
            }
            return sErrorMensaje;
        }


        [WebMethod]
        public string LeerXml(string __Xmlcan)
        {
            // The XML is loaded before the try block, so malformed input throws XmlException out
            // of the method as a SOAP fault rather than a returned message. Setting XmlResolver to
            // null first stops LoadXml from fetching external DTDs or entities the document
            // references.
            string sXML = __Xmlcan;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(sXML);
            try
            {
                oCompañia = new SAPbobsCOM.CompanyClass();
                oCompañia.LicenseServer = "erp-srv1.example:30000";
                oCompañia.Server = "erp-srv1.example";
                oCompañia.DbServerType = SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008;
                oCompañia.language = SAPbobsCOM.BoSuppLangs.ln_Spanish_La;
                oCompañia.UseTrusted = false;
                oCompañia.DbUserName = ConfigurationManager.AppSettings["erp.dbuser"];
                oCompañia.DbPassword = ConfigurationManager.AppSettings["erp.dbpassword"];
                oCompañia.CompanyDB = "LANTAVO_Test";
                oCompañia.UserName = ConfigurationManager.AppSettings["erp.user"];
                oCompañia.Password = ConfigurationManager.AppSettings["erp.password"];
                RetCode = oCompañia.Connect();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    return sErrorMensaje;
                }


                // Only the first BusinessPartners element under BOM/BO is used, and its CardCode
                // child selects the record through GetByKey. If the element or child is missing,
                // Item(0) or SelectSingleNode returns null. The InnerText access then throws
                // NullReferenceException, which the catch returns as text.
                bPartner = (SAPbobsCOM.BusinessPartners)oCompañia.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                bPartner.GetByKey(xmldoc.SelectNodes("BOM/BO/BusinessPartners").Item(0).SelectSingleNode("CardCode").InnerText);

                // The CardName change and Update run inside a company transaction. On a non-zero
                // Update code the error is read first, then the transaction is rolled back and the
                // session disconnected before that text is returned.
                oCompañia.StartTransaction();
                bPartner.CardName = xmldoc.SelectNodes("BOM/BO/BusinessPartners").Item(0).SelectSingleNode("CardName").InnerText;
                RetCode = bPartner.Update();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    oCompañia.Disconnect();
                    return sErrorMensaje;
                }

                // Commit happens only after Update returned 0. The disconnect and the fixed
                // success text follow.
                oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                oCompañia.Disconnect();

                sErrorMensaje = "Se grabo con Exito";
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();

            }
            finally
            {
            }
            return sErrorMensaje;
        }

        [WebMethod]
        public Proceso[] GenerarOfertaCarrito(string sEmpresa,string __Xmlcan, string sID_Dispositivo, string sId_Log, string sEstadoD)
        {
            // Runs a submit-then-poll exchange keyed by a log id. With sId_Log and sEstadoD empty,
            // it inserts a log row, saves the XML as C:\Temp\TempWS\<id>.xml and waits. With a
            // numeric sId_Log, it first reads that process's status through ConsultarProceso. With
            // sEstadoD "E", it clears the stored status and file, then resubmits under the same
            // id. The result is a one-element Proceso array.
            Conexion Cn = new Conexion(sEmpresa);
            SqlCommand CmdCnx = new SqlCommand();

            // iId_Log stays 0 until it is parsed from sId_Log or returned by the insert procedure.
            // A value of 0 at the resubmission step is what triggers the insert.
            Int32 iId_Log = 0;
            string sObject_Type = "";
            string sTransaction_Type = "";
            string sObj_Key_Value = "";
            string sEstado = "";
            string sBaseDatosCnx = "";
            string sObj = "";
            string sOperacion = "";

            bool bRpta = true;

            try
            {

                // A null sId_Log throws NullReferenceException here, which lands in the catch. A
                // non-numeric value such as "12a" fails TryParse, sets the invalid-code message
                // and sets bRpta to false. Every later block then skips, because each one requires
                // bRpta.
                if(!sId_Log.Equals(""))
                {
                    bool isNumeric;
                    isNumeric = int.TryParse(sId_Log, out iId_Log);
                    if (isNumeric)
                    {
                        //OBTENER PROCESO
                        Cn.iId_Log = iId_Log;
                        // Cn.iId_Log is assigned before ConsultarProceso is called. The message,
                        // status, key and success flag are then read back from the Conexion's
                        // fields. Status and key are trimmed so that a value made only of spaces
                        // counts as empty in the checks below.
                        Cn.ConsultarProceso();
                        sErrorMensaje = Cn.sMensaje;
                        sEstado = Cn.sEstado.Trim();
                        sObj_Key_Value = Cn.sObj_Key_Value;
                        sObj_Key_Value = sObj_Key_Value.Trim();
                        bRpta = Cn.bRpta;
                    }
                    else
                    {
                        sErrorMensaje = "El Codigo de Proceso no es Valido";
                        bRpta = false;
                    }
                }

                // The reset path runs only when sEstadoD is "E". ActualizarEstado is called with
                // empty status, message and key, and its boolean result becomes bRpta, so a false
                // return stops the resubmission and the polling. With sId_Log empty, the id here
                // is still 0, so both the call and the file name use 0.
                if (bRpta && sEstadoD.Equals("E") && !sEstadoD.Equals(""))
                {
                    //ELIMINAR PROCESO
                    bRpta = Cn.ActualizarEstado(iId_Log, "", "", "");
                    Cn.sEstado = "";
                    Cn.sMensaje = "";
                    Cn.sObj_Key_Value = "";

                    sErrorMensaje = "";
                    sEstado = "";
                    sObj_Key_Value = "";

                    // The file name is built from the id in decimal. For log id 57 the path is
                    // C:\Temp\TempWS\57.xml, the same name the save further down writes.
                    if (System.IO.File.Exists("C:\\Temp\\TempWS\\" + Convert.ToString(iId_Log) + ".xml"))
                    {
                        System.IO.File.Delete("C:\\Temp\\TempWS\\" + Convert.ToString(iId_Log) + ".xml");
                    }
                }

                // This block runs for sEstadoD "E", after the reset above, and for an empty
                // sEstadoD. Any other value skips parsing, logging and saving and goes straight to
                // the status check. When bRpta is true, a null sEstadoD already threw at the first
                // Equals.
                if (bRpta && (sEstadoD.Equals("E") || sEstadoD.Equals("")))
                {
                    Cn.Abrir();

                    string sXML = __Xmlcan;
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    // XmlResolver is set to null before LoadXml, as in the other XML methods, so
                    // references in the document to external resources are not resolved.
                    xmldoc.LoadXml(sXML);

                    // Item(0) returns null when there is no BOM/Evvenix element, so such a
                    // document throws NullReferenceException here. If Evvenix exists without a
                    // Documento child, the fields stay empty and the log is written with empty
                    // Object_Type and Transaction_Type. Once Documento is present, each of the
                    // five children must exist.
                    if (xmldoc.SelectNodes("BOM/Evvenix").Item(0).SelectSingleNode("Documento") != null)
                    {
                        sBaseDatosCnx = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("BaseDatos").InnerText;

                        sObject_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Object_Type").InnerText;
                        sObj = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("DocEntry").InnerText;
                        sTransaction_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Transaction_Type").InnerText;
                        sOperacion= xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Operacion").InnerText;
                    }

                    sErrorMensaje = "Pedido en Proceso";
                    // A new log row is inserted only when no id came in. Resubmissions with an
                    // existing id skip the insert and reuse that id. Operacion is fixed to "VT",
                    // and the key and message start empty. The procedure returns the new id and a
                    // success bit as output parameters.
                    if (iId_Log == 0)
                    {
                        //INSERTAR LOG
                        CmdCnx = new SqlCommand("pLANTAVO_MbInsertarLogWebService", Cn.con);
                        CmdCnx.CommandType = CommandType.StoredProcedure;
                        CmdCnx.Parameters.Add("@Fecha_Creacion", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Fecha_Inicio", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Object_Type", SqlDbType.NVarChar, 20).Value = sObject_Type;
                        CmdCnx.Parameters.Add("@Transaction_Type", SqlDbType.NChar, 1).Value = sTransaction_Type;
                        CmdCnx.Parameters.Add("@Id_Dispositivo", SqlDbType.VarChar, 30).Value = sID_Dispositivo;
                        CmdCnx.Parameters.Add("@Operacion", SqlDbType.VarChar, 2).Value = "VT";
                        CmdCnx.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Value = "";
                        CmdCnx.Parameters.Add("@MensajeR", SqlDbType.NVarChar, 3000).Value = "";
                        CmdCnx.Parameters.Add("@Id_Log", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                        CmdCnx.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                        CmdCnx.ExecuteNonQuery();
                        // The BigInt output id is converted through its string form into Int32. An
                        // id above 2147483647 therefore throws OverflowException, which ends up as
                        // the returned message. A false @Rpta keeps the id but blocks both the
                        // file save and the polling.
                        iId_Log = Convert.ToInt32(CmdCnx.Parameters["@Id_Log"].Value.ToString());
                        bRpta = Convert.ToBoolean(CmdCnx.Parameters["@Rpta"].Value.ToString());
                    }

                    if (bRpta)
                    {
                        // The XML is written under the log id, replacing any earlier file of the
                        // same name; the "E" branch above removes this file for the same id. The
                        // C:\Temp\TempWS directory must already exist, otherwise Save throws
                        // DirectoryNotFoundException.
                        xmldoc.Save("C:\\Temp\\TempWS\\" + Convert.ToString(iId_Log) + ".xml");
                    }
                }

                // Polling starts only when no status is known yet. A non-empty status returned by
                // ConsultarProceso for an existing id skips the wait and is returned directly.
                if (bRpta && sEstado.Equals(""))
                {
                    /* ESPERAR RESPUESTA */
                    Cn.iId_Log = iId_Log;
                    // iDuracionSeg is the limit the loop compares with Cn.iContadorSegundos.
                    // iEsperaSeg is handed to the Conexion with it and is not read in this method.
                    Cn.iDuracionSeg = 8;
                    Cn.iEsperaSeg = 2;
                    // A System.Timers.Timer with a 1000 ms interval raises Elapsed on thread-pool
                    // threads and calls Cn.atimer_ConsultarProceso on each tick. The handler is
                    // attached before Start, so no tick goes unhandled.
                    Cn.aTimerSW = new System.Timers.Timer();
                    Cn.aTimerSW.Elapsed += new System.Timers.ElapsedEventHandler(Cn.atimer_ConsultarProceso);
                    Cn.aTimerSW.Interval = 1000;
                    Cn.aTimerSW.Start();

                    // The do-while spins without sleeping and reads only Conexion fields. It
                    // leaves when Cn.sEstado becomes non-empty, taking status, message, key and
                    // flag, or when Cn.iContadorSegundos passes iDuracionSeg, taking only the
                    // message. Neither field is written inside the loop, so leaving it depends on
                    // updates made on other threads after Start.
                    int iBanderaSalir = 0;
                    do
                    {
                        sEstado = Cn.sEstado.Trim();
                        if (!sEstado.Equals(""))
                        {
                            // Stopping the timer means no new Elapsed events are raised for this
                            // request, although a handler call already in progress may still
                            // finish.
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            sEstado = Cn.sEstado.Trim();
                            sObj_Key_Value = Cn.sObj_Key_Value;
                            sObj_Key_Value = sObj_Key_Value.Trim();
                            bRpta = Cn.bRpta;
                            iBanderaSalir = 1;
                        }
                        // The strict greater-than keeps the loop running while the counter equals
                        // 8; it ends once the counter reaches 9 or more. Both checks run in the
                        // same pass, so a status that appears together with the timeout is still
                        // copied.
                        if (Cn.iContadorSegundos > Cn.iDuracionSeg)
                        {
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            iBanderaSalir = 1;
                        }
                    } while (iBanderaSalir < 1);

                    sEstado = sEstado.Trim();
                    // When the wait ends with no status, the result reports "P" with the
                    // in-process message. The caller can then ask again by passing the returned id
                    // as sId_Log.
                    if (sEstado == "")
                    {
                        sEstado = "P";
                        sErrorMensaje = "Pedido en Proceso";
                        Cn.Cerrar();
                    }
                    if (sEstado.Equals(""))
                    {
                        sEstado = "P";
                        sErrorMensaje = "Pedido en Proceso";
                        Cn.Cerrar();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above becomes the full ToString text in the message,
                // whether it comes from XML loading, parsing, SQL or file access. The Proceso is
                // still built from whatever values were set before the failure.
                sErrorMensaje = ex.ToString();
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            List<Proceso> lista_Proceso = new List<Proceso>();
            // The returned id is the one parsed from sId_Log or produced by the insert, and 0 when
            // neither happened. The transaction and object types are empty unless the XML was
            // parsed in this call.
            lista_Proceso.Add(new Proceso(iId_Log, sTransaction_Type, sObject_Type, sObj_Key_Value, sEstado, sErrorMensaje));
            return lista_Proceso.ToArray();
        }

        [WebMethod]
        public string GenerarOfertaCarritoBackup(string sEmpresa,string __Xmlcan)
        {
            // Builds the file name by concatenating year, month, day, hour, minute and millisecond
            // with no padding and no seconds. For example, hour 9, minute 5 and millisecond 30
            // contribute "9530". Save overwrites a file that already has this name.
            string sFile = "";
            sFile = "Oferta " + Convert.ToString(DateTime.Now.Year) + Convert.ToString(DateTime.Now.Month) + Convert.ToString(DateTime.Now.Day) + Convert.ToString(DateTime.Now.Hour) + Convert.ToString(DateTime.Now.Minute) + Convert.ToString(DateTime.Now.Millisecond);
            string sXML = __Xmlcan;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(sXML);
            // The XML is parsed and written to C:\Temp before any connection attempt. Malformed
            // input therefore throws as a SOAP fault, and the saved file is left on disk whatever
            // happens afterwards in this method.
            xmldoc.Save("C:\\Temp\\" + sFile + ".xml");

            try
            {
                // The connection settings match ModificarArticulo, except that CompanyDB comes
                // from sEmpresa instead of a fixed name.
                oCompañia = new SAPbobsCOM.CompanyClass();
                oCompañia.LicenseServer = "erp-srv1.example:30000";
                oCompañia.Server = "erp-srv1.example";
                oCompañia.DbServerType = SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008;
                oCompañia.language = SAPbobsCOM.BoSuppLangs.ln_Spanish_La;
                oCompañia.UseTrusted = false;
                oCompañia.DbUserName = ConfigurationManager.AppSettings["erp.dbuser"];
                oCompañia.DbPassword = ConfigurationManager.AppSettings["erp.dbpassword"];
                oCompañia.CompanyDB = sEmpresa;
                oCompañia.UserName = ConfigurationManager.AppSettings["erp.user"];
                oCompañia.Password = ConfigurationManager.AppSettings["erp.password"];
                RetCode = oCompañia.Connect();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    return sErrorMensaje;
                }

                // Export/import mode with XMLAsString false makes GetBusinessObjectFromXML below
                // treat its first argument as a file path rather than XML text. That is why the
                // document was saved to disk first.
                oCompañia.XmlExportType = SAPbobsCOM.BoXmlExportTypes.xet_ExportImportMode;
                oCompañia.XMLAsString = false;


                oCompañia.StartTransaction();
                SbbDoc = (SAPbobsCOM.Documents)oCompañia.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oQuotations);


                // The document object is rebuilt from the first business object in the saved file,
                // index 0. DocDate is then overwritten with today's date whatever the XML carried.
                SbbDoc = (SAPbobsCOM.Documents)oCompañia.GetBusinessObjectFromXML("C:\\Temp\\" + sFile + ".xml", 0);
                SbbDoc.DocDate = DateTime.Now.Date;

                // Add returns 0 on success. The new key is then read with GetNewObjectCode before
                // commit and disconnect, and the message carries it after "DocEntry". On a
                // non-zero code, the SAPbobsCOM error text becomes the result, and rollback and
                // disconnect run only while a transaction is still open.
                RetCode = SbbDoc.Add();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    if (oCompañia.InTransaction)
                    {
                        oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                        oCompañia.Disconnect();
                    }
                }
                else
                {
                    oCompañia.GetNewObjectCode(out sNewObjCode);
                    oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                    oCompañia.Disconnect();
                    sErrorMensaje = "Se grabo con Exito, DocEntry " + sNewObjCode;
                }


            }
            catch (Exception ex)
            {
                // The catch repeats the same guard, so EndTransaction and Disconnect are called
                // only when InTransaction reports an open transaction.
                if (oCompañia.InTransaction)
                {
                    oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    oCompañia.Disconnect();
                }
                sErrorMensaje = ex.ToString();

            }
            finally
            {
            }
            return sErrorMensaje;
        }

        [WebMethod]
        public SocioNegocio[] OfertaBusquedaSocioNegocio(string sSucursal, string sEmpresa, string sCardCode, string sCardName, string CardType,string Project)
        {
            // Branch codes "020", "010", "011" and "012" each assign a different server name to
            // the Conexion before Abrir. Any other code, including null, matches no case and
            // leaves sServidorCnx as the constructor set it. The same mapping is repeated in
            // several methods below, so a new branch must be added to every copy.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarDatosSocioNegocio";
            switch (sSucursal)
            {
                case "020":
                    Cn.sServidorCnx = "erp-srv1.example";
                    break;
                case "010":
                    Cn.sServidorCnx = "erp-srv2.example";
                    break;
                case "011":
                    Cn.sServidorCnx = "erp-srv3.example";
                    break;
                case "012":
                    Cn.sServidorCnx = "erp-srv4.example";
                    break;
            }
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@CardCode", SqlDbType.NVarChar, 20).Value = sCardCode;
            CmdCnx.Parameters.Add("@CardName", SqlDbType.NVarChar, 300).Value = sCardName;
            CmdCnx.Parameters.Add("@CardType", SqlDbType.NVarChar, 1).Value = CardType;
            CmdCnx.Parameters.Add("@Project", SqlDbType.NVarChar, 10).Value =Project;
            // TipoDSN is sent empty and ClienteActivo as "A". CardType is NVarChar 1, so only its
            // first character reaches the procedure.
            CmdCnx.Parameters.Add("@TipoDSN", SqlDbType.NVarChar, 2).Value = "";
            CmdCnx.Parameters.Add("@ClienteActivo", SqlDbType.NVarChar, 1).Value = "A";

            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<SocioNegocio> lista_Socio = new List<SocioNegocio>();
            while (Dr1.Read())
            {
                // Each row supplies thirteen strings through Convert.ToString, so NULL columns
                // arrive as empty strings instead of failing. Lower-case names such as cardcode
                // still match, because the reader falls back to a case-insensitive lookup. A
                // column name the procedure does not return throws IndexOutOfRangeException.
                lista_Socio.Add(new SocioNegocio(
                    Convert.ToString(Dr1["cardcode"]),
                    Convert.ToString(Dr1["cardname"]),
                    Convert.ToString(Dr1["lictradnum"]), 
                    Convert.ToString(Dr1["ListNum"]), //4
                    Convert.ToString(Dr1["ListName"]),
                    Convert.ToString(Dr1["U_FLAG_EXON_PERCEP"]),//6
                    Convert.ToString(Dr1["U_FLAG_PERCEPCION"]),
                    Convert.ToString(Dr1["U_STR_AR"]), //8
                    Convert.ToString(Dr1["ShipToDef"]),//9
                    Convert.ToString(Dr1["BillToDef"]),//10
                    Convert.ToString(Dr1["PymntGroup"]),
                    Convert.ToString(Dr1["PymntGroup"]),//12
                    Convert.ToString(Dr1["U_BPP_BPTD"])
                    ));
            }
            Dr1.Dispose();
            CmdCnx.Dispose();
            Cn.Cerrar();
            return lista_Socio.ToArray();
        }

        [WebMethod]
        public DevolverPrecioSap[] OfertaDevolverPrecioSAP(string sEmpresa,  string sCardCode, string sItemCode, decimal dQuantity, Int16 iPriceList)
        {
            // The procedure receives a customer, item, quantity and price list. The Int16 list
            // number widens to the Int parameter.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_DevolverPrecioSAP";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@CardCode", SqlDbType.NVarChar, 20).Value = sCardCode;
            CmdCnx.Parameters.Add("@ItemCode", SqlDbType.NVarChar, 20).Value = sItemCode;
            CmdCnx.Parameters.Add("@Quantity", SqlDbType.Decimal).Value = dQuantity;
            CmdCnx.Parameters.Add("@PriceList", SqlDbType.Int).Value = iPriceList;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<DevolverPrecioSap> lista_Precio = new List<DevolverPrecioSap>();

            while (Dr1.Read())
            {
                // Each returned row keeps its Orden and Lista labels with the original price,
                // discount and final price. The method copies these values without further
                // arithmetic, and a NULL in any of the three amounts throws InvalidCastException.
                lista_Precio.Add(new DevolverPrecioSap(
                    Convert.ToString(Dr1["ItemCode"]),
                    Convert.ToString(Dr1["Orden"]),
                    Convert.ToString(Dr1["Lista"]),
                    Convert.ToString(Dr1["Currency"]),
                    Convert.ToDecimal(Dr1["PrecioOrig"]),
                    Convert.ToDecimal(Dr1["Discount"]),
                    Convert.ToDecimal(Dr1["Price"]))
                    );
            }
            Dr1.Dispose();
            CmdCnx.Dispose();
            Cn.Cerrar();
            return lista_Precio.ToArray();
        }

        [WebMethod]
        public string InsertarSocioNegocio(string sEmpresa,string __Xmlcan)
        {
            
            // Uses the same unpadded timestamp file name and C:\Temp folder as
            // GenerarOfertaCarritoBackup, including the "Oferta " prefix. The XML is parsed and
            // saved before the try, so malformed input becomes a SOAP fault.
            string sFile = "";
            sFile = "Oferta " + Convert.ToString(DateTime.Now.Year) + Convert.ToString(DateTime.Now.Month) + Convert.ToString(DateTime.Now.Day) + Convert.ToString(DateTime.Now.Hour) + Convert.ToString(DateTime.Now.Minute) + Convert.ToString(DateTime.Now.Millisecond);
            string sXML = __Xmlcan;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(sXML);
            xmldoc.Save("C:\\Temp\\" + sFile + ".xml");
            string sObject_Type = "";
            string sTransaction_Type = "";
            string sObj_Key_Value = "";
            string sIdENVIO = "";
            string sBaseDatosCnx = "";

            // The Documento header supplies the transaction type and, through its DocEntry child,
            // the business-partner key used by GetByKey. Without a Documento element the type
            // stays empty, and none of the switch cases below act.
            if (xmldoc.SelectNodes("BOM/Evvenix").Item(0).SelectSingleNode("Documento") != null)
            {
                sBaseDatosCnx = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("BaseDatos").InnerText;

                sObject_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Object_Type").InnerText;
                sObj_Key_Value = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("DocEntry").InnerText;
                sTransaction_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Transaction_Type").InnerText;
                    sIdENVIO = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Operacion").InnerText; 
            }
         
            try
            {
                
                //conectar a la DB
                oCompañia = new SAPbobsCOM.CompanyClass();
                oCompañia.LicenseServer = "erp-srv1.example:30000";
                oCompañia.Server = "erp-srv1.example";
                oCompañia.DbServerType = SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008;
                oCompañia.language = SAPbobsCOM.BoSuppLangs.ln_Spanish_La;
                oCompañia.UseTrusted = false;
                oCompañia.DbUserName = ConfigurationManager.AppSettings["erp.dbuser"];
                oCompañia.DbPassword = ConfigurationManager.AppSettings["erp.dbpassword"];
                oCompañia.CompanyDB = sEmpresa;
                oCompañia.UserName = ConfigurationManager.AppSettings["erp.user"];
                oCompañia.Password = ConfigurationManager.AppSettings["erp.password"];
                RetCode = oCompañia.Connect();
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    return sErrorMensaje;
                }
                // Same export/import settings as the quotation method, so the "A" path below can
                // build the object from the saved file path.
                oCompañia.XmlExportType = SAPbobsCOM.BoXmlExportTypes.xet_ExportImportMode;
                oCompañia.XMLAsString = false;

                bPartner = (SAPbobsCOM.BusinessPartners)oCompañia.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                // The record is loaded by key only for "D" and "U", and before the transaction
                // starts. The later Update or Remove therefore acts on the existing partner named
                // by DocEntry in the XML.
                switch (sTransaction_Type)
                {
                    case "D":
                    case "U":
                        
                        bPartner.GetByKey(sObj_Key_Value);
                        break;
                    default:
                        break;
                }

                oCompañia.StartTransaction();

                // For "A", the whole object is replaced by one built from the saved file. For "U",
                // Browser.ReadXml overlays the file onto the record already loaded, so values in
                // the file replace the current ones before Update.
                switch (sTransaction_Type)
                {
                    case "A":
                        bPartner = (SAPbobsCOM.BusinessPartners)oCompañia.GetBusinessObjectFromXML("C:\\Temp\\" + sFile + ".xml", 0);
                        break;
                    case "U":
                        bPartner.Browser.ReadXml("C:\\Temp\\" + sFile + ".xml", 0);
                        break;
                    default:
                        break;
                }
                
                // Maps the one-letter type to the call. "A" adds, "U" updates, "D" removes, "C"
                // cancels and "L" closes. RetCode receives the result code tested next.
                switch (sTransaction_Type)
                {
                    case "A":
                        RetCode = bPartner.Add();
                        break;
                    case "U":
                        RetCode = bPartner.Update();
                        break;
                    case "D":
                        RetCode = bPartner.Remove();
                        break;
                    case "C":
                        RetCode = bPartner.Cancel();
                        break;
                    case "L":
                        RetCode = bPartner.Close();
                        break;                    
                    default:
                        break;
                }

                // On a non-zero code, the error text is read, the transaction is rolled back if
                // still open, and the session is disconnected. Otherwise the new object code is
                // read, then the transaction is committed and the session disconnected.
                if (RetCode != 0)
                {
                    oCompañia.GetLastError(out RetCode, out sErrorMensaje);
                    if (oCompañia.InTransaction)
                    {
                        oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    }
                    oCompañia.Disconnect();
                }
                else
                {
                    oCompañia.GetNewObjectCode(out sNewObjCode);
                    oCompañia.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);

                    oCompañia.Disconnect();
                    sErrorMensaje = "Se grabo con Exito, Cliente " + sNewObjCode;
                }
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();

            }
            finally
            {
            }
            return sErrorMensaje;
        }

        [WebMethod]
        public Table[] Devolver_Pais(string sEmpresa)
        {
            // Returns the country list as code and name pairs sorted by name. with(nolock) reads
            // without shared locks, so rows from uncommitted transactions can appear.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "select Code,Name from OCRY with(nolock) ORDER BY Name";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["Code"]),
                    Convert.ToString(Dr1["Name"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table[] Devolver_Departamento(string sEmpresa,string sCodePais)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // The UNION ALL row with code '-1' and name '-' is added whatever the filter matches,
            // so the result is never empty, even for an unknown country. ORDER BY applies to the
            // combined set, so that row is sorted by its name '-' among the others.
            string strSql = "select Code,Name from OCST with(nolock) where Country=@Country UNION ALL SELECT CODE='-1',NAME='-' ORDER BY Name";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            // A null country code is sent as an empty string, which matches only states stored
            // with an empty Country. NVarChar without a size lets SqlParameter size the value from
            // its length.
            CmdCnx.Parameters.Add("@Country", SqlDbType.NVarChar).Value = sCodePais ?? "";
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["Code"]),
                    Convert.ToString(Dr1["Name"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table[] Devolver_Provincia(string sEmpresa,string sCodeDepart)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // The same pattern one level down: provinces in [@SYP_PROV] whose U_SYP_CODE equals
            // the department code, plus the '-1' row. The brackets are required because a T-SQL
            // identifier starting with @ would otherwise be read as a variable.
            string strSql = "select U_SYP_COPR,U_SYP_DEPR from [@SYP_PROV] with(nolock) where U_SYP_CODE=@CodeDepart UNION ALL SELECT U_SYP_COPR='-1',U_SYP_DEPR='-' ORDER BY U_SYP_DEPR";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@CodeDepart", SqlDbType.NVarChar).Value = sCodeDepart ?? "";
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["U_SYP_COPR"]),
                    Convert.ToString(Dr1["U_SYP_DEPR"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table[] Devolver_Distrito(string sEmpresa,string sCodeProvincia)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // Districts from [@SYP_DIST] are filtered by the province code U_SYP_COPR, with the
            // '-1' placeholder appended. Country, department, province and district thus form a
            // chain: each call takes a code returned by the previous one.
            string strSql = "select U_SYP_CODI,U_SYP_DEDI from [@SYP_DIST] with(nolock) where U_SYP_COPR=@CodeProvincia UNION ALL SELECT U_SYP_CODI='-1',U_SYP_DEDI='-' ORDER BY U_SYP_DEDI";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            CmdCnx.Parameters.Add("@CodeProvincia", SqlDbType.NVarChar).Value = sCodeProvincia ?? "";
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["U_SYP_CODI"]),
                    Convert.ToString(Dr1["U_SYP_DEDI"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public SocioNegocio[] Devolver_ClienteContado(string sEmpresa,string sProject)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // Selects customers (CardType 'C') that are not frozen and have QryGroup2 'Y'. They
            // are joined to the price lists whose U_SYP_LPTP equals the customer's GroupCode and
            // whose U_SYP_LPPR equals the project, so a customer matching two such lists appears
            // twice. NULL flags default to 'N' and a NULL U_BPP_BPTD to '0'.
            string strSql = "Select C.cardcode,C.lictradnum,C.cardname,C.GroupNum,C.cardtype,"
                           + "L.ListNum,L.ListName,U_BPP_BPTD=isnull(C.U_BPP_BPTD,'0'),"
                           + "CtContado=CASE when isnull(QryGroup2,'N')='Y' then 1  "
                           + "else 0 end,  U_FLAG_EXON_PERCEP=ISNULL(C.U_FLAG_EXON_PERCEP, 'N'),"
                           + "U_FLAG_PERCEPCION=ISNULL(C.U_FLAG_PERCEPCION, 'N'),"
                           + "U_STR_AR=ISNULL(C.U_STR_AR, 'N')"
                           + "from OCRD as C "
                           + " inner join OPLN as L on (L.U_SYP_LPTP=C.GroupCode) "
                           + " where C.CardType='C' and  C.FrozenFor='N'" 
                           + " and QryGroup2='Y' and L.U_SYP_LPPR=@Project"
                           + " and isnull(C.U_BPP_BPTD,'0') like '%'"
                           + "order by C.CardName";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            // A null project becomes an empty string, which matches only price lists whose
            // U_SYP_LPPR is empty.
            CmdCnx.Parameters.Add("@Project", SqlDbType.NVarChar).Value = sProject ?? "";
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<SocioNegocio> lista_Socio = new List<SocioNegocio>();
            while (Dr1.Read())
            {
                // Fills the same thirteen-slot SocioNegocio as OfertaBusquedaSocioNegocio. Here
                // the ninth slot gets GroupNum and the tenth to twelfth are empty strings, since
                // this query selects no address or payment-group name columns.
                lista_Socio.Add(new SocioNegocio(
                    Convert.ToString(Dr1["cardcode"]),
                    Convert.ToString(Dr1["cardname"]),
                    Convert.ToString(Dr1["lictradnum"]),
                    Convert.ToString(Dr1["ListNum"]), //4
                    Convert.ToString(Dr1["ListName"]),
                    Convert.ToString(Dr1["U_FLAG_EXON_PERCEP"]),//6
                    Convert.ToString(Dr1["U_FLAG_PERCEPCION"]),
                    Convert.ToString(Dr1["U_STR_AR"]), //8
                    Convert.ToString(Dr1["GroupNum"]),//9
                    "",//10
                    "",
                    "",//12
                    Convert.ToString(Dr1["U_BPP_BPTD"])
                    ));
            }
            Cn.Cerrar();
            return lista_Socio.ToArray();
        }

        [WebMethod]
        public string Test_Barteria(string sEmpresa, string sFecha_Hora, string sBateria)
        {
            string rpta = "";
            // Inserts the two text values into LANTAVO_TestBateria. The INSERT lists no columns,
            // so values are matched to the table's columns by position. Returns "Se ingreso" on
            // success or the exception message on failure.
            Conexion Cn = new Conexion(sEmpresa);
            try
            {
                string strSql = "INSERT INTO LANTAVO_TestBateria  values (@Fecha_Hora,@Bateria)";

                Cn.Abrir();
                SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
                CmdCnx.CommandType = CommandType.Text;
                CmdCnx.CommandText = strSql;
                CmdCnx.Parameters.Add("@Fecha_Hora", SqlDbType.NVarChar).Value = sFecha_Hora ?? "";
                CmdCnx.Parameters.Add("@Bateria", SqlDbType.NVarChar).Value = sBateria ?? "";
                CmdCnx.ExecuteNonQuery();
                rpta = "Se ingreso";
            }
            catch (Exception ex)
            {
                rpta = ex.Message;
            }
            finally
            {
                Cn.Cerrar();
            }
            return rpta;
        }

        [WebMethod]
        public DocumentoVenta[] ConsultarOrdenesEnviadas(string sEmpresa,string UserCode,string sTipoDoc)
        {
            // Lists document headers for a user through pLANTAVO_MbBuscarCabeceraOrdenes_Enviadas.
            // Both date bounds are set to today's date below, so the range covers a single day.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbBuscarCabeceraOrdenes_Enviadas";

            SqlCommand CmdCnx = new SqlCommand();
            List<DocumentoVenta> lista_Cabecera = new List<DocumentoVenta>();

            try
            {
                Cn.Abrir();
                CmdCnx = new SqlCommand(strSql, Cn.con);
                CmdCnx.CommandType = CommandType.StoredProcedure;
                CmdCnx.CommandText = strSql;
                CmdCnx.Parameters.Add("@TipoDoc", SqlDbType.NVarChar, 50).Value = sTipoDoc;
                CmdCnx.Parameters.Add("@UserCode", SqlDbType.NVarChar, 30).Value = UserCode;
                CmdCnx.Parameters.Add("@FechaIni", SqlDbType.Date).Value = DateTime.Now.Date;
                CmdCnx.Parameters.Add("@FechaFin", SqlDbType.Date).Value = DateTime.Now.Date;
                SqlDataReader Dr1 = CmdCnx.ExecuteReader();
                while (Dr1.Read())
                {
                    // Each row fills DocumentoVenta by position. DocEntry, DocNum, Series,
                    // SlpCode, Unidades, Items and GroupNum go through Convert.ToInt32 and the
                    // amounts through Convert.ToDecimal, so a NULL in any of them throws and the
                    // catch rethrows it. The last three slots are passed empty.
                    lista_Cabecera.Add(new DocumentoVenta(
                         Convert.ToInt32(Dr1["DocEntry"]),
                         Convert.ToInt32(Dr1["DocNum"]),
                         Convert.ToString(Dr1["NumAtCard"]),
                         Convert.ToString(Dr1["CardCode"]),
                         Convert.ToString(Dr1["CardName"]),
                         Convert.ToString(Dr1["DocDate"]),
                         Convert.ToString(Dr1["DocType"]),
                         Convert.ToString(Dr1["ObjType"]),
                         Convert.ToString(Dr1["DocDueDate"]), //10                 
                         Convert.ToString(Dr1["TaxDate"]),
                         Convert.ToString(Dr1["PaytoCode"]),
                         Convert.ToString(Dr1["Address"]),
                         Convert.ToString(Dr1["ShipToCode"]),
                         Convert.ToString(Dr1["Address2"]),//15
                         Convert.ToString(Dr1["DocCur"]),
                         Convert.ToInt32(Dr1["Series"]),
                         Convert.ToString(Dr1["Project"]),
                         Convert.ToInt32(Dr1["SlpCode"]),
                         Convert.ToDecimal(Dr1["DocRate"]),//20
                         Convert.ToDecimal(Dr1["SubTotal"]),
                         Convert.ToDecimal(Dr1["Impuesto"]),
                         Convert.ToDecimal(Dr1["DocTotal"]),
                         Convert.ToInt32(Dr1["Unidades"]),
                         Convert.ToInt32(Dr1["Items"]),//25
                         Convert.ToInt32(Dr1["GroupNum"]),
                         Convert.ToString(Dr1["PymntGroup"]),
                         Convert.ToString(Dr1["Comments"]),
                         Convert.ToString(Dr1["DocStatus"]),
                         Convert.ToString(Dr1["Canceled"]),//30
                         Convert.ToString(Dr1["DocSubType"]),
                         Convert.ToDecimal(Dr1["DpmAmnt"]),//32
                         Convert.ToDecimal(Dr1["DpmVat"]),
                         Convert.ToDecimal(Dr1["ImporteAplicado"]),
                         Convert.ToString(Dr1["Id_Log"]),
                         Convert.ToString(Dr1["Empresa"]),
                         "",
                         "",
                         ""
                        ));
                }
                Dr1.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            return lista_Cabecera.ToArray();
        }

 
        /// <summary>
        /// Devuelve los datos de las oferta
        /// </summary>
        /// <returns>Una colección de ofertaes</returns>
        /// 
         [WebMethod]
         public DocumentoVentaD[] ConsultarOrdenDetalle(
                                                        string sSucursal, 
                                                        string sEmpresa,
                                                        string sDocEntry,
                                                        string sTipoDoc
                                                       )
         {
             // Returns the lines of one document from the server the branch code selects. The item
             // type is fixed to "I" and the line state to "0".
             Conexion Cn = new Conexion(sEmpresa);
             string strSql = "pLANTAVO_BuscarDetalleDocumentoVenta";

             SqlCommand CmdCnx = new SqlCommand();
            List<DocumentoVentaD> lista_Detalle = new List<DocumentoVentaD>();
             try
             {

                 switch (sSucursal)
                {
                    case "020":
                        Cn.sServidorCnx = "erp-srv1.example";
                        break;
                    case "010":
                        Cn.sServidorCnx = "erp-srv2.example";
                        break;
                    case "011":
                        Cn.sServidorCnx = "erp-srv3.example";
                        break;
                    case "012":
                        Cn.sServidorCnx = "erp-srv4.example";
                        break;
                }

                 Cn.Abrir();
                 CmdCnx = new SqlCommand(strSql, Cn.con);
                 CmdCnx.CommandType = CommandType.StoredProcedure;
                 CmdCnx.CommandText = strSql;
                 // Convert.ToInt32 maps a null sTipoDoc to 0 and throws FormatException for text
                 // such as "abc". That happens inside the try, so the finally still disposes the
                 // command and calls Cerrar before the exception is rethrown.
                 CmdCnx.Parameters.Add("@TipoDoc", SqlDbType.Int).Value = Convert.ToInt32(sTipoDoc);
                 CmdCnx.Parameters.Add("@DocEntry", SqlDbType.NVarChar, 10).Value = sDocEntry;
                 CmdCnx.Parameters.Add("@TipoArticulo", SqlDbType.VarChar, 1).Value = "I";
                 CmdCnx.Parameters.Add("@EstadoLineas", SqlDbType.VarChar, 1).Value = "0";
                 SqlDataReader Dr1 = CmdCnx.ExecuteReader();
                 while (Dr1.Read())
                 {
                     // Each line row fills DocumentoVentaD by position. U_LANTAVO_MARCA, LineNum,
                     // TargetType, TrgetEntry, BaseType and BaseEntry go through Convert.ToInt32,
                     // so a NULL in any of them throws InvalidCastException. The same applies to
                     // the decimal columns.
                     lista_Detalle.Add(new DocumentoVentaD(
                         Convert.ToInt32(Dr1["DocEntry"]),
                         Convert.ToInt32(Dr1["DocNum"]),
                         Convert.ToString(Dr1["ItemCode"]),
                         Convert.ToString(Dr1["Dscription"]),
                         Convert.ToDecimal(Dr1["Stock"]),
                         Convert.ToDecimal(Dr1["Quantity"]),//6
                         Convert.ToDecimal(Dr1["OpenQty"]),
                         Convert.ToString(Dr1["U_STR_CODANT"]),
                         Convert.ToString(Dr1["U_STR_TIPOALMACEN"]),
                         Convert.ToString(Dr1["U_LANTAVO_ALMPROPIOCR"]),
                         Convert.ToString(Dr1["U_LANTAVO_PROVEEDORCR"]),//11
                         Convert.ToString(Dr1["U_LANTAVO_CUENTASMCR"]),
                         Convert.ToString(Dr1["U_LANTAVO_CUENTASEMCR"]),
                         Convert.ToString(Dr1["FormatoImpresion"]),
                         Convert.ToString(Dr1["SalUnitMsr"]),
                         Convert.ToString(Dr1["InvntItem"]),//16
                         Convert.ToString(Dr1["Currency"]),
                         Convert.ToInt32(Dr1["U_LANTAVO_MARCA"]),
                         Convert.ToDecimal(Dr1["Price"]),
                         Convert.ToDecimal(Dr1["AvgPrice"]),
                         Convert.ToDecimal(Dr1["DiscPrcnt"]),//21
                         Convert.ToString(Dr1["TaxCode"]),
                         Convert.ToDecimal(Dr1["Impuesto"]),
                         Convert.ToDecimal(Dr1["VatSum"]),
                         Convert.ToDecimal(Dr1["PriceIGV"]),
                         Convert.ToDecimal(Dr1["U_LANTAVO_Percepcion"]),//26
                         Convert.ToDecimal(Dr1["Total"]),
                         Convert.ToInt32(Dr1["LineNum"]),
                         Convert.ToInt32(Dr1["TargetType"]),
                         Convert.ToInt32(Dr1["TrgetEntry"]),
                         Convert.ToInt32(Dr1["BaseType"]),//31
                         Convert.ToInt32(Dr1["BaseEntry"]),
                         Convert.ToString(Dr1["BaseRef"]),
                         Convert.ToString(Dr1["DocSubType"]),
                         Convert.ToString(Dr1["TaxOnly"]),
                         Convert.ToString(Dr1["U_LANTAVO_CODFATH"]),//36
                         Convert.ToDecimal(Dr1["PriceRef"]),
                         Convert.ToString(Dr1["AcctCode"]),
                         Convert.ToString(Dr1["U_STR_CCOSTO"])
                        ));
                 }
                 Dr1.Dispose();


             }
             catch (Exception)
             {

                 throw;
             }
             finally
             {
                 CmdCnx.Dispose();
                 Cn.Cerrar();
             }
            return lista_Detalle.ToArray();
         }

        [WebMethod]
        public Table[] Devolver_Almacenes(string sEmpresa, string sUserCode, string sProject)
        {
            // Returns warehouses for a user and project as WhsCode and WhsName pairs. @PrjCode is
            // VarChar 8, so only the first eight characters of a longer project code are sent.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarAlmacenes";
         
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;


            CmdCnx.Parameters.Add("@UserCode", SqlDbType.VarChar, 20).Value = sUserCode;
            CmdCnx.Parameters.Add("@PrjCode", SqlDbType.VarChar, 8).Value = sProject;

            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["WhsCode"]),
                    Convert.ToString(Dr1["WhsName"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table[] Devolver_Marcas(string sEmpresa)
        {
            // Lists code and name pairs from pLANTAVO_ListarMarcas with no parameters. The
            // lower-case "name" column is found through the reader's case-insensitive fallback.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_ListarMarcas";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["Code"]),
                    Convert.ToString(Dr1["name"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }
        [WebMethod]
        public Proceso[] ResponderAlertaAC(
                                             string sEmpresa,
                                             string __Xmlcan,
                                             string sID_Dispositivo
                                            )
        {
            // Records a response and waits for it to be processed, using the same log-and-poll
            // exchange as GenerarOfertaCarrito but saving no file. The Documento header gives the
            // target database, branch, object type, DocEntry, operation and message. The
            // Cn.iId_Log left by ConsultarProcesoAprobacion decides whether a new log row is
            // inserted before polling.
            Conexion Cn = new Conexion(sEmpresa);
            SqlCommand CmdCnx = new SqlCommand();

            Int32 iId_Log = 0;
            Int32 iId_LogR = 0;
            string sObject_Type = "";
            string sObj_Key_Value = "";
            string sOperacion = "";
            string sTransaction_Type="";
            bool bRpta = true;

            string sEstado = "";
            string sSucursal = "";
            string sBaseDatosCnx = "";
            string sMensaje = "";
            string sDocEntry = "";
            


            try
            {
                //DATOS DE ENTRADA
                string sXML = __Xmlcan;
                // Unlike GenerarOfertaCarrito, the XML is parsed inside the try. Malformed input
                // or a missing Evvenix element comes back as exception text in the Proceso instead
                // of as a SOAP fault.
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(sXML);
                if (xmldoc.SelectNodes("BOM/Evvenix").Item(0).SelectSingleNode("Documento") != null)
                {
                    sBaseDatosCnx = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("BaseDatos").InnerText;

                    sObject_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Object_Type").InnerText;
                    sDocEntry = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("DocEntry").InnerText;
                    sTransaction_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Transaction_Type").InnerText;
                    sOperacion = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Operacion").InnerText;
                    sSucursal = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Sucursal").InnerText;
                    sMensaje = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Mensaje").InnerText;
                }

                // DocEntry must be numeric. Its parsed value goes into iId_LogR, which the
                // returned Proceso carries as its id, while the log id found or inserted stays in
                // iId_Log. An empty DocEntry skips the lookup and leads straight to inserting a
                // log with an empty key.
                if (!sDocEntry.Equals(""))
                {
                    bool isNumeric;
                    isNumeric = int.TryParse(sDocEntry, out iId_LogR);
                    if (isNumeric)
                    {
                        //OBTENER EL ID DE PROCESO
                        Cn.sObject_Type = sObject_Type;
                        // Object type, key, operation and database are set on the Conexion, and
                        // the branch switch picks the server, before ConsultarProcesoAprobacion is
                        // called. Its results are then copied back from the same fields as in
                        // GenerarOfertaCarrito.
                        Cn.sObj_Key_Value = sDocEntry;
                        Cn.sOperacion = sOperacion;
                        Cn.sBaseDatosCnx = sBaseDatosCnx;
                        switch (sSucursal)
                        {
                            case "020":
                                Cn.sServidorCnx = "erp-srv1.example";
                                break;
                            case "010":
                                Cn.sServidorCnx = "erp-srv2.example";
                                break;
                            case "011":
                                Cn.sServidorCnx = "erp-srv3.example";
                                break;
                            case "012":
                                Cn.sServidorCnx = "erp-srv4.example";
                                break;
                        }
                        Cn.ConsultarProcesoAprobacion();
                        sErrorMensaje = Cn.sMensaje;
                        sEstado = Cn.sEstado.Trim();
                        iId_Log = Cn.iId_Log;
                        sObj_Key_Value = Cn.sObj_Key_Value;
                        sObj_Key_Value = sObj_Key_Value.Trim();
                        bRpta = Cn.bRpta;
                    }
                    else
                    {
                        sErrorMensaje = "DocEntry no Valido";
                        bRpta = false;
                    }
                }

                // The database and branch switch are set again here because the first switch runs
                // only when DocEntry parsed. This way they are in place before Abrir both for a
                // numeric DocEntry with no existing log and for an empty DocEntry.
                if (bRpta && iId_Log==0)
                {
                    Cn.sBaseDatosCnx = sBaseDatosCnx;
                    switch (sSucursal)
                    {
                        case "020":
                            Cn.sServidorCnx = "erp-srv1.example";
                            break;
                        case "010":
                            Cn.sServidorCnx = "erp-srv2.example";
                            break;
                        case "011":
                            Cn.sServidorCnx = "erp-srv3.example";
                            break;
                        case "012":
                            Cn.sServidorCnx = "erp-srv4.example";
                            break;
                    }
                    Cn.Abrir();
                    sErrorMensaje = "Aprobacion en Proceso";
                    if (iId_Log == 0)
                    {
                        //INSERTAR LOG
                        CmdCnx = new SqlCommand("pLANTAVO_MbInsertarLogWebService", Cn.con);
                        CmdCnx.CommandType = CommandType.StoredProcedure;
                        CmdCnx.Parameters.Add("@Fecha_Creacion", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Fecha_Inicio", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Object_Type", SqlDbType.NVarChar, 20).Value = sObject_Type;
                        CmdCnx.Parameters.Add("@Transaction_Type", SqlDbType.NChar, 1).Value = sTransaction_Type;
                        CmdCnx.Parameters.Add("@Id_Dispositivo", SqlDbType.VarChar, 30).Value = sID_Dispositivo;
                        CmdCnx.Parameters.Add("@Operacion", SqlDbType.VarChar, 2).Value = sOperacion;
                        CmdCnx.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Value = sDocEntry;
                        CmdCnx.Parameters.Add("@MensajeR", SqlDbType.NVarChar, 3000).Value = sMensaje;
                        CmdCnx.Parameters.Add("@Id_Log", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                        CmdCnx.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                        CmdCnx.ExecuteNonQuery();
                        iId_Log = Convert.ToInt32(CmdCnx.Parameters["@Id_Log"].Value.ToString());
                        bRpta = Convert.ToBoolean(CmdCnx.Parameters["@Rpta"].Value.ToString());
                    }
                }

                // Polling runs whenever a log id exists, whether it came from
                // ConsultarProcesoAprobacion or from the insert. If the lookup already returned a
                // status, the non-empty Cn.sEstado ends the loop on its first pass.
                if (bRpta && iId_Log!=0)
                {
                    /* ESPERAR RESPUESTA */
                    
                    Cn.iId_Log = iId_Log;
                    Cn.iDuracionSeg = 8;
                    Cn.iEsperaSeg = 2;
                    Cn.aTimerSW = new System.Timers.Timer();
                    Cn.aTimerSW.Elapsed += new System.Timers.ElapsedEventHandler(Cn.atimer_ConsultarProceso);
                    Cn.aTimerSW.Interval = 1000;
                    Cn.aTimerSW.Start();

                    int iBanderaSalir = 0;
                    do
                    {
                        sEstado = Cn.sEstado.Trim();
                        if (!sEstado.Equals(""))
                        {
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            sEstado = Cn.sEstado.Trim();
                            sObj_Key_Value = Cn.sObj_Key_Value;
                            sObj_Key_Value = sObj_Key_Value.Trim();
                            bRpta = Cn.bRpta;
                            iBanderaSalir = 1;
                        }
                        if (Cn.iContadorSegundos > Cn.iDuracionSeg)
                        {
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            iBanderaSalir = 1;
                        }
                    } while (iBanderaSalir < 1);

                    sEstado = sEstado.Trim();
                    if (sEstado == "")
                    {
                        sEstado = "P";
                        sErrorMensaje = "Aprobacion en Proceso";
                        Cn.Cerrar();
                    }
                    if (sEstado.Equals(""))
                    {
                        sEstado = "P";
                        sErrorMensaje = "Aprobacion en Proceso";
                        Cn.Cerrar();
                    }
                }
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();

            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            List<Proceso> lista_Proceso = new List<Proceso>();
            // The returned id is iId_LogR: the parsed DocEntry, or 0 when DocEntry was empty or
            // not numeric. The key is the trimmed value taken from the Conexion.
            lista_Proceso.Add(new Proceso(iId_LogR, sTransaction_Type, sObject_Type, sObj_Key_Value, sEstado, sErrorMensaje));
            return lista_Proceso.ToArray();
        }

        [WebMethod]
        public Proceso[] ResponderAlertaACSCP ( string sEmpresa, string __Xmlcan, string sID_Dispositivo )
        {
            // Same flow as ResponderAlertaAC, with two differences. The Documento header must also
            // contain a Usuario element, and the log row is inserted through
            // pLANTAVO_MbInsertarLogWebServiceLANTAVO with an extra @Usuario parameter.
            Conexion Cn = new Conexion(sEmpresa);
            SqlCommand CmdCnx = new SqlCommand();

            Int32 iId_Log = 0;
            Int32 iId_LogR = 0;
            string sObject_Type = "";
            string sObj_Key_Value = "";
            string sOperacion = "";
            string sTransaction_Type="";
            bool bRpta = true;

            string sUsuario = "";
            string sEstado = "";
            string sSucursal = "";
            string sBaseDatosCnx = "";
            string sMensaje = "";
            string sDocEntry = "";
            


            try
            {
                //DATOS DE ENTRADA
                string sXML = __Xmlcan;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(sXML);
                if (xmldoc.SelectNodes("BOM/Evvenix").Item(0).SelectSingleNode("Documento") != null)
                {
                    sBaseDatosCnx = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("BaseDatos").InnerText;

                    sObject_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Object_Type").InnerText;
                    sDocEntry = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("DocEntry").InnerText;
                    sTransaction_Type = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Transaction_Type").InnerText;
                    sOperacion = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Operacion").InnerText;
                    sSucursal = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Sucursal").InnerText;
                    sMensaje = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Mensaje").InnerText;
                    // Every child read here must exist once Documento is present. A header without
                    // Usuario throws NullReferenceException, which is caught below and returned as
                    // text, even though ResponderAlertaAC accepts the same header.
                    sUsuario = xmldoc.SelectNodes("BOM/Evvenix/Documento").Item(0).SelectSingleNode("Usuario").InnerText;
                }

                if (!sDocEntry.Equals(""))
                {
                    bool isNumeric;
                    isNumeric = int.TryParse(sDocEntry, out iId_LogR);
                    if (isNumeric)
                    {
                        //OBTENER EL ID DE PROCESO
                        Cn.sObject_Type = sObject_Type;
                        Cn.sObj_Key_Value = sDocEntry;
                        Cn.sOperacion = sOperacion;
                        Cn.sBaseDatosCnx = sBaseDatosCnx;
                        switch (sSucursal)
                        {
                            case "020":
                                Cn.sServidorCnx = "erp-srv1.example";
                                break;
                            case "010":
                                Cn.sServidorCnx = "erp-srv2.example";
                                break;
                            case "011":
                                Cn.sServidorCnx = "erp-srv3.example";
                                break;
                            case "012":
                                Cn.sServidorCnx = "erp-srv4.example";
                                break;
                        }
                        Cn.ConsultarProcesoAprobacion();
                        sErrorMensaje = Cn.sMensaje;
                        sEstado = Cn.sEstado.Trim();
                        iId_Log = Cn.iId_Log;
                        sObj_Key_Value = Cn.sObj_Key_Value;
                        sObj_Key_Value = sObj_Key_Value.Trim();
                        bRpta = Cn.bRpta;
                    }
                    else
                    {
                        sErrorMensaje = "DocEntry no Valido";
                        bRpta = false;
                    }
                }

                if (bRpta && iId_Log==0)
                {
                    Cn.sBaseDatosCnx = sBaseDatosCnx;
                    switch (sSucursal)
                    {
                        case "020":
                            Cn.sServidorCnx = "erp-srv1.example";
                            break;
                        case "010":
                            Cn.sServidorCnx = "erp-srv2.example";
                            break;
                        case "011":
                            Cn.sServidorCnx = "erp-srv3.example";
                            break;
                        case "012":
                            Cn.sServidorCnx = "erp-srv4.example";
                            break;
                    }
                    Cn.Abrir();
                    sErrorMensaje = "Aprobacion en Proceso";
                    if (iId_Log == 0)
                    {
                        //INSERTAR LOG
                        CmdCnx = new SqlCommand("pLANTAVO_MbInsertarLogWebServiceLANTAVO", Cn.con);
                        CmdCnx.CommandType = CommandType.StoredProcedure;
                        CmdCnx.Parameters.Add("@Fecha_Creacion", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Fecha_Inicio", SqlDbType.DateTime).Value = System.DateTime.Now;
                        CmdCnx.Parameters.Add("@Object_Type", SqlDbType.NVarChar, 20).Value = sObject_Type;
                        CmdCnx.Parameters.Add("@Transaction_Type", SqlDbType.NChar, 1).Value = sTransaction_Type;
                        CmdCnx.Parameters.Add("@Id_Dispositivo", SqlDbType.VarChar, 30).Value = sID_Dispositivo;
                 

                        
                         CmdCnx.Parameters.Add("@Operacion", SqlDbType.VarChar, 2).Value = sOperacion;
                        CmdCnx.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Value = sDocEntry;
                        CmdCnx.Parameters.Add("@MensajeR", SqlDbType.NVarChar, 3000).Value = sMensaje;
                        // @Usuario is NVarChar 3000, the same width as @MensajeR.
                        CmdCnx.Parameters.Add("@Usuario", SqlDbType.NVarChar, 3000).Value = sUsuario;
                        CmdCnx.Parameters.Add("@Id_Log", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                        CmdCnx.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                        CmdCnx.ExecuteNonQuery();
                        iId_Log = Convert.ToInt32(CmdCnx.Parameters["@Id_Log"].Value.ToString());
                        bRpta = Convert.ToBoolean(CmdCnx.Parameters["@Rpta"].Value.ToString());
                    }
                }

                if (bRpta && iId_Log!=0)
                {
                    /* ESPERAR RESPUESTA */
                    
                    Cn.iId_Log = iId_Log;
                    Cn.iDuracionSeg = 8;
                    Cn.iEsperaSeg = 2;
                    Cn.aTimerSW = new System.Timers.Timer();
                    Cn.aTimerSW.Elapsed += new System.Timers.ElapsedEventHandler(Cn.atimer_ConsultarProceso);
                    Cn.aTimerSW.Interval = 1000;
                    Cn.aTimerSW.Start();

                    int iBanderaSalir = 0;
                    do
                    {
                        sEstado = Cn.sEstado.Trim();
                        if (!sEstado.Equals(""))
                        {
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            sEstado = Cn.sEstado.Trim();
                            sObj_Key_Value = Cn.sObj_Key_Value;
                            sObj_Key_Value = sObj_Key_Value.Trim();
                            bRpta = Cn.bRpta;
                            iBanderaSalir = 1;
                        }
                        if (Cn.iContadorSegundos > Cn.iDuracionSeg)
                        {
                            Cn.aTimerSW.Stop();
                            sErrorMensaje = Cn.sMensaje;
                            iBanderaSalir = 1;
                        }
                    } while (iBanderaSalir < 1);

                    sEstado = sEstado.Trim();
                    if (sEstado == "")
                    {
                        sEstado = "P";
                        sErrorMensaje = "Aprobacion en Proceso";
                        Cn.Cerrar();
                    }
                    if (sEstado.Equals(""))
                    {
                        sEstado = "P";
                        sErrorMensaje = "Aprobacion en Proceso";
                        Cn.Cerrar();
                    }
                }
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();

            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            List<Proceso> lista_Proceso = new List<Proceso>();
            lista_Proceso.Add(new Proceso(iId_LogR, sTransaction_Type, sObject_Type, sObj_Key_Value, sEstado, sErrorMensaje));
            return lista_Proceso.ToArray();
        }
        
        
        
        [WebMethod]

        /// <summary>
        /// Devuelve los datos de las orden 
        /// </summary>
        /// <returns>Una colección de ordenes de trabajo</returns>
        /// 
         public DocumentoVenta[] ConsultarOrdenC(
                                                    string sSucursal,
                                                    string sEmpresa,
                                                    int iTipoDoc,
                                                    string sSubTipoDoc,
                                                    string sDocEntry,
                                                    string sDocNum,
                                                    string sNumAtCard,
                                                    string sCardCode,
                                                    string sCardName,
                                                    string sSlpCode,
                                                    string sProject,
                                                    string sEstado,
                                                    string sFecha,
                                                    string sFechaFin,
                                                    string sMisAlmacenes,
                                                    string sUserCode,
                                                    string sGeneraGuia
                                                )
                                                
         
        {
            // Searches document headers with pLANTAVO_MbBuscarCabeceraDocumentoVenta. After the
            // branch switch picks the server, the fifteen filter arguments are passed as they
            // arrive, mostly as short NVarChar values. The type and subtype then decide how rows
            // are mapped.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbBuscarCabeceraDocumentoVenta";

            SqlCommand CmdCnx = new SqlCommand();
            List<DocumentoVenta> lista_cabecera = new List<DocumentoVenta>();
            try
            {

                 switch (sSucursal)
                {
                    case "020":
                        Cn.sServidorCnx = "erp-srv1.example";
                        break;
                    case "010":
                        Cn.sServidorCnx = "erp-srv2.example";
                        break;
                    case "011":
                        Cn.sServidorCnx = "erp-srv3.example";
                        break;
                    case "012":
                        Cn.sServidorCnx = "erp-srv4.example";
                        break;
                }

                Cn.Abrir();
                CmdCnx = new SqlCommand(strSql, Cn.con);
                CmdCnx.CommandType = CommandType.StoredProcedure;
                CmdCnx.CommandText = strSql;

                CmdCnx.Parameters.Add("@TipoDoc", SqlDbType.Int).Value = iTipoDoc;
                CmdCnx.Parameters.Add("@SubTipoDoc", SqlDbType.NVarChar, 5).Value = sSubTipoDoc;

                CmdCnx.Parameters.Add("@DocEntry", SqlDbType.NVarChar, 10).Value = sDocEntry;
                CmdCnx.Parameters.Add("@DocNum", SqlDbType.NVarChar, 30).Value = sDocNum;
                CmdCnx.Parameters.Add("@NumAtCard", SqlDbType.NVarChar, 30).Value = sNumAtCard;

                CmdCnx.Parameters.Add("@CardCode", SqlDbType.NVarChar, 20).Value = sCardCode;
                CmdCnx.Parameters.Add("@CardName", SqlDbType.NVarChar, 200).Value = sCardName;

                CmdCnx.Parameters.Add("@SlpCode", SqlDbType.NVarChar, 5).Value = sSlpCode;
                CmdCnx.Parameters.Add("@Project", SqlDbType.NVarChar, 20).Value = sProject;

                CmdCnx.Parameters.Add("@Estado", SqlDbType.NVarChar, 20).Value = sEstado;

                // Both dates travel as NVarChar 10 text. The procedure receives at most ten
                // characters of each string, exactly as the caller formatted it.
                CmdCnx.Parameters.Add("@Fecha", SqlDbType.NVarChar, 10).Value = sFecha;
                CmdCnx.Parameters.Add("@FechaFin", SqlDbType.NVarChar, 10).Value = sFechaFin;
                
                CmdCnx.Parameters.Add("@MisAlmacenes", SqlDbType.NVarChar, 1).Value = sMisAlmacenes;
                CmdCnx.Parameters.Add("@UserCode", SqlDbType.NVarChar, 20).Value = sUserCode;
                CmdCnx.Parameters.Add("@GeneraGuia", SqlDbType.NVarChar, 1).Value = sGeneraGuia;
                 
                 SqlDataReader Dr1 = CmdCnx.ExecuteReader();

                // For type 112 with subtype "67", ItemCode, Dscription and U_STR_CODANT fill the
                // last three slots, and DocDate keeps only its first ten characters, so a NULL or
                // shorter date throws ArgumentOutOfRangeException. All other combinations leave
                // those slots empty and keep DocDate whole. iTipoDoc is tested first, so a null
                // sSubTipoDoc throws only when the type is 112.
                if (iTipoDoc == 112 && sSubTipoDoc.Equals("67"))
                {

                    while (Dr1.Read())
                    {
                        // The Unidades and Items slots, filled from the result in
                        // ConsultarOrdenesEnviadas, are passed 0 here, and the Id_Log slot is an
                        // empty string.
                        lista_cabecera.Add(new DocumentoVenta(
                            Convert.ToInt32(Dr1["DocEntry"]),
                            Convert.ToInt32(Dr1["DocNum"]),
                            Convert.ToString(Dr1["NumAtCard"]),
                            Convert.ToString(Dr1["CardCode"]),
                            Convert.ToString(Dr1["CardName"]),//5
                            Convert.ToString(Dr1["DocDate"]).Substring(0, 10),
                            Convert.ToString(Dr1["DocType"]),
                            Convert.ToString(Dr1["ObjType"]),
                            Convert.ToString(Dr1["DocDueDate"]), //10                 
                            Convert.ToString(Dr1["TaxDate"]),
                            Convert.ToString(Dr1["PaytoCode"]),
                            Convert.ToString(Dr1["Address"]),
                            Convert.ToString(Dr1["ShipToCode"]),
                            Convert.ToString(Dr1["Address2"]),//15
                            Convert.ToString(Dr1["DocCur"]),
                            Convert.ToInt32(Dr1["Series"]),
                            Convert.ToString(Dr1["Project"]),
                            Convert.ToInt32(Dr1["SlpCode"]),
                            Convert.ToDecimal(Dr1["DocRate"]),//20
                            Convert.ToDecimal(Dr1["SubTotal"]),
                            Convert.ToDecimal(Dr1["Impuesto"]),
                            Convert.ToDecimal(Dr1["DocTotal"]),
                            0,
                            0,
                            Convert.ToInt32(Dr1["GroupNum"]),
                            Convert.ToString(Dr1["PymntGroup"]),
                            Convert.ToString(Dr1["Comments"]),
                            Convert.ToString(Dr1["DocStatus"]),
                            Convert.ToString(Dr1["Canceled"]),//30
                            Convert.ToString(Dr1["DocSubType"]),
                            Convert.ToDecimal(Dr1["DpmAmnt"]),//32
                            Convert.ToDecimal(Dr1["DpmVat"]),
                            Convert.ToDecimal(Dr1["ImporteAplicado"]),
                            "",
                            Convert.ToString(Dr1["Empresa"]),
                            Convert.ToString(Dr1["ItemCode"]),
                            Convert.ToString(Dr1["Dscription"]),
                            Convert.ToString(Dr1["U_STR_CODANT"])
                        ));
                       
                    }
                }
                else
                {
                    while (Dr1.Read())
                    {
                        lista_cabecera.Add(new DocumentoVenta(
                            Convert.ToInt32(Dr1["DocEntry"]),
                            Convert.ToInt32(Dr1["DocNum"]),
                            Convert.ToString(Dr1["NumAtCard"]),
                            Convert.ToString(Dr1["CardCode"]),
                            Convert.ToString(Dr1["CardName"]),//5
                            Convert.ToString(Dr1["DocDate"]),
                            Convert.ToString(Dr1["DocType"]),
                            Convert.ToString(Dr1["ObjType"]),
                            Convert.ToString(Dr1["DocDueDate"]), //10                 
                            Convert.ToString(Dr1["TaxDate"]),
                            Convert.ToString(Dr1["PaytoCode"]),
                            Convert.ToString(Dr1["Address"]),
                            Convert.ToString(Dr1["ShipToCode"]),
                            Convert.ToString(Dr1["Address2"]),//15
                            Convert.ToString(Dr1["DocCur"]),
                            Convert.ToInt32(Dr1["Series"]),
                            Convert.ToString(Dr1["Project"]),
                            Convert.ToInt32(Dr1["SlpCode"]),
                            Convert.ToDecimal(Dr1["DocRate"]),//20
                            Convert.ToDecimal(Dr1["SubTotal"]),
                            Convert.ToDecimal(Dr1["Impuesto"]),
                            Convert.ToDecimal(Dr1["DocTotal"]),
                            0,
                            0,
                            Convert.ToInt32(Dr1["GroupNum"]),
                            Convert.ToString(Dr1["PymntGroup"]),
                            Convert.ToString(Dr1["Comments"]),
                            Convert.ToString(Dr1["DocStatus"]),
                            Convert.ToString(Dr1["Canceled"]),//30
                            Convert.ToString(Dr1["DocSubType"]),
                            Convert.ToDecimal(Dr1["DpmAmnt"]),//32
                            Convert.ToDecimal(Dr1["DpmVat"]),
                            Convert.ToDecimal(Dr1["ImporteAplicado"]),
                            "",
                            Convert.ToString(Dr1["Empresa"]),
                            "",
                            "",
                            ""
                        ));
                    }
                }

                Dr1.Dispose();


            }
            catch (Exception)
            {
                
                throw;
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            
            return lista_cabecera.ToArray();
            
        }
        [WebMethod]
        public Alerta[] ConsultarAlerta_Entrada(string sEmpresa,string sSucursal, int iUserId, string sOpened, string sWasRead, string sUserCode )
        {
            // Reads received messages for a user from pLANTAVO_MbListarMensajesRecibidos. Unlike
            // most branch switches, this one also sets sBaseDatosCnx, pairing each server with its
            // own database name. Any other branch code leaves both values as the constructor set
            // them.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarMensajesRecibidos";

            SqlCommand CmdCnx = new SqlCommand();
            List<Alerta> lista_Alerta = new List<Alerta>();

            try
            {

                 switch (sSucursal)
                {
                    case "020":
                        Cn.sServidorCnx = "erp-srv1.example";
                        Cn.sBaseDatosCnx = "EVVENIX_PROD";
                        break;
                    case "010":
                        Cn.sServidorCnx = "erp-srv2.example";
                        Cn.sBaseDatosCnx = "EVVENIX_PROD_PUC";
                        break;
                    case "011":
                        Cn.sServidorCnx = "erp-srv3.example";
                        Cn.sBaseDatosCnx = "EVVENIX_PROD_IQT";
                        break;
                    case "012":
                        Cn.sServidorCnx = "erp-srv4.example";
                        Cn.sBaseDatosCnx = "EVVENIX_PROD_TPT";
                        break;
                }
                 Cn.Abrir();
                 CmdCnx = new SqlCommand(strSql, Cn.con);
                 CmdCnx.CommandType = CommandType.StoredProcedure;
                 CmdCnx.CommandText = strSql;
                 CmdCnx.Parameters.Add("@UserId", SqlDbType.Int).Value = iUserId;
                 CmdCnx.Parameters.Add("@Opened", SqlDbType.VarChar, 1).Value = sOpened;
                 CmdCnx.Parameters.Add("@WasRead", SqlDbType.VarChar, 1).Value = sWasRead;
                 CmdCnx.Parameters.Add("@UserCode", SqlDbType.VarChar, 20).Value = sUserCode;
                 SqlDataReader Dr1 = CmdCnx.ExecuteReader();
                 while (Dr1.Read())
                 {
                     // RecDate keeps only its first ten characters, so a NULL or shorter value
                     // throws ArgumentOutOfRangeException. Code and DocTotal throw on NULL, and
                     // the remaining columns become strings.
                     lista_Alerta.Add(new Alerta(
                         Convert.ToInt32(Dr1["Code"]),
                         Convert.ToString(Dr1["U_NAME"]),
                         Convert.ToString(Dr1["RecDate"]).Substring(0, 10),
                         Convert.ToString(Dr1["CardCode"]),
                         Convert.ToString(Dr1["CardName"]),//5
                         Convert.ToDecimal(Dr1["DocTotal"]),
                         Convert.ToString(Dr1["Empresa"]),
                         Convert.ToString(Dr1["WasRead"]),
                         Convert.ToString(Dr1["Opened"]),
                         Convert.ToString(Dr1["EmpresaDB"]),//10
                         Convert.ToString(Dr1["UserSign"]),
                         Convert.ToString(Dr1["PymntGroup"]),
                         Convert.ToString(Dr1["DocEntry"]),
                         Convert.ToString(Dr1["DocCur"])
                        ));
                 }
                 Dr1.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            return lista_Alerta.ToArray();
        }
        [WebMethod]
           public AlertaLANTAVO[] ConsultarAlerta_EntradaLANTAVO(string sEmpresa,string sSucursal, int iUserId, string sOpened, string sWasRead, string sUserCode )
        {
            // Same query path and branch mapping as ConsultarAlerta_Entrada, but against
            // pLANTAVO_MbListarMensajesRecibidosLANTAVO. Each row adds three string columns:
            // DocNum, U_LANTAVO_Status and EstadoAlerta.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbListarMensajesRecibidosLANTAVO";

            SqlCommand CmdCnx = new SqlCommand();
            List<AlertaLANTAVO> lista_Alerta = new List<AlertaLANTAVO>();

            try
            {

                    switch (sSucursal)
                    {
                        case "020":
                            Cn.sServidorCnx = "erp-srv1.example";
                            Cn.sBaseDatosCnx = "EVVENIX_PROD";
                            break;
                        case "010":
                            Cn.sServidorCnx = "erp-srv2.example";
                            Cn.sBaseDatosCnx = "EVVENIX_PROD_PUC";
                            break;
                        case "011":
                            Cn.sServidorCnx = "erp-srv3.example";
                            Cn.sBaseDatosCnx = "EVVENIX_PROD_IQT";
                            break;
                        case "012":
                            Cn.sServidorCnx = "erp-srv4.example";
                            Cn.sBaseDatosCnx = "EVVENIX_PROD_TPT";
                            break;
                    }
                 Cn.Abrir();
                 CmdCnx = new SqlCommand(strSql, Cn.con);
                 CmdCnx.CommandType = CommandType.StoredProcedure;
                 CmdCnx.CommandText = strSql;
                 CmdCnx.Parameters.Add("@UserId", SqlDbType.Int).Value = iUserId;
                 CmdCnx.Parameters.Add("@Opened", SqlDbType.VarChar, 1).Value = sOpened;
                 CmdCnx.Parameters.Add("@WasRead", SqlDbType.VarChar, 1).Value = sWasRead;
                 CmdCnx.Parameters.Add("@UserCode", SqlDbType.VarChar, 20).Value = sUserCode;
                 SqlDataReader Dr1 = CmdCnx.ExecuteReader();
                 while (Dr1.Read())
                 {
                     lista_Alerta.Add(new AlertaLANTAVO(
                         Convert.ToInt32(Dr1["Code"]),
                         Convert.ToString(Dr1["U_NAME"]),
                         Convert.ToString(Dr1["RecDate"]).Substring(0, 10),
                         Convert.ToString(Dr1["CardCode"]),
                         Convert.ToString(Dr1["CardName"]),//5
                         Convert.ToDecimal(Dr1["DocTotal"]), 
                        Convert.ToString(Dr1["Empresa"]),
                         Convert.ToString(Dr1["WasRead"]),
                         Convert.ToString(Dr1["Opened"]),
                         Convert.ToString(Dr1["EmpresaDB"]),//10
                         Convert.ToString(Dr1["UserSign"]),
                         Convert.ToString(Dr1["PymntGroup"]),
                         Convert.ToString(Dr1["DocEntry"]),
                         Convert.ToString(Dr1["DocCur"]),
                         Convert.ToString(Dr1["DocNum"]),//15
                         Convert.ToString(Dr1["U_LANTAVO_Status"]),
                         Convert.ToString(Dr1["EstadoAlerta"])
                        ));
                 }
                 Dr1.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            return lista_Alerta.ToArray();
        }   
        [WebMethod]
        public Table[] Devolver_CondicionPago(string sSucursal,string sEmpresa)
        {
            // Returns payment terms whose PymntGroup starts with "V - " as GroupNum and name
            // pairs, from the server the branch code selects. The LIKE pattern is fixed SQL text
            // with no caller input.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "select GroupNum,PymntGroup from OCTG with(nolock) where PymntGroup like 'V - %' order by PymntGroup";

            switch (sSucursal)
            {
                case "020":
                    Cn.sServidorCnx = "erp-srv1.example";
                    break;
                case "010":
                    Cn.sServidorCnx = "erp-srv2.example";
                    break;
                case "011":
                    Cn.sServidorCnx = "erp-srv3.example";
                    break;
                case "012":
                    Cn.sServidorCnx = "erp-srv4.example";
                    break;
            }

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["GroupNum"]),
                    Convert.ToString(Dr1["PymntGroup"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }
        [WebMethod]
        public Proceso[] Registrar_Invitado(string sNOMBRE)
        {
            // The Conexion is built for "SURCO", and server and database are set to fixed values
            // before Abrir. The name is then passed to pLANTAVO_MbRegistrarInvitado. The returned
            // Proceso has id 0 and type "U", with the fixed success text or the exception text as
            // its message.
            Conexion Cn = new Conexion("SURCO");
            SqlCommand CmdCnx = new SqlCommand();
            bool bRpta = true;
            try
            {
                Cn.sServidorCnx = "erp-srv1.example";
                Cn.sBaseDatosCnx = "SURCO";
                Cn.Abrir();

                CmdCnx = new SqlCommand("pLANTAVO_MbRegistrarInvitado", Cn.con);
                CmdCnx.CommandType = CommandType.StoredProcedure;
                CmdCnx.Parameters.Add("@Nombre", SqlDbType.NVarChar, 200).Value = sNOMBRE;
                CmdCnx.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                CmdCnx.ExecuteNonQuery();
                bRpta = Convert.ToBoolean(CmdCnx.Parameters["@Rpta"].Value.ToString());
                sErrorMensaje = "Se actualizo con exito";
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            List<Proceso> lista_Proceso = new List<Proceso>();
            lista_Proceso.Add(new Proceso(0, "U", "", "", "", sErrorMensaje));
            return lista_Proceso.ToArray();
        }
        [WebMethod]
        public Table[] Listar_Asistencia(string sTipoConsulta)
        {
            // Only "T" lists every guest. Any other value, including an empty string, lists only
            // rows with ASISTIO 'S'. A null sTipoConsulta throws NullReferenceException at Equals
            // before Abrir is reached.
            Conexion Cn = new Conexion("SURCO");
            string strSql = "";
            if (sTipoConsulta.Equals("T"))
            {
                strSql = "select NOMBRE,ADICIONAL from INVITADOS with(nolock) order by NOMBRE ";
            }
            else
            {
                strSql = "select NOMBRE,ADICIONAL from INVITADOS with(nolock) WHERE ASISTIO='S' order by NOMBRE ";
            }
            Cn.sServidorCnx = "erp-srv1.example";
            Cn.sBaseDatosCnx = "SURCO";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table> lista_Table = new List<Table>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table(
                    Convert.ToString(Dr1["NOMBRE"]),
                    Convert.ToString(Dr1["ADICIONAL"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }
        [WebMethod]
        public DataSet Listar_Asistencia_Dataset(string sTipoConsulta)
        {
            // Returns the same rows as Listar_Asistencia as a DataSet, which ASMX serializes
            // together with its schema.
            Conexion Cn = new Conexion("SURCO");
            string strSql = "";
            if (sTipoConsulta.Equals("T"))
            {
                strSql = "select NOMBRE,ADICIONAL from INVITADOS with(nolock) order by NOMBRE ";
            }
            else
            {
                strSql = "select NOMBRE,ADICIONAL from INVITADOS with(nolock) WHERE ASISTIO='S' order by NOMBRE ";
            }
            Cn.sServidorCnx = "erp-srv1.example";
            Cn.sBaseDatosCnx = "SURCO";
            Cn.Abrir();

            // Fill opens the connection itself only when it is closed and restores the state it
            // found, so the state left by Abrir stays until Cerrar. AddWithKey also copies
            // primary-key information into the table schema when the source exposes one.
            SqlDataAdapter adapter = new SqlDataAdapter(strSql, Cn.con);
            DataSet dataSet = new DataSet();
            adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

            // Populate the Customers table.
            adapter.Fill(dataSet, "Customers");
            Cn.Cerrar();
            return dataSet;
        } 

        [WebMethod]
        public Articulo[] Syc_Articulos(
                                       string sSucursal,
                                       string sEmpresa
                                     )
        {
            // Returns the full item list from pLANTAVO_MbSycArticulos, run without parameters on
            // the branch's server. Only code, name, U_STR_CODANT, FirmCode and the two
            // U_*PERCEPCION columns come from the result; the other slots get zeros or empty
            // strings.
            Conexion Cn = new Conexion(sEmpresa);
            string strSql = "pLANTAVO_MbSycArticulos";
            switch (sSucursal)
            {
                case "020":
                    Cn.sServidorCnx = "erp-srv1.example";
                    break;
                case "010":
                    Cn.sServidorCnx = "erp-srv2.example";
                    break;
                case "011":
                    Cn.sServidorCnx = "erp-srv3.example";
                    break;
                case "012":
                    Cn.sServidorCnx = "erp-srv4.example";
                    break;
            }
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.StoredProcedure;
            CmdCnx.CommandText = strSql;

            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Articulo> lista_Articulo = new List<Articulo>();

            while (Dr1.Read())
            {
                // FirmCode goes into the fourth argument, the slot OfertaBusquedaArticulo fills
                // from Currency, so consumers of this array find FirmCode there.
                lista_Articulo.Add(new Articulo(
                    Convert.ToString(Dr1["ItemCode"]),
                          Convert.ToString(Dr1["ItemName"]),
                                    Convert.ToString(Dr1["U_STR_CODANT"]),
                                    Convert.ToString(Dr1["FirmCode"]),
                                    0,
                                    0,
                                    0,
                                    Convert.ToDecimal(Dr1["U_PORC_PERCEPCION"]),
                                    "",
                                    0,
                                    "0",
                                    Convert.ToString(Dr1["U_FLAG_PERCEPCION"]),
                                    0
                    ));
            }


            Cn.Cerrar();
            return lista_Articulo.ToArray();
        }

        [WebMethod]
        public Table_3[] Devolver_All_Departamento(string sEmpresa)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // Unfiltered counterpart of Devolver_Departamento. It returns every state with its
            // Country code in the third field, plus the '-1' row whose country is '-'.
            string strSql = "select Code,Name,Country from OCST with(nolock) UNION ALL SELECT CODE='-1',NAME='-',Country='-' ORDER BY Name";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table_3> lista_Table = new List<Table_3>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table_3(
                    Convert.ToString(Dr1["Code"]),
                    Convert.ToString(Dr1["Name"]),
                    Convert.ToString(Dr1["Country"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table_3[] Devolver_All_Provincia(string sEmpresa)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // Unfiltered provinces, with the department code U_SYP_CODE as the third field; this
            // is the key Devolver_Provincia filters on.
            string strSql = "select U_SYP_COPR,U_SYP_DEPR,U_SYP_CODE from [@SYP_PROV] with(nolock) UNION ALL SELECT U_SYP_COPR='-1',U_SYP_DEPR='-',U_SYP_CODE='-' ORDER BY U_SYP_DEPR";
            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table_3> lista_Table = new List<Table_3>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table_3(
                    Convert.ToString(Dr1["U_SYP_COPR"]),
                    Convert.ToString(Dr1["U_SYP_DEPR"]),
                    Convert.ToString(Dr1["U_SYP_CODE"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }

        [WebMethod]
        public Table_3[] Devolver_All_Distrito(string sEmpresa)
        {
            Conexion Cn = new Conexion(sEmpresa);
            // Unfiltered districts, with the province code U_SYP_COPR as the third field, matching
            // the filter key of Devolver_Distrito.
            string strSql = "select U_SYP_CODI,U_SYP_DEDI,U_SYP_COPR from [@SYP_DIST] with(nolock)  UNION ALL SELECT U_SYP_CODI='-1',U_SYP_DEDI='-',U_SYP_COPR='-' ORDER BY U_SYP_DEDI";

            Cn.Abrir();
            SqlCommand CmdCnx = new SqlCommand(strSql, Cn.con);
            CmdCnx.CommandType = CommandType.Text;
            CmdCnx.CommandText = strSql;
            SqlDataReader Dr1 = CmdCnx.ExecuteReader();
            List<Table_3> lista_Table = new List<Table_3>();
            while (Dr1.Read())
            {
                lista_Table.Add(new Table_3(
                    Convert.ToString(Dr1["U_SYP_CODI"]),
                    Convert.ToString(Dr1["U_SYP_DEDI"]),
                    Convert.ToString(Dr1["U_SYP_COPR"])
                    ));
            }
            Cn.Cerrar();
            return lista_Table.ToArray();
        }
        [WebMethod]
        public Proceso[] Registrar_ClienteInteresado(
            string sNombre,
            string sAPaterno,
            string sAMaterno,
            string sTipoPersona,
            string sPais,
            string sDepartamento,
            string sProvincia,
            string sDistrito,
            string sTelefono1,
            string sTelefono2,
            string sObservacion,
            string sFechaCreacion,
            string sEmail,
            string sEquipo,
            string sTipoDoc
            )
        {
            // Sends fifteen text fields to pLANTAVO_MbRegistrarSocioNegocio on the fixed server
            // and database. It returns the same id-0, type "U" Proceso as Registrar_Invitado.
            // Declared sizes range from 20 to 200 characters, and SqlParameter sends no more than
            // the declared size of each value.
            Conexion Cn = new Conexion("SURCO");
            SqlCommand CmdCnx = new SqlCommand();
            bool bRpta = true;
            try
            {
                Cn.sServidorCnx = "erp-srv1.example";
                Cn.sBaseDatosCnx = "SURCO";
                Cn.Abrir();
                CmdCnx = new SqlCommand("pLANTAVO_MbRegistrarSocioNegocio", Cn.con);
                CmdCnx.CommandType = CommandType.StoredProcedure;
                CmdCnx.Parameters.Add("@Nombre", SqlDbType.NVarChar, 30).Value = sNombre;
                CmdCnx.Parameters.Add("@APaterno", SqlDbType.NVarChar, 30).Value = sAPaterno;
                CmdCnx.Parameters.Add("@AMaterno", SqlDbType.NVarChar, 30).Value = sAMaterno;
                CmdCnx.Parameters.Add("@TipoPersona", SqlDbType.NVarChar, 20).Value = sTipoPersona;
                CmdCnx.Parameters.Add("@Pais", SqlDbType.NVarChar, 20).Value = sPais;
                CmdCnx.Parameters.Add("@Departamento", SqlDbType.NVarChar, 20).Value = sDepartamento;
                CmdCnx.Parameters.Add("@Provincia", SqlDbType.NVarChar, 20).Value = sProvincia;
                CmdCnx.Parameters.Add("@Distrito", SqlDbType.NVarChar, 20).Value = sDistrito;
                CmdCnx.Parameters.Add("@Telefono1", SqlDbType.NVarChar, 30).Value = sTelefono1;
                CmdCnx.Parameters.Add("@Telefono2", SqlDbType.NVarChar, 30).Value = sTelefono2;
                CmdCnx.Parameters.Add("@Observacion", SqlDbType.NVarChar, 200).Value = sObservacion;
                CmdCnx.Parameters.Add("@FechaCreacion", SqlDbType.NVarChar, 20).Value = sFechaCreacion;
                CmdCnx.Parameters.Add("@Email", SqlDbType.NVarChar, 20).Value = sEmail;
                CmdCnx.Parameters.Add("@Equipo", SqlDbType.NVarChar, 200).Value = sEquipo;
                CmdCnx.Parameters.Add("@TipoDoc", SqlDbType.NVarChar, 20).Value = sTipoDoc;
                CmdCnx.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                CmdCnx.ExecuteNonQuery();
                bRpta = Convert.ToBoolean(CmdCnx.Parameters["@Rpta"].Value.ToString());
                sErrorMensaje = "Se actualizo con exito";
            }
            catch (Exception ex)
            {
                sErrorMensaje = ex.ToString();
            }
            finally
            {
                CmdCnx.Dispose();
                Cn.Cerrar();
            }
            List<Proceso> lista_Proceso = new List<Proceso>();
            lista_Proceso.Add(new Proceso(0, "U", "", "", "", sErrorMensaje));
            return lista_Proceso.ToArray();
        }
    }
}
