/* Schema of the suite's main database (the programs' dbPath). */

/* 012_UDB: the version that the update scripts raise. */
create table db_updates (
  db_updates_ver integer not null
);
insert into db_updates (db_updates_ver) values (2000);
