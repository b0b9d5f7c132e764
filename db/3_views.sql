-- Views the code's SQL and the VO mappings read: freight bills with names, bills per pact, pacts with names, settlement histories, customers, driver salaries, truck costs, monthly salaries.
-- Column names that callers join on or filter unqualified are not repeated across the tables they
-- are joined with (e.g. V_FreightBill has no PE_Name, V_SJ_* have no 副司机名称 / 车号).

-- 货运单 with its names: YS_FreightBill.* plus the consign/incept city names, the payment mode's
-- text (PayMode) and the goods list (GoodsName, filtered with LIKE).
-- FreightBillDAO, FreightBillQueryDAO, NHCustomerBalanceDAO, FreightBillLoadUnloadDAO, P_QueryFreightBill.
CREATE OR REPLACE VIEW V_FreightBill AS
SELECT FB.*,
       C1.CI_Name AS ConsignCityName,
       C2.CI_Name AS InceptCityName,
       dbo.f_GetDecodeText(FB.付款方式, 'FK') AS PayMode,
       dbo.f_GetFreightBillGoods(FB.PKID) AS GoodsName
FROM YS_FreightBill AS FB
LEFT JOIN JB_City AS C1 ON C1.PKID = FB.ConsignCityID
LEFT JOIN JB_City AS C2 ON C2.PKID = FB.InceptCityID;

-- The freight bills on each pact, one row per (pact, bill): a bill is on a pact when one of its goods
-- lines is in the pact's YS_PactDetail. PactPKID plus the columns of YS_FreightBill (PKID = the bill's
-- PKID), 取货方式 decoded (type SH: '自提'/'送货', as PactDAO.GetEndCityInPact compares it).
-- PactDAO (fee summary, destination cities, line types, bills not yet unloaded).
CREATE OR REPLACE VIEW V_FreightBillInPact AS
SELECT PF.PactPKID, FB.PKID, FB.货运单编号, FB.GoodsNO, FB.BillType, FB.发货客户编号, FB.发货客户,
       FB.发货客户电话, FB.发货客户手机, FB.发货客户地址, FB.收货客户编号, FB.收货客户, FB.收货客户电话,
       FB.收货客户手机, FB.收货客户地址, FB.托运日期, FB.ConsignCityID, FB.InceptCityID, FB.付款方式,
       dbo.f_GetDecodeText(FB.取货方式, 'SH') AS 取货方式,
       FB.运费, FB.保险费, FB.送货费, FB.中转费, FB.中转地, FB.TransferStyle, FB.付回扣, FB.HuiKouUnpaid_lr,
       FB.代收货款, FB.HasDaiShouKuan, FB.代收手续费, FB.代收手续费率, FB.代收货款变更后金额, FB.是否有代垫款,
       FB.代垫款合计, FB.代垫款手续费, FB.加急费, FB.货物价值, FB.货到付款金额, FB.应缴金额, FB.已缴金额,
       FB.实欠金额, FB.是否提付欠账, FB.签单, FB.验货人, FB.IsTuiHuo, FB.是否结帐, FB.填票人, FB.填写日期,
       FB.职员PKID, FB.carDriverPKID, FB.备注, FB.数据状态, FB.事件名称, FB.LineTypeID, FB.Operator,
       FB.Audit_Lr, FB.AuditMan, FB.AuditDate, FB.ModifyMan, FB.ModifyDate, FB.AgentOperator, FB.TaxRate,
       FB.Tax
FROM (SELECT DISTINCT PD.货运回执单PKID AS PactPKID, FBD.货运单PKID AS FreightBillPKID
      FROM YS_PactDetail AS PD
      INNER JOIN YS_FreightBillDetail AS FBD ON FBD.PKID = PD.货运单详表PKID) AS PF
INNER JOIN YS_FreightBill AS FB ON FB.PKID = PF.FreightBillPKID;

-- 回执单 (pact) with its names: YS_Pact.* plus start/end city names, the truck's plate (TruckCode)
-- and the main and vice drivers' names (JB_Person, as PactMgr reads 司机PKID). Mapped as PactVO;
-- the callers add 回执单状态名称 themselves. PactDAO, DriverAccountPactDAO.
CREATE OR REPLACE VIEW V_Pact AS
SELECT P.*,
       SC.CI_Name AS StartCityName,
       EC.CI_Name AS EndCityName,
       T.车号 AS TruckCode,
       D1.PE_Name AS 主司机名称,
       D2.PE_Name AS 副司机名称
FROM YS_Pact AS P
LEFT JOIN JB_City AS SC ON SC.PKID = P.StartCityID
LEFT JOIN JB_City AS EC ON EC.PKID = P.EndCityID
LEFT JOIN JB_Truck AS T ON T.PKID = P.TruckPKID
LEFT JOIN JB_Person AS D1 ON D1.PKID = P.司机PKID
LEFT JOIN JB_Person AS D2 ON D2.PKID = P.副司机PKID;

