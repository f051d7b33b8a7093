/*
 * Groups one user's working values as plain get/set properties: identity strings, PrjCode,
 * TaxCode, WhsCodeDf, SlpCode, a set of C-prefixed partner fields, series, department and company
 * display strings. It also holds the decimal figures TCambioSAP, Rate, MontoPercepBoleta, TCCompra
 * and TCVenta. Nothing here computes or validates. The parameterless constructor gives every
 * member a starting value, and the other constructor copies 27 arguments as given.
 */
using System;
using System.Web;

namespace ElvaRio
{
    public class SesionUsuario
    {
        private string _userId;
        private string _USER_CODE;
        private string _Usuario;
        private string _PrjCode;
        /// <summary>
        /// The decimal fields start at zero in a new instance, and decimal division by zero throws
        /// DivideByZeroException. Any caller dividing by TCambioSAP, Rate, TCCompra or TCVenta
        /// needs them filled first.
        /// </summary>
        private decimal _TCambioSAP;
        private string _TaxCode;
        private decimal _Rate;
        private string _WhsCodeDf;
        /// <summary>
        /// SlpCode is a short here, while DocumentoVenta.SlpCode is an int. Copying from this
        /// object into a document is implicit, but the reverse needs an explicit cast, which wraps
        /// silently above 32767 in an unchecked context; for example, 40000 becomes -25536.
        /// </summary>
        private short _SlpCode;
        private decimal _MontoPercepBoleta;
        /// <summary>
        /// Percepcion is a string, not a number or bool, so any test on it depends on the exact
        /// text the caller stores.
        /// </summary>
        private string _Percepcion;
        /// <summary>
        /// The C-prefixed members line up with SocioNegocio's CardCode, CardName, LicTradnum,
        /// ListNum, ListName, ShipToDef and BillToDef, all strings, so those values copy across one
        /// by one without conversion.
        /// </summary>
        private string _CCardCode;
        private string _CCardName;
        private string _CLicTradnum;
        private string _CListNum;
        private string _CListName;
        private string _CShipToDef;
        private string _CBillToDef;
        private string _SerieOferta;
        private string _SerieOrden;
        private string _DptCode;
        private string _DptName;
        private string _NombreEmpresa;
        private string _BaseDatos;
        private string _ColorEmpresa;
        private decimal _TCCompra;
        private decimal _TCVenta;

        public string userId { get { return _userId; } set { _userId = value; } }
        public string USER_CODE { get { return _USER_CODE; } set { _USER_CODE = value; } }
        public string Usuario { get { return _Usuario; } set { _Usuario = value; } }
        public string PrjCode { get { return _PrjCode; } set { _PrjCode = value; } }
        public decimal TCambioSAP { get { return _TCambioSAP; } set { _TCambioSAP = value; } }
        public string TaxCode { get { return _TaxCode; } set { _TaxCode = value; } }
        public decimal Rate { get { return _Rate; } set { _Rate = value; } }
        public string WhsCodeDf { get { return _WhsCodeDf; } set { _WhsCodeDf = value; } }
        public short SlpCode { get { return _SlpCode; } set { _SlpCode = value; } }
        public decimal MontoPercepBoleta { get { return _MontoPercepBoleta; } set { _MontoPercepBoleta = value; } }
        public string Percepcion { get { return _Percepcion; } set { _Percepcion = value; } }
        public string CCardCode { get { return _CCardCode; } set { _CCardCode = value; } }
        public string CCardName { get { return _CCardName; } set { _CCardName = value; } }
        public string CLicTradnum { get { return _CLicTradnum; } set { _CLicTradnum = value; } }
        public string CListNum { get { return _CListNum; } set { _CListNum = value; } }
        public string CListName { get { return _CListName; } set { _CListName = value; } }
        public string SerieOferta { get { return _SerieOferta; } set { _SerieOferta = value; } }
        public string SerieOrden { get { return _SerieOrden; } set { _SerieOrden = value; } }
        public string DptCode { get { return _DptCode; } set { _DptCode = value; } }
        public string DptName { get { return _DptName; } set { _DptName = value; } }
        public string CShipToDef { get { return _CShipToDef; } set { _CShipToDef = value; } }
        public string CBillToDef { get { return _CBillToDef; } set { _CBillToDef = value; } }
        public string NombreEmpresa { get { return _NombreEmpresa; } set { _NombreEmpresa = value; } }
        public string BaseDatos { get { return _BaseDatos; } set { _BaseDatos = value; } }
        public string ColorEmpresa { get { return _ColorEmpresa; } set { _ColorEmpresa = value; } }
        public decimal TCCompra { get { return _TCCompra; } set { _TCCompra = value; } }
        public decimal TCVenta { get { return _TCVenta; } set { _TCVenta = value; } }

