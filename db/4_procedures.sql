-- Stored procedures the code calls by name (P_QueryFreightBill, P_PactLuoDiFeeCalculate, P_GetMonthSalary, P_CalculateMonthSalary, P_UserAccount) as functions returning one refcursor per result set, with their formula and row helpers.
--
-- The stand-in runs a procedure as "SELECT * FROM p_name(argname => value, ...)" in a transaction,
-- the argument names being the SqlParameter names without '@' (lower case), and fetches each
-- returned cursor as one result set. Every argument has DEFAULT NULL, so callers may omit any.
-- Result-set column names are quoted where the callers spell them in mixed case.

------------------------------------------------------------------------------
-- Formulas
------------------------------------------------------------------------------
-- The "behind" formulas stored in FI_LuoDiFeeRateSet.LDS_*Behind, FI_SalaryProject.SP_Formula(Two)
-- and SYS_GlobalSet.DriverSalaryFomulaBehind are SQL expressions over items written in square
-- brackets, e.g.  [重量]*0.3+[体积]*50  or, for a condition,  [重量]>1000 AND [票数]>=2.
-- Each [item] is replaced by its value (a number; names are matched ignoring case and surrounding
-- blanks), and the expression is evaluated with EXECUTE. Besides numbers and the items, a formula
-- may use + - * / % ( ) , comparisons, CASE WHEN THEN ELSE END, AND OR NOT, IS NULL, BETWEEN and the
-- functions ROUND ABS FLOOR CEILING CEIL SIGN POWER SQRT MOD GREATEST LEAST COALESCE ISNULL NULLIF;
-- anything else (another word, a quote, a ';') is refused, so a stored formula cannot run other SQL.
-- An unknown [item] is an error naming the item.

-- The formula with its [items] replaced by their values (NULL for an empty formula).
CREATE OR REPLACE FUNCTION formula_prepare(p_formula text, p_vars jsonb) RETURNS text
LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
    v_sql text := p_formula;
    v_name text;
    v_key text;
    v_rest text;
BEGIN
    IF p_formula IS NULL OR btrim(p_formula) = '' THEN
        RETURN NULL;
    END IF;
    FOR v_name IN SELECT DISTINCT m[1] FROM regexp_matches(p_formula, '\[([^]]*)\]', 'g') AS m LOOP
        v_key := lower(btrim(v_name));
        IF p_vars IS NULL OR NOT (p_vars ? v_key) THEN
            RAISE EXCEPTION 'formula "%": unknown item [%]', p_formula, v_name;
        END IF;
        v_sql := replace(v_sql, '[' || v_name || ']',
                         '(' || COALESCE(CAST(CAST(p_vars ->> v_key AS numeric) AS text), '0') || '::numeric)');
    END LOOP;
    v_rest := regexp_replace(lower(v_sql),
        '\m(case|when|then|else|end|and|or|not|is|null|true|false|between|numeric|round|abs|floor|ceiling|ceil|sign|power|sqrt|mod|greatest|least|coalesce|isnull|nullif)\M',
        ' ', 'g');
    IF v_rest !~ '^[0-9[:space:].+*/%(),<>=!:-]*$' THEN
        RAISE EXCEPTION 'formula "%" is not an expression of [items], numbers and operators', p_formula;
    END IF;
    RETURN v_sql;
END
$$;

-- Value of a formula (NULL for an empty formula).
CREATE OR REPLACE FUNCTION formula_value(p_formula text, p_vars jsonb) RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
    v_sql text := formula_prepare(p_formula, p_vars);
    v_result numeric;
BEGIN
    IF v_sql IS NULL THEN
        RETURN NULL;
    END IF;
    EXECUTE 'SELECT CAST((' || v_sql || ') AS numeric)' INTO v_result;
    RETURN v_result;
END
$$;

-- Truth of a condition formula: an empty condition holds; NULL counts as false.
CREATE OR REPLACE FUNCTION formula_condition(p_formula text, p_vars jsonb) RETURNS boolean
LANGUAGE plpgsql AS $$
DECLARE
    v_sql text := formula_prepare(p_formula, p_vars);
    v_result boolean;
BEGIN
    IF v_sql IS NULL THEN
        RETURN true;
    END IF;
    EXECUTE 'SELECT CAST((' || v_sql || ') AS boolean)' INTO v_result;
    RETURN COALESCE(v_result, false);
END
$$;

------------------------------------------------------------------------------
-- P_QueryFreightBill: freight bills for the receipt (回单) screen
------------------------------------------------------------------------------
-- FreightBillDAO.FindFreightBillForHuiDan. The same search as FreightBillDAO.FindFreightBill:
-- V_FreightBill rows not void, consigned between begindate and enddate; billid, consignee and
-- consignor names match as substrings; state = 事件名称; sectionstart/terminus = consign/incept
-- city id; billtype; audit_lr = Audit_Lr; onlyxianfuhuidan: paid at once or on receipt, without
-- cash on delivery; onlyhuidan: bills with a signed receipt (签单='是'), and hasgethuidan '是'/'否':
-- whose receipt has / has not been collected (YS_HuiDanDeal type '002'). NULL or '' = no filter.
-- One result set: V_FreightBill.*.
CREATE OR REPLACE FUNCTION P_QueryFreightBill(
    billid varchar DEFAULT NULL,
    consigncustomername varchar DEFAULT NULL,
    inceptcustomername varchar DEFAULT NULL,
    state varchar DEFAULT NULL,
    sectionstart varchar DEFAULT NULL,
    terminus varchar DEFAULT NULL,
    begindate timestamp DEFAULT NULL,
    enddate timestamp DEFAULT NULL,
    billtype varchar DEFAULT NULL,
    onlyxianfuhuidan boolean DEFAULT NULL,
    audit_lr varchar DEFAULT NULL,
    onlyhuidan integer DEFAULT NULL,
    hasgethuidan varchar DEFAULT NULL)
