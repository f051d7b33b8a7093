-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the data of the company whose database is named.
SELECT CompnyAddr, TaxIdNum, E_Mail, U_TarjetHub AS TarjetHub, MainCurncy, U_MontoPercepBoleta AS MontoPercepBoleta,
  U_Percepcion AS Percepcion, U_Procedencia AS Procedencia, U_ProveedorFilial AS ProveedorFilial, U_ClienteFilial AS ClienteFilial
FROM OADM WHERE upper(@BaseDatos) = upper(db_name());
