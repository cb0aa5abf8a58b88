-- The example's table and procedures, for the MariaDB that stubs/mariadb starts. It can be loaded
-- again and again: the procedures are dropped and recreated, while the table and its rows stay, so
-- each run of the example adds to what the runs before it added.
CREATE TABLE IF NOT EXISTS Person
(
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL
);

DROP PROCEDURE IF EXISTS Person_Insert;
DROP PROCEDURE IF EXISTS Person_GetPage;
DROP PROCEDURE IF EXISTS Person_Count;

DELIMITER //

CREATE PROCEDURE Person_Insert(IN pName VARCHAR(100), OUT Id INT)
BEGIN
    INSERT INTO Person (Name) VALUES (pName);
    SET Id = LAST_INSERT_ID();
END //

-- Newest rows first; pPageIndex starts at 1.
CREATE PROCEDURE Person_GetPage(IN pPageIndex INT, IN pPageSize INT, OUT TotalCount INT)
BEGIN
    DECLARE vOffset INT DEFAULT (pPageIndex - 1) * pPageSize;
    SELECT Id, Name FROM Person ORDER BY Id DESC LIMIT vOffset, pPageSize;
    SELECT COUNT(*) INTO TotalCount FROM Person;
END //

CREATE PROCEDURE Person_Count()
BEGIN
    SELECT COUNT(*) FROM Person;
END //

DELIMITER ;
