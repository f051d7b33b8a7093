-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): searches document headers; the drafts of
-- type 112 and subtype 67 come one row per line, with the line's item.
SELECT D.DocEntry, D.DocNum, D.NumAtCard, D.CardCode, D.CardName, D.DocDate, D.DocType, D.ObjType, D.DocDueDate, D.TaxDate,
  D.PaytoCode, D.Address, D.ShipToCode, D.Address2, D.DocCur, D.Series, D.Project, D.SlpCode, D.DocRate,
  D.DocTotal - D.VatSum AS SubTotal, D.VatSum AS Impuesto, D.DocTotal, D.GroupNum, G.PymntGroup, D.Comments, D.DocStatus,
  D.Canceled, D.DocSubType, D.DpmAmnt, D.DpmVat, D.PaidToDate AS ImporteAplicado, A.CompnyName AS Empresa,
  L.ItemCode, L.Dscription, I.U_STR_CODANT
FROM ODOC D LEFT JOIN OCTG G ON G.GroupNum = D.GroupNum CROSS JOIN OADM A
  LEFT JOIN DOC1 L ON L.DocEntry = D.DocEntry AND D.ObjType = 112 AND D.DocSubType = '67'
  LEFT JOIN OITM I ON I.ItemCode = L.ItemCode
WHERE D.ObjType = @TipoDoc
  AND (ifnull(@SubTipoDoc, '') IN ('', '--') OR D.DocSubType = @SubTipoDoc)
  AND (ifnull(@DocEntry, '') = '' OR D.DocEntry = @DocEntry)
  AND (ifnull(@DocNum, '') = '' OR D.DocNum = @DocNum)
  AND ifnull(D.NumAtCard, '') LIKE '%' || ifnull(@NumAtCard, '') || '%'
  AND D.CardCode LIKE ifnull(@CardCode, '') || '%'
  AND D.CardName LIKE '%' || ifnull(@CardName, '') || '%'
  AND (ifnull(@SlpCode, '') = '' OR D.SlpCode = @SlpCode)
  AND (ifnull(@Project, '') = '' OR D.Project = @Project)
  AND (ifnull(@Estado, '') = '' OR D.DocStatus = @Estado)
  AND (ifnull(@Fecha, '') = '' OR D.DocDate >= @Fecha)
  AND (ifnull(@FechaFin, '') = '' OR D.DocDate <= @FechaFin)
  AND (ifnull(@MisAlmacenes, '') <> 'S' OR EXISTS (SELECT 1 FROM DOC1 X JOIN LANTAVO_UsuarioAlmacen W ON W.WhsCode = X.WhsCode
    WHERE X.DocEntry = D.DocEntry AND W.USER_CODE = @UserCode))
  AND (ifnull(@GeneraGuia, '') = '' OR D.U_LANTAVO_GeneraGR = @GeneraGuia)
ORDER BY D.DocEntry, L.LineNum;
