/*
 * Holds one warehouse stock entry: name, code, project and an OnHand decimal that keeps fractional
 * quantities. The parameterless constructor defaults the strings to "" and OnHand to 0.
 */
using System;


namespace ElvaRio
{
    public class Stock
    {
        private string _WhsName;
        private Decimal _OnHand;
        private string _WhsCode;
        private string _PrjCode;

        public string WhsName { get { return _WhsName; } set { _WhsName = value; } }
        public Decimal OnHand { get { return _OnHand; } set { _OnHand = value; } }
        public string WhsCode { get { return _WhsCode; } set { _WhsCode = value; } }
        public string PrjCode { get { return _PrjCode; } set { _PrjCode = value; } }

        public Stock()
        {
            this.WhsName = "";
            this.OnHand = 0;
            this.WhsCode = "";
            this.PrjCode = "";
        }
        public Stock(string WhsName, decimal OnHand, string sWhsCode, string sPrjCode)
        {
            // These parameters share the property names, so this. is what sends each value to the
            // property rather than back to the parameter.
            this.WhsName = WhsName;
            this.OnHand = OnHand;
            this.WhsCode = sWhsCode;
            this.PrjCode = sPrjCode;
        }
    }
}