-- Customer settlement history: one row per settled freight bill, with the settlement header
-- (CB_*, its PKID as CB_PKID), the line (CBD_*, its PKID as CBD_PKID) and YS_FreightBill.*.
-- NHCustomerBalanceDAO.GetCustomerBalanceHistory (filters 货运单编号, 发货客户, 收货客户, CB_CityID, 托运日期).
CREATE OR REPLACE VIEW V_CustomerBalance AS
SELECT CB.PKID AS CB_PKID, CB.CB_CustomerID, CU.客户名称 AS CB_CustomerName,
       CB.CB_CityID, CI.CI_Name AS CB_CityName, CB.CB_GotDate, CB.CB_PayPerson,
       CB.CB_Operator, CB.CB_OperaterDate, CB.CB_DataState, CB.CB_Remark,
       CBD.PKID AS CBD_PKID, CBD.CBD_CB_PKID, CBD.CBD_FreightBillPKID, CBD.CBD_GetMoney,
       CBD.CBD_BadMoney, CBD.CBD_HuiKou, CBD.CBD_JuFu_Lr,
       FB.*
FROM FI_CustomerBalance AS CB
INNER JOIN FI_CustomerBalanceDetail AS CBD ON CBD.CBD_CB_PKID = CB.PKID
INNER JOIN YS_FreightBill AS FB ON FB.PKID = CBD.CBD_FreightBillPKID
LEFT JOIN JB_Customer AS CU ON CU.PKID = CB.CB_CustomerID
LEFT JOIN JB_City AS CI ON CI.PKID = CB.CB_CityID;

-- Rebate (回扣) settlement history: header (HKB_*, PKID as HKB_PKID), line (HKBD_*, PKID as HKBD_PKID)
-- and YS_FreightBill.*. HuiKouBalanceDAO.GetHuiKouBalanceHistory (filters ..., HKB_CityID, 托运日期).
CREATE OR REPLACE VIEW V_HuiKouBalance AS
SELECT HKB.PKID AS HKB_PKID, HKB.HKB_CustomerID, CU.客户名称 AS HKB_CustomerName,
       HKB.HKB_CityID, CI.CI_Name AS HKB_CityName, HKB.HKB_GotDate, HKB.HKB_PayPerson,
       HKB.HKB_Operator, HKB.HKB_OperaterDate, HKB.HKB_Remark,
       HKBD.PKID AS HKBD_PKID, HKBD.HKBD_MainPKID, HKBD.HKBD_FreightBillPKID, HKBD.HKBD_Jine,
       FB.*
FROM FI_HuiKouBalance AS HKB
INNER JOIN FI_HuiKouBalanceDetail AS HKBD ON HKBD.HKBD_MainPKID = HKB.PKID
INNER JOIN YS_FreightBill AS FB ON FB.PKID = HKBD.HKBD_FreightBillPKID
LEFT JOIN JB_Customer AS CU ON CU.PKID = HKB.HKB_CustomerID
LEFT JOIN JB_City AS CI ON CI.PKID = HKB.HKB_CityID;

-- Customer pick-up history: one row per picked-up freight bill, YS_CustomerPickUp.* (CP_*),
-- YS_CustomerPickUpDetail.* (CPD_*) and YS_FreightBill.*.
-- CustomerPickUpDAO.GetCustomerPickUpHistory (filters ..., CP_CityID, CP_PickUpDate).
CREATE OR REPLACE VIEW V_CustomerPickUp AS
SELECT CP.*, CPD.*, FB.*
FROM YS_CustomerPickUp AS CP
INNER JOIN YS_CustomerPickUpDetail AS CPD ON CPD.CPD_CP_PKID = CP.CP_PKID
INNER JOIN YS_FreightBill AS FB ON FB.PKID = CPD.CPD_FreightBillPKId;

-- Customers with their city's name. CustomerDAO.FindCustomer joins 客户行业表 on 所属行业 itself.
CREATE OR REPLACE VIEW V_JB_Customer AS
SELECT CUS.*, CI.CI_Name AS CityName
FROM JB_Customer AS CUS
LEFT JOIN JB_City AS CI ON CI.PKID = CUS.CityID;

-- Apportioned truck costs with the truck's plate (车号) and the cost item's name.
-- TruckDaiTanFeeDAO.Find (filters 车号 LIKE, 费用项目Id, 经办日期).
CREATE OR REPLACE VIEW V_SJ_车辆待摊费用表 AS
SELECT FY.*, T.车号, DT.名称 AS 费用项目名称
FROM SJ_车辆待摊费用表 AS FY
LEFT JOIN JB_Truck AS T ON T.PKID = FY.车辆ID
LEFT JOIN SJ_DaiTanProject AS DT ON DT.PKID = FY.费用项目Id;

