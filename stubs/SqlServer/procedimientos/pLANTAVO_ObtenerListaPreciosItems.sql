-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): an item's price in each price list of a
-- project (the affiliates' lists only when @CFilial), in soles and dollars with tax.
SELECT P.ItemCode, P.PriceList, L.ListName, P.Currency, P.Price,
  round(CASE WHEN P.Currency = 'USD' THEN P.Price * @TCVenta ELSE P.Price END * (1 + ifnull(@ValImpuesto, 0) / 100.0), 2) AS PrecioSoles,
  round(CASE WHEN P.Currency = 'USD' THEN P.Price ELSE P.Price / nullif(@TCCompra, 0) END * (1 + ifnull(@ValImpuesto, 0) / 100.0), 2) AS PrecioDolares
FROM ITM1 P JOIN OPLN L ON L.ListNum = P.PriceList
WHERE P.ItemCode = @ItemCode AND L.U_SYP_LPPR = @Project AND (@CFilial = 1 OR L.U_Filial = 'N')
ORDER BY P.PriceList;
