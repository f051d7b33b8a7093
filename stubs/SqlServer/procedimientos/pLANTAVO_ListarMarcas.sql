-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the item brands.
SELECT FirmCode AS Code, FirmName AS name FROM OMRC ORDER BY FirmName;
