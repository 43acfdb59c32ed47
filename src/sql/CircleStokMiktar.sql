-- The service's own table: one row per stock code whose quantity or price changed, or that was
-- deleted, since the last pass. The service clears each flag once it has read it.
CREATE TABLE CircleStokMiktar (
    StokKodu NVARCHAR(35) NOT NULL PRIMARY KEY,
    MiktarDegistiMi BIT NOT NULL DEFAULT 0,
    FiyatDegistiMi BIT NOT NULL DEFAULT 0,
    SilindiMi BIT NOT NULL DEFAULT 0
);
