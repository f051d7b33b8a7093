// Stand-in for the ERP's DI API (SAPbobsCOM), which is part of a host program that cannot run
// here. Written from the calls in src/ServicioOferta.cs alone: it signs in without contacting any
// server, keeps business partners and documents in memory per company database, and reads the XML
// files that the service saves.
using System;
using System.Collections.Generic;
using System.Xml;

namespace SAPbobsCOM
{
    public enum BoObjectTypes { oBusinessPartners = 2, oItems = 4, oQuotations = 23 }
    public enum BoSuppLangs { ln_Spanish_La = 1 }
    public enum BoWfTransOpt { wf_RollBack = 0, wf_Commit = 1 }
    public enum BoXmlExportTypes { xet_ExportImportMode = 1 }

    /// <summary>What one company database holds, shared by every Company signed in to it.</summary>
    internal class CompanyData
    {
        /// <summary>
        /// Data lives only in this process's memory and is keyed by database name alone. It is
        /// therefore lost when the process ends and shared by companies that name the same database
        /// on different servers, unlike the DI API, whose data stays in the server's database.
        /// </summary>
        private static readonly Dictionary<string, CompanyData> all = new Dictionary<string, CompanyData>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Dictionary<string, string>> Partners = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<int, Dictionary<string, string>> Documents = new Dictionary<int, Dictionary<string, string>>();
        public int LastDocEntry;

        public static CompanyData Of(string companyDb)
        {
            lock (all)
            {
                CompanyData data;
                if (!all.TryGetValue(companyDb, out data)) all[companyDb] = data = new CompanyData();
                return data;
            }
        }
    }

    public class Company
    {
        public string LicenseServer { get; set; }
        public string Server { get; set; }
        public BoDataServerTypes DbServerType { get; set; }
        public BoSuppLangs language { get; set; }
        public bool UseTrusted { get; set; }
        public string DbUserName { get; set; }
        public string DbPassword { get; set; }
        public string CompanyDB { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public BoXmlExportTypes XmlExportType { get; set; }
        public bool XMLAsString { get; set; }

        internal CompanyData Data;
        private List<Action> undo;
        private int lastErrorCode;
        private string lastErrorMessage = "";
        private string newObjectCode = "";

        public bool InTransaction { get { return undo != null; } }

        public int Connect()
        {
            // Only checks that these three properties are set. No server is contacted and the
            // password is never checked, whereas the DI API signs in against the license and
            // database servers and fails on wrong credentials.
            if (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(CompanyDB) || string.IsNullOrEmpty(UserName))
                return SetError(-100, "Server, company database and user name must be set before connecting");
            Data = CompanyData.Of(CompanyDB);
            return 0;
        }

        public void Disconnect()
        {
            if (InTransaction) EndTransaction(BoWfTransOpt.wf_RollBack);
            Data = null;
        }

        public void GetLastError(out int errCode, out string errMsg)
        {
            errCode = lastErrorCode;
            errMsg = lastErrorMessage;
        }

        public void GetNewObjectCode(out string code)
        {
            code = newObjectCode;
        }

        public void StartTransaction()
        {
            Connected();
            if (InTransaction) throw new InvalidOperationException("A transaction is already open");
            undo = new List<Action>();
        }

        public void EndTransaction(BoWfTransOpt option)
        {
            if (!InTransaction) throw new InvalidOperationException("No transaction is open");
            if (option == BoWfTransOpt.wf_RollBack)
                lock (Data) for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
            undo = null;
        }

        public object GetBusinessObject(BoObjectTypes type)
        {
            Connected();
            switch (type)
            {
                case BoObjectTypes.oBusinessPartners: return new BusinessPartners(this);
                case BoObjectTypes.oQuotations: return new Documents(this);
                // Returns an Items object with no members, unlike the DI API, whose Items object
                // has fields and methods.
                case BoObjectTypes.oItems: return new Items();
            }
            throw new ArgumentException("Unknown object type " + type);
        }

        /// <summary>Builds the object that the BOM/BO element number index of the file describes.</summary>
        public object GetBusinessObjectFromXML(string fileName, int index)
        {
            Connected();
            XmlElement bo = ReadBo(fileName, index);
            BusinessObject obj;
            if (bo["BusinessPartners"] != null) obj = new BusinessPartners(this);
            else if (bo["Documents"] != null) obj = new Documents(this);
            else throw new ArgumentException("The XML holds no BusinessPartners or Documents object");
            obj.ReadFields(bo);
            return obj;
        }

        internal static XmlElement ReadBo(string fileName, int index)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            XmlNodeList bos = doc.SelectNodes("BOM/BO");
            if (index >= bos.Count) throw new ArgumentException("The XML has no BO element number " + index);
            return (XmlElement)bos[index];
        }

        internal void Connected()
        {
            if (Data == null) throw new InvalidOperationException("The company is not connected");
        }

        internal int SetError(int code, string message)
        {
            lastErrorCode = code;
            lastErrorMessage = message;
            return code;
        }

        /// <summary>Runs a change, keeping how to undo it while a transaction is open.</summary>
        internal int Change(Action doIt, Action undoIt, string newCode)
        {
            lock (Data) doIt();
            if (InTransaction) undo.Add(undoIt);
            newObjectCode = newCode;
            return SetError(0, "");
        }
    }

    public class CompanyClass : Company
    {
    }

    public class Items
    {
    }
}
