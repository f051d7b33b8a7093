/*
 * Declares SolicitaArticulo, an empty class with only a parameterless constructor.
 */
using System.Web;
using System.Timers;
using System.Data.SqlClient;

namespace ElvaRio
{ 
    public class SolicitaArticulo
    {
        public SolicitaArticulo()
        {
        }
    }
}
