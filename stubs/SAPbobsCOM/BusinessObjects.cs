// Stand-in for the ERP's DI API (SAPbobsCOM): the business objects that src/ServicioOferta.cs
// uses, each a set of named fields held in the memory of its Company's database.
using System;
using System.Collections.Generic;
using System.Xml;

namespace SAPbobsCOM
{
    public abstract class BusinessObject
    {
        protected readonly Company company;
        protected Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        protected BusinessObject(Company company)
        {
            this.company = company;
        }

        protected abstract string ElementName { get; }

        /// <summary>Takes the fields of the object's element (or of its first row) in a BO element.</summary>
        internal void ReadFields(XmlElement bo)
        {
            XmlElement element = bo[ElementName];
            if (element == null) throw new ArgumentException("The XML holds no " + ElementName + " object");
            if (element["row"] != null) element = element["row"];
            foreach (XmlNode node in element.ChildNodes)
                if (node is XmlElement) fields[node.Name] = node.InnerText;
        }

        protected string Field(string name)
        {
            string value;
            return fields.TryGetValue(name, out value) ? value : "";
        }

        protected static Dictionary<string, string> Copy(Dictionary<string, string> source)
        {
            return new Dictionary<string, string>(source, StringComparer.OrdinalIgnoreCase);
        }
    }

    public class DataBrowser
    {
        private readonly BusinessObject owner;

        internal DataBrowser(BusinessObject owner)
        {
            this.owner = owner;
        }

        public void ReadXml(string fileName, int index)
        {
            owner.ReadFields(Company.ReadBo(fileName, index));
        }
    }

    public class BusinessPartners : BusinessObject
    {
        private string loadedKey;

        internal BusinessPartners(Company company) : base(company)
        {
            Browser = new DataBrowser(this);
        }

        protected override string ElementName { get { return "BusinessPartners"; } }

        public DataBrowser Browser { get; private set; }

        public string CardName
        {
            // Write-only in this stub, whereas the DI API's CardName property can also be read.
            set { fields["CardName"] = value; }
        }

        public bool GetByKey(string cardCode)
        {
            company.Connected();
            Dictionary<string, string> stored;
            lock (company.Data)
                if (!company.Data.Partners.TryGetValue(cardCode ?? "", out stored))
                {
                    company.SetError(-3, "No business partner with code '" + cardCode + "'");
                    return false;
                }
            fields = Copy(stored);
            loadedKey = cardCode;
            return true;
        }

        public int Add()
        {
            company.Connected();
            var partners = company.Data.Partners;
            string key = Field("CardCode");
            if (key == "") return company.SetError(-2, "The business partner has no CardCode");
            lock (company.Data)
                if (partners.ContainsKey(key))
                    return company.SetError(-1, "A business partner with code '" + key + "' already exists");
            var added = Copy(fields);
            return company.Change(() => partners[key] = added, () => partners.Remove(key), key);
        }

        public int Update()
        {
            Dictionary<string, string> before = Loaded("update");
            if (before == null) return -3;
            var partners = company.Data.Partners;
            string key = loadedKey;
            var after = Copy(fields);
            after["CardCode"] = key;
            return company.Change(() => partners[key] = after, () => partners[key] = before, key);
        }

        public int Remove()
        {
            Dictionary<string, string> before = Loaded("remove");
            if (before == null) return -3;
            var partners = company.Data.Partners;
            string key = loadedKey;
            return company.Change(() => partners.Remove(key), () => partners[key] = before, key);
        }

        /// <summary>The stored partner that GetByKey read, or null (with the error set) when there is none.</summary>
        private Dictionary<string, string> Loaded(string action)
        {
            company.Connected();
            Dictionary<string, string> stored;
            lock (company.Data)
                if (loadedKey != null && company.Data.Partners.TryGetValue(loadedKey, out stored)) return stored;
            company.SetError(-3, "No business partner was read to " + action);
            return null;
        }

        public int Cancel()
        {
            return company.SetError(-5, "Business partners cannot be cancelled");
        }

        public int Close()
        {
            return company.SetError(-5, "Business partners cannot be closed");
        }
    }

    public class Documents : BusinessObject
    {
        internal Documents(Company company) : base(company)
        {
        }

        protected override string ElementName { get { return "Documents"; } }

        public DateTime DocDate
        {
            // Write-only in this stub, whereas the DI API's DocDate property can also be read.
            set { fields["DocDate"] = value.ToString("yyyy-MM-dd"); }
        }

        public int Add()
        {
            company.Connected();
            CompanyData data = company.Data;
            string cardCode = Field("CardCode");
            int docEntry;
            // This stub checks only that the business partner exists before adding, whereas the DI
            // API validates the whole document before accepting it.
            lock (data)
            {
                if (!data.Partners.ContainsKey(cardCode))
                    return company.SetError(-4, "No business partner with code '" + cardCode + "' for the document");
                docEntry = ++data.LastDocEntry;
            }
            var added = Copy(fields);
            added["DocEntry"] = docEntry.ToString();
            return company.Change(() => data.Documents[docEntry] = added, () => data.Documents.Remove(docEntry), docEntry.ToString());
        }
    }
}