-- Driver expense reports (SJ_DriverAccount) whose driver salary is not settled yet, i.e. with no
-- SJ_司机工资表 row (other than void) for the report (司机报账ID, or RelationPKID = the report's PKID
-- as text, the key of SJ_司机报账合同关联表). The truck and drivers are those of the report's first
-- pact; 车牌号 is the truck's PKID (the caller joins JB_Truck on it and 司机信息表 on 副司机PKID).
-- DriverSalaryDAO.NotDriverSalaryFind.
CREATE OR REPLACE VIEW V_SJ_未结算工资的司机报账 AS
SELECT DA.PKID,
       DA.PKID AS 司机报账ID,
       CAST(DA.PKID AS varchar(200)) AS RelationPKID,
       PL.PactIDs,
       PL.PactNos,
       P.PKID AS 运输合同ID,
       P.TruckPKID AS 车牌号,
       P.司机PKID AS 主司机PKID,
       D.PE_Name AS 主司机名称,
       P.副司机PKID,
       P.起运时间,
       DA.DA_TotalCarriage, DA.DA_PreMoney, DA.DA_TruckOut, DA.DA_MinusSalary, DA.DA_DriverGot,
       DA.DA_ThisJine, DA.DA_Accountant, DA.DA_JieSuanDate, DA.DA_Operater, DA.DA_OperaterDate,
       DA.DA_Remark,
       (SELECT SUM(DAD.金额) FROM SJ_司机报账详表 AS DAD
        WHERE DAD.主表Id = DA.PKID AND DAD.扣除司机工资 = '是') AS 扣除司机工资金额
FROM SJ_DriverAccount AS DA
LEFT JOIN (SELECT DAP.DAP_MainPKID,
                  MIN(DAP.DAP_PactID) AS FirstPactID,
                  CAST(string_agg(CAST(DAP.DAP_PactID AS varchar), ',' ORDER BY DAP.DAP_PactID) AS varchar(200)) AS PactIDs,
                  CAST(string_agg(YP.PactCode, ',' ORDER BY DAP.DAP_PactID) AS varchar(200)) AS PactNos
           FROM SJ_DriverAccountPact AS DAP
           LEFT JOIN YS_Pact AS YP ON YP.PKID = DAP.DAP_PactID
           GROUP BY DAP.DAP_MainPKID) AS PL ON PL.DAP_MainPKID = DA.PKID
LEFT JOIN YS_Pact AS P ON P.PKID = PL.FirstPactID
LEFT JOIN JB_Person AS D ON D.PKID = P.司机PKID
WHERE NOT EXISTS (SELECT 1 FROM SJ_司机工资表 AS S
                  WHERE COALESCE(S.状态, '') <> '作废'
                    AND (S.司机报账ID = DA.PKID OR S.RelationPKID = CAST(DA.PKID AS varchar(200))));

-- Driver salary settlements (SJ_司机工资表.*, void ones left out) with the pact's truck plate as
-- 车牌号 (a string here, filtered with LIKE), its main driver (主司机PKID, 主司机名称) and 副司机PKID.
-- The pact is 运输合同ID, or else the first pact of the expense report 司机报账ID.
-- DriverSalaryDAO.Find (filters 车牌号, 主司机名称, 结算日期).
CREATE OR REPLACE VIEW V_SJ_司机工资结算 AS
SELECT S.*,
       T.车号 AS 车牌号,
       P.PactCode,
       P.司机PKID AS 主司机PKID,
       D.PE_Name AS 主司机名称,
       P.副司机PKID
FROM SJ_司机工资表 AS S
LEFT JOIN YS_Pact AS P
       ON P.PKID = COALESCE(S.运输合同ID, (SELECT MIN(DAP.DAP_PactID) FROM SJ_DriverAccountPact AS DAP
                                           WHERE DAP.DAP_MainPKID = S.司机报账ID))
LEFT JOIN JB_Truck AS T ON T.PKID = P.TruckPKID
LEFT JOIN JB_Person AS D ON D.PKID = P.司机PKID
WHERE COALESCE(S.状态, '') <> '作废';

-- One salary item of one person in one month (FI_Salary) with the person's, department's, city's
-- and item's names: mapped as SalaryVO (SalaryDAO.FindByMonth, CreateCriteria(SalaryVO) + Eq("Month")).
-- Columns loaded into non-nullable properties are never NULL.
CREATE OR REPLACE VIEW V_Salary AS
SELECT S.PKID,
       S.SL_Month,
       COALESCE(S.SL_PersonPKID, 0) AS SL_PersonPKID,
       PE.PE_Name AS SL_PersonName,
       COALESCE(PE.PE_DepartmentId, 0) AS SL_DeptID,
       DE.DE_Name AS SL_DeptName,
       COALESCE(S.SL_CityID, 0) AS SL_CityID,
       CI.CI_Name AS SL_CityName,
       COALESCE(S.SL_SPPKID, 0) AS SL_SPPKID,
       SP.SP_Name AS SL_SPName,
       COALESCE(S.SL_Jine, 0) AS SL_Jine,
       S.SL_State,
       S.SL_CreateMan,
       S.SL_CreateDate,
       S.SL_ModifyOperater,
       S.SL_ModifyDate,
       S.SL_SendMan,
       S.SL_SendDate
FROM FI_Salary AS S
LEFT JOIN JB_Person AS PE ON PE.PKID = S.SL_PersonPKID
LEFT JOIN JB_Department AS DE ON DE.PKID = PE.PE_DepartmentId
LEFT JOIN JB_City AS CI ON CI.PKID = S.SL_CityID
LEFT JOIN FI_SalaryProject AS SP ON SP.PKID = S.SL_SPPKID;
