/*
 * Defines five plain data classes. Four of them pair each private backing field with a public
 * get/set property and offer two constructors: a parameterless one that sets every string to ""
 * and every number to 0, and one that takes every value in field declaration order and assigns it
 * unchanged through the matching property. No class validates, derives or converts a value, none
 * shares state with another, and no call order is required. A property can still end up null if a
 * caller passes null to a full constructor or setter. Oferta has no members beyond an empty
 * constructor.
 */
namespace ElvaRio
{
    /// <summary>
    /// Plain record for one sales document line. No member computes or checks anything, so Price,
    /// DiscPrcnt, VatSum, PriceIGV, U_LANTAVO_Percepcion and Total keep whatever the caller sets
    /// and are never reconciled with each other here.
    /// </summary>
    public class DocumentoVentaD
    {
        /// <summary>
        /// One backing field per public property below, in the same order as the full constructor's
        /// parameters. The int, str and dec prefixes only mirror each field's C# type.
        /// </summary>
        private int _intDocEntry;
        private int _intDocNum;
        private string _strItemCode;
        private string _strDscription;
        private decimal _decStock;
        private decimal _decQuantity;
        private decimal _decOpenQty;
        private string _strU_STR_CODANT;
        private string _strU_STR_TIPOALMACEN;
        private string _strU_LANTAVO_ALMPROPIOCR;
        private string _strU_LANTAVO_PROVEEDORCR;
        private string _strU_LANTAVO_CUENTASMCR;
        private string _strU_LANTAVO_CUENTASEMCR;
        private string _strFormatoImpresion;
        private string _strSalUnitMsr;
        private string _strInvntItem;
        private string _strCurrency;
        private int _intU_LANTAVO_MARCA;
        private decimal _decPrice;
        private decimal _decAvgPrice;
        private decimal _decDiscPrcnt;
        private string _strTaxCode;
        private decimal _decImpuesto;
        private decimal _decVatSum;
        private decimal _decPriceIGV;
        private decimal _decU_LANTAVO_Percepcion;
        private decimal _decTotal;
        private int _intLineNum;
        private int _intTargetType;
        private int _intTrgetEntry;
        private int _intBaseType;
        private int _intBaseEntry;
        private string _strBaseRef;
        private string _strDocSubType;
        private string _strTaxOnly;
        private string _strU_LANTAVO_CODFATH;
        private decimal _decPriceRef;
        private string _strAcctCode;
        private string _strU_STR_CCOSTO;

