/*
 * Holds a Code, Name and User1 string triple. The parameterless constructor sets all three to "",
 * and the other copies its arguments in that same order without checks.
 */
using System.Web;

namespace ElvaRio
{
    public class Table_3
    {
        private string _Code;
        private string _Name;
        private string _User1;

        public string Code { get { return _Code; } set { _Code = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        public string User1 { get { return _User1; } set { _User1 = value; } }


        public Table_3()
        {
            this.Code = "";
            this.Name = "";
            this.User1 = "";
        }
        public Table_3(string code, string name, string user1)
        {
            this.Code = code;
            this.Name = name;
            this.User1 = user1;
        }
    }
}