RETURNS SETOF refcursor
LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
    v_billid text := NULLIF(btrim(billid), '');
    v_consign text := NULLIF(btrim(consigncustomername), '');
    v_incept text := NULLIF(btrim(inceptcustomername), '');
    v_state text := NULLIF(btrim(state), '');
    v_start text := NULLIF(btrim(sectionstart), '');
    v_terminus text := NULLIF(btrim(terminus), '');
    v_billtype text := NULLIF(btrim(billtype), '');
    v_audit text := NULLIF(btrim(audit_lr), '');
    v_xianfu boolean := COALESCE(onlyxianfuhuidan, false);
    v_huidan boolean := COALESCE(onlyhuidan, 0) <> 0;
    v_got text := NULLIF(btrim(hasgethuidan), '');
    v_begin timestamp := begindate;
    v_end timestamp := enddate;
BEGIN
    OPEN c FOR
        SELECT V.* FROM V_FreightBill AS V
        WHERE V.数据状态 <> '作废'
          AND (v_begin IS NULL OR V.托运日期 >= v_begin)
          AND (v_end IS NULL OR V.托运日期 <= v_end)
          AND (v_billid IS NULL OR V.货运单编号 LIKE '%' || v_billid || '%')
          AND (v_consign IS NULL OR V.发货客户 LIKE '%' || v_consign || '%')
          AND (v_incept IS NULL OR V.收货客户 LIKE '%' || v_incept || '%')
          AND (v_state IS NULL OR V.事件名称 = v_state)
          AND (v_start IS NULL OR CAST(V.ConsignCityID AS varchar) = v_start)
          AND (v_terminus IS NULL OR CAST(V.InceptCityID AS varchar) = v_terminus)
          AND (v_billtype IS NULL OR V.BillType = v_billtype)
          AND (NOT v_xianfu OR (V.付款方式 IN ('001', '004', '005')
                                AND (V.代收货款 IS NULL OR V.代收货款 < 0)))
          AND (v_audit IS NULL OR CAST(V.Audit_Lr AS varchar) = v_audit)
          AND (NOT v_huidan
               OR (V.签单 = '是'
                   AND (v_got IS NULL OR v_got NOT IN ('是', '否')
                        OR (v_got = '是') = EXISTS (SELECT 1 FROM YS_HuiDanDeal AS H
                                                     WHERE H.HDD_FreightBillPKID = V.PKID
                                                       AND H.HDD_DealType = '002'))))
        ORDER BY V.托运日期, V.PKID;
    RETURN NEXT c;
END
$$;

