-- Enrolment data: the tables and procedures behind EnrollmentManager, NextOfKinManager,
-- MembershipIDManager, LgaManager and ContStateManager (MariaDB dialect). The managers pass values
-- by position, so each procedure's parameters are in the order its caller passes them.

CREATE TABLE States (
  StateID CHAR(36) NOT NULL PRIMARY KEY,
  StateCode VARCHAR(10) NOT NULL UNIQUE,
  StateName VARCHAR(50) NOT NULL
);

-- Nigeria's 36 states and the Federal Capital Territory, with their codes.
INSERT INTO States (StateID, StateCode, StateName) VALUES
  ('a4a2661b-3d74-43ad-a04b-5548af1955f1', 'AB', 'Abia'),
  ('a18b8a90-763e-4010-a0ff-7acb121c3556', 'AD', 'Adamawa'),
  ('950a088f-810f-4b92-b20e-ebc913d6a334', 'AK', 'Akwa Ibom'),
  ('00e4757e-a96c-4363-bcaa-b3a84b2b138f', 'AN', 'Anambra'),
  ('474e8697-d4ff-4942-8711-c804a1c1d6e5', 'BA', 'Bauchi'),
  ('f36ef5e9-b50d-4e29-9c85-4834d05312d6', 'BY', 'Bayelsa'),
  ('255baae0-e141-4ef9-9528-6941a5dcf81b', 'BE', 'Benue'),
  ('bf824482-f2ba-4b87-a92f-63c4a8889842', 'BO', 'Borno'),
  ('a5d0796f-fcb8-4337-89bb-87fb61a7a0e1', 'CR', 'Cross River'),
  ('66aabadc-6111-4a73-a45f-085afc96c407', 'DE', 'Delta'),
  ('b406a8e4-343a-4f8f-b950-28d182acad82', 'EB', 'Ebonyi'),
  ('be5a0ebd-81ca-4e98-bb30-82d74284b8a4', 'ED', 'Edo'),
  ('c1d7393c-6c0c-484c-a304-4cba83b98eaa', 'EK', 'Ekiti'),
  ('6c31707d-4980-4a25-9616-f77cd7fcb50e', 'EN', 'Enugu'),
  ('9b10793b-a64b-4ebf-aa64-8eba8127f2c4', 'FC', 'Federal Capital Territory'),
  ('440a343f-733c-4211-bd3d-1f376b1292fe', 'GO', 'Gombe'),
  ('b96638e4-42b2-40cb-8b55-b08a2694f964', 'IM', 'Imo'),
  ('9bbd5b11-165d-4f17-8da3-7e76495a9531', 'JI', 'Jigawa'),
  ('97f7774a-67c7-45c0-99c4-2100ea45f192', 'KD', 'Kaduna'),
  ('49d257d4-723a-4359-846e-ff1315ddbb3e', 'KN', 'Kano'),
  ('e985d851-1b90-427e-a39c-e787fc7a7768', 'KT', 'Katsina'),
  ('8a14f84d-25a4-4091-993a-184bd514c658', 'KE', 'Kebbi'),
  ('dbeb4b75-5c82-4f5e-9b07-570c3f676f43', 'KO', 'Kogi'),
  ('4f1b0823-c1a6-46a1-a3d5-e492aa7525aa', 'KW', 'Kwara'),
  ('40f7680c-e886-4b85-81a9-4ca2a56cb99b', 'LA', 'Lagos'),
  ('8779feb7-0436-4fcb-8b74-afe983404b3b', 'NA', 'Nasarawa'),
  ('10d52eae-13ee-4002-99e9-2ab7ab007355', 'NI', 'Niger'),
  ('93771ad6-c748-4110-9896-e6d62e781827', 'OG', 'Ogun'),
  ('d2b5cc03-c9ef-4d33-9106-f7f56c32c6c7', 'ON', 'Ondo'),
  ('3203a172-c9b7-4584-a9ae-f2909d602575', 'OS', 'Osun'),
  ('29f8d48a-187a-4de7-92ed-79285354bdcc', 'OY', 'Oyo'),
  ('2e76b0c9-1c24-4881-a164-1a703edecb4d', 'PL', 'Plateau'),
  ('4d4f437f-a881-4409-a92c-cf6383872d24', 'RI', 'Rivers'),
  ('f6a93298-1abc-4649-8883-c52114d3849b', 'SO', 'Sokoto'),
  ('548360a6-5e81-4459-8862-e6004d308770', 'TA', 'Taraba'),
  ('2e2aaad7-bf2b-4c87-9b15-2fc7af3a13df', 'YO', 'Yobe'),
  ('97881196-6af5-4fad-8c1f-8d2e18c4a154', 'ZA', 'Zamfara');

