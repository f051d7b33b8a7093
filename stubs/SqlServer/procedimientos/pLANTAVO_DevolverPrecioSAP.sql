-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): an item's price in a price list for a
-- customer and quantity: the larger of the customer's special discount and the volume discount.
SELECT P.ItemCode, 1 AS Orden, P.PriceList AS Lista, P.Currency, P.Price AS PrecioOrig, D.Discount,
  round(P.Price * (1 - D.Discount / 100.0), 2) AS Price
FROM ITM1 P, (SELECT max(ifnull((SELECT Discount FROM OSPP WHERE CardCode = @CardCode AND ItemCode = @ItemCode), 0),
                         ifnull((SELECT max(Discount) FROM SPP2 WHERE ItemCode = @ItemCode AND Amount <= @Quantity), 0)) AS Discount) D
WHERE P.ItemCode = @ItemCode AND P.PriceList = @PriceList;
