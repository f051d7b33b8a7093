-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the newest log entry of an operation on an
-- object (of @Object_Type when given), as @Id_Log_R (text, '' when none) and @Id_Log (0 when none).
SELECT ifnull(CAST(L.Id_Log AS TEXT), '') AS Id_Log_R, ifnull(L.Id_Log, 0) AS Id_Log, ifnull(L.Estado, '') AS Estado,
  ifnull(L.Mensaje, '') AS Mensaje, 1 AS Rpta
FROM (SELECT 1) LEFT JOIN LANTAVO_LogWebService L ON L.Id_Log = (SELECT max(Id_Log) FROM LANTAVO_LogWebService
  WHERE Obj_Key_Value = @Obj_Key_Value AND Operacion = @Operacion AND (@Object_Type IS NULL OR Object_Type = @Object_Type));
