/*
 * Defines two plain data holders: Table pairs a code with a name, and Precio describes an item's
 * price within a named price list, holding a currency, a price and separate amounts for two
 * currencies. Both classes only store values; their parameterless constructors start strings as
 * empty and numbers as zero, and the full constructors copy each argument as given.
 */
using System.Web;
using System.Timers;
using System.Data.SqlClient;

namespace ElvaRio
{ 
    /// <summary>
    /// Code and name pair, such as one entry of a lookup list.
    /// </summary>
    public class Table
    {
        private string scode;
        public string Code
        {
            get { return scode; }
            set { scode = value; }
        }

        private string sname;
        public string Name
        {
            get { return sname; }
            set { sname = value; }
        }

        public Table()
        {
            Code = "";
            Name = "";
        }

        public Table(string code,string name)
        {
            Code = code;
            Name = name;
        }

    }

    /// <summary>
    /// One item's entry in a price list, with the list's code and name, the currency, Price, and
    /// the two per-currency amounts.
    /// </summary>
    public class Precio
    {
        private string sitemcode;
        public string ItemCode
        {
            get { return sitemcode; }
            set { sitemcode = value; }
        }

        private string spricelist;
        public string PriceList
        {
            get { return spricelist; }
            set { spricelist = value; }
        }

        private string slistname;
        public string ListName
        {
            get { return slistname; }
            set { slistname = value; }
        }

        private string scurrency;
        public string Currency
        {
            get { return scurrency; }
            set { scurrency = value; }
        }

        private decimal dprice;
        public decimal Price
        {
            get { return dprice; }
            set { dprice = value; }
        }

        private decimal dpreciosol;
        public decimal PrecioSOL
        {
            get { return dpreciosol; }
            set { dpreciosol = value; }
        }

        private decimal dpreciousd;
        public decimal PrecioUSD
        {
            get { return dpreciousd; }
            set { dpreciousd = value; }
        }

        public Precio()
        {
            ItemCode = "";
            PriceList = "";
            ListName = "";
            Currency = "";
            Price = 0;
            PrecioSOL = 0;
            PrecioUSD = 0;
        }

        public Precio(string sItemCode,string sPriceList,string sListName, string sCurrency,decimal dPrice,decimal dPrecioSOL,decimal dPrecioUSD)
        {
            ItemCode = sItemCode;
            PriceList = sPriceList;
            ListName = sListName;
            Currency = sCurrency;
            Price = dPrice;
            PrecioSOL = dPrecioSOL;
            PrecioUSD = dPrecioUSD;
        }
    }

}
