/*
 * Numbers data server kinds: dst_MSSQL is 1, and each next member adds one, ending at
 * dst_MSSQL2008 = 6.
 */
namespace SAPbobsCOM
{
   
    [System.Runtime.InteropServices.GuidAttribute("31AE2750-EC14-4F66-9CC5-4DA5BD6FC6CD")]
    public enum BoDataServerTypes
    {
        dst_MSSQL = 1,
        dst_DB_2,
        dst_SYBASE,
        dst_MSSQL2005,
        dst_MAXDB,
        dst_MSSQL2008
    }
}
