-- Scalar functions (schema dbo) the code's SQL calls as dbo.f_*: code/decode texts, names by id, and a freight bill's goods, pacts and trucks.

CREATE SCHEMA IF NOT EXISTS dbo;

-- Text of a code: Sys_Decode.DC_Name for (code, code type), e.g. f_GetDecodeText(付款方式,'FK').
-- Like SQL Server's '=' under a case-insensitive collation, trailing spaces and case are ignored
-- (the code passes the type 'TS ' with a trailing space).
CREATE OR REPLACE FUNCTION dbo.f_GetDecodeText(code varchar, codetype varchar) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT DC_Name FROM Sys_Decode
    WHERE upper(rtrim(DC_Code)) = upper(rtrim($1)) AND upper(rtrim(DC_CodeType)) = upper(rtrim($2))
    ORDER BY PKID LIMIT 1
$$;

-- The same for integer codes (HuiKouUnpaid_lr, FBL_LoadUnLoad_Lr, RPT_Code): 1 is looked up as '1'.
CREATE OR REPLACE FUNCTION dbo.f_GetDecodeText(code bigint, codetype varchar) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT dbo.f_GetDecodeText(CAST($1 AS varchar), $2)
$$;

-- The same for bit (boolean) codes (CB_Auditing_Lr): true is looked up as '1', false as '0'.
CREATE OR REPLACE FUNCTION dbo.f_GetDecodeText(code boolean, codetype varchar) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT dbo.f_GetDecodeText(CAST(CASE WHEN $1 THEN '1' WHEN NOT $1 THEN '0' END AS varchar), $2)
$$;

-- Name of a city (JB_City.CI_Name).
CREATE OR REPLACE FUNCTION dbo.f_GetCityName(cityid bigint) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT CI_Name FROM JB_City WHERE PKID = $1
$$;

-- Name of the employee behind a login name (U_用户表.登陆ID -> U_EmployeeID -> JB_Person.PE_Name).
CREATE OR REPLACE FUNCTION dbo.f_GetEmployeeNameByLoginName(loginname varchar) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT P.PE_Name
    FROM U_用户表 AS U INNER JOIN JB_Person AS P ON P.PKID = U.U_EmployeeID
    WHERE lower(U.登陆ID) = lower($1)
    ORDER BY U.PKID LIMIT 1
$$;

-- Name of a person (JB_Person.PE_Name).
CREATE OR REPLACE FUNCTION dbo.f_GetPersonName(personpkid bigint) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT PE_Name FROM JB_Person WHERE PKID = $1
$$;

-- Name of a line type (JB_LineType.名称).
CREATE OR REPLACE FUNCTION dbo.f_GetLineTypeName(linetypeid bigint) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT 名称 FROM JB_LineType WHERE PKID = $1
$$;

-- The goods of a freight bill: its lines' 货物名称, comma-separated in line order (NULL without lines).
CREATE OR REPLACE FUNCTION dbo.f_GetFreightBillGoods(freightbillpkid bigint) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT CAST(string_agg(货物名称, ',' ORDER BY PKID) AS varchar)
    FROM YS_FreightBillDetail WHERE 货运单PKID = $1
$$;

-- The pacts (回执单) carrying a freight bill are those, not void ('004'), with a YS_PactDetail row
-- for one of the bill's goods lines. The next three functions read them.

-- Sign date (签定时间) of the latest pact carrying the bill.
CREATE OR REPLACE FUNCTION dbo.f_GetPactDate(freightbillpkid bigint) RETURNS timestamp
LANGUAGE sql STABLE AS $$
    SELECT P.签定时间 FROM YS_Pact AS P
    WHERE COALESCE(P.回执单状态, '') <> '004'
      AND EXISTS (SELECT 1 FROM YS_PactDetail AS PD
                  INNER JOIN YS_FreightBillDetail AS FBD ON FBD.PKID = PD.货运单详表PKID
                  WHERE PD.货运回执单PKID = P.PKID AND FBD.货运单PKID = $1)
    ORDER BY P.PKID DESC LIMIT 1
$$;

-- Plates (JB_Truck.车号) of the trucks of the pacts carrying the bill, comma-separated.
CREATE OR REPLACE FUNCTION dbo.f_GetTrucks(freightbillpkid bigint) RETURNS varchar
LANGUAGE sql STABLE AS $$
    SELECT CAST(string_agg(DISTINCT T.车号, ',' ORDER BY T.车号) AS varchar)
    FROM YS_Pact AS P INNER JOIN JB_Truck AS T ON T.PKID = P.TruckPKID
    WHERE COALESCE(P.回执单状态, '') <> '004'
      AND EXISTS (SELECT 1 FROM YS_PactDetail AS PD
                  INNER JOIN YS_FreightBillDetail AS FBD ON FBD.PKID = PD.货运单详表PKID
                  WHERE PD.货运回执单PKID = P.PKID AND FBD.货运单PKID = $1)
$$;

-- PKID of the latest pact carrying the bill.
CREATE OR REPLACE FUNCTION dbo.f_GetPactPKID(freightbillpkid bigint) RETURNS bigint
LANGUAGE sql STABLE AS $$
    SELECT MAX(P.PKID) FROM YS_Pact AS P
    WHERE COALESCE(P.回执单状态, '') <> '004'
      AND EXISTS (SELECT 1 FROM YS_PactDetail AS PD
                  INNER JOIN YS_FreightBillDetail AS FBD ON FBD.PKID = PD.货运单详表PKID
                  WHERE PD.货运回执单PKID = P.PKID AND FBD.货运单PKID = $1)
$$;
