-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): marks a guest as present, adding the guest if
-- the name is new.
UPDATE INVITADOS SET ASISTIO = 'S' WHERE NOMBRE = @Nombre;
INSERT INTO INVITADOS (NOMBRE, ADICIONAL, ASISTIO) SELECT @Nombre, '', 'S' WHERE changes() = 0;
SELECT 1 AS Rpta;