CREATE TABLE Lgas (
  LgaID CHAR(36) NOT NULL PRIMARY KEY,
  LgaName VARCHAR(100) NOT NULL,
  LgaCode VARCHAR(20) NOT NULL,
  StateID CHAR(36) NOT NULL REFERENCES States (StateID),
  ModifiedDate DATETIME NOT NULL
);

CREATE TABLE Enrollments (
  UserId VARCHAR(50) NOT NULL PRIMARY KEY,
  OriginatingCenterID VARCHAR(50), Title VARCHAR(50), DaltetecCode VARCHAR(50), Surname VARCHAR(100),
  FirstName VARCHAR(100), MiddleName VARCHAR(100), OtherNames VARCHAR(100), Gender VARCHAR(10),
  DateOfBirth DATETIME, Ordained VARCHAR(50), Province VARCHAR(100), OfficePhone VARCHAR(50),
  MobilePhone VARCHAR(50), HomePhone VARCHAR(50), Email VARCHAR(100), RegistrationDate DATETIME
);

CREATE TABLE NextOfKin (
  MembershipID VARCHAR(50) NOT NULL PRIMARY KEY,
  NSurname VARCHAR(100), NFirstName VARCHAR(100), NMiddleName VARCHAR(100), NAddressLine1 VARCHAR(200),
  NAddressLine2 VARCHAR(200), NTown VARCHAR(100), NRelationship VARCHAR(50), NTelephoneNo VARCHAR(50)
);

-- Member profiles, written by the enrolment program; GetMembershipID reads every column.
CREATE TABLE MembershipProfiles (
  MembershipID VARCHAR(50) NOT NULL PRIMARY KEY,
  Title VARCHAR(50) NOT NULL, DaltetecCode VARCHAR(50) NOT NULL, Surname VARCHAR(100) NOT NULL,
  FirstName VARCHAR(100) NOT NULL, MiddleName VARCHAR(100) NOT NULL, OtherNames VARCHAR(100) NOT NULL,
  Gender VARCHAR(10) NOT NULL, BirthDate DATETIME NOT NULL, MaritalStatus VARCHAR(20) NOT NULL,
  Nationality VARCHAR(50) NOT NULL, State VARCHAR(50) NOT NULL, Lga VARCHAR(100) NOT NULL,
  HomeTown VARCHAR(100) NOT NULL, Designation VARCHAR(100) NOT NULL, TelephoneNo VARCHAR(50) NOT NULL,
  DateOfMarriage DATETIME NOT NULL, LocationOfMarriage VARCHAR(100) NOT NULL, TypeOfMarriage VARCHAR(50) NOT NULL,
  SpokenLanguages VARCHAR(200) NOT NULL, Ordained VARCHAR(50) NOT NULL, Email VARCHAR(100) NOT NULL,
  Province VARCHAR(100) NOT NULL, CAddressLine1 VARCHAR(200) NOT NULL, CAddressLine2 VARCHAR(200) NOT NULL,
  CCity VARCHAR(100) NOT NULL, CHomeTown VARCHAR(100) NOT NULL, CState VARCHAR(50) NOT NULL,
  CStateOfOrigin VARCHAR(50) NOT NULL, CNationality VARCHAR(50) NOT NULL, CCountryOfResidence VARCHAR(50) NOT NULL,
  Photograph LONGBLOB NOT NULL
);

DELIMITER //

-- 0 when stored, -1 when the UserId is already enrolled.
CREATE PROCEDURE RegisterData(IN UserId VARCHAR(50), IN OriginatingCenterID VARCHAR(50), IN Title VARCHAR(50),
  IN DaltetecCode VARCHAR(50), IN Surname VARCHAR(100), IN FirstName VARCHAR(100), IN MiddleName VARCHAR(100),
  IN OtherNames VARCHAR(100), IN Gender VARCHAR(10), IN DateOfBirth DATETIME, IN Ordained VARCHAR(50),
  IN Province VARCHAR(100), IN OfficePhone VARCHAR(50), IN MobilePhone VARCHAR(50), IN HomePhone VARCHAR(50),
  IN Email VARCHAR(100), IN RegistrationDate DATETIME)
