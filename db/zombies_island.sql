CREATE DATABASE IF NOT EXISTS zombies_island;
USE zombies_island;
CREATE TABLE IF NOT EXISTS players (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255) NOT NULL, team INT NOT NULL);
CREATE TABLE IF NOT EXISTS questions (question_id INT, team_id INT, input VARCHAR(255), PRIMARY KEY (question_id, team_id));
INSERT IGNORE INTO questions (question_id, team_id) SELECT q.seq, t.seq FROM seq_1_to_7 q, seq_1_to_15 t;
CREATE USER IF NOT EXISTS 'zombies'@'localhost' IDENTIFIED BY 'zombies';
GRANT ALL ON zombies_island.* TO 'zombies'@'localhost';
