-- RINDS schema in PostgreSQL: the tables, views and sequence the site's code uses,
-- the defaults it relies on and the reference rows whose values it hard-codes.
CREATE SCHEMA IF NOT EXISTS rinds;
CREATE SCHEMA IF NOT EXISTS aldavan;
ALTER ROLE CURRENT_USER SET search_path = rinds, public;
SET search_path = rinds, public;

CREATE SEQUENCE rinds.excelid;

CREATE TABLE rinds.i_tbl_user (
    username text PRIMARY KEY, password text, userid text, user_type text, prms text,
    country_code text, countryid text, manager_name text);

CREATE TABLE rinds.i_tbl_location (locationcode text, countrycode text, countryid text);

CREATE TABLE rinds.i_tbl_importer (
    importer_code text PRIMARY KEY, importer_name text, short_name text, addr1 text,
    country_code text, countryid text);

CREATE TABLE rinds.i_tbl_rgnmaster (region_code text, region_name text, countryid text);
CREATE TABLE rinds.i_tbl_zonemaster (zone_code text, zone_name text, region_code text, countryid text);

CREATE TABLE rinds.i_tbl_ss (
    ss_code text, ss_name text, addr1 text, addr2 text, addr3 text, contact_person text,
    contact_number text, email text, importer_code text, region_code text, zone_code text, country_code text);

CREATE TABLE rinds.i_tbl_dist (
    dist_code text, dist_name text, addr1 text, addr2 text, dist_type text, importer_code text,
    countryid text, region_code text, zone_code text, contact_number text, active text,
    ss_code text, country_code text);

CREATE TABLE rinds.i_tbl_retl (retl_code text, retl_name text, importer_code text, dist_code text);

CREATE TABLE rinds.i_tbl_sr (
    sr_id text, sr_name text, base_name text, group_name text, imp_code text,
    so_id text, so_name text, status text);

CREATE TABLE rinds.i_tbl_base (base_id text, base_name text, imp_code text);
CREATE TABLE rinds.i_group_name (group_code text, group_name text);
CREATE TABLE rinds.i_business_name (business_code text, business_name text);
CREATE TABLE rinds.i_retail_unit (runit_code text, runit_name text);
CREATE TABLE rinds.i_distributor_unit (dunit_code text, dunit_name text);
CREATE TABLE rinds.i_item_class (class_code text, class_name text);
CREATE TABLE rinds.i_item_subclass (subclass_code text, subclass_name text);
CREATE TABLE rinds.i_tbl_sender (sender_id text, sender_name text);
CREATE TABLE rinds.i_tbl_trnname (trn_id text, trn_name text);
CREATE TABLE rinds.i_tbl_trntype (trntype_id text, trntype_name text);
CREATE TABLE rinds.t_dist_type (typeid text, typename text);
CREATE TABLE aldavan.t_dist_type (typeid text, typename text);

CREATE TABLE rinds.i_tbl_item_master (
    item_code text, item_name text, item_class_code text, item_class_name text, group_name text,
    item_business_code text, distribution_unit text, retail_unit text, factor numeric,
    imp_land_price numeric, ss_land_price numeric, dist_land_price numeric,
    sub_class_code text, sub_class_name text, country_code text);

CREATE TABLE rinds.i_tbl_stk (
    trntype text, impcode text, item_id text, qty numeric, avg_price numeric DEFAULT 0);

CREATE TABLE rinds.i_tbl_imptrn_out (
    trnid text, trntype text, status text DEFAULT 'N', s_ss text DEFAULT 'N', impcode text,
    impoutcodess text, impoutcodedi text, impoutimp text, item_id text, item_name text,
    qty numeric, sample_qty numeric DEFAULT 0, landing_cost numeric, oid text, trnno text,
    item_class text, sub_class text, group_name text, ref_no text, invno integer,
    udt date DEFAULT current_date, edate timestamp DEFAULT localtimestamp);

CREATE TABLE rinds.i_tbl_imptrn_in (
    trnid text, trntype text, status text DEFAULT 'N', impcode text, item_id text, item_name text,
    qty numeric, sample_qty numeric DEFAULT 0, landing_cost numeric, oid text, trnno text,
    item_class text, sub_class text, group_name text,
    udt date DEFAULT current_date, edate timestamp DEFAULT localtimestamp);

CREATE TABLE rinds.i_tbl_ss_out (
    sscode text, distcode text, item_id text, item_name text, qty numeric, sample_qty numeric DEFAULT 0,
    landing_cost numeric, oid text, trnno text, trntype text, status text, s_dist text DEFAULT 'N',
    udt date DEFAULT current_date);