        public int DocEntry { get => _intDocEntry; set => _intDocEntry = value; }
        public int DocNum { get => _intDocNum; set => _intDocNum = value; }
        /// <summary>
        /// ItemCode and the other string properties accept null through the setter. Only the
        /// parameterless constructor guarantees they start as "".
        /// </summary>
        public string ItemCode { get => _strItemCode; set => _strItemCode = value; }
        public string Dscription { get => _strDscription; set => _strDscription = value; }
        public decimal Stock { get => _decStock; set => _decStock = value; }
        /// <summary>
        /// Stock, Quantity and OpenQty are stored independently. Setting Quantity never adjusts
        /// OpenQty or Stock, and a negative or fractional value is kept as given.
        /// </summary>
        public decimal Quantity { get => _decQuantity; set => _decQuantity = value; }
        public decimal OpenQty { get => _decOpenQty; set => _decOpenQty = value; }
        public string U_STR_CODANT { get => _strU_STR_CODANT; set => _strU_STR_CODANT = value; }
        public string U_STR_TIPOALMACEN { get => _strU_STR_TIPOALMACEN; set => _strU_STR_TIPOALMACEN = value; }
        public string U_LANTAVO_ALMPROPIOCR { get => _strU_LANTAVO_ALMPROPIOCR; set => _strU_LANTAVO_ALMPROPIOCR = value; }
        public string U_LANTAVO_PROVEEDORCR { get => _strU_LANTAVO_PROVEEDORCR; set => _strU_LANTAVO_PROVEEDORCR = value; }
        public string U_LANTAVO_CUENTASMCR { get => _strU_LANTAVO_CUENTASMCR; set => _strU_LANTAVO_CUENTASMCR = value; }
        public string U_LANTAVO_CUENTASEMCR { get => _strU_LANTAVO_CUENTASEMCR; set => _strU_LANTAVO_CUENTASEMCR = value; }
        public string FormatoImpresion { get => _strFormatoImpresion; set => _strFormatoImpresion = value; }
        public string SalUnitMsr { get => _strSalUnitMsr; set => _strSalUnitMsr = value; }
        public string InvntItem { get => _strInvntItem; set => _strInvntItem = value; }
        public string Currency { get => _strCurrency; set => _strCurrency = value; }
        public int U_LANTAVO_MARCA { get => _intU_LANTAVO_MARCA; set => _intU_LANTAVO_MARCA = value; }
        /// <summary>
        /// The decimal amounts below hold base-ten values exactly, and no rounding happens on set.
        /// A Price of 10.125, for example, reads back as 10.125.
        /// </summary>
        public decimal Price { get => _decPrice; set => _decPrice = value; }
        public decimal AvgPrice { get => _decAvgPrice; set => _decAvgPrice = value; }
        /// <summary>
        /// DiscPrcnt is a bare number with no range check, so 15, 0.15 and 150 are all stored as
        /// given.
        /// </summary>
        public decimal DiscPrcnt { get => _decDiscPrcnt; set => _decDiscPrcnt = value; }
        public string TaxCode { get => _strTaxCode; set => _strTaxCode = value; }
        public decimal Impuesto { get => _decImpuesto; set => _decImpuesto = value; }
        public decimal VatSum { get => _decVatSum; set => _decVatSum = value; }
        public decimal PriceIGV { get => _decPriceIGV; set => _decPriceIGV = value; }
        public decimal U_LANTAVO_Percepcion { get => _decU_LANTAVO_Percepcion; set => _decU_LANTAVO_Percepcion = value; }
        public decimal Total { get => _decTotal; set => _decTotal = value; }
        public int LineNum { get => _intLineNum; set => _intLineNum = value; }
        public int TargetType { get => _intTargetType; set => _intTargetType = value; }
        /// <summary>
        /// TrgetEntry keeps the same spelling in its field and its constructor parameter, so a
        /// rename must change all three together.
        /// </summary>
        public int TrgetEntry { get => _intTrgetEntry; set => _intTrgetEntry = value; }
        public int BaseType { get => _intBaseType; set => _intBaseType = value; }
        public int BaseEntry { get => _intBaseEntry; set => _intBaseEntry = value; }
        public string BaseRef { get => _strBaseRef; set => _strBaseRef = value; }
        public string DocSubType { get => _strDocSubType; set => _strDocSubType = value; }
        public string TaxOnly { get => _strTaxOnly; set => _strTaxOnly = value; }
        public string U_LANTAVO_CODFATH { get => _strU_LANTAVO_CODFATH; set => _strU_LANTAVO_CODFATH = value; }
        public decimal PriceRef { get => _decPriceRef; set => _decPriceRef = value; }
        public string AcctCode { get => _strAcctCode; set => _strAcctCode = value; }
        public string U_STR_CCOSTO { get => _strU_STR_CCOSTO; set => _strU_STR_CCOSTO = value; }

        /// <summary>
        /// Strings start as "" instead of null, so comparing or concatenating a property of a fresh
        /// instance does not throw. The numeric assignments only restate the 0 that int and decimal
        /// fields already hold by default.
        /// </summary>
        public DocumentoVentaD()
        {
            DocEntry = 0;
            DocNum = 0;
            ItemCode = "";
            Dscription = "";
            Stock = 0;
            Quantity = 0;
            OpenQty = 0;
            U_STR_CODANT = "";
            U_STR_TIPOALMACEN = "";
            U_LANTAVO_ALMPROPIOCR = "";
            U_LANTAVO_PROVEEDORCR = "";
            U_LANTAVO_CUENTASMCR = "";
            U_LANTAVO_CUENTASEMCR = "";
            FormatoImpresion = "";
            SalUnitMsr = "";
            InvntItem = "";
            Currency = "";
            U_LANTAVO_MARCA = 0;
            Price = 0;
            AvgPrice = 0;
            DiscPrcnt = 0;
            TaxCode = "";
            Impuesto = 0;
            VatSum = 0;
            PriceIGV = 0;
            U_LANTAVO_Percepcion = 0;
            Total = 0;
            LineNum = 0;
            TargetType = 0;
            TrgetEntry = 0;
            BaseType = 0;
            BaseEntry = 0;
            BaseRef = "";
            DocSubType = "";
            TaxOnly = "";
            U_LANTAVO_CODFATH = "";
            PriceRef = 0;
            AcctCode = "";
            U_STR_CCOSTO = "";
        }

