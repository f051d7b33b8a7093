-- Stand-in for the company databases on Microsoft SQL Server: the tables that the given SQL and
-- the procedures in procedimientos/ read, with a small sample. Each database named in
-- databases.txt starts from this script; dates are relative to the day the stand-in starts.

CREATE TABLE OADM (CompnyName NVARCHAR(100), CompnyAddr NVARCHAR(254), TaxIdNum NVARCHAR(32), E_Mail NVARCHAR(100),
  MainCurncy NVARCHAR(3), DfltTaxCode NVARCHAR(8), U_MontoPercepBoleta NUMERIC(19,6), U_Percepcion NVARCHAR(1),
  U_TarjetHub NVARCHAR(50), U_Procedencia NVARCHAR(20), U_ProveedorFilial NVARCHAR(15), U_ClienteFilial NVARCHAR(15), U_Color NVARCHAR(10));
INSERT INTO OADM VALUES ('Comercial Lantavo S.A.C.', 'Av. Los Olivos 123, Lima', '20123456789', 'ventas@lantavo.example',
  'SOL', 'IGV', 700, 'Y', 'HUB-LIMA', 'NACIONAL', 'P20111111111', 'C20111111111', '#1F6FB2');

CREATE TABLE OSTC (Code NVARCHAR(8) PRIMARY KEY, Name NVARCHAR(30), Rate NUMERIC(19,6));
INSERT INTO OSTC VALUES ('IGV', 'IGV 18%', 18), ('EXO', 'Exonerado', 0);

CREATE TABLE ORTT (RateDate DATE, Currency NVARCHAR(3), Rate NUMERIC(19,6), U_LANTAVO_COMPRA NUMERIC(19,6), U_LANTAVO_Venta NUMERIC(19,6));
INSERT INTO ORTT VALUES (date('now', 'localtime', '-1 day'), 'USD', 3.75, 3.74, 3.77), (date('now', 'localtime'), 'USD', 3.76, 3.75, 3.78);

CREATE TABLE OUDP (Code INT PRIMARY KEY, Name NVARCHAR(20));
INSERT INTO OUDP VALUES (1, 'Ventas'), (2, 'Almacen');

CREATE TABLE OUSR (USERID INT PRIMARY KEY, USER_CODE NVARCHAR(25), U_NAME NVARCHAR(155), U_LANTAVO_Clave NVARCHAR(20), Department INT,
  U_PrjCode NVARCHAR(20), U_ALMVTADF NVARCHAR(8), U_SlpCode INT, U_CardCode NVARCHAR(15), U_SerieOferta NVARCHAR(10), U_SerieOrden NVARCHAR(10));
INSERT INTO OUSR VALUES (1, 'manager', 'Ana Torres', 'clave123', 1, 'LIM', 'ALM01', 1, 'C00000001', '12', '13'),
  (2, 'vendedor1', 'Luis Ramos', 'ventas1', 1, 'ARQ', 'ALM03', 2, 'C00000001', '12', '13');

CREATE TABLE OWHS (WhsCode NVARCHAR(8) PRIMARY KEY, WhsName NVARCHAR(100), U_Project NVARCHAR(20), U_STR_TIPOALMACEN NVARCHAR(10));
INSERT INTO OWHS VALUES ('ALM01', 'Almacen Central Lima', 'LIM', 'PROPIO'), ('ALM02', 'Tienda Miraflores', 'LIM', 'PROPIO'),
  ('ALM03', 'Almacen Arequipa', 'ARQ', 'PROPIO');

CREATE TABLE LANTAVO_UsuarioAlmacen (USER_CODE NVARCHAR(25), WhsCode NVARCHAR(8));
INSERT INTO LANTAVO_UsuarioAlmacen VALUES ('manager', 'ALM01'), ('manager', 'ALM02'), ('manager', 'ALM03'), ('vendedor1', 'ALM03');

CREATE TABLE OMRC (FirmCode INT PRIMARY KEY, FirmName NVARCHAR(30));
INSERT INTO OMRC VALUES (1, 'Stanley'), (2, 'Bosch'), (3, 'Truper');

CREATE TABLE OITM (ItemCode NVARCHAR(20) PRIMARY KEY, ItemName NVARCHAR(100), U_STR_CODANT NVARCHAR(30), FirmCode INT,
  U_PORC_PERCEPCION NUMERIC(19,6), U_FLAG_PERCEPCION NVARCHAR(1), U_STR_CCOSTO NVARCHAR(10), SalUnitMsr NVARCHAR(20),
  InvntItem NVARCHAR(1), AvgPrice NUMERIC(19,6), validFor NVARCHAR(1));
