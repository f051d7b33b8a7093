-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the documents of a type that a user made
-- between two dates, with the web-service log entry that carried each one.
SELECT D.DocEntry, D.DocNum, D.NumAtCard, D.CardCode, D.CardName, D.DocDate, D.DocType, D.ObjType, D.DocDueDate, D.TaxDate,
  D.PaytoCode, D.Address, D.ShipToCode, D.Address2, D.DocCur, D.Series, D.Project, D.SlpCode, D.DocRate,
  D.DocTotal - D.VatSum AS SubTotal, D.VatSum AS Impuesto, D.DocTotal,
  (SELECT ifnull(sum(Quantity), 0) FROM DOC1 WHERE DocEntry = D.DocEntry) AS Unidades,
  (SELECT count(*) FROM DOC1 WHERE DocEntry = D.DocEntry) AS Items,
  D.GroupNum, G.PymntGroup, D.Comments, D.DocStatus, D.Canceled, D.DocSubType, D.DpmAmnt, D.DpmVat, D.PaidToDate AS ImporteAplicado,
  ifnull((SELECT max(Id_Log) FROM LANTAVO_LogWebService WHERE Object_Type = CAST(D.ObjType AS TEXT)
    AND Obj_Key_Value = CAST(D.DocEntry AS TEXT)), '') AS Id_Log,
  A.CompnyName AS Empresa
FROM ODOC D JOIN OUSR U ON U.USERID = D.UserSign LEFT JOIN OCTG G ON G.GroupNum = D.GroupNum CROSS JOIN OADM A
WHERE D.ObjType = @TipoDoc AND U.USER_CODE = @UserCode AND D.DocDate BETWEEN @FechaIni AND @FechaFin
ORDER BY D.DocEntry;
