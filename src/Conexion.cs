/*
 * Reads and updates the status of logged web-service operations in SQL Server through stored
 * procedures, and defines the plain data holders Proceso and Articulo. Conexion keeps its inputs
 * and outputs in public fields: a caller sets iId_Log, sObj_Key_Value, sObject_Type or sOperacion,
 * calls a query, then reads sEstado, sMensaje and bRpta. Each database method opens the shared
 * connection with Abrir and releases it with Cerrar in a finally block, so one Conexion reuses the
 * same SqlConnection object across calls. The two timer handlers poll the same procedures on each
 * Elapsed tick of aTimerSW, skipping an initial wait and stopping the timer once a status comes
 * back or the tick budget runs out.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Timers;
using System.Threading;
using System.Web;

namespace ElvaRio
{
    /// <summary>
    /// Holds one log entry with the same fields the status procedures read and write; the
    /// parameterless constructor starts every string as empty and the id as zero, so none is null
    /// unless a caller sets it.
    /// </summary>
    public class Proceso
    {
        private int iid_log;
        public int iIdLog
        {
            get { return iid_log; }
            set { iid_log = value;}
        }

        private string stransaction_type;
        public string sTransaction_Type
        {
            get { return stransaction_type; }
            set { stransaction_type = value;}
        }

        private string sobject_type;
        public string sObject_Type
        {
            get { return sobject_type; }
            set { sobject_type = value; }
        }

        private string sobj_key_value;
        public string sObj_Key_Value
        {
            get { return sobj_key_value; }
            set { sobj_key_value = value; }
        }

        private string sestado;
        public string sEstado
        {
            get { return sestado; }
            set { sestado = value; }
        }

        private string smensaje;
        public string sMensaje
        {
            get { return smensaje; }
            set { smensaje = value; }
        }

        public Proceso()
        {
            iIdLog = 0;
            sTransaction_Type = "";
            sObject_Type = "";
            sObj_Key_Value = "";
            sEstado = "";
            sMensaje = "";
        }
        public Proceso(int iidLog, string stransaction_Type, string sobject_Type, string sobj_Key_Value, string sestado, string smensaje)
        {
            iIdLog = iidLog;
            sTransaction_Type = stransaction_Type;
            sObject_Type = sobject_Type;
            sObj_Key_Value = sobj_Key_Value;
            sEstado = sestado;
            sMensaje = smensaje;
        }
    }

    /// <summary>
    /// Item record with a code, names, prices in two currencies plus a plain Price, stock figures
    /// and the U_ fields as they stand.
    /// </summary>
    public class Articulo
    {
        private string sitemcode;
        public string ItemCode
        {
            get { return sitemcode; }
            set { sitemcode = value; }
        }

        private string sitemname;
        public string ItemName
        {
            get { return sitemname; }
            set { sitemname = value; }
        }

        private string su_str_codant;
        public string U_STR_CODANT
        {
            get { return su_str_codant; }
            set { su_str_codant = value; }
        }

        private string spricecurrency;
        public string PriceCurrency
        {
            get { return spricecurrency; }
            set { spricecurrency = value; }
        }

        private decimal dprice_sol;
        public decimal Price_SOL
        {
            get { return dprice_sol; }
            set { dprice_sol = value; }
        }

        private decimal dprice_usd;
        public decimal Price_USD
        {
            get { return dprice_usd; }
            set { dprice_usd = value; }
        }

        private decimal donhand;
        public decimal OnHand
        {
            get { return donhand; }
            set { donhand = value; }
        }

        private decimal du_porc_percepcion;
        public decimal U_PORC_PERCEPCION
        {
            get { return du_porc_percepcion; }
            set { du_porc_percepcion = value; }
        }

        private string su_str_ccosto;
        public string U_STR_CCOSTO 
        {
            get { return su_str_ccosto; }
            set { su_str_ccosto = value; }
        }

        private decimal dprice;
        public decimal Price
        {
            get { return dprice; }
            set { dprice = value; }
        }

        private string sdescripciondescuento;
        public string FDescuento
        {
            get { return sdescripciondescuento; }
            set { sdescripciondescuento = value; }
        }

        private string su_flag_percepcion;
        public string U_FLAG_PERCEPCION
        {
            get { return su_flag_percepcion; }
            set { su_flag_percepcion = value; }
        }

        private decimal dprjonhand;
        public decimal PrjOnHand 
        {
            get { return dprjonhand; }
            set { dprjonhand = value; }
        }

        /// <summary>
        /// Starts strings as empty and numbers as zero, so a partly filled Articulo never holds
        /// null strings unless a caller assigns them.
        /// </summary>
        public Articulo() 
        {
            ItemCode = "";
            ItemName = "";
            U_STR_CODANT = "";
            PriceCurrency = "";
            Price_SOL = 0;
            Price_USD = 0;
            OnHand = 0;
            U_PORC_PERCEPCION = 0;
            U_STR_CCOSTO = "";
            Price = 0;
            FDescuento = "";
            U_FLAG_PERCEPCION = "";
            PrjOnHand = 0;
        }

        public Articulo(string itemcode, string itemname,string u_str_codant,string pricecurrency,decimal price_sol,decimal price_usd,decimal onhand,decimal u_porc_percepcion,string u_str_ccosto,decimal price,string fdescuento,string u_flag_percepcion,decimal dPrjOnHand)
        {
            ItemCode = itemcode;
            ItemName = itemname;
            U_STR_CODANT = u_str_codant;
            PriceCurrency = pricecurrency;
            Price_SOL = price_sol;
            Price_USD = price_usd;
            OnHand = onhand;
            U_PORC_PERCEPCION = u_porc_percepcion;
            U_STR_CCOSTO = u_str_ccosto;
            Price = price;
            FDescuento = fdescuento;
            U_FLAG_PERCEPCION = u_flag_percepcion;
            PrjOnHand = dPrjOnHand;
        }
    }

    /// <summary>
    /// Wraps one SqlConnection together with the state shared by the query, update and timer
    /// methods below, so a single instance serves one polling or update sequence at a time.
    /// </summary>
    public class Conexion
    {
        /// <summary>
        /// Database name given to the constructor and server key resolved in Abrir; both are reused
        /// each time the connection string is rebuilt.
        /// </summary>
        public string sBaseDatosCnx = "";
        public string sServidorCnx = "";

        /// <summary>
        /// Shared in/out values: the query methods read iId_Log, sObj_Key_Value, sObject_Type and
        /// sOperacion as inputs and overwrite sEstado, sMensaje, bRpta and some of the inputs with
        /// the procedure outputs.
        /// </summary>
        public int iId_Log = 0;
        public bool bRpta = false;
        public string sMensaje = "";
        public string sObject_Type = "";
        public string sTransaction_Type = "";
        public string sObj_Key_Value = "";
        public string sEstado = "";
        public string sOperacion = "";

        public SqlConnection con;

        /// <summary>
        /// Stores the database name and builds the connection with the default server; Abrir
        /// replaces this connection string before every open.
        /// </summary>
        public Conexion(string sBaseDatos)        
        {
           if (con == null)
            {
                sBaseDatosCnx = sBaseDatos;
                con = new SqlConnection("data source=dbserver.example;Integrated Security=False;database=" + sBaseDatos + ";uid=" + ConfigurationManager.AppSettings["db.user"] + ";password=" + ConfigurationManager.AppSettings["db.password"]);
            }          
        }

        /// <summary>
        /// Opens only from the Closed state; any other state, such as Open, leaves the connection
        /// as it is and skips rebuilding the connection string.
        /// </summary>
        public void Abrir()
        {
            if (con.State == ConnectionState.Closed)
            {
                // An empty server name falls back to the default server key.
                if (sServidorCnx.Equals(""))                
                {
                    sServidorCnx = "dbserver.example";
                }
                // The name is used as an appSettings key: if the key exists its value becomes the
                // data source, otherwise the name itself is used. For example, with sServidorCnx =
                // "A" and a setting "A" = "B", the data source and the stored field both become
                // "B", so the next Abrir looks up "B".
                sServidorCnx = ConfigurationManager.AppSettings[sServidorCnx] ?? sServidorCnx;
                // The connection string is rebuilt on every open so that the connection object can
                // be opened again after Cerrar has disposed it.
                con.ConnectionString = "data source=" + sServidorCnx +";Integrated Security=False;database=" + sBaseDatosCnx +";uid=" + ConfigurationManager.AppSettings["db.user"] + ";password=" + ConfigurationManager.AppSettings["db.password"];
                con.Open();
            }
        }

        /// <summary>
        /// Closes only an open connection but disposes it in every case; the next Abrir reopens the
        /// same object.
        /// </summary>
        public void Cerrar()
        {
            if (con.State == ConnectionState.Open) con.Close();
            con.Dispose();
        }

        /// <summary>
        /// Busy flag that keeps a tick from starting a query while an earlier tick's query is still
        /// running.
        /// </summary>
        public bool bTimer = false;
        /// <summary>
        /// Elapsed handler that polls the status of the log entry iId_Log. Ticks are counted, not
        /// timed: with iEsperaSeg = 2 and iDuracionSeg = 5, ticks 3, 4 and 5 query, and tick 6
        /// stops the timer without querying.
        /// </summary>
        public void atimer_ConsultarProceso(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Nothing in this class resets the counter, so a second polling run on the same object
            // must set it back to zero first.
            iContadorSegundos++;
            if (iContadorSegundos > iDuracionSeg)
            {
                aTimerSW.Stop();
            }
            // Queries only when no other query is running and the count lies in (iEsperaSeg,
            // iDuracionSeg].
            if (bTimer == false && iContadorSegundos <= iDuracionSeg && iContadorSegundos > iEsperaSeg)
            {
                bTimer = true;
                bRpta = true;
                // Created up front so the finally block can dispose a command even when Abrir
                // throws before the real command is assigned.
                SqlCommand cmd = new SqlCommand();
                try
                {
                    Abrir();
                    cmd = new SqlCommand("pLANTAVO_MbConsultarEstadoLogWebService", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@Id_Log", SqlDbType.BigInt).Value = iId_Log;
                    cmd.Parameters.Add("@Estado", SqlDbType.NChar, 10).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // A null output becomes an empty string through ToString; for @Rpta that makes
                    // Convert.ToBoolean throw, which lands in the catch with bRpta = false.
                    sEstado = cmd.Parameters["@Estado"].Value.ToString();
                    sMensaje = cmd.Parameters["@Mensaje"].Value.ToString();
                    sObj_Key_Value = cmd.Parameters["@Obj_Key_Value"].Value.ToString();
                    bRpta = Convert.ToBoolean(cmd.Parameters["@Rpta"].Value.ToString());
                    // @Estado is NChar(10) and comes back space-padded, so it is trimmed before
                    // the emptiness check below.
                    sObj_Key_Value = sObj_Key_Value.Trim();
                    sEstado = sEstado.Trim();                             
                    // Any non-empty status ends polling; the tick limit is only the fallback.
                    if (sEstado != "")
                    {
                        aTimerSW.Stop(); 
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text replaces the message, and polling continues on the
                    // next tick.
                    sMensaje = ex.ToString();
                    bRpta = false;
                }
                finally
                {
                    // Resetting bTimer here, even after a failure, lets later ticks query again.
                    cmd.Dispose();
                    Cerrar();
                    bTimer = false;
                }
            }
        }

        /// <summary>
        /// Same tick logic as atimer_ConsultarProceso, but looks the entry up by sObj_Key_Value and
        /// sOperacion and receives iId_Log as an output.
        /// </summary>
        public void atimer_ConsultarProcesoAprobacion(Object source, System.Timers.ElapsedEventArgs e)
        {
            iContadorSegundos++;
            if (iContadorSegundos > iDuracionSeg)
            {
                aTimerSW.Stop();
            }
            if (bTimer == false && iContadorSegundos <= iDuracionSeg && iContadorSegundos > iEsperaSeg)
            {
                bTimer = true;
                bRpta = true;
                SqlCommand cmd = new SqlCommand();
                try
                {
                    Abrir();
                    cmd = new SqlCommand("pLANTAVO_MbConsultarEstadoLogWebServiceAprobacion", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 20).Value = sObj_Key_Value;
                    cmd.Parameters.Add("@Operacion", SqlDbType.VarChar, 2).Value = sOperacion;
                    cmd.Parameters.Add("@Estado", SqlDbType.NChar, 10).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Id_Log", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                    cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    sEstado = cmd.Parameters["@Estado"].Value.ToString();
                    sMensaje = cmd.Parameters["@Mensaje"].Value.ToString();
                    // @Id_Log is BigInt; a value outside the Int32 range makes Convert.ToInt32
                    // throw, which is handled by the catch.
                    iId_Log = Convert.ToInt32(cmd.Parameters["@Id_Log"].Value.ToString());
                    bRpta = Convert.ToBoolean(cmd.Parameters["@Rpta"].Value.ToString());
                    sEstado = sEstado.Trim();
                    if (sEstado != "")
                    {
                        aTimerSW.Stop();
                    }
                }
                catch (Exception ex)
                {
                    sMensaje = ex.ToString();
                    bRpta = false;
                }
                finally
                {
                    cmd.Dispose();
                    Cerrar();
                    bTimer = false;
                }
            }
        }

        /// <summary>
        /// One-shot version of atimer_ConsultarProceso without the counter, busy flag or timer
        /// stop; results are left in sEstado, sMensaje, sObj_Key_Value and bRpta.
        /// </summary>
        public void ConsultarProceso()
        {
            bRpta = true;
            SqlCommand cmd = new SqlCommand();
            try
            {
                Abrir();
                cmd = new SqlCommand("pLANTAVO_MbConsultarEstadoLogWebService", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Id_Log", SqlDbType.BigInt).Value = iId_Log;
                cmd.Parameters.Add("@Estado", SqlDbType.NChar, 10).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                sEstado = cmd.Parameters["@Estado"].Value.ToString();
                sMensaje = cmd.Parameters["@Mensaje"].Value.ToString();
                sObj_Key_Value = cmd.Parameters["@Obj_Key_Value"].Value.ToString();
                bRpta = Convert.ToBoolean(cmd.Parameters["@Rpta"].Value.ToString());
                sObj_Key_Value = sObj_Key_Value.Trim();
                sEstado = sEstado.Trim(); 
            }
            catch (Exception ex)
            {
                sMensaje = ex.ToString();
                bRpta = false;
            }
            finally
            {
                cmd.Dispose();
                Cerrar();
            }
        }

        public void ConsultarProcesoAprobacion()
        {
            bRpta = true;
            SqlCommand cmd = new SqlCommand();
            try
            {
                Abrir();
                cmd = new SqlCommand("pLANTAVO_MbConsultarEstadoLogWebServiceAprobacion", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Id_Log", SqlDbType.BigInt).Value = iId_Log;
                cmd.Parameters.Add("@Object_Type", SqlDbType.NVarChar, 20).Value = sObject_Type;
                cmd.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 20).Value = sObj_Key_Value;
                cmd.Parameters.Add("@Operacion", SqlDbType.VarChar, 2).Value = sOperacion;
                cmd.Parameters.Add("@Id_Log_R", SqlDbType.NVarChar, 20).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Estado", SqlDbType.NChar, 10).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                sEstado = cmd.Parameters["@Estado"].Value.ToString();
                sMensaje = cmd.Parameters["@Mensaje"].Value.ToString();
                // iId_Log is overwritten only when the procedure returns a non-empty id, so an
                // empty result keeps the value the caller set.
                if (!cmd.Parameters["@Id_Log_R"].Value.ToString().Equals(""))
                {
                    iId_Log = Convert.ToInt32(cmd.Parameters["@Id_Log_R"].Value.ToString());
                }
                bRpta = Convert.ToBoolean(cmd.Parameters["@Rpta"].Value.ToString());
                sEstado = sEstado.Trim();
            }
            catch (Exception ex)
            {
                sMensaje = ex.ToString();
                bRpta = false;
            }
            finally
            {
                cmd.Dispose();
                Cerrar();
            }
        }

        /// <summary>
        /// Writes the given status, message and new key value for log entry iId_LogT; the result
        /// flag is both returned and kept in bRpta, and sMensaje holds either a confirmation or the
        /// exception text.
        /// </summary>
        public bool ActualizarEstado(int iId_LogT,string sEstadoT,string sMensajeT,string sNewObjCodeT)
        {
            bRpta = true;
            SqlCommand cmd = new SqlCommand();
            try
            {
                Abrir();
                cmd = new SqlCommand("pLANTAVO_MbUpdateEstadoLogWebService", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Id_Log", SqlDbType.BigInt).Value = iId_LogT;
                cmd.Parameters.Add("@Estado", SqlDbType.NChar, 10).Value = sEstadoT;
                cmd.Parameters.Add("@Mensaje", SqlDbType.NVarChar, 3000).Value = sMensajeT;
                cmd.Parameters.Add("@Obj_Key_Value", SqlDbType.NVarChar, 50).Value = sNewObjCodeT;
                // The end time is the local time of the machine running this code, not the
                // database server's clock.
                cmd.Parameters.Add("@Fecha_Fin", SqlDbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@Rpta", SqlDbType.Bit).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                bRpta = Convert.ToBoolean(cmd.Parameters["@Rpta"].Value.ToString());
                cmd.Dispose();
                sMensaje = "Se actualizo el Id_Log " + Convert.ToString(iId_Log);
            }
            catch (Exception ex)
            {
                sMensaje = ex.ToString();
                bRpta = false;
            }
            finally
            {
                cmd.Dispose();
                Cerrar();
            }
            return bRpta;
        }

        /// <summary>
        /// Tick counter, tick limit and initial wait used by the timer handlers; all three start at
        /// zero, in which case the first tick already exceeds the limit and stops the timer.
        /// </summary>
        public int iContadorSegundos = 0;
        public int iDuracionSeg = 0;
        public int iEsperaSeg = 0;
        /// <summary>
        /// Each timer handler stops this timer, so it is the timer whose Elapsed event they expect
        /// to handle.
        /// </summary>
        public System.Timers.Timer aTimerSW = new System.Timers.Timer();
    }

}