INSERT INTO OITM VALUES ('A0001', 'Martillo de una 16 oz', 'MT-16', 1, 2, 'Y', 'CC01', 'UND', 'Y', 18.5, 'Y'),
  ('A0002', 'Taladro percutor 650 W', 'TP-650', 2, 2, 'Y', 'CC02', 'UND', 'Y', 210, 'Y'),
  ('A0003', 'Juego de destornilladores 6 pzs', 'JD-6', 1, 0, 'N', 'CC01', 'JGO', 'Y', 25.4, 'Y'),
  ('A0004', 'Martillo de goma 24 oz', 'MG-24', 3, 2, 'Y', 'CC01', 'UND', 'Y', 14, 'Y'),
  ('A0005', 'Sierra circular 7 1/4', 'SC-714', 2, 2, 'Y', 'CC02', 'UND', 'Y', 320, 'N');

CREATE TABLE OPLN (ListNum INT PRIMARY KEY, ListName NVARCHAR(32), U_SYP_LPTP INT, U_SYP_LPPR NVARCHAR(20), U_Filial NVARCHAR(1));
INSERT INTO OPLN VALUES (1, 'Lista Lima Minorista', 100, 'LIM', 'N'), (2, 'Lista Lima Mayorista', 101, 'LIM', 'N'),
  (3, 'Lista Arequipa', 103, 'ARQ', 'N'), (4, 'Lista Filiales', 102, 'LIM', 'Y');

CREATE TABLE ITM1 (ItemCode NVARCHAR(20), PriceList INT, Price NUMERIC(19,6), Currency NVARCHAR(3));
INSERT INTO ITM1 VALUES ('A0001', 1, 35, 'SOL'), ('A0001', 2, 31.5, 'SOL'), ('A0001', 3, 36, 'SOL'), ('A0001', 4, 28, 'SOL'),
  ('A0002', 1, 95, 'USD'), ('A0002', 2, 88, 'USD'), ('A0002', 3, 97, 'USD'), ('A0002', 4, 80, 'USD'),
  ('A0003', 1, 49.9, 'SOL'), ('A0003', 2, 45, 'SOL'), ('A0003', 3, 52, 'SOL'),
  ('A0004', 1, 27, 'SOL'), ('A0004', 2, 24, 'SOL'), ('A0004', 3, 28, 'SOL'), ('A0005', 1, 120, 'USD');

CREATE TABLE OITW (ItemCode NVARCHAR(20), WhsCode NVARCHAR(8), OnHand NUMERIC(19,6));
INSERT INTO OITW VALUES ('A0001', 'ALM01', 120), ('A0001', 'ALM02', 15), ('A0001', 'ALM03', 40), ('A0002', 'ALM01', 8),
  ('A0002', 'ALM03', 0), ('A0003', 'ALM01', 0), ('A0003', 'ALM02', 6), ('A0004', 'ALM01', 30), ('A0005', 'ALM01', 2);

CREATE TABLE OCTG (GroupNum INT PRIMARY KEY, PymntGroup NVARCHAR(100));
INSERT INTO OCTG VALUES (-1, 'Contado'), (1, 'V - Contado'), (2, 'V - Credito 30 dias'), (3, 'V - Credito 60 dias'), (4, 'C - Credito 30 dias');

CREATE TABLE OCRD (CardCode NVARCHAR(15) PRIMARY KEY, CardName NVARCHAR(100), CardType NVARCHAR(1), LicTradNum NVARCHAR(32),
  GroupCode INT, GroupNum INT, ListNum INT, FrozenFor NVARCHAR(1), QryGroup2 NVARCHAR(1), U_BPP_BPTD NVARCHAR(2),
  U_FLAG_EXON_PERCEP NVARCHAR(1), U_FLAG_PERCEPCION NVARCHAR(1), U_STR_AR NVARCHAR(1), ShipToDef NVARCHAR(50),
  BillToDef NVARCHAR(50), ProjectCod NVARCHAR(20));
