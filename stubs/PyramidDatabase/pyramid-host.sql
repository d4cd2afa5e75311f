-- STAND-IN for the Pyramid accounting program's own database objects.
--
-- In production Pyramid (on SQL Server) owns its invoice tables and the procedures
-- dbo.STIGetSalesAndReturnInvoices, dbo.STIGetInfo and dbo.STIGetInfoAcc that this project calls
-- (STITransactionService.GetSaleAndReturnInvoices / GetInvoiceDetailById). None of that ships with
-- the project; this script makes a small PostgreSQL imitation of it in schema dbo of welledex_pyramid:
--   * accounting invoices   dbo."AccInvoice" / dbo."AccInvoiceItem"
--     InvoiceType 5 sale, 6 return of sale, 9 wholesale sale, 10 wholesale return,
--                 7 retail sale, 8 retail return                       (ids 1001..1012)
--   * pharmacy (drug) invoices dbo."DrugInvoice" / dbo."DrugInvoiceItem"
--     Kind 0 sale, 1 return                                            (ids 5001..5005)
--   * the three functions, called by Npgsql 4.1 (CommandType.StoredProcedure) as
--       SELECT * FROM dbo.STIGetSalesAndReturnInvoices("FromDate" => $1, "ToDate" => $2, "Type" => $3)
--       SELECT * FROM dbo.STIGetInfo("FactorId" => $1)      /  dbo.STIGetInfoAcc("FactorId" => $1)
--     The names are unquoted, so PostgreSQL folds them to lower case (dbo.stigetinfo ...), the same
--     folding it applies to the command text the program sends.
--   * dbo.STIQueueInvoices("Kind"): what Pyramid itself does when it queues invoices for sending
--     (inserts public."STITransactions" rows); for tests and tries (db/setup.sh --seed).
--
-- A PostgreSQL function returns one result set: STIGetInfo/STIGetInfoAcc return the invoice header only
-- (columns named as InvoiceHeaderDtoModel's properties); the C# NextResult() is then false and the
-- invoice's Bodys and Payments stay empty.
--
-- Re-applied cleanly on every run of db/setup.sh: the whole dbo schema is dropped and made again.
-- Apply it as the role the program connects with (welledex), after
-- src/Welledex.FinancialTools.Modules.Pyramid/Database/pyramid.sql (STIQueueInvoices writes public."STITransactions").

DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;

------------------------------------------------------------------------------------------------------
-- Dates. The desktop form (FrmSaleAndReturnInvoices) sends Jalali dates 'yyyy/MM/dd' (e.g. '1403/02/01');
-- Pyramid answers with Gregorian 'yyyy/MM/dd' (the program converts them to Jalali for display).
------------------------------------------------------------------------------------------------------

-- Jalali (Solar Hijri) year/month/day -> Gregorian date, arithmetic 33-year cycle; agrees with .NET's
-- PersianCalendar for years 1300..1472 (checked day by day for Gregorian 1921..2093).
CREATE FUNCTION dbo.jalali_to_date(jy integer, jm integer, jd integer)
RETURNS date
LANGUAGE sql IMMUTABLE STRICT
AS $$
    SELECT date '2024-03-20'   -- 1403/01/01
         + ( (365 * (jy + 1595) + ((jy + 1595) / 33) * 8 + (((jy + 1595) % 33) + 3) / 4
              + jd + CASE WHEN jm < 7 THEN (jm - 1) * 31 ELSE (jm - 7) * 30 + 186 END)
           - (365 * (1403 + 1595) + ((1403 + 1595) / 33) * 8 + (((1403 + 1595) % 33) + 3) / 4
              + 1) )
$$;

-- A date parameter as the program passes it: 'yyyy/MM/dd' (or yyyy-MM-dd, yyyy/M/d), Persian or ASCII
-- digits; a year below 1700 is Jalali, otherwise Gregorian. NULL or '' -> NULL (no bound).
CREATE FUNCTION dbo.sti_parse_date(value text)
RETURNS date
LANGUAGE plpgsql IMMUTABLE
AS $$
DECLARE
    parts text[];
    y integer; m integer; d integer;
BEGIN
    IF value IS NULL OR btrim(value) = '' THEN
        RETURN NULL;
    END IF;
    value := translate(btrim(value), '۰۱۲۳۴۵۶۷۸۹٠١٢٣٤٥٦٧٨٩-', '01234567890123456789/');
    parts := string_to_array(split_part(value, ' ', 1), '/');
    IF array_length(parts, 1) <> 3 THEN
        RAISE EXCEPTION 'Invalid date "%": expected yyyy/MM/dd', value;
    END IF;
    y := parts[1]::integer; m := parts[2]::integer; d := parts[3]::integer;
    IF y < 1700 THEN
        RETURN dbo.jalali_to_date(y, m, d);
    END IF;
    RETURN make_date(y, m, d);
END
$$;

------------------------------------------------------------------------------------------------------
-- Accounting invoices
------------------------------------------------------------------------------------------------------
CREATE TABLE dbo."AccInvoice" (
    "InvoiceId"            bigint       PRIMARY KEY,
    "InvoiceNo"            varchar(20)  NOT NULL,
    "InvoiceType"          smallint     NOT NULL,   -- 5 sale, 6 return, 9 wholesale, 10 wholesale return, 7 retail, 8 retail return
    "InvoiceDate"          timestamp    NOT NULL,
    "CreatedOn"            timestamp    NOT NULL,
    "Description"          text,
    "Warehouse"            text,
    "Customer"             text,
    "CustomerType"         smallint     NOT NULL DEFAULT 1,  -- Tob: 1 natural person, 2 legal person
    "CustomerNationalId"   varchar(20),
    "CustomerEconomicCode" varchar(20),
    "CustomerPostalCode"   varchar(20),
    "StoreCode"            text,
    "RefInvoiceId"         bigint       REFERENCES dbo."AccInvoice" ("InvoiceId")  -- the sale a return refers to
);

CREATE TABLE dbo."AccInvoiceItem" (
    "InvoiceId"  bigint        NOT NULL REFERENCES dbo."AccInvoice" ("InvoiceId"),
    "Row"        integer       NOT NULL,
    "ServiceId"  varchar(13)   NOT NULL,   -- Sstid
    "Title"      text          NOT NULL,   -- Sstt
    "UnitCode"   varchar(10)   NOT NULL,   -- Mu
    "Quantity"   numeric(18,4) NOT NULL,
    "UnitPrice"  numeric(18,0) NOT NULL,   -- Fee (Rial)
    "Discount"   numeric(18,0) NOT NULL DEFAULT 0,
    "VatRate"    numeric(5,2)  NOT NULL DEFAULT 10,
    PRIMARY KEY ("InvoiceId", "Row")
);

------------------------------------------------------------------------------------------------------
-- Pharmacy (drug) invoices
------------------------------------------------------------------------------------------------------
CREATE TABLE dbo."DrugInvoice" (
    "InvoiceId"         bigint      PRIMARY KEY,
    "InvoiceNo"         varchar(20) NOT NULL,
    "Kind"              smallint    NOT NULL,   -- 0 sale, 1 return
    "InvoiceDate"       timestamp   NOT NULL,
    "CreatedOn"         timestamp   NOT NULL,
    "Patient"           text,
    "PatientNationalId" varchar(20),
    "Insurance"         text,
    "Description"       text,
    "RefInvoiceId"      bigint      REFERENCES dbo."DrugInvoice" ("InvoiceId")
);

CREATE TABLE dbo."DrugInvoiceItem" (
    "InvoiceId"      bigint        NOT NULL REFERENCES dbo."DrugInvoice" ("InvoiceId"),
    "Row"            integer       NOT NULL,
    "DrugCode"       varchar(13)   NOT NULL,
    "Title"          text          NOT NULL,
    "Quantity"       numeric(18,4) NOT NULL,
    "UnitPrice"      numeric(18,0) NOT NULL,
    "InsuranceShare" numeric(18,0) NOT NULL DEFAULT 0,
    "Discount"       numeric(18,0) NOT NULL DEFAULT 0,
    "VatRate"        numeric(5,2)  NOT NULL DEFAULT 0,    -- medicines are VAT exempt
    PRIMARY KEY ("InvoiceId", "Row")
);

------------------------------------------------------------------------------------------------------
-- Data. Times are midday, so no time-zone shift moves an invoice to another day.
-- 1011, 1012 and 5005 are dated on the day the script is applied (the form opens on today's date).
------------------------------------------------------------------------------------------------------
INSERT INTO dbo."AccInvoice" ("InvoiceId", "InvoiceNo", "InvoiceType", "InvoiceDate", "CreatedOn", "Description",
                              "Warehouse", "Customer", "CustomerType", "CustomerNationalId", "CustomerEconomicCode",
                              "CustomerPostalCode", "StoreCode", "RefInvoiceId")
VALUES
 (1001, '1001', 5,  '2024-04-20 10:30', '2024-04-20 10:35', 'فروش نقدی',          'انبار مرکزی', 'علی رضایی',        1, '0012345678', '0012345678', '1234567890', 'ST01', NULL),
 (1002, '1002', 5,  '2024-04-21 11:00', '2024-04-21 11:05', 'فروش اعتباری',       'انبار مرکزی', 'شرکت آلفا',        2, '10101234567', '14001234567', '1234567891', 'ST01', NULL),
 (1003, '1003', 6,  '2024-04-25 12:00', '2024-04-25 12:10', 'برگشت از فاکتور 1001', 'انبار مرکزی', 'علی رضایی',        1, '0012345678', '0012345678', '1234567890', 'ST01', 1001),
 (1004, '1004', 9,  '2024-05-15 09:30', '2024-05-15 09:40', 'فروش عمده',          'انبار شماره 2', 'بازرگانی بتا',    2, '10107654321', '14007654321', '1234567892', 'ST02', NULL),
 (1005, '1005', 10, '2024-05-18 13:00', '2024-05-18 13:05', 'برگشت از فاکتور 1004', 'انبار شماره 2', 'بازرگانی بتا',    2, '10107654321', '14007654321', '1234567892', 'ST02', 1004),
 (1006, '1006', 7,  '2024-06-10 10:00', '2024-06-10 10:02', 'فروش خرده',          'فروشگاه',      'مریم احمدی',       1, '0023456789', '0023456789', '1234567893', 'ST03', NULL),
 (1007, '1007', 8,  '2024-06-12 14:00', '2024-06-12 14:01', 'برگشت از فاکتور 1006', 'فروشگاه',      'مریم احمدی',       1, '0023456789', '0023456789', '1234567893', 'ST03', 1006),
 (1008, '1008', 5,  '2024-09-22 11:30', '2024-09-22 11:31', 'فروش نقدی',          'انبار مرکزی', 'حسین کریمی',       1, '0034567890', '0034567890', '1234567894', 'ST01', NULL),
 (1009, '1009', 9,  '2024-09-23 12:30', '2024-09-23 12:32', 'فروش عمده',          'انبار شماره 2', 'شرکت آلفا',        2, '10101234567', '14001234567', '1234567891', 'ST02', NULL),
 (1010, '1010', 7,  '2024-09-23 13:00', '2024-09-23 13:01', 'فروش خرده',          'فروشگاه',      'زهرا موسوی',       1, '0045678901', '0045678901', '1234567895', 'ST03', NULL),
 (1011, '1011', 5,  current_date + time '11:00', current_date + time '11:05', 'فروش نقدی امروز', 'انبار مرکزی', 'علی رضایی', 1, '0012345678', '0012345678', '1234567890', 'ST01', NULL),
 (1012, '1012', 6,  current_date + time '12:00', current_date + time '12:05', 'برگشت از فاکتور 1011', 'انبار مرکزی', 'علی رضایی', 1, '0012345678', '0012345678', '1234567890', 'ST01', 1011);

INSERT INTO dbo."AccInvoiceItem" ("InvoiceId", "Row", "ServiceId", "Title", "UnitCode", "Quantity", "UnitPrice", "Discount", "VatRate")
VALUES
 (1001, 1, '2720000114542', 'دفتر 100 برگ',       '1627', 10, 250000,     0, 10),
 (1001, 2, '2720000114559', 'خودکار آبی',         '1627', 20,  80000, 100000, 10),
 (1002, 1, '2720000114566', 'کاغذ A4 بسته 500',   '1627', 50, 1800000,    0, 10),
 (1003, 1, '2720000114542', 'دفتر 100 برگ',       '1627',  2, 250000,     0, 10),
 (1004, 1, '2720000114566', 'کاغذ A4 بسته 500',   '1627', 200, 1700000, 2000000, 10),
 (1004, 2, '2720000114573', 'پوشه پلاستیکی',      '1627', 500,  30000,    0, 10),
 (1005, 1, '2720000114573', 'پوشه پلاستیکی',      '1627', 50,   30000,    0, 10),
 (1006, 1, '2720000114559', 'خودکار آبی',         '1627',  3,  80000,     0, 10),
 (1007, 1, '2720000114559', 'خودکار آبی',         '1627',  1,  80000,     0, 10),
 (1008, 1, '2720000114580', 'ماشین حساب',         '1627',  1, 4500000,    0, 10),
 (1008, 2, '2720000114542', 'دفتر 100 برگ',       '1627',  4, 250000,     0, 10),
 (1009, 1, '2720000114566', 'کاغذ A4 بسته 500',   '1627', 100, 1750000,   0, 10),
 (1010, 1, '2720000114597', 'مداد مشکی',          '1627', 12,  20000,     0, 10),
 (1011, 1, '2720000114542', 'دفتر 100 برگ',       '1627',  5, 250000,     0, 10),
 (1011, 2, '2720000114580', 'ماشین حساب',         '1627',  1, 4500000, 500000, 10),
 (1012, 1, '2720000114542', 'دفتر 100 برگ',       '1627',  1, 250000,     0, 10);

INSERT INTO dbo."DrugInvoice" ("InvoiceId", "InvoiceNo", "Kind", "InvoiceDate", "CreatedOn", "Patient", "PatientNationalId",
                               "Insurance", "Description", "RefInvoiceId")
VALUES
 (5001, '5001', 0, '2024-04-20 12:00', '2024-04-20 12:01', 'رضا محمدی',   '0056789012', 'تامین اجتماعی', 'نسخه 7001', NULL),
 (5002, '5002', 0, '2024-05-15 12:15', '2024-05-15 12:16', 'سارا نوری',   '0067890123', 'سلامت',        'نسخه 7002', NULL),
 (5003, '5003', 1, '2024-05-16 11:45', '2024-05-16 11:46', 'سارا نوری',   '0067890123', 'سلامت',        'برگشت نسخه 7002', 5002),
 (5004, '5004', 0, '2024-09-22 12:30', '2024-09-22 12:31', 'امیر حسینی', '0078901234', 'آزاد',         'فروش آزاد', NULL),
 (5005, '5005', 0, current_date + time '12:00', current_date + time '12:01', 'رضا محمدی', '0056789012', 'تامین اجتماعی', 'نسخه امروز', NULL);

INSERT INTO dbo."DrugInvoiceItem" ("InvoiceId", "Row", "DrugCode", "Title", "Quantity", "UnitPrice", "InsuranceShare", "Discount", "VatRate")
VALUES
 (5001, 1, '6260001234567', 'استامینوفن 500 قرص',   30,  12000, 252000, 0, 0),
 (5001, 2, '6260001234574', 'آموکسی سیلین 500',     20,  35000, 490000, 0, 0),
 (5002, 1, '6260001234581', 'شربت دیفن هیدرامین',    2, 145000, 145000, 0, 0),
 (5003, 1, '6260001234581', 'شربت دیفن هیدرامین',    1, 145000,  72500, 0, 0),
 (5004, 1, '6260001234598', 'ویتامین D3 50000',      4,  90000,      0, 0, 0),
 (5004, 2, '6260001234604', 'کرم مرطوب کننده',       1, 380000,      0, 20000, 9),
 (5005, 1, '6260001234567', 'استامینوفن 500 قرص',   20,  12000, 168000, 0, 0);

------------------------------------------------------------------------------------------------------
-- Totals and headers of both kinds
------------------------------------------------------------------------------------------------------
CREATE VIEW dbo."STIInvoiceTotals" AS
SELECT i."InvoiceId",
       'acc'::text                                                  AS "Source",
       round(sum(i."Quantity" * i."UnitPrice"), 0)                 AS "Tprdis",
       sum(i."Discount")                                            AS "Tdis",
       round(sum(i."Quantity" * i."UnitPrice" - i."Discount"), 0)   AS "Tadis",
       sum(round((i."Quantity" * i."UnitPrice" - i."Discount") * i."VatRate" / 100, 0)) AS "Tvam"
FROM dbo."AccInvoiceItem" i
GROUP BY i."InvoiceId"
UNION ALL
SELECT i."InvoiceId",
       'drug'::text,
       round(sum(i."Quantity" * i."UnitPrice"), 0),
       sum(i."Discount"),
       round(sum(i."Quantity" * i."UnitPrice" - i."Discount"), 0),
       sum(round((i."Quantity" * i."UnitPrice" - i."Discount") * i."VatRate" / 100, 0))
FROM dbo."DrugInvoiceItem" i
GROUP BY i."InvoiceId";

-- One row per invoice of either kind, shaped like InvoiceHeaderDtoModel.
CREATE VIEW dbo."STIInvoiceHeader" AS
WITH h AS (
    SELECT a."InvoiceId", 'acc'::text AS "Source", a."InvoiceNo", a."InvoiceDate",
           a."CustomerType" AS "Tob", a."CustomerNationalId" AS "Bid", a."CustomerEconomicCode" AS "Tinb",
           a."CustomerPostalCode" AS "Bpc"
    FROM dbo."AccInvoice" a
    UNION ALL
    SELECT d."InvoiceId", 'drug', d."InvoiceNo", d."InvoiceDate",
           1::smallint, d."PatientNationalId", d."PatientNationalId", NULL
    FROM dbo."DrugInvoice" d
)
SELECT h."InvoiceId",
       h."Source",
       NULL::text                                                             AS "Taxid",
       (extract(epoch FROM h."InvoiceDate") * 1000)::bigint                   AS "Indatim",
       (extract(epoch FROM h."InvoiceDate") * 1000)::bigint                   AS "Indati2m",
       1::integer                                                             AS "Inty",
       lpad(h."InvoiceNo", 10, '0')::text                                     AS "Inno",
       NULL::text                                                             AS "Irtaxid",
       1::integer                                                             AS "Inp",
       1::integer                                                             AS "Ins",
       '14003778990'::text                                                    AS "Tins",
       h."Tob"::smallint                                                      AS "Tob",
       h."Bid"::text                                                          AS "Bid",
       h."Tinb"::text                                                         AS "Tinb",
       NULL::text                                                             AS "Sbc",
       h."Bpc"::text                                                          AS "Bpc",
       NULL::text                                                             AS "Bbc",
       NULL::integer                                                          AS "Ft",
       NULL::text                                                             AS "Bpn",
       NULL::text                                                             AS "Scln",
       NULL::text                                                             AS "Scc",
       NULL::text                                                             AS "Crn",
       NULL::text                                                             AS "Billid",
       t."Tprdis"::numeric                                                    AS "Tprdis",
       t."Tdis"::numeric                                                      AS "Tdis",
       t."Tadis"::numeric                                                     AS "Tadis",
       t."Tvam"::numeric                                                      AS "Tvam",
       0::numeric                                                             AS "Todam",
       (t."Tadis" + t."Tvam")::numeric                                        AS "Tbill",
       1::integer                                                             AS "Setm",
       (t."Tadis" + t."Tvam")::numeric                                        AS "Cap",
       0::numeric                                                             AS "Insp",
       NULL::numeric                                                          AS "Tvop",
       NULL::numeric                                                          AS "Tax17",
       NULL::text                                                             AS "Cdcn",
       NULL::integer                                                          AS "Cdcd",
       NULL::numeric                                                          AS "Tonw",
       NULL::numeric                                                          AS "Torv",
       NULL::numeric                                                          AS "Tocv"
FROM h
JOIN dbo."STIInvoiceTotals" t ON t."InvoiceId" = h."InvoiceId" AND t."Source" = h."Source";

------------------------------------------------------------------------------------------------------
-- dbo.STIGetSalesAndReturnInvoices("FromDate" text, "ToDate" text, "Type" integer)
-- Accounting sale and return invoices whose InvoiceDate lies in [FromDate, ToDate] (whole days).
-- "Type" as FrmSaleAndReturnInvoices sends it: 0 sales (5) and returns (6), 1 wholesale (9, 10),
-- 7 retail (7, 8); any other value: all accounting invoices.
-- Columns as SaleAndReturnInvoiceDtoModel; CreatedOn and InvoiceDate Gregorian 'yyyy/MM/dd'.
------------------------------------------------------------------------------------------------------
CREATE FUNCTION dbo.STIGetSalesAndReturnInvoices("FromDate" text, "ToDate" text, "Type" integer)
RETURNS TABLE ("InvoiceId" bigint, "InvoiceNo" text, "InvoiceType" text, "InvoiceTypeStr" text,
               "InvoiceAmount" numeric, "CreatedOn" text, "InvoiceDate" text, "Description" text,
               "warehouse" text, "customer" text, "store_code" text)
LANGUAGE sql STABLE
AS $$
    SELECT a."InvoiceId",
           a."InvoiceNo"::text,
           a."InvoiceType"::text,
           CASE a."InvoiceType"
                WHEN 5 THEN 'فروش'
                WHEN 6 THEN 'برگشت از فروش'
                WHEN 9 THEN 'فروش عمده'
                WHEN 10 THEN 'برگشت از فروش عمده'
                WHEN 7 THEN 'فروش خرده'
                WHEN 8 THEN 'برگشت از فروش خرده'
                ELSE '' END,
           round(t."Tadis" + t."Tvam", 0),
           to_char(a."CreatedOn", 'YYYY/MM/DD'),
           to_char(a."InvoiceDate", 'YYYY/MM/DD'),
           a."Description",
           a."Warehouse",
           a."Customer",
           a."StoreCode"
    FROM dbo."AccInvoice" a
    JOIN dbo."STIInvoiceTotals" t ON t."InvoiceId" = a."InvoiceId" AND t."Source" = 'acc'
    WHERE (dbo.sti_parse_date($1) IS NULL OR a."InvoiceDate"::date >= dbo.sti_parse_date($1))
      AND (dbo.sti_parse_date($2) IS NULL OR a."InvoiceDate"::date <= dbo.sti_parse_date($2))
      AND (CASE $3
                WHEN 0 THEN a."InvoiceType" IN (5, 6)
                WHEN 1 THEN a."InvoiceType" IN (9, 10)
                WHEN 7 THEN a."InvoiceType" IN (7, 8)
                ELSE true END)
    ORDER BY a."InvoiceDate", a."InvoiceId"
$$;

------------------------------------------------------------------------------------------------------
-- dbo.STIGetInfo("FactorId" bigint): header of a pharmacy invoice (STITransactions.Type 0 and 1);
-- dbo.STIGetInfoAcc("FactorId" bigint): header of an accounting invoice (other types).
-- Ids of the two kinds do not overlap; each function falls back to the other kind, because the program
-- queues accounting returns with Type 0 (ToDtoHelper maps every non-sale InvoiceType to "0").
-- No row when the id is unknown.
------------------------------------------------------------------------------------------------------
CREATE TYPE dbo."STIInvoiceHeaderRow" AS (
    "Taxid" text, "Indatim" bigint, "Indati2m" bigint, "Inty" integer, "Inno" text, "Irtaxid" text,
    "Inp" integer, "Ins" integer, "Tins" text, "Tob" smallint, "Bid" text, "Tinb" text, "Sbc" text,
    "Bpc" text, "Bbc" text, "Ft" integer, "Bpn" text, "Scln" text, "Scc" text, "Crn" text,
    "Billid" text, "Tprdis" numeric, "Tdis" numeric, "Tadis" numeric, "Tvam" numeric,
    "Todam" numeric, "Tbill" numeric, "Setm" integer, "Cap" numeric, "Insp" numeric,
    "Tvop" numeric, "Tax17" numeric, "Cdcn" text, "Cdcd" integer, "Tonw" numeric,
    "Torv" numeric, "Tocv" numeric);

CREATE FUNCTION dbo.sti_get_header(factor_id bigint, preferred text)
RETURNS SETOF dbo."STIInvoiceHeaderRow"
LANGUAGE sql STABLE
AS $$
    SELECT h."Taxid", h."Indatim", h."Indati2m", h."Inty", h."Inno", h."Irtaxid", h."Inp", h."Ins", h."Tins",
           h."Tob", h."Bid", h."Tinb", h."Sbc", h."Bpc", h."Bbc", h."Ft", h."Bpn", h."Scln", h."Scc", h."Crn",
           h."Billid", h."Tprdis", h."Tdis", h."Tadis", h."Tvam", h."Todam", h."Tbill", h."Setm", h."Cap",
           h."Insp", h."Tvop", h."Tax17", h."Cdcn", h."Cdcd", h."Tonw", h."Torv", h."Tocv"
    FROM dbo."STIInvoiceHeader" h
    WHERE h."InvoiceId" = $1
    ORDER BY (h."Source" = $2) DESC
    LIMIT 1
$$;

CREATE FUNCTION dbo.STIGetInfo("FactorId" bigint)
RETURNS SETOF dbo."STIInvoiceHeaderRow"
LANGUAGE sql STABLE
AS $$ SELECT * FROM dbo.sti_get_header($1, 'drug') $$;

CREATE FUNCTION dbo.STIGetInfoAcc("FactorId" bigint)
RETURNS SETOF dbo."STIInvoiceHeaderRow"
LANGUAGE sql STABLE
AS $$ SELECT * FROM dbo.sti_get_header($1, 'acc') $$;

------------------------------------------------------------------------------------------------------
-- dbo.STIQueueInvoices("Kind" text): queue stand-in invoices in public."STITransactions" (Status 0),
-- as Pyramid does for its pharmacy invoices and as CreateSTITransactionsRenderProcess does for the
-- accounting invoices picked in the form. "Kind": 'drug' (Type 0 sale, 1 return), 'acc' (Type 5 for
-- InvoiceType 5/9/7, else 0, as the program's ToDtoHelper gives), 'all'. Invoices already queued are
-- skipped. Returns the number of rows added.
------------------------------------------------------------------------------------------------------
CREATE FUNCTION dbo.STIQueueInvoices("Kind" text DEFAULT 'drug')
RETURNS integer
LANGUAGE plpgsql
AS $$
DECLARE
    added integer;
BEGIN
    INSERT INTO public."STITransactions" ("Id", "InvoiceId", "Type", "Status", "CreatedOn")
    SELECT gen_random_uuid(), q.id, q.type, 0, localtimestamp
    FROM (
        SELECT d."InvoiceId" AS id, d."Kind"::smallint AS type, d."InvoiceDate" AS dt
        FROM dbo."DrugInvoice" d
        WHERE $1 IN ('drug', 'all')
        UNION ALL
        SELECT a."InvoiceId", CASE WHEN a."InvoiceType" IN (5, 9, 7) THEN 5 ELSE 0 END::smallint, a."InvoiceDate"
        FROM dbo."AccInvoice" a
        WHERE $1 IN ('acc', 'all')
    ) q
    WHERE NOT EXISTS (SELECT 1 FROM public."STITransactions" s WHERE s."InvoiceId" = q.id)
    ORDER BY q.dt, q.id;
    GET DIAGNOSTICS added = ROW_COUNT;
    RETURN added;
END
$$;
