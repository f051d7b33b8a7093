-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the lines of a document, with stock, item and
-- tax data ('0' in @EstadoLineas: all lines; else the lines in that state).
SELECT L.DocEntry, D.DocNum, L.ItemCode, L.Dscription, ifnull(W.OnHand, 0) AS Stock, L.Quantity, L.OpenQty, I.U_STR_CODANT,
  H.U_STR_TIPOALMACEN, L.U_LANTAVO_ALMPROPIOCR, L.U_LANTAVO_PROVEEDORCR, L.U_LANTAVO_CUENTASMCR, L.U_LANTAVO_CUENTASEMCR,
  L.FormatoImpresion, I.SalUnitMsr, I.InvntItem, L.Currency, I.FirmCode AS U_LANTAVO_MARCA, L.Price, I.AvgPrice, L.DiscPrcnt,
  L.TaxCode, T.Rate AS Impuesto, L.VatSum, round(L.Price * (1 + T.Rate / 100.0), 2) AS PriceIGV, L.U_LANTAVO_Percepcion,
  L.LineTotal AS Total, L.LineNum, L.TargetType, L.TrgetEntry, L.BaseType, L.BaseEntry, L.BaseRef, D.DocSubType, L.TaxOnly,
  L.U_LANTAVO_CODFATH, L.PriceRef, L.AcctCode, I.U_STR_CCOSTO
FROM DOC1 L JOIN ODOC D ON D.DocEntry = L.DocEntry
  LEFT JOIN OITM I ON I.ItemCode = L.ItemCode
  LEFT JOIN OITW W ON W.ItemCode = L.ItemCode AND W.WhsCode = L.WhsCode
  LEFT JOIN OWHS H ON H.WhsCode = L.WhsCode
  LEFT JOIN OSTC T ON T.Code = L.TaxCode
WHERE D.ObjType = @TipoDoc AND L.DocEntry = @DocEntry AND (ifnull(@TipoArticulo, '') = '' OR D.DocType = @TipoArticulo)
  AND (ifnull(@EstadoLineas, '0') = '0' OR L.LineStatus = @EstadoLineas)
ORDER BY L.LineNum;
