-- The built-in catalogue the game ships; build buildin.bytes with:
--   sqlite3 Resources/database/buildin.bytes < Resources/database/buildin.sql
CREATE TABLE gun (id INTEGER PRIMARY KEY, unlock_level INTEGER NOT NULL, cost INTEGER NOT NULL, bullet_count INTEGER NOT NULL, interval REAL NOT NULL);
CREATE TABLE hat (id INTEGER PRIMARY KEY, unlock_level INTEGER NOT NULL, cost INTEGER NOT NULL);
INSERT INTO gun VALUES (0, 0, 0, 6, 0.5), (1, 1, 100, 6, 0.45), (2, 2, 200, 7, 0.45), (3, 3, 400, 7, 0.4), (4, 4, 600, 8, 0.4),
	(5, 6, 900, 8, 0.35), (6, 8, 1200, 9, 0.35), (7, 10, 1600, 9, 0.3), (8, 12, 2000, 10, 0.3), (9, 14, 2500, 10, 0.28),
	(10, 16, 3000, 11, 0.26), (11, 19, 3600, 12, 0.24), (12, 22, 4300, 12, 0.22), (13, 25, 5000, 13, 0.2), (14, 28, 6000, 14, 0.18);
INSERT INTO hat VALUES (0, 0, 0), (1, 2, 150), (2, 5, 400), (3, 9, 800), (4, 14, 1500);
