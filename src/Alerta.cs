/*
 * Holds one alert record as a plain mutable object: fourteen private backing fields, each exposed
 * through a get/set property that reads or writes it without checks or conversion. Two
 * constructors fill the fields, one with empty defaults and one from explicit values, and
 * afterwards any property can be changed on its own.
 */
using System.Web;

namespace ElvaRio
{
    public class Alerta
    {
        /// <summary>
        /// In the shown code each backing field is touched only by its own property, so a new field
        /// needs a property plus a line in each constructor.
        /// </summary>
        private int _AlertCode;
        private string _U_NAME;
        private string _RecDate;
        private string _CardCode;
        private string _CardName;
        /// <summary>
        /// DocTotal and AlertCode are the only numeric fields; dates, entry numbers and flags such
        /// as WasRead and Opened stay strings, so no parsing happens here.
        /// </summary>
        private decimal _DocTotal;
        private string _Empresa;
        private string _WasRead;
        private string _Opened;
        private string _EmpresaDB;
        private string _UserId;
        private string _PymntGroup;
        private string _DocEntry;
        private string _DocCur;

        public int AlertCode
        {
            get { return _AlertCode; }
            set { _AlertCode = value; }
        }

        public string U_NAME
        {
            get { return _U_NAME; }
            set { _U_NAME = value; }
        }

        public string RecDate
        {
            get { return _RecDate; }
            set { _RecDate = value; }
        }

        public string CardCode
        {
            get { return _CardCode; }
            set { _CardCode = value; }
        }

        public string CardName
        {
            get { return _CardName; }
            set { _CardName = value; }
        }

        public decimal DocTotal
        {
            get { return _DocTotal; }
            set { _DocTotal = value; }
        }

        public string Empresa
        {
            get { return _Empresa; }
            set { _Empresa = value; }
        }

        public string WasRead
        {
            get { return _WasRead; }
            set { _WasRead = value; }
        }

        public string Opened
        {
            get { return _Opened; }
            set { _Opened = value; }
        }

        public string EmpresaDB
        {
            get { return _EmpresaDB; }
            set { _EmpresaDB = value; }
        }

        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public string PymntGroup
        {
            get { return _PymntGroup; }
            set { _PymntGroup = value; }
        }

        public string DocEntry
        {
            get { return _DocEntry; }
            set { _DocEntry = value; }
        }

        public string DocCur
        {
            get { return _DocCur; }
            set { _DocCur = value; }
        }

        /// <summary>
        /// Sets every string to the empty string instead of leaving it null, and both numbers to
        /// zero, so a fresh instance can be read without null checks.
        /// </summary>
        public Alerta()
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
        }

        /// <summary>
        /// Copies each argument directly into its property; unlike the default constructor, a null
        /// argument is stored as null, and nothing is validated.
        /// </summary>
        public Alerta(int iAlertCode, string sU_NAME, string sRecDate, string sCardCode, string sCardName,
                      decimal dDocTotal, string sEmpresa, string sWasRead, string sOpened, string sEmpresaDB,
                      string sUserId, string sPymntGroup, string sDocEntry, string sDocCur)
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
        }

    }
}
