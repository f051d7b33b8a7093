-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): an item's stock per warehouse (all when no
-- warehouse is given).
SELECT H.WhsName, W.OnHand, W.WhsCode, H.U_Project AS PrjCode
FROM OITW W JOIN OWHS H ON H.WhsCode = W.WhsCode
WHERE W.ItemCode = @ItemCode AND (ifnull(@WhsCode, '') = '' OR W.WhsCode = @WhsCode)
ORDER BY W.WhsCode;
