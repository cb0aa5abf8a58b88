-- Procedures that only the tests call, beside those of example/schema.sql. It can be loaded again
-- and again.
DROP PROCEDURE IF EXISTS Echo;
DROP PROCEDURE IF EXISTS TwoResults;
DROP PROCEDURE IF EXISTS Person_GetAll;
DROP PROCEDURE IF EXISTS Person_Rename;
DROP PROCEDURE IF EXISTS Person_Delete;
DROP PROCEDURE IF EXISTS Person_Upper;

DELIMITER //

CREATE PROCEDURE Echo(IN pValue VARCHAR(100))
BEGIN
    SELECT pValue AS Value;
END //

CREATE PROCEDURE TwoResults()
BEGIN
    SELECT 1 AS First;
    SELECT 2 AS Second;
END //

CREATE PROCEDURE Person_GetAll()
BEGIN
    SELECT Id, Name FROM Person ORDER BY Id;
END //

CREATE PROCEDURE Person_Rename(IN pId INT, IN pName VARCHAR(100))
BEGIN
    UPDATE Person SET Name = pName WHERE Id = pId;
END //

CREATE PROCEDURE Person_Delete(IN pId INT)
BEGIN
    DELETE FROM Person WHERE Id = pId;
END //

CREATE PROCEDURE Person_Upper()
BEGIN
    UPDATE Person SET Name = UPPER(Name);
END //

DELIMITER ;
