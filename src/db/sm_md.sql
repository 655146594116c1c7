-- sm_md.mdb: the weeks of semester 1 (ypone) and 2 (yptwo); pd is "m.d~m.d", pm the month.
CREATE TABLE ypone (pw INTEGER, pd TEXT, pm INTEGER);
CREATE TABLE yptwo (pw INTEGER, pd TEXT, pm INTEGER);
