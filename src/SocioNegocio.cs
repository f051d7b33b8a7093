/*
 * Holds one business partner record using only string properties, including GroupNum and ListNum.
 * The parameterless constructor sets all 13 to "", and the other constructor copies 13 arguments
 * in declaration order. Nothing is parsed or checked, so flags and numbers keep whatever text was
 * supplied.
 */
using System.Web;

namespace ElvaRio
{
    public class SocioNegocio
    {
        private string _CardCode;
        private string _CardName;
        private string _LicTradnum;
        private string _ListNum;
        private string _ListName;
        /// <summary>
        /// The two U_FLAG fields are free text, so any test on them compares strings, and casing or
        /// padding in the stored value matters.
        /// </summary>
        private string _U_FLAG_EXON_PERCEP;
        private string _U_FLAG_PERCEPCION;
        private string _U_STR_AR;
        private string _ShipToDef;
        private string _BillToDef;
        /// <summary>
        /// GroupNum is a string here but an int on DocumentoVenta. Moving it into a document needs
        /// int.Parse or int.TryParse, and the default "" makes int.Parse throw FormatException.
        /// </summary>
        private string _GroupNum;
        private string _PymntGroup;
        private string _TipoDoc;

        public string CardCode { get { return _CardCode; } set { _CardCode = value; } }
        public string CardName { get { return _CardName; } set { _CardName = value; } }
        public string LicTradnum { get { return _LicTradnum; } set { _LicTradnum = value; } }
        public string ListNum { get { return _ListNum; } set { _ListNum = value; } }
        public string ListName { get { return _ListName; } set { _ListName = value; } }
        public string U_FLAG_EXON_PERCEP { get { return _U_FLAG_EXON_PERCEP; } set { _U_FLAG_EXON_PERCEP = value; } }
        public string U_FLAG_PERCEPCION { get { return _U_FLAG_PERCEPCION; } set { _U_FLAG_PERCEPCION = value; } }
        public string U_STR_AR { get { return _U_STR_AR; } set { _U_STR_AR = value; } }
        public string ShipToDef { get { return _ShipToDef; } set { _ShipToDef = value; } }
        public string BillToDef { get { return _BillToDef; } set { _BillToDef = value; } }
        public string GroupNum { get { return _GroupNum; } set { _GroupNum = value; } }
        public string PymntGroup { get { return _PymntGroup; } set { _PymntGroup = value; } }
        public string TipoDoc { get { return _TipoDoc; } set { _TipoDoc = value; } }

        /// <summary>
        /// Starting every member at "" lets callers compare against "" or call string methods
        /// without first checking for null.
        /// </summary>
        public SocioNegocio()
        {
            this.CardCode = "";
            this.CardName = "";
            this.LicTradnum = "";
            this.ListNum = "";
            this.ListName = "";
            this.U_FLAG_EXON_PERCEP = "";
            this.U_FLAG_PERCEPCION = "";
            this.U_STR_AR = "";
            this.ShipToDef = "";
            this.BillToDef = "";
            this.GroupNum = "";
            this.PymntGroup = "";
            this.TipoDoc = "";
        }
        public SocioNegocio(string cardcode, string cardname, string lictradnum, string listnum, string listname, string u_flag_exon_percep, string u_flag_percepcion, string u_str_ar, string sShipToDef, string sBillToDef, string sGroupNum, string sPymntGroup, string sTipoDoc)
        {
            // Arguments are assigned as given, so a null stays null; sShipToDef through sTipoDoc
            // keep the s prefix but map one-to-one onto their properties.
            this.CardCode = cardcode;
            this.CardName = cardname;
            this.LicTradnum = lictradnum;
            this.ListNum = listnum;
            this.ListName = listname;
            this.U_FLAG_EXON_PERCEP = u_flag_exon_percep;
            this.U_FLAG_PERCEPCION = u_flag_percepcion;
            this.U_STR_AR = u_str_ar;
            this.ShipToDef = sShipToDef;
            this.BillToDef = sBillToDef;
            this.GroupNum = sGroupNum;
            this.PymntGroup = sPymntGroup;
            this.TipoDoc = sTipoDoc;
        }
    }
}