        /// <summary>
        /// Gives every member a non-null starting value, so a new instance can be read without null
        /// checks: strings are "" and numbers are 0.
        /// </summary>
        public SesionUsuario()
        {
            this.userId = "";
            this.USER_CODE = "";
            this.Usuario = "";
            this.PrjCode = "";
            this.TCambioSAP = 0;
            this.TaxCode = "";
            this.Rate = 0;
            this.WhsCodeDf = "";
            this.SlpCode = 0;
            this.MontoPercepBoleta = 0;
            this.Percepcion = "";
            this.CCardCode = "";
            this.CCardName = "";
            this.CLicTradnum = "";
            this.CListNum = "";
            this.CListName = "";

            this.CLicTradnum = "";
            this.CListNum = "";
            this.SerieOferta = "";
            this.SerieOrden = "";
            this.DptCode = "";
            this.DptName = "";
            this.CShipToDef = "";
            this.CBillToDef = "";
            this.NombreEmpresa = "";
            this.BaseDatos = "";
            this.ColorEmpresa = "";
            this.TCCompra = 0;
            this.TCVenta = 0;
        }
        /// <summary>
        /// Parameters follow the property list, not the field list: sSerieOferta, sSerieOrden,
        /// sDptCode and sDptName come before sCShipToDef and sCBillToDef here, so callers must pass
        /// them in that order.
        /// </summary>
        public SesionUsuario(string userid, string user_code, string usuario, string prjcode, decimal tcambiosap, string taxcode, decimal rate, string whscodedf, short slpcode, decimal dMontoPercepBoleta, string sPercepcion, string sCCardCode, string sCCardName, string sCLicTradnum, string sCListNum, string sCListName, string sSerieOferta, string sSerieOrden, string sDptCode, string sDptName, string sCShipToDef, string sCBillToDef, string sNombreEmpresa, string sBaseDatos, string sColorEmpresa, decimal tccompra, decimal tcventa)
        {
            // Values are stored unchanged, so a null argument stays null in the matching property.
            this.userId = userid;
            this.USER_CODE = user_code;
            this.Usuario = usuario;
            this.PrjCode = prjcode;
            this.TCambioSAP = tcambiosap;
            this.TaxCode = taxcode;
            this.Rate = rate;
            this.WhsCodeDf = whscodedf;
            // slpcode arrives already as a short, so any narrowing from an int source has happened
            // in the caller before this point.
            this.SlpCode = slpcode;
            this.MontoPercepBoleta = dMontoPercepBoleta;
            this.Percepcion = sPercepcion;
            this.CCardCode = sCCardCode;
            this.CCardName = sCCardName;
            this.CLicTradnum = sCLicTradnum;
            this.CListNum = sCListNum;
            this.CListName = sCListName;
            this.SerieOferta = sSerieOferta;
            this.SerieOrden = sSerieOrden;
            this.DptCode = sDptCode;
            this.DptName = sDptName;
            this.CShipToDef = sCShipToDef;
            this.CBillToDef = sCBillToDef;
            this.NombreEmpresa = sNombreEmpresa;
            this.BaseDatos = sBaseDatos;
            this.ColorEmpresa = sColorEmpresa;
            this.TCCompra = tccompra;
            this.TCVenta = tcventa;
        }
    }
}