        /// <summary>
        /// Takes 39 arguments matched to the 39 fields by position only. Long runs share one type:
        /// ten strings from sU_STR_CODANT to sCurrency, five decimals from dImpuesto to dTotal,
        /// five ints from iLineNum to iBaseEntry. Swapping two neighbours compiles and silently
        /// stores each value in the wrong property. A null string argument stays null rather than
        /// becoming "".
        /// </summary>
        public DocumentoVentaD(int iDocEntry, int iDocNum, string sItemCode, string sDscription, decimal dStock, decimal dQuantity, decimal dOpenQty, string sU_STR_CODANT, string sU_STR_TIPOALMACEN, string sU_LANTAVO_ALMPROPIOCR, string sU_LANTAVO_PROVEEDORCR, string sU_LANTAVO_CUENTASMCR, string sU_LANTAVO_CUENTASEMCR, string sFormatoImpresion, string sSalUnitMsr, string sInvntItem, string sCurrency, int iU_LANTAVO_MARCA, decimal dPrice, decimal dAvgPrice, decimal dDiscPrcnt, string sTaxCode, decimal dImpuesto, decimal dVatSum, decimal dPriceIGV, decimal dU_LANTAVO_Percepcion, decimal dTotal, int iLineNum, int iTargetType, int iTrgetEntry, int iBaseType, int iBaseEntry, string sBaseRef, string sDocSubType, string sTaxOnly, string sU_LANTAVO_CODFATH, decimal dPriceRef, string sAcctCode, string sU_STR_CCOSTO)
        {
            DocEntry = iDocEntry;
            DocNum = iDocNum;
            ItemCode = sItemCode;
            Dscription = sDscription;
            Stock = dStock;
            Quantity = dQuantity;
            OpenQty = dOpenQty;
            U_STR_CODANT = sU_STR_CODANT;
            U_STR_TIPOALMACEN = sU_STR_TIPOALMACEN;
            U_LANTAVO_ALMPROPIOCR = sU_LANTAVO_ALMPROPIOCR;
            U_LANTAVO_PROVEEDORCR = sU_LANTAVO_PROVEEDORCR;
            U_LANTAVO_CUENTASMCR = sU_LANTAVO_CUENTASMCR;
            U_LANTAVO_CUENTASEMCR = sU_LANTAVO_CUENTASEMCR;
            FormatoImpresion = sFormatoImpresion;
            SalUnitMsr = sSalUnitMsr;
            InvntItem = sInvntItem;
            Currency = sCurrency;
            U_LANTAVO_MARCA = iU_LANTAVO_MARCA;
            Price = dPrice;
            AvgPrice = dAvgPrice;
            DiscPrcnt = dDiscPrcnt;
            TaxCode = sTaxCode;
            Impuesto = dImpuesto;
            VatSum = dVatSum;
            PriceIGV = dPriceIGV;
            U_LANTAVO_Percepcion = dU_LANTAVO_Percepcion;
            Total = dTotal;
            LineNum = iLineNum;
            TargetType = iTargetType;
            TrgetEntry = iTrgetEntry;
            BaseType = iBaseType;
            BaseEntry = iBaseEntry;
            BaseRef = sBaseRef;
            DocSubType = sDocSubType;
            TaxOnly = sTaxOnly;
            U_LANTAVO_CODFATH = sU_LANTAVO_CODFATH;
            PriceRef = dPriceRef;
            AcctCode = sAcctCode;
            U_STR_CCOSTO = sU_STR_CCOSTO;
        }
    }

    /// <summary>
    /// Flat record for one alert row. DocEntry and DocNum are strings here, while DocumentoVentaD
    /// holds the same names as ints, so copying between the two needs an explicit conversion.
    /// RecDate is also a plain string that is neither parsed nor checked as a date.
    /// </summary>
    public class AlertaLANTAVO
    {
        private int _intAlertCode;
        private string _strU_NAME;
        private string _strRecDate;
        private string _strCardCode;
        private string _strCardName;
        private decimal _decDocTotal;
        private string _strEmpresa;
        private string _strWasRead;
        private string _strOpened;
        private string _strEmpresaDB;
        private string _strUserId;
        private string _strPymntGroup;
        private string _strDocEntry;
        private string _strDocCur;
        private string _strDocNum;
        private string _strU_LANTAVO_Status;
        private string _strEstadoAlerta;

