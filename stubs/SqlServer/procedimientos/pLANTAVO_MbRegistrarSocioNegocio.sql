-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): records an interested customer.
INSERT INTO LANTAVO_ClienteInteresado (Nombre, APaterno, AMaterno, TipoPersona, Pais, Departamento, Provincia, Distrito, Telefono1,
  Telefono2, Observacion, FechaCreacion, Email, Equipo, TipoDoc)
VALUES (@Nombre, @APaterno, @AMaterno, @TipoPersona, @Pais, @Departamento, @Provincia, @Distrito, @Telefono1, @Telefono2,
  @Observacion, @FechaCreacion, @Email, @Equipo, @TipoDoc);
SELECT changes() > 0 AS Rpta;
