-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): inserts a document header, numbered next in
-- its series.
INSERT INTO ODOC (DocNum, ObjType, DocType, DocSubType, DocDate, DocDueDate, TaxDate, CardCode, CardName, LicTradNum, Address,
  Address2, NumAtCard, PaytoCode, ShipToCode, DocCur, DocRate, VatSum, DocTotal, PaidToDate, DpmAmnt, DpmVat, Comments, GroupNum,
  SlpCode, Series, Project, UserSign, DocStatus, Canceled, U_LANTAVO_GeneraGR, U_LANTAVO_Aprobado)
SELECT (SELECT ifnull(max(DocNum), 0) + 1 FROM ODOC WHERE Series = @Series), @ObjType, @DocType, @DocSubType, date(@DocDate),
  date(@DocDueDate), date(@TaxDate), @CardCode, @CardName, @LicTradNum, @Address, @Address2, @NumAtCard, @PaytoCode, @ShipToCode,
  @DocCur, @DocRate, @VatSum, @DocTotal, @PaidToDate, @DpmAmnt, @DpmVat, @Comments, @GroupNum, @SlpCode, @Series, @Project,
  @UserSign, 'O', 'N', @U_LANTAVO_GeneraGR, @U_LANTAVO_Aprobado;
SELECT DocEntry, DocNum, 1 AS Rpta FROM ODOC WHERE DocEntry = last_insert_rowid();
