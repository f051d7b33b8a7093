-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the warehouses of a project that a user may use.
SELECT H.WhsCode, H.WhsName
FROM OWHS H JOIN LANTAVO_UsuarioAlmacen A ON A.WhsCode = H.WhsCode
WHERE A.USER_CODE = @UserCode AND (ifnull(@PrjCode, '') = '' OR H.U_Project = @PrjCode)
ORDER BY H.WhsCode;
