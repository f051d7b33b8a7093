-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the active items, for the app's copy.
SELECT ItemCode, ItemName, U_STR_CODANT, FirmCode, U_PORC_PERCEPCION, U_FLAG_PERCEPCION
FROM OITM WHERE validFor = 'Y' ORDER BY ItemCode;
