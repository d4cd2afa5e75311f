-- Pyramid database (welledex_pyramid): the project's own tables, one per entity in
-- src/Welledex.FinancialTools.Modules.Pyramid/Entities
-- (DbSets STITransactions and GeneralSettings of PyramidDbContext).
-- Names and columns as EF Core 3.1 + Npgsql 4.1 map them (quoted, exact case, schema public):
-- Guid -> uuid, DateTime -> timestamp, DateTime? -> timestamp NULL, long -> bigint, short -> smallint,
-- byte -> smallint, [MaxLength(n)] string -> varchar(n), string -> text.
-- Pyramid's own objects (invoice tables, dbo.STIGetInfo ...) are not here: the host program has them
-- (stand-in: stubs/PyramidDatabase/pyramid-host.sql).
-- Re-runnable: CREATE ... IF NOT EXISTS only.

CREATE TABLE IF NOT EXISTS public."STITransactions" (
    "Id"              uuid          NOT NULL,
    "InvoiceId"       bigint        NOT NULL,
    "Type"            smallint      NOT NULL,
    "Status"          smallint      NOT NULL DEFAULT 0,
    "CreatedOn"       timestamp     NOT NULL,
    "InvoiceNo"       varchar(100)  NULL,
    "TaxId"           varchar(1000) NULL,
    "ResultId"        varchar(1000) NULL,
    "ResultInvoiceNo" varchar(1000) NULL,
    "ResultDate"      timestamp     NULL,
    "ResultMessage"   text          NULL,
    "JsonResult"      text          NULL,
    "ErrorCode"       varchar(1000) NULL,
    CONSTRAINT "PK_STITransactions" PRIMARY KEY ("Id")
);
CREATE INDEX IF NOT EXISTS "IX_STITransactions_InvoiceId" ON public."STITransactions" ("InvoiceId");
CREATE INDEX IF NOT EXISTS "IX_STITransactions_Status" ON public."STITransactions" ("Status");

-- One row per setting Name (BaseUrl, MemoryId, PrivateKey, StatusCheckService, StatusCheckInternet,
-- StatusCheckTaxApi); see the GeneralSetting entity.
CREATE TABLE IF NOT EXISTS public."GeneralSettings" (
    "Id"          uuid          NOT NULL,
    "Name"        varchar(200)  NOT NULL,
    "Value"       text          NULL,
    "Description" varchar(4000) NULL,
    "UpdatedOn"   timestamp     NOT NULL,
    CONSTRAINT "PK_GeneralSettings" PRIMARY KEY ("Id")
);
CREATE UNIQUE INDEX IF NOT EXISTS "IX_GeneralSettings_Name" ON public."GeneralSettings" ("Name");