BEGIN
  DECLARE Result INT DEFAULT -1;
  IF NOT EXISTS (SELECT 1 FROM Enrollments e WHERE e.UserId = UserId) THEN
    INSERT INTO Enrollments (UserId, OriginatingCenterID, Title, DaltetecCode, Surname, FirstName, MiddleName,
      OtherNames, Gender, DateOfBirth, Ordained, Province, OfficePhone, MobilePhone, HomePhone, Email, RegistrationDate)
    VALUES (UserId, OriginatingCenterID, Title, DaltetecCode, Surname, FirstName, MiddleName,
      OtherNames, Gender, DateOfBirth, Ordained, Province, OfficePhone, MobilePhone, HomePhone, Email, RegistrationDate);
    SET Result = 0;
  END IF;
  SELECT Result;
END //

-- 0 when stored, -1 when the member already has a next of kin.
CREATE PROCEDURE ProcNextOfKin(IN MembershipID VARCHAR(50), IN NSurname VARCHAR(100), IN NFirstName VARCHAR(100),
  IN NMiddleName VARCHAR(100), IN NAddressLine1 VARCHAR(200), IN NAddressLine2 VARCHAR(200), IN NTown VARCHAR(100),
  IN NRelationship VARCHAR(50), IN NTelephoneNo VARCHAR(50))
BEGIN
  DECLARE Result INT DEFAULT -1;
  IF NOT EXISTS (SELECT 1 FROM NextOfKin k WHERE k.MembershipID = MembershipID) THEN
    INSERT INTO NextOfKin (MembershipID, NSurname, NFirstName, NMiddleName, NAddressLine1, NAddressLine2, NTown,
      NRelationship, NTelephoneNo)
    VALUES (MembershipID, NSurname, NFirstName, NMiddleName, NAddressLine1, NAddressLine2, NTown,
      NRelationship, NTelephoneNo);
    SET Result = 0;
  END IF;
  SELECT Result;
END //

CREATE PROCEDURE GetMembershipID(IN MembershipID VARCHAR(50))
BEGIN
  SELECT m.* FROM MembershipProfiles m WHERE m.MembershipID = MembershipID;
END //

CREATE PROCEDURE GetState(IN StateID CHAR(36))
BEGIN
  SELECT s.StateID, s.StateCode FROM States s WHERE s.StateID = StateID;
END //

-- 0 when stored, -1 for an unknown state or an LgaID already used.
CREATE PROCEDURE RegisterLga(IN LgaID CHAR(36), IN LgaName VARCHAR(100), IN LgaCode VARCHAR(20), IN StateID CHAR(36),
  IN ModifiedDate DATETIME)
BEGIN
  DECLARE Result INT DEFAULT -1;
  IF EXISTS (SELECT 1 FROM States s WHERE s.StateID = StateID)
     AND NOT EXISTS (SELECT 1 FROM Lgas l WHERE l.LgaID = LgaID) THEN
    INSERT INTO Lgas (LgaID, LgaName, LgaCode, StateID, ModifiedDate) VALUES (LgaID, LgaName, LgaCode, StateID, ModifiedDate);
    SET Result = 0;
  END IF;
  SELECT Result;
END //

CREATE PROCEDURE GetLga(IN LgaID CHAR(36))
BEGIN
  SELECT l.LgaID, l.LgaName, l.LgaCode, l.StateID, l.ModifiedDate FROM Lgas l WHERE l.LgaID = LgaID;
END //

CREATE PROCEDURE GetLgas(IN StateID CHAR(36))
BEGIN
  SELECT l.LgaID, l.LgaName, l.LgaCode, l.StateID, l.ModifiedDate FROM Lgas l WHERE l.StateID = StateID ORDER BY l.LgaName;
END //

-- 0 when removed, -1 when there was no such LGA.
CREATE PROCEDURE RemoveLGA(IN LgaID CHAR(36))
BEGIN
  DECLARE Result INT DEFAULT -1;
  DELETE FROM Lgas WHERE Lgas.LgaID = LgaID;
  IF ROW_COUNT() > 0 THEN
    SET Result = 0;
  END IF;
  SELECT Result;
END //

DELIMITER ;