INSERT INTO OCRD VALUES
  ('C00000001', 'Clientes Varios Lima', 'C', '00000001', 100, 1, 1, 'N', 'Y', '1', NULL, 'N', 'N', 'Lima', 'Lima', 'LIM'),
  ('C00000002', 'Ferreteria El Tornillo S.A.C.', 'C', '20456789012', 101, 2, 2, 'N', 'N', '6', 'N', 'Y', 'Y', 'Almacen', 'Fiscal', 'LIM'),
  ('C00000003', 'Constructora Andina S.A.', 'C', '20567890123', 100, 3, 1, 'N', 'N', '6', 'Y', 'Y', 'N', 'Obra', 'Fiscal', 'LIM'),
  ('C00000004', 'Clientes Varios Arequipa', 'C', '00000002', 103, 1, 3, 'N', 'Y', '1', NULL, NULL, NULL, 'Arequipa', 'Arequipa', 'ARQ'),
  ('C00000005', 'Maria Quispe Huaman', 'C', '41234567', 100, 1, 1, 'N', 'Y', '1', 'N', 'N', 'N', 'Casa', 'Casa', 'LIM'),
  ('C00000006', 'Ferreteria Cerrada S.R.L.', 'C', '20678901234', 101, 2, 2, 'Y', 'Y', '6', 'N', 'N', 'N', 'Local', 'Local', 'LIM'),
  ('P00000001', 'Importadora Herramientas S.A.', 'S', '20789012345', 200, 4, 2, 'N', 'N', '6', 'N', 'N', 'N', 'Lima', 'Lima', 'LIM');

CREATE TABLE OSPP (CardCode NVARCHAR(15), ItemCode NVARCHAR(20), Discount NUMERIC(19,6));
INSERT INTO OSPP VALUES ('C00000002', 'A0001', 5), ('C00000003', 'A0002', 8);

CREATE TABLE SPP2 (ItemCode NVARCHAR(20), Amount NUMERIC(19,6), Discount NUMERIC(19,6));
INSERT INTO SPP2 VALUES ('A0001', 12, 10), ('A0001', 50, 15), ('A0002', 5, 6);

CREATE TABLE OCRY (Code NVARCHAR(3) PRIMARY KEY, Name NVARCHAR(100));
INSERT INTO OCRY VALUES ('PE', 'Peru'), ('CL', 'Chile'), ('EC', 'Ecuador');

CREATE TABLE OCST (Code NVARCHAR(3), Name NVARCHAR(100), Country NVARCHAR(3));
INSERT INTO OCST VALUES ('15', 'Lima', 'PE'), ('04', 'Arequipa', 'PE'), ('08', 'Cusco', 'PE'), ('RM', 'Santiago', 'CL');

CREATE TABLE [@SYP_PROV] (U_SYP_COPR NVARCHAR(4), U_SYP_DEPR NVARCHAR(50), U_SYP_CODE NVARCHAR(3));
INSERT INTO [@SYP_PROV] VALUES ('1501', 'Lima', '15'), ('1506', 'Huaral', '15'), ('0401', 'Arequipa', '04'), ('0801', 'Cusco', '08');

CREATE TABLE [@SYP_DIST] (U_SYP_CODI NVARCHAR(6), U_SYP_DEDI NVARCHAR(50), U_SYP_COPR NVARCHAR(4));
INSERT INTO [@SYP_DIST] VALUES ('150101', 'Lima', '1501'), ('150122', 'Miraflores', '1501'), ('150140', 'Santiago de Surco', '1501'),
  ('150601', 'Huaral', '1506'), ('040101', 'Arequipa', '0401');

CREATE TABLE Clientes (Nombre NVARCHAR(100), Telefono INT);
CREATE TABLE LANTAVO_TestBateria (Fecha_Hora NVARCHAR(30), Bateria NVARCHAR(10));

CREATE TABLE INVITADOS (NOMBRE NVARCHAR(200), ADICIONAL NVARCHAR(100), ASISTIO NVARCHAR(1));
INSERT INTO INVITADOS VALUES ('Carlos Mendoza', 'Acompanante', 'S'), ('Rosa Flores', '', 'N'), ('Alberto Vega', 'Prensa', 'S'),
  ('Diana Paredes', '', 'N');

CREATE TABLE LANTAVO_ClienteInteresado (Id INTEGER PRIMARY KEY AUTOINCREMENT, Nombre NVARCHAR(30), APaterno NVARCHAR(30),
  AMaterno NVARCHAR(30), TipoPersona NVARCHAR(20), Pais NVARCHAR(20), Departamento NVARCHAR(20), Provincia NVARCHAR(20),
  Distrito NVARCHAR(20), Telefono1 NVARCHAR(30), Telefono2 NVARCHAR(30), Observacion NVARCHAR(200), FechaCreacion NVARCHAR(20),
  Email NVARCHAR(20), Equipo NVARCHAR(200), TipoDoc NVARCHAR(20));

