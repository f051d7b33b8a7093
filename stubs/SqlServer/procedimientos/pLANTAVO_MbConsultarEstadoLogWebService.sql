-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the state of a web-service log entry; Rpta is
-- 0 when there is no such entry.
SELECT ifnull(L.Estado, '') AS Estado, ifnull(L.Mensaje, '') AS Mensaje, ifnull(L.Obj_Key_Value, '') AS Obj_Key_Value,
  L.Id_Log IS NOT NULL AS Rpta
FROM (SELECT 1) LEFT JOIN LANTAVO_LogWebService L ON L.Id_Log = @Id_Log;
