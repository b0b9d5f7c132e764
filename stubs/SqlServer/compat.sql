-- Stand-in for Microsoft SQL Server, written for this project's tests and example.
-- SQL Server built-ins and implicit conversions that PostgreSQL lacks. The stand-in runs this
-- once at start-up against the database it serves (idempotent; needs a superuser for pg_cast).
CREATE SCHEMA IF NOT EXISTS dbo;

-- ISNULL(a, b): the common type of both (bit columns compared with 0/1 get their own form).
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OR REPLACE FUNCTION public.isnull(boolean, integer) RETURNS boolean
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2 <> 0)';
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp
  LANGUAGE sql VOLATILE AS 'SELECT clock_timestamp()::timestamp';
CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer
  LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
-- A varchar compared with a number is compared as a number (NULL when the text is not numeric).
CREATE OR REPLACE FUNCTION public.tds_num(text) RETURNS numeric LANGUAGE sql IMMUTABLE
  AS $f$SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)\s*$' THEN trim($1)::numeric END$f$;

DO $do$
DECLARE
  ops text[] := ARRAY['=','<>','<','>','<=','>='];
  names text[] := ARRAY['eq','ne','lt','gt','le','ge'];
  -- left type, right type, short name, expression (%s = operator), how many operators
  pairs text[][] := ARRAY[
    ['text', 'numeric', 'tn', 'public.tds_num($1) %s $2', '6'],
    ['numeric', 'text', 'nt', '$1 %s public.tds_num($2)', '6'],
    ['boolean', 'integer', 'bi', '$1::integer %s $2', '2'],
    ['integer', 'boolean', 'ib', '$1 %s $2::integer', '2']];
  i int; j int; fn text; t text;
BEGIN
  FOR j IN 1 .. array_length(pairs, 1) LOOP
    FOR i IN 1 .. pairs[j][5]::int LOOP
      fn := format('public.tds_%s_%s', names[i], pairs[j][3]);
      EXECUTE format('CREATE OR REPLACE FUNCTION %s(%s, %s) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L',
                     fn, pairs[j][1], pairs[j][2], 'SELECT ' || format(pairs[j][4], ops[i]));
      IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = ops[i]
                     AND oprleft = pairs[j][1]::regtype AND oprright = pairs[j][2]::regtype) THEN
        EXECUTE format('CREATE OPERATOR public.%s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = %s)',
                       ops[i], pairs[j][1], pairs[j][2], fn);
      END IF;
    END LOOP;
  END LOOP;
  -- LIKE on a number compares its text (bigint/integer columns matched with '%' + @x + '%').
  FOREACH t IN ARRAY ARRAY['bigint', 'integer'] LOOP
    EXECUTE format('CREATE OR REPLACE FUNCTION public.tds_like_%s(%s, text) RETURNS boolean '
                   'LANGUAGE sql IMMUTABLE AS %L', t, t, 'SELECT $1::text ~~ $2');
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~'
                   AND oprleft = t::regtype AND oprright = 'text'::regtype) THEN
      EXECUTE format('CREATE OPERATOR public.~~ (LEFTARG = %s, RIGHTARG = text, FUNCTION = public.tds_like_%s)', t, t);
    END IF;
  END LOOP;
  -- '+' on strings is concatenation.
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+'
                 AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
  END IF;
END
$do$;

-- bit: 0/1 (integer) may be stored into boolean columns and booleans into integer columns.
UPDATE pg_cast SET castcontext = 'a'
 WHERE castcontext = 'e'
   AND ((castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype)
     OR (castsource = 'boolean'::regtype AND casttarget = 'integer'::regtype));