CREATE TABLE ODOC (DocEntry INTEGER PRIMARY KEY AUTOINCREMENT, DocNum INT, ObjType INT, DocType NVARCHAR(1), DocSubType NVARCHAR(2),
  DocDate DATE, DocDueDate DATE, TaxDate DATE, CardCode NVARCHAR(15), CardName NVARCHAR(100), LicTradNum NVARCHAR(32),
  Address NVARCHAR(254), Address2 NVARCHAR(254), NumAtCard NVARCHAR(100), PaytoCode NVARCHAR(50), ShipToCode NVARCHAR(50),
  DocCur NVARCHAR(3), DocRate NUMERIC(19,6), VatSum NUMERIC(19,6), DocTotal NUMERIC(19,6), PaidToDate NUMERIC(19,6),
  DpmAmnt NUMERIC(19,6), DpmVat NUMERIC(19,6), Comments NVARCHAR(254), GroupNum INT, SlpCode INT, Series INT,
  Project NVARCHAR(20), UserSign INT, DocStatus NVARCHAR(1), Canceled NVARCHAR(1), U_LANTAVO_GeneraGR NVARCHAR(1),
  U_LANTAVO_Aprobado NVARCHAR(1));
INSERT INTO ODOC VALUES
  (1, 5001, 23, 'I', '--', date('now', 'localtime'), date('now', 'localtime', '+7 day'), date('now', 'localtime'), 'C00000002',
   'Ferreteria El Tornillo S.A.C.', '20456789012', 'Av. Industrial 456', 'Av. Industrial 456', 'OC-889', 'Fiscal', 'Almacen',
   'SOL', 1, 98.1, 643.1, 0, 0, 0, 'Oferta de herramientas', 2, 1, 12, 'LIM', 1, 'O', 'N', 'N', 'Y'),
  (2, 7001, 17, 'I', '--', date('now', 'localtime'), date('now', 'localtime', '+3 day'), date('now', 'localtime'), 'C00000003',
   'Constructora Andina S.A.', '20567890123', 'Jr. Los Pinos 12', 'Obra Surco', 'OC-1201', 'Fiscal', 'Obra',
   'USD', 3.78, 102.6, 672.6, 100, 0, 0, 'Pedido urgente', 3, 1, 13, 'LIM', 1, 'O', 'N', 'S', 'Y'),
  (3, 7002, 17, 'I', '--', date('now', 'localtime', '-1 day'), date('now', 'localtime', '+2 day'), date('now', 'localtime', '-1 day'), 'C00000001',
   'Clientes Varios Lima', '00000001', 'Lima', 'Lima', '', 'Lima', 'Lima',
   'SOL', 1, 12.6, 82.6, 82.6, 0, 0, '', 1, 2, 13, 'ARQ', 2, 'C', 'N', 'N', 'Y'),
  (4, 9001, 112, 'I', '67', date('now', 'localtime'), date('now', 'localtime'), date('now', 'localtime'), 'C00000002',
   'Ferreteria El Tornillo S.A.C.', '20456789012', 'Lima', 'Lima', '', 'Fiscal', 'Almacen',
   'SOL', 1, 0, 0, 0, 0, 0, 'Traslado a tienda', 2, 1, 14, 'LIM', 1, 'O', 'N', 'N', 'N'),
  (5, 5002, 23, 'I', '--', date('now', 'localtime'), date('now', 'localtime', '+7 day'), date('now', 'localtime'), 'C00000003',
   'Constructora Andina S.A.', '20567890123', 'Jr. Los Pinos 12', 'Obra Surco', 'OC-1210', 'Fiscal', 'Obra',
   'SOL', 1, 171, 1121, 0, 0, 0, 'Descuento especial por volumen', 3, 1, 12, 'LIM', 1, 'O', 'N', 'N', 'N');

