-- Stand-in for the SQL Server stored procedure of this name (see ../Database.cs): the approval alerts in a user's inbox.
SELECT B.AlertCode AS Code, S.U_NAME, B.RecDate, D.CardCode, D.CardName, D.DocTotal, A.CompnyName AS Empresa, B.WasRead,
  B.Opened, db_name() AS EmpresaDB, R.UserSign, G.PymntGroup, D.DocEntry, D.DocCur
FROM OAIB B JOIN OUSR U ON U.USERID = B.UserSign JOIN OALR R ON R.Code = B.AlertCode JOIN OUSR S ON S.USERID = R.UserSign
  JOIN ODOC D ON D.DocEntry = R.DocEntry LEFT JOIN OCTG G ON G.GroupNum = D.GroupNum CROSS JOIN OADM A
WHERE B.UserSign = @UserId AND U.USER_CODE = @UserCode
  AND (ifnull(@Opened, '') = '' OR B.Opened = @Opened) AND (ifnull(@WasRead, '') = '' OR B.WasRead = @WasRead)
ORDER BY B.RecDate DESC;
