-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): writes the outcome of a web-service log entry.
UPDATE LANTAVO_LogWebService SET Estado = @Estado, Mensaje = @Mensaje, Obj_Key_Value = @Obj_Key_Value, Fecha_Fin = @Fecha_Fin
WHERE Id_Log = @Id_Log;
SELECT changes() > 0 AS Rpta;
