/*
 * Holds one sales document record as a flat set of get/set properties, each backed by a private
 * field with no checks, parsing or derived values. The two constructors are the only code with
 * behavior. The parameterless one fills every member with an empty string or zero, so no property
 * starts null. The other copies 38 positional arguments straight into the properties. Nothing ties
 * fields together, so totals, dates and codes stay exactly as the caller sets them.
 */
using System.Web;

namespace ElvaRio
{
    public class DocumentoVenta
    {
        /// <summary>
        /// Backing fields are touched only through the properties below, and both constructors also
        /// assign through the properties, so any check later added to a setter would apply to
        /// construction too.
        /// </summary>
        private int _DocEntry;
        private int _DocNum;
        private string _NumAtCard;
        private string _CardCode;
        private string _CardName;
        /// <summary>
        /// Dates are kept as strings, so no format is checked or converted here; readers get back
        /// whatever text the caller supplied, and comparing two of them compares text, not dates.
        /// </summary>
        private string _DocDate;
        private string _DocType;
        private string _ObjType;
        private string _DocDueDate;
        private string _TaxDate;
        private string _PaytoCode;
        private string _Address;
        private string _ShipToCode;
        private string _Address2;
        private string _DocCur;
        private int _Series;
        private string _Project;
        private int _SlpCode;
        private decimal _DocRate;
        /// <summary>
        /// SubTotal, Impuesto and DocTotal are independent decimals: no member computes one from
        /// the others, so a caller that changes SubTotal must update the other two itself if they
        /// are meant to agree.
        /// </summary>
        private decimal _SubTotal;
        private decimal _Impuesto;
        private decimal _DocTotal;
        private int _Unidades;
        private int _Items;
        private int _GroupNum;
        private string _PymntGroup;
        private string _Comments;
        private string _DocStatus;
        private string _Canceled;
        private string _DocSubType;
        private decimal _DpmAmnt;
        private decimal _DpmVat;
        private decimal _ImporteAplicado;
        private string _Id_Log;
        private string _Empresa;
        /// <summary>
        /// ItemCode, Dscription and U_STR_CODANT are plain strings like the rest, placed at the end
        /// of both the field list and the full constructor's parameter list.
        /// </summary>
        private string _ItemCode;
        private string _Dscription;
        private string _U_STR_CODANT;


        /// <summary>
        /// Each property is a direct pass-through to its field; assigning null is accepted and
        /// stored, which replaces the empty-string default set by the parameterless constructor.
        /// </summary>
        public int DocEntry { get { return _DocEntry; } set { _DocEntry = value; } }
        public int DocNum { get { return _DocNum; } set { _DocNum = value; } }
        public string NumAtCard { get { return _NumAtCard; } set { _NumAtCard = value; } }
        public string CardCode { get { return _CardCode; } set { _CardCode = value; } }
        public string CardName { get { return _CardName; } set { _CardName = value; } }
        public string DocDate { get { return _DocDate; } set { _DocDate = value; } }
        public string DocType { get { return _DocType; } set { _DocType = value; } }
        public string ObjType { get { return _ObjType; } set { _ObjType = value; } }
        public string DocDueDate { get { return _DocDueDate; } set { _DocDueDate = value; } }
        public string TaxDate { get { return _TaxDate; } set { _TaxDate = value; } }
        public string PaytoCode { get { return _PaytoCode; } set { _PaytoCode = value; } }
        public string Address { get { return _Address; } set { _Address = value; } }
        public string ShipToCode { get { return _ShipToCode; } set { _ShipToCode = value; } }
        public string Address2 { get { return _Address2; } set { _Address2 = value; } }
        public string DocCur { get { return _DocCur; } set { _DocCur = value; } }
        public int Series { get { return _Series; } set { _Series = value; } }
        public string Project { get { return _Project; } set { _Project = value; } }
        public int SlpCode { get { return _SlpCode; } set { _SlpCode = value; } }
        public decimal DocRate { get { return _DocRate; } set { _DocRate = value; } }
        public decimal SubTotal { get { return _SubTotal; } set { _SubTotal = value; } }
        public decimal Impuesto { get { return _Impuesto; } set { _Impuesto = value; } }
        public decimal DocTotal { get { return _DocTotal; } set { _DocTotal = value; } }
        public int Unidades { get { return _Unidades; } set { _Unidades = value; } }
        public int Items { get { return _Items; } set { _Items = value; } }
        public int GroupNum { get { return _GroupNum; } set { _GroupNum = value; } }
        public string PymntGroup { get { return _PymntGroup; } set { _PymntGroup = value; } }
        public string Comments { get { return _Comments; } set { _Comments = value; } }
        public string DocStatus { get { return _DocStatus; } set { _DocStatus = value; } }
        public string Canceled { get { return _Canceled; } set { _Canceled = value; } }
        public string DocSubType { get { return _DocSubType; } set { _DocSubType = value; } }
        public decimal DpmAmnt { get { return _DpmAmnt; } set { _DpmAmnt = value; } }
        public decimal DpmVat { get { return _DpmVat; } set { _DpmVat = value; } }
        public decimal ImporteAplicado { get { return _ImporteAplicado; } set { _ImporteAplicado = value; } }
        public string Id_Log { get { return _Id_Log; } set { _Id_Log = value; } }
        public string Empresa { get { return _Empresa; } set { _Empresa = value; } }
        public string ItemCode { get { return _ItemCode; } set { _ItemCode = value; } }
        public string Dscription { get { return _Dscription; } set { _Dscription = value; } }
        public string U_STR_CODANT { get { return _U_STR_CODANT; } set { _U_STR_CODANT = value; } }

