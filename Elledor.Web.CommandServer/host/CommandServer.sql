/* This CommandServer's site settings, which Command's options would store in its Incident database: the organisation
   (AppSetting Command/OrgID naming a TraxOrganization) that the Notify handlers send as the MessageOrigin when
   CommandTimer's message carries none, and the selected upstream server (TraxServer IsSelected) that they contact
   when it names no MessageDestination. On this machine the upstream (InterTrax) server is a second CommandServer on
   127.0.0.1:9282 (it can't be this one: under Mono a ServiceHost serves one request at a time, so a call to itself
   waits forever). Apply once to the database the server runs on: cd bin && sqlite3 Incident.sdf < CommandServer.sql */
INSERT INTO Trax (TraxID, ReferenceTraxTypeID, IsMachineRead, RowID, RowCreated, RowVersion, RowStatus) VALUES (100, 1, 0, '00000000-0000-0000-0002-000000000001', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 'R');
INSERT INTO TraxOrganization (TraxID, StateTerritoryCode, TypeCode, IdentityCode, Name, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (100, 'VA', 'F', 'ELD01', 'Elledor Site', 0, 0, '00000000-0000-0000-0002-000000000002', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 'R');
INSERT INTO AppSetting (AppName, Setting, Value, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES ('Command', 'OrgID', '100', 100, '00000000-0000-0000-0002-000000000003', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 'R');
INSERT INTO Trax (TraxID, ReferenceTraxTypeID, IsMachineRead, RowID, RowCreated, RowVersion, RowStatus) VALUES (101, 2, 0, '00000000-0000-0000-0002-000000000004', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 'R');
INSERT INTO TraxServer (TraxID, Name, Protocol, Address, Port, Path, IsProtected, IsSelected, RowID, RowCreated, RowVersion, RowStatus) VALUES (101, 'CommandServer', 'http', '127.0.0.1', 9282, 'CommandServer', 0, 1, '00000000-0000-0000-0002-000000000005', '2000-01-01 00:00:00', '2000-01-01 00:00:00', 'R');
