/* Schema of the MBOX database (MBOXServer's dbPath): clients, their audio tracks and microphone messages. */
create generator NEW_PKEY;

/* CLIENTS_STATUS: 1 the client answered, 2 asked by the server (MainForm.getClientStatus). */
create table CLIENTS (
  CLIENTS_ID bigint not null primary key,
  CLIENTS_NM varchar(100),
  CLIENTS_IP varchar(40),
  CLIENTS_STATUS smallint default 2,
  CLIENTS_MUST_BE_TRACK_NUM integer
);

create table TRACKS (
  TRACKS_ID bigint not null primary key,
  CLIENTS_ID bigint not null references CLIENTS,
  TRACKS_NM varchar(255),
  TRACK_FILE blob sub_type 0,
  TRACKS_NUM integer
);

create table MIC_MES (
  MIC_MES_ID bigint not null primary key,
  CLIENTS_ID bigint not null references CLIENTS,
  MIC_MES_NM varchar(40),
  MIC_MES_TRACK blob sub_type 0,
  MIC_MES_REPEAT integer
);
