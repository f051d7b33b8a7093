-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): opens a web-service log entry, with no state yet.
INSERT INTO LANTAVO_LogWebService (Fecha_Creacion, Fecha_Inicio, Object_Type, Transaction_Type, Id_Dispositivo, Operacion,
  Obj_Key_Value, MensajeR, Usuario, Estado, Mensaje)
VALUES (@Fecha_Creacion, @Fecha_Inicio, @Object_Type, @Transaction_Type, @Id_Dispositivo, @Operacion, @Obj_Key_Value, @MensajeR, @Usuario, '', '');
SELECT last_insert_rowid() AS Id_Log, 1 AS Rpta;
