-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): searches business partners.
SELECT C.CardCode AS cardcode, C.CardName AS cardname, C.LicTradNum AS lictradnum, C.ListNum, L.ListName,
  ifnull(C.U_FLAG_EXON_PERCEP, 'N') AS U_FLAG_EXON_PERCEP, ifnull(C.U_FLAG_PERCEPCION, 'N') AS U_FLAG_PERCEPCION,
  ifnull(C.U_STR_AR, 'N') AS U_STR_AR, C.ShipToDef, C.BillToDef, G.PymntGroup, C.U_BPP_BPTD
FROM OCRD C LEFT JOIN OPLN L ON L.ListNum = C.ListNum LEFT JOIN OCTG G ON G.GroupNum = C.GroupNum
WHERE C.CardCode LIKE ifnull(@CardCode, '') || '%' AND C.CardName LIKE '%' || ifnull(@CardName, '') || '%'
  AND (ifnull(@CardType, '') = '' OR C.CardType = @CardType)
  AND (ifnull(@Project, '') = '' OR C.ProjectCod = @Project)
  AND (ifnull(@TipoDSN, '') = '' OR C.U_BPP_BPTD = @TipoDSN)
  AND (ifnull(@ClienteActivo, '') <> 'A' OR C.FrozenFor = 'N')
ORDER BY C.CardName;
