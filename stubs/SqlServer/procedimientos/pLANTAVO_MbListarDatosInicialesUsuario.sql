-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the session data of a user, with the exchange rate of the day.
SELECT U.USERID AS userId, U.USER_CODE, U.U_NAME AS Usuario, U.U_PrjCode AS PrjCode, R.Rate AS TCambioSAP, T.Code AS TaxCode,
  T.Rate, U.U_ALMVTADF AS ALMVTADF, U.U_SlpCode AS SlpCode, A.U_MontoPercepBoleta AS MontoPercepBoleta,
  A.U_Percepcion AS Percepcion, C.CardCode AS CCardCode, C.CardName AS CCardName, C.LicTradNum AS CLicTradnum,
  C.ListNum AS CListNum, L.ListName AS CListName, U.U_SerieOferta AS SerieOferta, U.U_SerieOrden AS SerieOrden,
  D.Code AS DptCode, D.Name AS DptName, C.ShipToDef AS CShipToDef, C.BillToDef AS CBillToDef, A.CompnyName AS NombreEmpresa,
  db_name() AS BaseDatos, A.U_Color AS ColorEmpresa, R.U_LANTAVO_COMPRA, R.U_LANTAVO_Venta
FROM OUSR U CROSS JOIN OADM A
  LEFT JOIN OSTC T ON T.Code = A.DfltTaxCode
  LEFT JOIN ORTT R ON R.Currency = 'USD'
    AND R.RateDate = (SELECT max(RateDate) FROM ORTT WHERE Currency = 'USD' AND RateDate <= date('now', 'localtime'))
  LEFT JOIN OCRD C ON C.CardCode = U.U_CardCode
  LEFT JOIN OPLN L ON L.ListNum = C.ListNum
  LEFT JOIN OUDP D ON D.Code = U.Department
WHERE U.USER_CODE = @UserCode AND U.U_LANTAVO_Clave = @UserPassword;
