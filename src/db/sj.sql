-- sj1.mdb and sj2.mdb (semester 1 and 2): one table per subject, named by its first character,
-- and the events of 행.
CREATE TABLE 국 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 수 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 바 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 슬 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 즐 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 창 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 사 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 도 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 과 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 체 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 음 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 미 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 영 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 실 (sgno TEXT, aweekt INTEGER, sdan TEXT, scs TEXT);
CREATE TABLE 행 (sno INTEGER, aweekt INTEGER, subj TEXT, sub TEXT, sgno TEXT);