        /// <summary>
        /// Defaults every string to "" and every number to zero, so code that reads a fresh
        /// instance, for example CardName.Length, gets 0 instead of a NullReferenceException.
        /// </summary>
        public DocumentoVenta()
        {
            this.DocEntry = 0;
            this.DocNum = 0;
            this.NumAtCard = "";
            this.CardCode = "";
            this.CardName = "";
            this.DocDate = "";
            this.DocType = "";
            this.ObjType = "";
            this.DocDueDate = "";
            this.TaxDate = "";
            this.PaytoCode = "";
            this.Address = "";
            this.ShipToCode = "";
            this.Address2 = "";
            this.DocCur = "";
            this.Series = 0;
            this.Project = "";
            this.SlpCode = 0;
            // Decimal zero written as 0.0M keeps one decimal place in its scale, so ToString() on
            // a fresh DocRate gives "0.0" rather than "0".
            this.DocRate = 0.0M;
            this.SubTotal = 0.0M;
            this.Impuesto = 0.0M;
            this.DocTotal = 0.0M;
            this.Unidades = 0;
            this.Items = 0;
            this.GroupNum = 0;
            this.PymntGroup = "";
            this.Comments = "";
            this.DocStatus = "";
            this.Canceled = "";
            this.DocSubType = "";
            this.DpmAmnt = 0.0M;
            this.DpmVat = 0.0M;
            this.ImporteAplicado = 0.0M;
            this.Id_Log = "";
            this.Empresa = "";
            this.ItemCode = "";
            this.Dscription = "";
            this.U_STR_CODANT = "";
        }

        /// <summary>
        /// Arguments are assigned by position in the same order as the property list, from DocEntry
        /// to U_STR_CODANT. Many neighbors share a type, such as sCardCode and sCardName or
        /// dSubTotal and dImpuesto. Swapping two of them still compiles and silently puts values in
        /// the wrong properties.
        /// </summary>
        public DocumentoVenta(int iDocEntry, int iDocNum, string sNumAtCard, string sCardCode, string sCardName, string sDocDate, string sDocType, string sObjType, string sDocDueDate, string sTaxDate, string sPaytoCode, string sAddress, string sShipToCode, string sAddress2, string sDocCur, int iSeries, string sProject, int iSlpCode, decimal dDocRate, decimal dSubTotal, decimal dImpuesto, decimal dDocTotal, int iUnidades, int iItems, int iGroupNum, string sPymntGroup, string sComments, string sDocStatus, string sCanceled, string sDocSubType, decimal dDpmAmnt, decimal dDpmVat, decimal dImporteAplicado, string sId_Log, string sEmpresa, string sitemcode, string sdscription, string sU_STR_CODANT)
        {
            // No argument is checked or defaulted here, so a null string passed in stays null,
            // unlike the empty strings the parameterless constructor sets.
            this.DocEntry = iDocEntry;
            this.DocNum = iDocNum;
            this.NumAtCard = sNumAtCard;
            this.CardCode = sCardCode;
            this.CardName = sCardName;
            this.DocDate = sDocDate;
            this.DocType = sDocType;
            this.ObjType = sObjType;
            this.DocDueDate = sDocDueDate;
            this.TaxDate = sTaxDate;
            this.PaytoCode = sPaytoCode;
            this.Address = sAddress;
            this.ShipToCode = sShipToCode;
            this.Address2 = sAddress2;
            this.DocCur = sDocCur;
            this.Series = iSeries;
            this.Project = sProject;
            this.SlpCode = iSlpCode;
            this.DocRate = dDocRate;
            this.SubTotal = dSubTotal;
            this.Impuesto = dImpuesto;
            this.DocTotal = dDocTotal;
            this.Unidades = iUnidades;
            this.Items = iItems;
            this.GroupNum = iGroupNum;
            this.PymntGroup = sPymntGroup;
            this.Comments = sComments;
            this.DocStatus = sDocStatus;
            this.Canceled = sCanceled;
            this.DocSubType = sDocSubType;
            this.DpmAmnt = dDpmAmnt;
            this.DpmVat = dDpmVat;
            this.ImporteAplicado = dImporteAplicado;
            this.Id_Log = sId_Log;
            this.Empresa = sEmpresa;
            // The last three parameters are spelled in lower case (sitemcode, sdscription) or keep
            // the field's own spelling, but they still land in ItemCode, Dscription and
            // U_STR_CODANT, in that order.
            this.ItemCode = sitemcode;
            this.Dscription = sdscription;
            this.U_STR_CODANT = sU_STR_CODANT;

        }

    }


}
