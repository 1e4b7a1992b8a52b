-- Stand-in for what Oracle has built in and PostgreSQL does not, for the site's Oracle SQL
-- (see stubs/OracleClient for the statement rewrites done client-side).
CREATE TABLE IF NOT EXISTS public.dual (dummy varchar(1));
INSERT INTO public.dual SELECT 'X' WHERE NOT EXISTS (SELECT 1 FROM public.dual);

-- Oracle's TO_DATE(date_column, 'DD/MM/YY'): that date with the time dropped.
CREATE OR REPLACE FUNCTION public.to_date(timestamp, text) RETURNS date
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::date';

-- Oracle's TRUNC(date, fmt) returns a date, so TRUNC(SYSDATE,'MM')-1 is a day earlier.
CREATE OR REPLACE FUNCTION public.trunc(timestamp, text) RETURNS date
    LANGUAGE sql IMMUTABLE AS $$
    SELECT date_trunc(CASE upper($2) WHEN 'MM' THEN 'month' WHEN 'MON' THEN 'month' WHEN 'MONTH' THEN 'month'
                                     WHEN 'YYYY' THEN 'year' WHEN 'YEAR' THEN 'year' ELSE 'day' END, $1)::date $$;
