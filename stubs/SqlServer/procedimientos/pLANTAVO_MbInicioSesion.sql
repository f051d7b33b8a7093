-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): checks a user's password.
SELECT CASE WHEN EXISTS (SELECT 1 FROM OUSR WHERE USER_CODE = @user AND U_LANTAVO_Clave = @clave)
  THEN 'OK' ELSE 'Usuario o clave incorrectos' END AS msje;
