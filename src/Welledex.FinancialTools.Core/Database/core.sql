-- Core database (welledex_core): the project's own tables, one per entity in
-- src/Welledex.FinancialTools.CoreInterface/Entities.
-- Names and columns as EF Core 3.1 + Npgsql 4.1 map them (quoted, exact case, schema public):
-- Guid -> uuid, DateTime -> timestamp, long -> bigint, int -> integer, byte -> smallint,
-- [MaxLength(n)] string -> varchar(n), string -> text.
-- Re-runnable: CREATE ... IF NOT EXISTS only.

CREATE TABLE IF NOT EXISTS public."InvoiceSendQueue" (
    "Id"             uuid      NOT NULL,
    "InvoiceId"      bigint    NOT NULL,
    "CreateDateTime" timestamp NOT NULL,
    "KeyLock"        uuid      NOT NULL,
    CONSTRAINT "PK_InvoiceSendQueue" PRIMARY KEY ("Id")
);
CREATE INDEX IF NOT EXISTS "IX_InvoiceSendQueue_InvoiceId" ON public."InvoiceSendQueue" ("InvoiceId");
CREATE INDEX IF NOT EXISTS "IX_InvoiceSendQueue_KeyLock" ON public."InvoiceSendQueue" ("KeyLock");

CREATE TABLE IF NOT EXISTS public."InvoiceCheckQueue" (
    "Id"             uuid      NOT NULL,
    "InvoiceId"      bigint    NOT NULL,
    "CreateDateTime" timestamp NOT NULL,
    "KeyLock"        uuid      NOT NULL,
    CONSTRAINT "PK_InvoiceCheckQueue" PRIMARY KEY ("Id")
);
CREATE INDEX IF NOT EXISTS "IX_InvoiceCheckQueue_InvoiceId" ON public."InvoiceCheckQueue" ("InvoiceId");
CREATE INDEX IF NOT EXISTS "IX_InvoiceCheckQueue_KeyLock" ON public."InvoiceCheckQueue" ("KeyLock");

-- InvoiceJson is non-nullable in the entity, yet CheckInvoiceRenderProcess adds a history row
-- without it, so the column allows NULL.
CREATE TABLE IF NOT EXISTS public."InvoiceSendHistory" (
    "Id"                  uuid           NOT NULL,
    "Uid"                 varchar(1000)  NULL,
    "ReferenceNumber"     varchar(1000)  NULL,
    "ErrorsJson"          varchar(10000) NULL,
    "InvoiceSerialNumber" varchar(1000)  NULL,
    "InvoiceId"           bigint         NOT NULL,
    "InvoiceStiId"        varchar(1000)  NULL,
    "Type"                integer        NOT NULL,
    "Status"              smallint       NOT NULL,
    "InvoiceJson"         text           NULL,
    "ResultJson"          text           NULL,
    "TaxId"               varchar(1000)  NULL,
    "IrTaxId"             varchar(1000)  NULL,
    CONSTRAINT "PK_InvoiceSendHistory" PRIMARY KEY ("Id")
);
CREATE INDEX IF NOT EXISTS "IX_InvoiceSendHistory_InvoiceId" ON public."InvoiceSendHistory" ("InvoiceId");
CREATE INDEX IF NOT EXISTS "IX_InvoiceSendHistory_Uid" ON public."InvoiceSendHistory" ("Uid");
CREATE INDEX IF NOT EXISTS "IX_InvoiceSendHistory_ReferenceNumber" ON public."InvoiceSendHistory" ("ReferenceNumber");
