-- The local profile database the game ships; build profile.bytes with:
--   sqlite3 Resources/database/profile.bytes < Resources/database/profile.sql
CREATE TABLE profile (userid INTEGER PRIMARY KEY, lives INTEGER NOT NULL, coin INTEGER NOT NULL, level INTEGER NOT NULL, current_xp INTEGER NOT NULL, high_score INTEGER NOT NULL, current_score INTEGER NOT NULL, player_id INTEGER NOT NULL, round INTEGER NOT NULL);
CREATE TABLE equipment (eid INTEGER NOT NULL, id INTEGER NOT NULL, inuse INTEGER NOT NULL, count INTEGER NOT NULL, userid INTEGER NOT NULL);
INSERT INTO profile VALUES (1, 5, 0, 0, 0, 0, 0, 0, 0);