        /// <summary>
        /// Each property reads and writes only its own field. WasRead, Opened, U_LANTAVO_Status and
        /// EstadoAlerta are separate strings, and changing one never updates the others.
        /// </summary>
        public int AlertCode { get => _intAlertCode; set => _intAlertCode = value; }
        public string U_NAME { get => _strU_NAME; set => _strU_NAME = value; }
        public string RecDate { get => _strRecDate; set => _strRecDate = value; }
        public string CardCode { get => _strCardCode; set => _strCardCode = value; }
        public string CardName { get => _strCardName; set => _strCardName = value; }
        /// <summary>
        /// DocTotal is the only decimal. It is independent of DocCur, so the amount carries no
        /// currency unless the caller keeps both in step.
        /// </summary>
        public decimal DocTotal { get => _decDocTotal; set => _decDocTotal = value; }
        public string Empresa { get => _strEmpresa; set => _strEmpresa = value; }
        public string WasRead { get => _strWasRead; set => _strWasRead = value; }
        public string Opened { get => _strOpened; set => _strOpened = value; }
        public string EmpresaDB { get => _strEmpresaDB; set => _strEmpresaDB = value; }
        public string UserId { get => _strUserId; set => _strUserId = value; }
        public string PymntGroup { get => _strPymntGroup; set => _strPymntGroup = value; }
        public string DocEntry { get => _strDocEntry; set => _strDocEntry = value; }
        public string DocCur { get => _strDocCur; set => _strDocCur = value; }
        public string DocNum { get => _strDocNum; set => _strDocNum = value; }
        public string U_LANTAVO_Status { get => _strU_LANTAVO_Status; set => _strU_LANTAVO_Status = value; }
        public string EstadoAlerta { get => _strEstadoAlerta; set => _strEstadoAlerta = value; }

        /// <summary>
        /// A fresh alert has AlertCode and DocTotal at 0 and every other property as "", so none of
        /// its string properties is null.
        /// </summary>
        public AlertaLANTAVO()
        {
            AlertCode = 0;
            U_NAME = "";
            RecDate = "";
            CardCode = "";
            CardName = "";
            DocTotal = 0;
            Empresa = "";
            WasRead = "";
            Opened = "";
            EmpresaDB = "";
            UserId = "";
            PymntGroup = "";
            DocEntry = "";
            DocCur = "";
            DocNum = "";
            U_LANTAVO_Status = "";
            EstadoAlerta = "";
        }

        /// <summary>
        /// Seventeen arguments assigned in declaration order. Fifteen are strings, eleven of them
        /// in a row from sEmpresa to sEstadoAlerta, so nothing but position keeps, for example,
        /// sDocEntry and sDocNum from trading places.
        /// </summary>
        public AlertaLANTAVO(int iAlertCode, string sU_NAME, string sRecDate, string sCardCode, string sCardName, decimal dDocTotal, string sEmpresa, string sWasRead, string sOpened, string sEmpresaDB, string sUserId, string sPymntGroup, string sDocEntry, string sDocCur, string sDocNum, string sU_LANTAVO_Status, string sEstadoAlerta)
        {
            AlertCode = iAlertCode;
            U_NAME = sU_NAME;
            RecDate = sRecDate;
            CardCode = sCardCode;
            CardName = sCardName;
            DocTotal = dDocTotal;
            Empresa = sEmpresa;
            WasRead = sWasRead;
            Opened = sOpened;
            EmpresaDB = sEmpresaDB;
            UserId = sUserId;
            PymntGroup = sPymntGroup;
            DocEntry = sDocEntry;
            DocCur = sDocCur;
            DocNum = sDocNum;
            U_LANTAVO_Status = sU_LANTAVO_Status;
            EstadoAlerta = sEstadoAlerta;
        }

    }

    /// <summary>
    /// Holds one price result. PrecioOrig, Discount and Price are independent decimals, and nothing
    /// here computes Price from the other two, so a caller that changes Discount must set Price as
    /// well. Orden and ListNum are strings, so no numeric parsing or range check is applied to
    /// them.
    /// </summary>
    public class DevolverPrecioSap
    {
        private string _strItemCode;
        private string _strOrden;
        private string _strListNum;
        private string _strCurrency;
        private decimal _decPrecioOrig;
        private decimal _decDiscount;
        private decimal _decPrice;

        public string ItemCode { get => _strItemCode; set => _strItemCode = value; }
        public string Orden { get => _strOrden; set => _strOrden = value; }
        public string ListNum { get => _strListNum; set => _strListNum = value; }
        public string Currency { get => _strCurrency; set => _strCurrency = value; }
        public decimal PrecioOrig { get => _decPrecioOrig; set => _decPrecioOrig = value; }
        public decimal Discount { get => _decDiscount; set => _decDiscount = value; }
        public decimal Price { get => _decPrice; set => _decPrice = value; }

