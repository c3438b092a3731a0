-- Catalog for the demo product "Obvalor Demo": its databases, tests (one row per chapter) and topics.
-- quizinfo and the other tables are read by column position: keep the column order.
CREATE TABLE productinfo (productname TEXT NOT NULL, databasename TEXT NOT NULL);
CREATE TABLE databases (name TEXT NOT NULL, namestem TEXT NOT NULL);
CREATE TABLE quizinfo (
  dbnamestem TEXT NOT NULL, pulls_from_db TEXT NOT NULL, quizname TEXT NOT NULL,
  category TEXT NOT NULL,
  chaptertitle TEXT NOT NULL, numquestions INTEGER NOT NULL, chapternumber INTEGER NOT NULL,
  pulls_from_chapternumber INTEGER NOT NULL, minutesallowedforquiz INTEGER NOT NULL,
  display_order INTEGER NOT NULL DEFAULT 0);
CREATE TABLE topics (dbnamestem TEXT NOT NULL, chapternumber INTEGER NOT NULL,
  topicnumber INTEGER NOT NULL, topictitle TEXT NOT NULL);

INSERT INTO productinfo VALUES
 ('Obvalor Demo', 'Weather Basics'),
 ('Obvalor Demo', 'Airspace and Systems');

INSERT INTO databases VALUES
 ('Weather Basics', 'DEMO_WX'),
 ('Airspace and Systems', 'DEMO_AS');

-- Each database: one test, and "<database name> (Custom)" over all its chapters for the quiz maker.
INSERT INTO quizinfo VALUES
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics Test', 'PVT,COM', 'The Atmosphere', 4, 1, 1, 6, 1),
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics Test', 'PVT,COM', 'Clouds and Fog', 4, 2, 2, 6, 1),
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics Test', 'PVT,COM', 'Weather Reports', 4, 3, 3, 6, 1),
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics (Custom)', 'PVT,COM', 'The Atmosphere', 5, 1, 1, 8, 9),
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics (Custom)', 'PVT,COM', 'Clouds and Fog', 5, 2, 2, 8, 9),
 ('DEMO_WX', 'DEMO_WX', 'Weather Basics (Custom)', 'PVT,COM', 'Weather Reports', 5, 3, 3, 8, 9),
 ('DEMO_AS', 'DEMO_AS', 'Airspace and Systems Test', 'PVT,COM', 'Airspace', 5, 1, 1, 7, 1),
 ('DEMO_AS', 'DEMO_AS', 'Airspace and Systems Test', 'PVT,COM', 'Aircraft Systems', 4, 2, 2, 7, 1),
 ('DEMO_AS', 'DEMO_AS', 'Airspace and Systems (Custom)', 'PVT,COM', 'Airspace', 6, 1, 1, 8, 9),
 ('DEMO_AS', 'DEMO_AS', 'Airspace and Systems (Custom)', 'PVT,COM', 'Aircraft Systems', 5, 2, 2, 8, 9);

INSERT INTO topics VALUES
 ('DEMO_WX', 1, 1, 'Pressure and Temperature'),
 ('DEMO_WX', 1, 2, 'Wind'),
 ('DEMO_WX', 2, 1, 'Clouds'),
 ('DEMO_WX', 2, 2, 'Fog'),
 ('DEMO_AS', 1, 1, 'Controlled Airspace'),
 ('DEMO_AS', 1, 2, 'Special Use Airspace');