CREATE TABLE rinds.i_tbl_dist_in (
    impcode text, sscode text, distcode text, item_id text, item_name text, qty numeric,
    sample_qty numeric DEFAULT 0, landing_cost numeric, oid text, trnno text, trntype text,
    status text, udt date DEFAULT current_date);

CREATE TABLE rinds.i_tbl_dist_out (
    ref_no text, trnno text, impcode text, distcode text, rtlcode text, item_id text, qty numeric,
    sample_qty numeric DEFAULT 0, landing_cost numeric, group_name text, status text,
    udt date DEFAULT current_date, edate timestamp DEFAULT localtimestamp);

-- Confirmed out-transaction value per importer: last month and this month (home's charts).
CREATE VIEW rinds.v_monthc AS
SELECT im.importer_code, im.short_name, im.countryid, im.country_code location_code,
       coalesce(sum(io.qty * io.landing_cost) FILTER (WHERE date_trunc('month', io.udt) = date_trunc('month', current_date) - interval '1 month'), 0) lmvalue,
       coalesce(sum(io.qty * io.landing_cost) FILTER (WHERE date_trunc('month', io.udt) = date_trunc('month', current_date)), 0) tmvalue
  FROM rinds.i_tbl_importer im
  LEFT JOIN rinds.i_tbl_imptrn_out io ON io.impcode = im.importer_code AND io.status = 'Y'
 GROUP BY im.importer_code, im.short_name, im.countryid, im.country_code;

CREATE VIEW rinds.last_monthc AS
SELECT importer_code ic, short_name short_imp_name, countryid ccode, location_code lc, lmvalue lms
  FROM rinds.v_monthc;

-- Stock per importer and item, valued at the importer's landing price (multiple_stock_report).
CREATE VIEW rinds.v_imp AS
SELECT st.impcode code, im.importer_name, st.item_id, it.item_name, it.distribution_unit unit, st.qty,
       st.qty * it.imp_land_price value
  FROM rinds.i_tbl_stk st
  JOIN rinds.i_tbl_importer im ON im.importer_code = st.impcode
  LEFT JOIN rinds.i_tbl_item_master it ON it.item_code = st.item_id AND it.country_code = im.country_code
 WHERE st.trntype = 'NR';

-- Confirmed sales to exclusive showrooms (DIST_TYPE 'E') per importer (IC), location (LC) and showroom.
CREATE VIEW rinds.v_exclusive AS
SELECT io.impcode ic, im.country_code lc, dt.dist_code, dt.dist_name, sum(io.qty) qty, sum(io.qty * io.landing_cost) value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_importer im ON im.importer_code = io.impcode
  JOIN rinds.i_tbl_dist dt ON dt.dist_code = io.impoutcodedi AND dt.importer_code = io.impcode
 WHERE io.status = 'Y' AND dt.dist_type = 'E'
 GROUP BY io.impcode, im.country_code, dt.dist_code, dt.dist_name;

-- Confirmed sales per location (COUNTRY_CODE) and item class.
CREATE VIEW rinds.v_classwisesales AS
SELECT im.country_code, io.item_class class_name, sum(io.qty) qty, sum(io.qty * io.landing_cost) value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_importer im ON im.importer_code = io.impcode
 WHERE io.status = 'Y'
 GROUP BY im.country_code, io.item_class;

-- Confirmed sales per location (COUNTRY_CODE) and business.
CREATE VIEW rinds.v_basewisesales AS
SELECT im.country_code, bn.business_name, sum(io.qty) qty, sum(io.qty * io.landing_cost) value
  FROM rinds.i_tbl_imptrn_out io
  JOIN rinds.i_tbl_importer im ON im.importer_code = io.impcode
  JOIN rinds.i_tbl_item_master it ON it.item_code = io.item_id AND it.country_code = im.country_code
  JOIN rinds.i_business_name bn ON bn.business_code = it.item_business_code
 WHERE io.status = 'Y'
 GROUP BY im.country_code, bn.business_name;

-- Reference rows the code hard-codes.
INSERT INTO rinds.i_tbl_trnname VALUES ('1', 'SS'), ('2', 'Distributor'), ('3', 'Importer');
INSERT INTO rinds.i_tbl_sender VALUES ('1', 'Importer'), ('2', 'SS');
INSERT INTO rinds.i_tbl_trntype VALUES ('1', 'Transaction In'), ('2', 'Transaction Out');
INSERT INTO rinds.t_dist_type VALUES ('Y', 'Active'), ('N', 'Inactive');
INSERT INTO aldavan.t_dist_type VALUES ('Y', 'Active'), ('N', 'Inactive');
