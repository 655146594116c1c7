-- year_table.mdb: stw is the first week of the second semester (row u1 = '2').
CREATE TABLE time_table (u1 TEXT, stw INTEGER);
INSERT INTO time_table (u1, stw) VALUES ('2', 20);