------------------------------------------------------------------------------
-- P_PactLuoDiFeeCalculate: proposed landing (落地) fees of a pact
------------------------------------------------------------------------------
-- Items a landing-fee rule's formulas and condition can use, summed over the pact's freight bills
-- the rule applies to: 票数 (bills), 件数/重量/体积 (pieces loaded on this pact, and their share of
-- the lines' weight and volume), the bills' 运费 应缴金额 保险费 付回扣 代收货款 送货费 中转费
-- 货到付款金额 实欠金额 已缴金额 代垫款合计 货物价值 加急费, and for the bills delivered to the door
-- (取货方式 '002'/'送货') and the transferred ones (TransferStyle set): 送货票数 送货件数 送货重量
-- 送货体积, 中转票数 中转件数 中转重量 中转体积.
--
-- One row per FI_LuoDiFeeRateSet rule whose incept city is in p_endcityids (comma list of city ids)
-- and which applies to at least one bill of the pact: bills of that incept city, and, where the rule
-- sets them, of its line type (LDS_LineTypeID), payment mode (LDS_PaymentMode_CD) and consign city
-- (LDS_ConsignCityID); and whose condition (LDS_ConditionBehind) holds. The fees are the rule's
-- formulas (LDS_FormulaBehind, LDS_TransferFormulaBehind, LDS_DeliveryFormulaBehind), rounded to
-- cents, 0 where empty. The columns are those PactLuoDiFeeDAO.AutoGenLuoDiFee reads.
CREATE OR REPLACE FUNCTION pact_luodifee_rows(p_pactpkid bigint, p_endcityids text)
RETURNS TABLE("Name" varchar, "PaymentMode_CD" varchar, "LineTypeId" integer, "GroupCityID" bigint,
              "InceptCityID" bigint, "LuoDiFee" numeric, "TransferFee" numeric, "DeliveryFee" numeric,
              "FormulaBehind" varchar, "FormulaDisplay" varchar,
              "ConditionBehind" varchar, "ConditionDisplay" varchar,
              "TransferFormulaBehind" varchar, "TransferFormulaDisplay" varchar,
              "DeliveryFormulaBehind" varchar, "DeliveryFormulaDisplay" varchar, "Remark" varchar)
LANGUAGE plpgsql AS $$
DECLARE
    v_rule record;
    v_vars jsonb;
    v_bills bigint;
BEGIN
    FOR v_rule IN
        SELECT * FROM FI_LuoDiFeeRateSet AS RS
        WHERE RS.LDS_InceptCityID IN (SELECT CAST(btrim(x) AS bigint)
                                      FROM regexp_split_to_table(COALESCE(p_endcityids, ''), ',') AS x
                                      WHERE btrim(x) ~ '^[0-9]+$')
        ORDER BY RS.LDS_InceptCityID, RS.PKID
    LOOP
        SELECT COUNT(*),
               jsonb_build_object(
                   '票数', COUNT(*),
                   '件数', COALESCE(SUM(B.件数), 0),
                   '重量', COALESCE(SUM(B.重量), 0),
                   '体积', COALESCE(SUM(B.体积), 0),
                   '运费', COALESCE(SUM(B.运费), 0),
                   '应缴金额', COALESCE(SUM(B.应缴金额), 0),
                   '保险费', COALESCE(SUM(B.保险费), 0),
                   '付回扣', COALESCE(SUM(B.付回扣), 0),
                   '代收货款', COALESCE(SUM(B.代收货款), 0),
                   '送货费', COALESCE(SUM(B.送货费), 0),
                   '中转费', COALESCE(SUM(B.中转费), 0),
                   '货到付款金额', COALESCE(SUM(B.货到付款金额), 0),
                   '实欠金额', COALESCE(SUM(B.实欠金额), 0),
                   '已缴金额', COALESCE(SUM(B.已缴金额), 0),
                   '代垫款合计', COALESCE(SUM(B.代垫款合计), 0),
                   '货物价值', COALESCE(SUM(B.货物价值), 0),
                   '加急费', COALESCE(SUM(B.加急费), 0),
                   '送货票数', COUNT(*) FILTER (WHERE B.送货),
                   '送货件数', COALESCE(SUM(B.件数) FILTER (WHERE B.送货), 0),
                   '送货重量', COALESCE(SUM(B.重量) FILTER (WHERE B.送货), 0),
                   '送货体积', COALESCE(SUM(B.体积) FILTER (WHERE B.送货), 0),
                   '中转票数', COUNT(*) FILTER (WHERE B.中转),
                   '中转件数', COALESCE(SUM(B.件数) FILTER (WHERE B.中转), 0),
                   '中转重量', COALESCE(SUM(B.重量) FILTER (WHERE B.中转), 0),
                   '中转体积', COALESCE(SUM(B.体积) FILTER (WHERE B.中转), 0))
          INTO v_bills, v_vars
        FROM (SELECT V.运费, V.应缴金额, V.保险费, V.付回扣, V.代收货款, V.送货费, V.中转费,
                     V.货到付款金额, V.实欠金额, V.已缴金额, V.代垫款合计, V.货物价值, V.加急费,
                     COALESCE(V.取货方式 IN ('002', '送货'), false) AS 送货,
                     COALESCE(V.TransferStyle, '') <> '' AS 中转,
                     L.件数, L.重量, L.体积
              FROM V_FreightBillInPact AS V
              LEFT JOIN LATERAL (
                  SELECT SUM(PD.件数) AS 件数,
                         SUM(CASE WHEN FBD.件数 > 0 THEN COALESCE(FBD.重量, 0) * PD.件数 / FBD.件数
                                  ELSE COALESCE(FBD.重量, 0) END) AS 重量,
                         SUM(CASE WHEN FBD.件数 > 0 THEN COALESCE(FBD.体积, 0) * PD.件数 / FBD.件数
                                  ELSE COALESCE(FBD.体积, 0) END) AS 体积
                  FROM YS_PactDetail AS PD
                  INNER JOIN YS_FreightBillDetail AS FBD ON FBD.PKID = PD.货运单详表PKID
                  WHERE PD.货运回执单PKID = p_pactpkid AND FBD.货运单PKID = V.PKID) AS L ON true
              WHERE V.PactPKID = p_pactpkid
                AND V.InceptCityID = v_rule.LDS_InceptCityID
                AND COALESCE(V.数据状态, '') <> '作废'
                AND (COALESCE(v_rule.LDS_LineTypeID, 0) = 0 OR V.LineTypeID = v_rule.LDS_LineTypeID)
                AND (COALESCE(btrim(v_rule.LDS_PaymentMode_CD), '') = '' OR V.付款方式 = v_rule.LDS_PaymentMode_CD)
                AND (COALESCE(v_rule.LDS_ConsignCityID, 0) = 0 OR V.ConsignCityID = v_rule.LDS_ConsignCityID)) AS B;

        CONTINUE WHEN v_bills = 0;
        CONTINUE WHEN NOT formula_condition(v_rule.LDS_ConditionBehind, v_vars);

        "Name" := v_rule.LDS_Name;
        "PaymentMode_CD" := v_rule.LDS_PaymentMode_CD;
        "LineTypeId" := COALESCE(v_rule.LDS_LineTypeID, 0);
        "GroupCityID" := COALESCE(v_rule.LDS_GroupCityID, 0);
        "InceptCityID" := v_rule.LDS_InceptCityID;
        "LuoDiFee" := round(COALESCE(formula_value(v_rule.LDS_FormulaBehind, v_vars), 0), 2);
        "TransferFee" := round(COALESCE(formula_value(v_rule.LDS_TransferFormulaBehind, v_vars), 0), 2);
        "DeliveryFee" := round(COALESCE(formula_value(v_rule.LDS_DeliveryFormulaBehind, v_vars), 0), 2);
        "FormulaBehind" := v_rule.LDS_FormulaBehind;
        "FormulaDisplay" := v_rule.LDS_FormulaDisplay;
        "ConditionBehind" := v_rule.LDS_ConditionBehind;
        "ConditionDisplay" := v_rule.LDS_ConditionDisplay;
        "TransferFormulaBehind" := v_rule.LDS_TransferFormulaBehind;
        "TransferFormulaDisplay" := v_rule.LDS_TransferFormulaDisplay;
        "DeliveryFormulaBehind" := v_rule.LDS_DeliveryFormulaBehind;
        "DeliveryFormulaDisplay" := v_rule.LDS_DeliveryFormulaDisplay;
        "Remark" := v_rule.LDS_Remark;
        RETURN NEXT;
    END LOOP;
END
$$;

-- PactLuoDiFeeDAO.AutoGenLuoDiFee (@PactPKID, @endCityIDs: the pact's incept cities, or '0').
-- Without endcityids, the incept cities of the pact's bills are taken. One result set.
CREATE OR REPLACE FUNCTION P_PactLuoDiFeeCalculate(
    pactpkid bigint DEFAULT NULL,
    endcityids varchar DEFAULT NULL)
RETURNS SETOF refcursor
LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
    v_pact bigint := pactpkid;
    v_cities text := endcityids;
BEGIN
    IF v_cities IS NULL THEN
        SELECT string_agg(DISTINCT CAST(V.InceptCityID AS varchar), ',') INTO v_cities
        FROM V_FreightBillInPact AS V WHERE V.PactPKID = v_pact;
    END IF;
    OPEN c FOR SELECT * FROM pact_luodifee_rows(v_pact, v_cities);
    RETURN NEXT c;
END
$$;

------------------------------------------------------------------------------
-- Monthly salaries
------------------------------------------------------------------------------
-- Items of one pact that SYS_GlobalSet.DriverSalaryFomulaBehind (a pact's driver salary) can use:
-- the pact's 承运费 装车费 订装保证金 落地费 预付费用 额定总收入 回单金额 到付金额 平均报账支出
-- 平均司机工资, and over its freight bills 票数, 运费 (应缴金额 less 保险费, as the pact fee summary
-- computes it), 保险费, 回扣 (付回扣); 配货费 (YS_PactPeiHuo) and 落地费合计 (YS_PactLuoDiFee).
CREATE OR REPLACE FUNCTION pact_formula_vars(p_pactpkid bigint) RETURNS jsonb
LANGUAGE sql STABLE AS $$
    SELECT jsonb_build_object(
        '承运费', COALESCE(P.承运费, 0),
        '装车费', COALESCE(P.装车费, 0),
        '订装保证金', COALESCE(P.订装保证金, 0),
        '落地费', COALESCE(P.落地费, 0),
        '预付费用', COALESCE(P.预付费用, 0),
        '额定总收入', COALESCE(P.额定总收入, 0),
        '回单金额', COALESCE(P.回单金额, 0),
        '到付金额', COALESCE(P.到付金额, 0),
        '平均报账支出', COALESCE(P.平均报账支出, 0),
        '平均司机工资', COALESCE(P.平均司机工资, 0),
        '票数', (SELECT COUNT(*) FROM V_FreightBillInPact AS V WHERE V.PactPKID = P.PKID),
        '运费', COALESCE((SELECT SUM(COALESCE(V.应缴金额, 0) - COALESCE(V.保险费, 0))
                          FROM V_FreightBillInPact AS V WHERE V.PactPKID = P.PKID), 0),
        '保险费', COALESCE((SELECT SUM(V.保险费) FROM V_FreightBillInPact AS V WHERE V.PactPKID = P.PKID), 0),
        '回扣', COALESCE((SELECT SUM(V.付回扣) FROM V_FreightBillInPact AS V WHERE V.PactPKID = P.PKID), 0),
        '配货费', COALESCE((SELECT SUM(H.Jine) FROM YS_PactPeiHuo AS H WHERE H.PactPKID = P.PKID), 0),
        '落地费合计', COALESCE((SELECT SUM(F.PF_LuoDiFee) FROM YS_PactLuoDiFee AS F WHERE F.PF_PactPKID = P.PKID), 0))
    FROM YS_Pact AS P WHERE P.PKID = $1
$$;

-- Items every salary formula can use for one person over the period [p_start, p_end]:
--   借款      loans to deduct from the salary (FI_PersonJieKuan, JK_MinusSalary, by JK_JieKuanDate)
--   罚款      fines to deduct (FI_PersonPunish, PP_MinusSalary, by PP_PunishDate)
--   司机罚款  driver fines to deduct (SJ_DriverPunish, DP_MinusSalary, by DP_PunishDate)
--   报账扣款  salary deductions of the driver's expense reports settled in the period
--             (T_DriverAccountSalary.DAS_Salary, by SJ_DriverAccount.DA_JieSuanDate)
--   运输合同数 pacts (not void) that left in the period (起运时间) with the person as main or vice driver
--   司机工资  the driver's salary from those pacts: per pact DriverSalaryFomulaBehind over the pact's
--             items plus 主司机 / 副司机 (1 when the person is the pact's main / vice driver, else 0);
--             without that formula, the pacts' 平均司机工资
--   货运单数, 货运单运费, 货运单应缴金额: freight bills (not void) the person entered (职员PKID),
--             consigned in the period; 接送货单数: bills the person picked up or delivered (carDriverPKID)
--   天数      days in the period
CREATE OR REPLACE FUNCTION salary_person_vars(p_person bigint, p_start timestamp, p_end timestamp)
RETURNS jsonb
LANGUAGE plpgsql AS $$
DECLARE
    v_formula text;
    v_pact record;
    v_driver numeric := 0;
    v_pacts bigint := 0;
BEGIN
    SELECT NULLIF(btrim(G.DriverSalaryFomulaBehind), '') INTO v_formula
    FROM SYS_GlobalSet AS G ORDER BY G.PKID LIMIT 1;

    FOR v_pact IN
        SELECT P.PKID, P.平均司机工资, P.司机PKID = p_person AS is_main, P.副司机PKID = p_person AS is_vice
        FROM YS_Pact AS P
        WHERE COALESCE(P.回执单状态, '') <> '004'
          AND P.起运时间 BETWEEN p_start AND p_end
          AND (P.司机PKID = p_person OR P.副司机PKID = p_person)
    LOOP
        v_pacts := v_pacts + 1;
        IF v_formula IS NULL THEN
            v_driver := v_driver + COALESCE(v_pact.平均司机工资, 0);
        ELSE
            v_driver := v_driver + COALESCE(formula_value(v_formula,
                pact_formula_vars(v_pact.PKID)
                || jsonb_build_object('主司机', CASE WHEN v_pact.is_main THEN 1 ELSE 0 END,
                                      '副司机', CASE WHEN v_pact.is_vice THEN 1 ELSE 0 END)), 0);
        END IF;
    END LOOP;

    RETURN jsonb_build_object(
        '借款', COALESCE((SELECT SUM(J.JK_JieKuanMoney) FROM FI_PersonJieKuan AS J
                          WHERE J.JK_PersonPKID = p_person AND J.JK_MinusSalary
                            AND J.JK_JieKuanDate BETWEEN p_start AND p_end), 0),
        '罚款', COALESCE((SELECT SUM(F.PP_PunishMoney) FROM FI_PersonPunish AS F
                          WHERE F.PP_PersonPKID = p_person AND F.PP_MinusSalary
                            AND F.PP_PunishDate BETWEEN p_start AND p_end), 0),
        '司机罚款', COALESCE((SELECT SUM(D.DP_PunishMoney) FROM SJ_DriverPunish AS D
                              WHERE D.DP_DriverPKID = p_person AND D.DP_MinusSalary
                                AND D.DP_PunishDate BETWEEN p_start AND p_end), 0),
        '报账扣款', COALESCE((SELECT SUM(S.DAS_Salary) FROM T_DriverAccountSalary AS S
                              INNER JOIN SJ_DriverAccount AS A ON A.PKID = S.DAS_MainPKID
                              WHERE S.DAS_DriverPKID = p_person
                                AND A.DA_JieSuanDate BETWEEN p_start AND p_end), 0),
        '运输合同数', v_pacts,
        '司机工资', v_driver,
        '货运单数', (SELECT COUNT(*) FROM YS_FreightBill AS B
                     WHERE B.职员PKID = p_person AND COALESCE(B.数据状态, '') <> '作废'
                       AND B.托运日期 BETWEEN p_start AND p_end),
        '货运单运费', COALESCE((SELECT SUM(B.运费) FROM YS_FreightBill AS B
                                WHERE B.职员PKID = p_person AND COALESCE(B.数据状态, '') <> '作废'
                                  AND B.托运日期 BETWEEN p_start AND p_end), 0),
        '货运单应缴金额', COALESCE((SELECT SUM(B.应缴金额) FROM YS_FreightBill AS B
                                    WHERE B.职员PKID = p_person AND COALESCE(B.数据状态, '') <> '作废'
                                      AND B.托运日期 BETWEEN p_start AND p_end), 0),
        '接送货单数', (SELECT COUNT(*) FROM YS_FreightBill AS B
                       WHERE B.carDriverPKID = p_person AND COALESCE(B.数据状态, '') <> '作废'
                         AND B.托运日期 BETWEEN p_start AND p_end),
        '天数', CAST(p_end AS date) - CAST(p_start AS date) + 1);
END
$$;

-- Salary of each person in p_personids (comma list of JB_Person.PKID) for each salary item in use
-- (FI_SalaryProject, SP_DateState), for the period [p_start, p_end] (its month: p_start's 'yyyy-MM').
-- An item with a formula (SP_Formula, else SP_FormulaTwo) is computed from it, rounded to cents; its
-- formula may use the person's items above and the other salary items, written as [item PKID],
-- [SP_Code] or [SP_Name] (PKID first, then the items above, then code and name, when they clash).
-- Formulas are evaluated again until no value changes, so an item may use items listed after it;
-- items that use each other in a cycle are an error. An item without a formula is entered by hand:
-- its value is the one saved for the person and month (FI_Salary), else 0.
CREATE OR REPLACE FUNCTION salary_calculate(p_personids text, p_start timestamp, p_end timestamp)
RETURNS TABLE(person_pkid bigint, sp_pkid bigint, salary_value numeric)
LANGUAGE plpgsql AS $$
DECLARE
    v_month varchar := to_char(p_start, 'YYYY-MM');
    v_ids bigint[];
    v_formulas text[];
    v_names text[];
    v_codes text[];
    v_values numeric[];
    v_n integer;
    v_person bigint;
    v_person_vars jsonb;
    v_vars jsonb;
    v_new numeric;
    v_changed boolean;
    i integer;
BEGIN
    SELECT array_agg(SP.PKID ORDER BY SP.SP_ListOrder, SP.PKID),
           array_agg(COALESCE(NULLIF(btrim(SP.SP_Formula), ''), NULLIF(btrim(SP.SP_FormulaTwo), ''))
                     ORDER BY SP.SP_ListOrder, SP.PKID),
           array_agg(lower(btrim(SP.SP_Name)) ORDER BY SP.SP_ListOrder, SP.PKID),
           array_agg(lower(btrim(SP.SP_Code)) ORDER BY SP.SP_ListOrder, SP.PKID)
      INTO v_ids, v_formulas, v_names, v_codes
    FROM FI_SalaryProject AS SP WHERE SP.SP_DateState;
    v_n := COALESCE(array_length(v_ids, 1), 0);
    IF v_n = 0 THEN
        RETURN;
    END IF;

    FOR v_person IN
        SELECT PE.PKID FROM JB_Person AS PE
        WHERE PE.PKID IN (SELECT CAST(btrim(x) AS bigint)
                          FROM regexp_split_to_table(COALESCE(p_personids, ''), ',') AS x
                          WHERE btrim(x) ~ '^[0-9]+$')
        ORDER BY PE.PKID
    LOOP
        v_person_vars := salary_person_vars(v_person, p_start, p_end);
        v_values := ARRAY(SELECT COALESCE((SELECT SUM(S.SL_Jine) FROM FI_Salary AS S
                                           WHERE S.SL_PersonPKID = v_person AND S.SL_Month = v_month
                                             AND S.SL_SPPKID = u.id), 0)
                          FROM unnest(v_ids) WITH ORDINALITY AS u(id, ord) ORDER BY u.ord);
        FOR pass IN 1 .. v_n + 1 LOOP
            v_changed := false;
            FOR i IN 1 .. v_n LOOP
                CONTINUE WHEN v_formulas[i] IS NULL;
                SELECT COALESCE(jsonb_object_agg(k.key, k.value ORDER BY k.rank, k.j), '{}'::jsonb) INTO v_vars
                FROM (SELECT v_names[j] AS key, v_values[j] AS value, 1 AS rank, j
                      FROM generate_series(1, v_n) AS j WHERE v_names[j] <> ''
                      UNION ALL
                      SELECT v_codes[j], v_values[j], 2, j
                      FROM generate_series(1, v_n) AS j WHERE v_codes[j] <> '') AS k;
                v_vars := v_vars || v_person_vars;
                SELECT v_vars || COALESCE(jsonb_object_agg(CAST(v_ids[j] AS text), v_values[j]), '{}'::jsonb)
                  INTO v_vars
                FROM generate_series(1, v_n) AS j;
                v_new := round(COALESCE(formula_value(v_formulas[i], v_vars), 0), 2);
                IF v_new IS DISTINCT FROM v_values[i] THEN
                    v_values[i] := v_new;
                    v_changed := true;
                END IF;
            END LOOP;
            EXIT WHEN NOT v_changed;
            IF pass = v_n + 1 THEN
                RAISE EXCEPTION 'the formulas of the salary items use each other in a cycle';
            END IF;
        END LOOP;
        RETURN QUERY SELECT v_person, u.id, v_values[u.ord]
                     FROM unnest(v_ids) WITH ORDINALITY AS u(id, ord) ORDER BY u.ord;
    END LOOP;
END
$$;

-- SalaryDAO.GetByMonthAndCity (@month 'yyyy-MM', @cityId; 0 = every city): the month's salary sheet,
-- one row per person with FI_Salary rows in the month (and city): SL_PersonPKID = '<SL_CityID>_<person
-- PKID>', then one column per salary item in use, or with rows in the month, in SP_ListOrder, named
-- by the item's PKID ("12"), holding the person's amount (0 when none). Without rows, the single
-- row '0_0' with zeros (the caller drops it). One result set.
CREATE OR REPLACE FUNCTION P_GetMonthSalary(
    month varchar DEFAULT NULL,
    cityid bigint DEFAULT NULL)
RETURNS SETOF refcursor
LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
    v_month varchar := COALESCE(NULLIF(btrim(month), ''), to_char(localtimestamp, 'YYYY-MM'));
    v_city bigint := COALESCE(cityid, 0);
    v_inner text := '';
    v_outer text := '';
    v_item bigint;
BEGIN
    FOR v_item IN
        SELECT SP.PKID FROM FI_SalaryProject AS SP
        WHERE SP.SP_DateState
           OR EXISTS (SELECT 1 FROM FI_Salary AS S
                      WHERE S.SL_SPPKID = SP.PKID AND S.SL_Month = v_month
                        AND (v_city = 0 OR S.SL_CityID = v_city))
        ORDER BY SP.SP_ListOrder, SP.PKID
    LOOP
        v_inner := v_inner || format(', SUM(CASE WHEN S.SL_SPPKID = %s THEN S.SL_Jine END) AS %I',
                                     v_item, CAST(v_item AS text));
        v_outer := v_outer || format(', CAST(COALESCE(T.%1$I, 0) AS numeric(18,2)) AS %1$I',
                                     CAST(v_item AS text));
    END LOOP;
    OPEN c FOR EXECUTE
        'SELECT COALESCE(T.k, ''0_0'') AS "SL_PersonPKID"' || v_outer
        || ' FROM (SELECT 1) AS D LEFT JOIN ('
        || 'SELECT COALESCE(S.SL_CityID, 0) AS city, COALESCE(S.SL_PersonPKID, 0) AS person,'
        || ' CAST(COALESCE(S.SL_CityID, 0) AS varchar) || ''_'' || CAST(COALESCE(S.SL_PersonPKID, 0) AS varchar) AS k'
        || v_inner
        || ' FROM FI_Salary AS S WHERE S.SL_Month = $1 AND ($2 = 0 OR S.SL_CityID = $2)'
        || ' GROUP BY COALESCE(S.SL_CityID, 0), COALESCE(S.SL_PersonPKID, 0)) AS T ON true'
        || ' ORDER BY T.city, T.person'
        USING v_month, v_city;
    RETURN NEXT c;
END
$$;

-- SalaryDAO.Calculate (@personIds, @startDate = first day 00:00:00, @endDate = last day 23:59:59):
-- the computed salary of each person (salary_calculate), in the shape of P_GetMonthSalary's sheet:
-- SL_PersonPKID = '<PE_CityID>_<person PKID>', SL_PersonName, SL_DeptID, SL_DeptName, SL_CityID,
-- SL_CityName, SL_Month, then one column per salary item in use, named by its PKID. Nothing is
-- saved: the caller saves the sheet as FI_Salary rows. One result set.
CREATE OR REPLACE FUNCTION P_CalculateMonthSalary(
    personids varchar DEFAULT NULL,
    startdate timestamp DEFAULT NULL,
    enddate timestamp DEFAULT NULL)
RETURNS SETOF refcursor
LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
    v_start timestamp := COALESCE(startdate, date_trunc('month', localtimestamp));
    v_end timestamp := COALESCE(enddate, date_trunc('month', COALESCE(startdate, localtimestamp))
                                         + interval '1 month' - interval '1 second');
    v_cols text := '';
    v_item bigint;
BEGIN
    FOR v_item IN
        SELECT SP.PKID FROM FI_SalaryProject AS SP WHERE SP.SP_DateState
        ORDER BY SP.SP_ListOrder, SP.PKID
    LOOP
        v_cols := v_cols || format(
            ', CAST(COALESCE(SUM(CASE WHEN R.sp_pkid = %s THEN R.salary_value END), 0) AS numeric(18,2)) AS %I',
            v_item, CAST(v_item AS text));
    END LOOP;
    OPEN c FOR EXECUTE
        'SELECT CAST(COALESCE(PE.PE_CityID, 0) AS varchar) || ''_'' || CAST(PE.PKID AS varchar) AS "SL_PersonPKID",'
        || ' PE.PE_Name AS "SL_PersonName", PE.PE_DepartmentId AS "SL_DeptID", DE.DE_Name AS "SL_DeptName",'
        || ' PE.PE_CityID AS "SL_CityID", CI.CI_Name AS "SL_CityName", CAST($4 AS varchar) AS "SL_Month"'
        || v_cols
        || ' FROM salary_calculate($1, $2, $3) AS R'
        || ' INNER JOIN JB_Person AS PE ON PE.PKID = R.person_pkid'
        || ' LEFT JOIN JB_Department AS DE ON DE.PKID = PE.PE_DepartmentId'
        || ' LEFT JOIN JB_City AS CI ON CI.PKID = PE.PE_CityID'
        || ' GROUP BY PE.PKID, PE.PE_CityID, PE.PE_Name, PE.PE_DepartmentId, DE.DE_Name, CI.CI_Name'
        || ' ORDER BY PE.PKID'
        USING CAST(personids AS text), v_start, v_end, to_char(v_start, 'YYYY-MM');
    RETURN NEXT c;
END
$$;

------------------------------------------------------------------------------
-- P_UserAccount: cashiers' cash settlement (现金结账)
------------------------------------------------------------------------------
-- For each cashier (p_username; when NULL or '', every login with cash bills or settlements; logins
-- are compared ignoring case, as under SQL Server's case-insensitive collation): the
-- period runs from the end of the cashier's last settlement (CB_UserAccount with UA_IsLastTime,
-- else 1900-01-01) up to p_end. Rows: one per cash-bill type (FI_CashBill.CB_InOutType, the account
-- item CB_UserAccountProject.UAP_PKID; '001' = opening balance) with the sum of the cashier's
-- (CB_CreateMan) bills with CB_EventDate from the start up to (not including) p_end, and the row
-- '100' (cash balance): the last settlement's '100' amount plus the items, those whose UAP_InOrOut
-- is '支出' subtracted.
-- Each row also carries the cashier's person, city (JB_Person via U_用户表, else the last settlement's
-- city) and the period.
CREATE OR REPLACE FUNCTION user_account_rows(p_username varchar, p_end timestamp)
RETURNS TABLE("UserName" varchar, "PE_Name" varchar, "PE_CityID" bigint, "CI_Name" varchar,
              "StartDateTime" timestamp, "EndDateTime" timestamp, "LastBalance" numeric,
              "UAP_PKID" varchar, "UAP_Name" varchar, "UAP_InOrOut" varchar, "Jine" numeric)
LANGUAGE sql STABLE AS $$
    WITH args AS (
        SELECT NULLIF(btrim($1), '') AS login, COALESCE($2, localtimestamp) AS end_time
    ), users AS (
        SELECT MIN(X.login) AS login
        FROM (SELECT A.login FROM args AS A WHERE A.login IS NOT NULL
              UNION
              SELECT CB.CB_CreateMan FROM FI_CashBill AS CB, args AS A
              WHERE A.login IS NULL AND CB.CB_CreateMan IS NOT NULL
              UNION
              SELECT UA.UA_UserName FROM CB_UserAccount AS UA, args AS A
              WHERE A.login IS NULL AND UA.UA_UserName IS NOT NULL) AS X
        GROUP BY lower(X.login)
    ), period AS (
        SELECT U.login,
               COALESCE(L.UA_EndDateTime, TIMESTAMP '1900-01-01') AS start_time,
               A.end_time,
               COALESCE((SELECT SUM(D.UAD_Jine) FROM CB_UserAccountDetail AS D
                         WHERE D.UAD_MainPKID = L.UA_PKID AND D.UAD_ProjectID = '100'), 0) AS last_balance,
               COALESCE(PE.PE_CityID, L.UA_CityId) AS city_id,
               PE.PE_Name
        FROM users AS U
        CROSS JOIN args AS A
        LEFT JOIN LATERAL (SELECT UA.UA_PKID, UA.UA_EndDateTime, UA.UA_CityId FROM CB_UserAccount AS UA
                           WHERE lower(UA.UA_UserName) = lower(U.login) AND UA.UA_IsLastTime
                           ORDER BY UA.UA_EndDateTime DESC, UA.UA_PKID DESC LIMIT 1) AS L ON true
        LEFT JOIN LATERAL (SELECT P.PE_Name, P.PE_CityID FROM U_用户表 AS UU
                           INNER JOIN JB_Person AS P ON P.PKID = UU.U_EmployeeID
                           WHERE lower(UU.登陆ID) = lower(U.login)
                           ORDER BY UU.PKID LIMIT 1) AS PE ON true
    ), items AS (
        SELECT PR.login, CAST(CB.CB_InOutType AS varchar) AS uap_pkid,
               CAST(COALESCE(UAP.UAP_Name, CB.CB_InOutType) AS varchar) AS uap_name,
               CAST(UAP.UAP_InOrOut AS varchar) AS uap_inorout,
               SUM(COALESCE(CB.CB_Jine, 0)) AS jine
        FROM period AS PR
        INNER JOIN FI_CashBill AS CB ON lower(CB.CB_CreateMan) = lower(PR.login)
              AND CB.CB_EventDate >= PR.start_time AND CB.CB_EventDate < PR.end_time
        LEFT JOIN CB_UserAccountProject AS UAP ON UAP.UAP_PKID = CB.CB_InOutType
        WHERE COALESCE(CB.CB_InOutType, '') <> '100'
        GROUP BY PR.login, CB.CB_InOutType, UAP.UAP_Name, UAP.UAP_InOrOut
    ), all_rows AS (
        SELECT I.login, I.uap_pkid, I.uap_name, I.uap_inorout, I.jine FROM items AS I
        UNION ALL
        SELECT PR.login, CAST('100' AS varchar),
               CAST((SELECT UAP.UAP_Name FROM CB_UserAccountProject AS UAP WHERE UAP.UAP_PKID = '100') AS varchar),
               CAST(NULL AS varchar),
               PR.last_balance + COALESCE((SELECT SUM(CASE WHEN I.uap_inorout = '支出' THEN -I.jine ELSE I.jine END)
                                           FROM items AS I WHERE I.login = PR.login), 0)
        FROM period AS PR
    )
    SELECT CAST(PR.login AS varchar), CAST(PR.PE_Name AS varchar), PR.city_id, CAST(CI.CI_Name AS varchar),
           PR.start_time, PR.end_time, PR.last_balance,
           R.uap_pkid, R.uap_name, R.uap_inorout, R.jine
    FROM all_rows AS R
    INNER JOIN period AS PR ON PR.login = R.login
    LEFT JOIN JB_City AS CI ON CI.PKID = PR.city_id
    ORDER BY PR.login, R.uap_pkid
$$;

-- UserAccountDAO.GenUserAccount (@UserName, NULL = every cashier; @endDate = now). Three result sets:
--   0: one row per cashier, shaped like CB_UserAccount: UA_UserName, UA_CityId, CI_Name, PE_Name,
--      UA_StartDateTime, UA_EndDateTime, LastBalance (last settlement's cash), Balance (cash now);
--   1: the settlement lines to save as CB_UserAccountDetail, shaped like GetUADetail: UAP_PKID, Jine,
--      UserName, UAP_InOrOut, UAP_Name, UAP_Remark;
--   2: the same lines with the cashier's person and city: UserName, PE_Name, PE_CityID, CI_Name,
--      UAP_PKID, UAP_Name, UAP_InOrOut, Jine (UserAccountMgr.FindCurrenCash keeps UAP_PKID '100').
CREATE OR REPLACE FUNCTION P_UserAccount(
    username varchar DEFAULT NULL,
    enddate timestamp DEFAULT NULL)
RETURNS SETOF refcursor
LANGUAGE plpgsql AS $$
DECLARE
    c0 refcursor;
    c1 refcursor;
    c2 refcursor;
    v_user varchar := username;
    v_end timestamp := COALESCE(enddate, localtimestamp);
BEGIN
    OPEN c0 FOR
        SELECT R."UserName" AS "UA_UserName", R."PE_CityID" AS "UA_CityId", R."CI_Name", R."PE_Name",
               R."StartDateTime" AS "UA_StartDateTime", R."EndDateTime" AS "UA_EndDateTime",
               R."LastBalance", SUM(CASE WHEN R."UAP_PKID" = '100' THEN R."Jine" END) AS "Balance"
        FROM user_account_rows(v_user, v_end) AS R
        GROUP BY R."UserName", R."PE_CityID", R."CI_Name", R."PE_Name", R."StartDateTime",
                 R."EndDateTime", R."LastBalance"
        ORDER BY R."UserName";
    RETURN NEXT c0;
    OPEN c1 FOR
        SELECT R."UAP_PKID", R."Jine", R."UserName", R."UAP_InOrOut", R."UAP_Name",
               CAST(NULL AS varchar) AS "UAP_Remark"
        FROM user_account_rows(v_user, v_end) AS R;
    RETURN NEXT c1;
    OPEN c2 FOR
        SELECT R."UserName", R."PE_Name", R."PE_CityID", R."CI_Name",
               R."UAP_PKID", R."UAP_Name", R."UAP_InOrOut", R."Jine"
        FROM user_account_rows(v_user, v_end) AS R;
    RETURN NEXT c2;
END
$$;