        /// <summary>
        /// Starts with the three amounts at 0 and the four strings at "".
        /// </summary>
        public DevolverPrecioSap()
        {
            ItemCode = "";
            Orden = "";
            ListNum = "";
            Currency = "";
            PrecioOrig = 0;
            Discount = 0;
            Price = 0;
        }

        /// <summary>
        /// Parameter names are the property names in lower case, passed in the same order. The
        /// first four are strings and the last three decimals, so swapping precioorig, discount and
        /// price with one another compiles and goes unnoticed.
        /// </summary>
        public DevolverPrecioSap(string itemcode, string orden, string listnum, string currency, decimal precioorig, decimal discount, decimal price)
        {
            ItemCode = itemcode;
            Orden = orden;
            ListNum = listnum;
            Currency = currency;
            PrecioOrig = precioorig;
            Discount = discount;
            Price = price;
        }
    }
    /// <summary>
    /// Company-level settings bundle whose property names keep the s or d prefix of their fields.
    /// dMontoPercepBoleta is the only decimal and the rest are strings. All setters are public, so
    /// any code holding a reference to the same instance can change a value for every other holder.
    /// </summary>
    public class SesionEmpresa
    {
        private string _sCompnyAddr;
        private string _sTaxIdNum;
        private string _sE_Mail;
        private string _sTarjetHub;
        private string _sMainCurncy;
        private decimal _dMontoPercepBoleta;
        private string _sPercepcion;
        private string _sProcedencia;
        private string _sProveedorFilial;
        private string _sClienteFilial;

        public string sCompnyAddr { get => _sCompnyAddr; set => _sCompnyAddr = value; }
        public string sTaxIdNum { get => _sTaxIdNum; set => _sTaxIdNum = value; }
        public string sE_Mail { get => _sE_Mail; set => _sE_Mail = value; }
        public string sTarjetHub { get => _sTarjetHub; set => _sTarjetHub = value; }
        public string sMainCurncy { get => _sMainCurncy; set => _sMainCurncy = value; }
        /// <summary>
        /// A plain decimal with no sign or range check, so a negative amount is stored as given.
        /// </summary>
        public decimal dMontoPercepBoleta { get => _dMontoPercepBoleta; set => _dMontoPercepBoleta = value; }
        public string sPercepcion { get => _sPercepcion; set => _sPercepcion = value; }
        public string sProcedencia { get => _sProcedencia; set => _sProcedencia = value; }
        public string sProveedorFilial { get => _sProveedorFilial; set => _sProveedorFilial = value; }
        public string sClienteFilial { get => _sClienteFilial; set => _sClienteFilial = value; }

        /// <summary>
        /// Every string starts as "" and dMontoPercepBoleta as 0, so a default instance never holds
        /// null.
        /// </summary>
        public SesionEmpresa()
        {
            sCompnyAddr = "";
            sTaxIdNum = "";
            sE_Mail = "";
            sTarjetHub = "";
            sMainCurncy = "";
            dMontoPercepBoleta = 0;
            sPercepcion = "";
            sProcedencia = "";
            sProveedorFilial = "";
            sClienteFilial = "";
        }

        /// <summary>
        /// Parameter names drop the s or d prefix, so each lines up with the property named as the
        /// parameter plus its prefix. MontoPercepBoleta, for example, is stored in
        /// dMontoPercepBoleta. Nine of the ten parameters are strings, matched by position alone.
        /// </summary>
        public SesionEmpresa(string CompnyAddr, string TaxIdNum, string E_Mail, string TarjetHub, string MainCurncy, decimal MontoPercepBoleta, string Percepcion, string Procedencia, string ProveedorFilial, string ClienteFilial)
        {
            sCompnyAddr = CompnyAddr;
            sTaxIdNum = TaxIdNum;
            sE_Mail = E_Mail;
            sTarjetHub = TarjetHub;
            sMainCurncy = MainCurncy;
            dMontoPercepBoleta = MontoPercepBoleta;
            sPercepcion = Percepcion;
            sProcedencia = Procedencia;
            sProveedorFilial = ProveedorFilial;
            sClienteFilial = ClienteFilial;
        }
    }

    /// <summary>
    /// Has no fields or properties, so every instance carries no data and cannot be told apart from
    /// another by value.
    /// </summary>
    public class Oferta
    {
        public Oferta()
        {
        }
    }


}