CREATE TABLE DOC1 (DocEntry INT, LineNum INT, ItemCode NVARCHAR(20), Dscription NVARCHAR(200), Quantity NUMERIC(19,6),
  OpenQty NUMERIC(19,6), Price NUMERIC(19,6), DiscPrcnt NUMERIC(19,6), Currency NVARCHAR(3), TaxCode NVARCHAR(8),
  VatSum NUMERIC(19,6), LineTotal NUMERIC(19,6), WhsCode NVARCHAR(8), LineStatus NVARCHAR(1), TargetType INT, TrgetEntry INT,
  BaseType INT, BaseEntry INT, BaseRef NVARCHAR(16), TaxOnly NVARCHAR(1), U_LANTAVO_CODFATH NVARCHAR(20),
  U_LANTAVO_Percepcion NUMERIC(19,6), PriceRef NUMERIC(19,6), AcctCode NVARCHAR(15), FormatoImpresion NVARCHAR(10),
  U_LANTAVO_ALMPROPIOCR NVARCHAR(8), U_LANTAVO_PROVEEDORCR NVARCHAR(15), U_LANTAVO_CUENTASMCR NVARCHAR(15), U_LANTAVO_CUENTASEMCR NVARCHAR(15));
INSERT INTO DOC1 VALUES
  (1, 0, 'A0001', 'Martillo de una 16 oz', 10, 10, 31.5, 0, 'SOL', 'IGV', 56.7, 315, 'ALM01', 'O', -1, 0, -1, 0, '', 'N', '', 0, 31.5, '70111', 'A4', '', '', '', ''),
  (1, 1, 'A0003', 'Juego de destornilladores 6 pzs', 5, 5, 45.8, 0, 'SOL', 'IGV', 41.4, 229, 'ALM02', 'O', -1, 0, -1, 0, '', 'N', '', 0, 45, '70111', 'A4', '', '', '', ''),
  (2, 0, 'A0002', 'Taladro percutor 650 W', 6, 4, 95, 0, 'USD', 'IGV', 102.6, 570, 'ALM01', 'O', -1, 0, 23, 1, '5001', 'N', '', 0, 88, '70111', 'A4', '', '', '', ''),
  (3, 0, 'A0004', 'Martillo de goma 24 oz', 2, 0, 35, 0, 'SOL', 'IGV', 12.6, 70, 'ALM03', 'C', -1, 0, -1, 0, '', 'N', '', 0, 28, '70111', 'A4', '', '', '', ''),
  (4, 0, 'A0001', 'Martillo de una 16 oz', 20, 20, 0, 0, 'SOL', 'EXO', 0, 0, 'ALM02', 'O', -1, 0, -1, 0, '', 'N', '', 0, 0, '', 'A4', 'ALM01', '', '', ''),
  (4, 1, 'A0004', 'Martillo de goma 24 oz', 6, 6, 0, 0, 'SOL', 'EXO', 0, 0, 'ALM02', 'O', -1, 0, -1, 0, '', 'N', '', 0, 0, '', 'A4', 'ALM01', '', '', ''),
  (5, 0, 'A0002', 'Taladro percutor 650 W', 10, 10, 95, 0, 'SOL', 'IGV', 171, 950, 'ALM01', 'O', -1, 0, -1, 0, '', 'N', '', 0, 88, '70111', 'A4', '', '', '', '');

CREATE TABLE OALR (Code INTEGER PRIMARY KEY, UserSign INT, DocEntry INT);
INSERT INTO OALR VALUES (1, 2, 5), (2, 2, 1);
CREATE TABLE OAIB (AlertCode INT, UserSign INT, RecDate DATETIME, Opened NVARCHAR(1), WasRead NVARCHAR(1));
INSERT INTO OAIB VALUES (1, 1, datetime('now', 'localtime'), 'N', 'N'), (2, 1, datetime('now', 'localtime', '-1 hour'), 'Y', 'Y'),
  (1, 2, datetime('now', 'localtime'), 'N', 'N');

CREATE TABLE LANTAVO_LogWebService (Id_Log INTEGER PRIMARY KEY AUTOINCREMENT, Fecha_Creacion DATETIME, Fecha_Inicio DATETIME,
  Fecha_Fin DATETIME, Object_Type NVARCHAR(20), Transaction_Type NCHAR(1), Id_Dispositivo VARCHAR(30), Operacion VARCHAR(2),
  Obj_Key_Value NVARCHAR(50), MensajeR NVARCHAR(3000), Usuario NVARCHAR(50), Estado NCHAR(10), Mensaje NVARCHAR(3000));
INSERT INTO LANTAVO_LogWebService (Fecha_Creacion, Fecha_Inicio, Fecha_Fin, Object_Type, Transaction_Type, Id_Dispositivo,
  Operacion, Obj_Key_Value, MensajeR, Estado, Mensaje)
  VALUES (datetime('now', 'localtime'), datetime('now', 'localtime'), datetime('now', 'localtime'), '17', 'A', 'TABLET-01', 'VT', '2', '', 'C', 'Orden creada');
