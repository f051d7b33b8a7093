-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): searches items with their price in a price
-- list, in soles (USD prices times @TCVenta) and dollars (SOL prices over @TCCompra), tax included.
SELECT I.ItemCode, I.ItemName, I.U_STR_CODANT, P.Currency,
  round(CASE WHEN P.Currency = 'USD' THEN P.Price * @TCVenta ELSE P.Price END * (1 + ifnull(@ValImpuesto, 0) / 100.0), 2) AS Price_SOL,
  round(CASE WHEN P.Currency = 'USD' THEN P.Price ELSE P.Price / nullif(@TCCompra, 0) END * (1 + ifnull(@ValImpuesto, 0) / 100.0), 2) AS Price_USD,
  ifnull(W.OnHand, 0) AS OnHand, I.U_PORC_PERCEPCION, I.U_STR_CCOSTO, P.Price,
  CASE WHEN S.Discount IS NULL THEN '' ELSE printf('Descuento %g%%', S.Discount) END AS FDescuento, I.U_FLAG_PERCEPCION,
  (SELECT ifnull(sum(X.OnHand), 0) FROM OITW X JOIN OWHS H ON H.WhsCode = X.WhsCode
    WHERE X.ItemCode = I.ItemCode AND H.U_Project = @Project) AS PrjOnHand
FROM OITM I
  JOIN ITM1 P ON P.ItemCode = I.ItemCode AND P.PriceList = @ListNum
  LEFT JOIN OITW W ON W.ItemCode = I.ItemCode AND W.WhsCode = @WhsCode
  LEFT JOIN OSPP S ON S.ItemCode = I.ItemCode AND S.CardCode = @CardCode
WHERE I.validFor = 'Y'
  AND I.ItemName LIKE '%' || ifnull(@ItemName, '') || '%'
  AND ifnull(I.U_STR_CODANT, '') LIKE '%' || ifnull(@U_STR_CODANT, '') || '%'
  AND (ifnull(@Marca, '') = '' OR I.FirmCode = @Marca)
  AND (ifnull(@CStock, '') <> 'S' OR ifnull(W.OnHand, 0) > 0)
ORDER BY I.ItemName;
