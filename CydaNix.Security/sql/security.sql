-- Security data: the tables and procedures behind SqlMembershipProvider, SqlRoleProvider and
-- SqlPageProvider (MariaDB dialect). Parameters are named as the providers send them; where a
-- provider reads @ReturnValue the last parameter is OUT ReturnValue. Everything is scoped by
-- ApplicationName, and the procedures that add things create the application's row on first use.

CREATE TABLE Applications (
  ApplicationName VARCHAR(256) NOT NULL PRIMARY KEY
);

CREATE TABLE Users (
  UserId CHAR(36) NOT NULL PRIMARY KEY,
  ApplicationName VARCHAR(256) NOT NULL REFERENCES Applications (ApplicationName),
  UserName VARCHAR(256) NOT NULL,
  Email VARCHAR(256) NOT NULL,
  Password VARCHAR(512) NOT NULL,
  PasswordFormat INT NOT NULL,
  PasswordSalt VARCHAR(128) NOT NULL,
  PasswordQuestion VARCHAR(256) NOT NULL,
  PasswordAnswer VARCHAR(128) NOT NULL,
  IsApproved BOOLEAN NOT NULL,
  IsLockedOut BOOLEAN NOT NULL DEFAULT FALSE,
  CreateDate DATETIME NOT NULL,
  LastLoginDate DATETIME NOT NULL,
  LastActivityDate DATETIME NOT NULL,
  LastPasswordChangeDate DATETIME NOT NULL,
  LastLockoutDate DATETIME NOT NULL DEFAULT '1754-01-01',
  -- wrong passwords and wrong answers within the attempt window, toward lock-out
  FailedAttemptCount INT NOT NULL DEFAULT 0,
  FailedAttemptWindowStart DATETIME NULL,
  Comments TEXT NOT NULL DEFAULT '',
  UNIQUE (ApplicationName, UserName)
);

CREATE TABLE Roles (
  ApplicationName VARCHAR(256) NOT NULL REFERENCES Applications (ApplicationName),
  RoleName VARCHAR(256) NOT NULL,
  PRIMARY KEY (ApplicationName, RoleName)
);

CREATE TABLE UsersInRoles (
  UserId CHAR(36) NOT NULL REFERENCES Users (UserId),
  ApplicationName VARCHAR(256) NOT NULL,
  RoleName VARCHAR(256) NOT NULL,
  PRIMARY KEY (UserId, RoleName),
  FOREIGN KEY (ApplicationName, RoleName) REFERENCES Roles (ApplicationName, RoleName)
);

CREATE TABLE Pages (
  ApplicationName VARCHAR(256) NOT NULL REFERENCES Applications (ApplicationName),
  PageName VARCHAR(256) NOT NULL,
  PRIMARY KEY (ApplicationName, PageName)
);

CREATE TABLE PagesInRoles (
  ApplicationName VARCHAR(256) NOT NULL,
  PageName VARCHAR(256) NOT NULL,
  RoleName VARCHAR(256) NOT NULL,
  PRIMARY KEY (ApplicationName, PageName, RoleName),
  FOREIGN KEY (ApplicationName, PageName) REFERENCES Pages (ApplicationName, PageName),
  FOREIGN KEY (ApplicationName, RoleName) REFERENCES Roles (ApplicationName, RoleName)
);

-- The columns the providers read for a MembershipUser.
CREATE VIEW UserDetails AS
  SELECT u.ApplicationName, u.UserName, u.PasswordQuestion, u.Comments, u.IsApproved, u.IsLockedOut, u.CreateDate,
         u.LastLoginDate, u.LastActivityDate, u.LastPasswordChangeDate, u.LastLockoutDate, u.Email
  FROM Users u;

DELIMITER //

-- A wrong password or answer: counts within the attempt window and locks the account when the
-- count reaches MaxInvalidPasswordAttempts.
CREATE PROCEDURE RecordFailedAttempt(IN UserId CHAR(36), IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT,
  IN CurrentTimeUtc DATETIME)
BEGIN
  UPDATE Users u
  SET u.FailedAttemptCount = IF(u.FailedAttemptWindowStart IS NULL
                                OR CurrentTimeUtc > u.FailedAttemptWindowStart + INTERVAL PasswordAttemptWindow MINUTE,
                                1, u.FailedAttemptCount + 1),
      u.FailedAttemptWindowStart = IF(u.FailedAttemptCount = 1, CurrentTimeUtc, u.FailedAttemptWindowStart),
      u.IsLockedOut = u.FailedAttemptCount >= MaxInvalidPasswordAttempts,
      u.LastLockoutDate = IF(u.FailedAttemptCount >= MaxInvalidPasswordAttempts, CurrentTimeUtc, u.LastLockoutDate)
  WHERE u.UserId = UserId;
END //

-- Membership

-- 0 and the new UserId; 6 for a user name already used, 7 for an e-mail already used when UniqueEmail.
CREATE PROCEDURE CreateMembership(IN ApplicationName VARCHAR(256), IN UserName VARCHAR(256), IN PasswordSalt VARCHAR(128),
  IN Email VARCHAR(256), IN Password VARCHAR(512), IN PasswordAnswer VARCHAR(128), IN PasswordQuestion VARCHAR(256),
  IN IsApproved BOOLEAN, IN CreateDate DATETIME, IN CurrentTimeUtc DATETIME, IN UniqueEmail BOOLEAN, IN PasswordFormat INT,
  OUT UserId CHAR(36), OUT ReturnValue INT)
BEGIN
  INSERT IGNORE INTO Applications (ApplicationName) VALUES (ApplicationName);
  IF EXISTS (SELECT 1 FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName) THEN
    SET ReturnValue = 6;
  ELSEIF UniqueEmail AND EXISTS (SELECT 1 FROM Users u WHERE u.ApplicationName = ApplicationName AND u.Email = Email) THEN
    SET ReturnValue = 7;
  ELSE
    SET UserId = UUID();
    INSERT INTO Users (UserId, ApplicationName, UserName, Email, Password, PasswordFormat, PasswordSalt, PasswordQuestion,
      PasswordAnswer, IsApproved, CreateDate, LastLoginDate, LastActivityDate, LastPasswordChangeDate)
    VALUES (UserId, ApplicationName, UserName, IFNULL(Email, ''), Password, PasswordFormat, PasswordSalt,
      IFNULL(PasswordQuestion, ''), IFNULL(PasswordAnswer, ''), IsApproved, CreateDate, CreateDate, CreateDate, CreateDate);
    SET ReturnValue = 0;
  END IF;
END //

-- The row (password, format, salt); 0, 1 for no such user, 99 for a locked-out account.
CREATE PROCEDURE GetPasswordWithFormat(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256),
  IN UpdateLastLoginActivityDate BOOLEAN, IN CurrentTimeUtc DATETIME, OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  DECLARE LockedOut BOOLEAN;
  SELECT u.UserId, u.IsLockedOut INTO Id, LockedOut FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  IF Id IS NULL THEN
    SET ReturnValue = 1;
  ELSE
    SELECT u.Password, u.PasswordFormat, u.PasswordSalt FROM Users u WHERE u.UserId = Id;
    IF LockedOut THEN
      SET ReturnValue = 99;
    ELSE
      IF UpdateLastLoginActivityDate THEN
        UPDATE Users u SET u.LastLoginDate = CurrentTimeUtc, u.LastActivityDate = CurrentTimeUtc WHERE u.UserId = Id;
      END IF;
      SET ReturnValue = 0;
    END IF;
  END IF;
END //

-- A sign-in attempt: 0 only for a right password on an unlocked account; 1 no such user,
-- 2 wrong password (counted), 99 locked out.
CREATE PROCEDURE UpdateUserInfo(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256), IN IsPasswordCorrect BOOLEAN,
  IN UpdateLastLoginActivityDate BOOLEAN, IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT,
  IN CurrentTimeUtc DATETIME, IN LastLoginDate DATETIME, IN LastActivityDate DATETIME, OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  DECLARE LockedOut BOOLEAN;
  SELECT u.UserId, u.IsLockedOut INTO Id, LockedOut FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  IF Id IS NULL THEN
    SET ReturnValue = 1;
  ELSEIF LockedOut THEN
    SET ReturnValue = 99;
  ELSEIF IsPasswordCorrect THEN
    UPDATE Users u SET u.FailedAttemptCount = 0, u.FailedAttemptWindowStart = NULL,
      u.LastLoginDate = IF(UpdateLastLoginActivityDate, LastLoginDate, u.LastLoginDate),
      u.LastActivityDate = IF(UpdateLastLoginActivityDate, LastActivityDate, u.LastActivityDate)
    WHERE u.UserId = Id;
    SET ReturnValue = 0;
  ELSE
    CALL RecordFailedAttempt(Id, MaxInvalidPasswordAttempts, PasswordAttemptWindow, CurrentTimeUtc);
    SET ReturnValue = 2;
  END IF;
END //

-- 0 when set, 1 for no such user.
CREATE PROCEDURE SetPassword(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256), IN PasswordSalt VARCHAR(128),
  IN CurrentTimeUtc DATETIME, IN PasswordFormat INT, IN NewPassword VARCHAR(512), OUT ReturnValue INT)
BEGIN
  UPDATE Users u SET u.Password = NewPassword, u.PasswordSalt = PasswordSalt, u.PasswordFormat = PasswordFormat,
    u.LastPasswordChangeDate = CurrentTimeUtc
  WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  SET ReturnValue = IF(ROW_COUNT() > 0, 0, 1);
END //

-- 0 when set, 1 for no such user.
CREATE PROCEDURE ChangePasswordQuestionAndAnswer(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256),
  IN NewPasswordQuestion VARCHAR(256), IN NewPasswordAnswer VARCHAR(128), OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  SELECT u.UserId INTO Id FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  UPDATE Users u SET u.PasswordQuestion = IFNULL(NewPasswordQuestion, ''), u.PasswordAnswer = IFNULL(NewPasswordAnswer, '')
  WHERE u.UserId = Id;
  SET ReturnValue = IF(Id IS NULL, 1, 0);
END //

-- The row (password, format, salt) and 0 for the right answer. Otherwise a row of blanks, so the
-- caller gets null: 1 no such user, 3 wrong answer (counted), 99 locked out.
CREATE PROCEDURE GetPassword(IN ApplicationName VARCHAR(256), IN MaxInvalidPasswordAttempts INT, IN PasswordAnswer VARCHAR(128),
  IN UserName VARCHAR(256), IN PasswordAttemptWindow INT, IN CurrentTimeUtc DATETIME, OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  DECLARE LockedOut BOOLEAN;
  DECLARE Answer VARCHAR(128);
  DECLARE StoredPassword VARCHAR(512) DEFAULT '';
  DECLARE StoredFormat INT DEFAULT 0;
  DECLARE StoredSalt VARCHAR(128) DEFAULT '';
  SELECT u.UserId, u.IsLockedOut, u.PasswordAnswer INTO Id, LockedOut, Answer
  FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  IF Id IS NULL THEN
    SET ReturnValue = 1;
  ELSEIF LockedOut THEN
    SET ReturnValue = 99;
  ELSEIF Answer = PasswordAnswer THEN
    SELECT u.Password, u.PasswordFormat, u.PasswordSalt INTO StoredPassword, StoredFormat, StoredSalt FROM Users u WHERE u.UserId = Id;
    SET ReturnValue = 0;
  ELSE
    CALL RecordFailedAttempt(Id, MaxInvalidPasswordAttempts, PasswordAttemptWindow, CurrentTimeUtc);
    SET ReturnValue = 3;
  END IF;
  SELECT StoredPassword, StoredFormat, StoredSalt;
END //

-- 0 when the right answer set the new password; 1 no such user, 3 wrong answer (counted), 99 locked out.
CREATE PROCEDURE ResetPassword(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256), IN NewPassword VARCHAR(512),
  IN MaxInvalidPasswordAttempts INT, IN PasswordAttemptWindow INT, IN CurrentTimeUtc DATETIME, IN PasswordFormat INT,
  IN PasswordAnswer VARCHAR(128), IN PasswordSalt VARCHAR(128), OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  DECLARE LockedOut BOOLEAN;
  DECLARE Answer VARCHAR(128);
  SELECT u.UserId, u.IsLockedOut, u.PasswordAnswer INTO Id, LockedOut, Answer
  FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  IF Id IS NULL THEN
    SET ReturnValue = 1;
  ELSEIF LockedOut THEN
    SET ReturnValue = 99;
  ELSEIF Answer = PasswordAnswer THEN
    UPDATE Users u SET u.Password = NewPassword, u.PasswordSalt = PasswordSalt, u.PasswordFormat = PasswordFormat,
      u.LastPasswordChangeDate = CurrentTimeUtc, u.FailedAttemptCount = 0, u.FailedAttemptWindowStart = NULL
    WHERE u.UserId = Id;
    SET ReturnValue = 0;
  ELSE
    CALL RecordFailedAttempt(Id, MaxInvalidPasswordAttempts, PasswordAttemptWindow, CurrentTimeUtc);
    SET ReturnValue = 3;
  END IF;
END //

-- The user's row and 0; 1 when there is none. UpdateLastActivity sets the activity date.
CREATE PROCEDURE GetUserByName(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256), IN CurrentTimeUtc DATETIME,
  IN UpdateLastActivity BOOLEAN, OUT ReturnValue INT)
BEGIN
  IF UpdateLastActivity THEN
    UPDATE Users u SET u.LastActivityDate = CurrentTimeUtc WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  END IF;
  SELECT d.* FROM UserDetails d WHERE d.ApplicationName = ApplicationName AND d.UserName = UserName;
  SET ReturnValue = IF(FOUND_ROWS() > 0, 0, 1);
END //

-- The user name for the e-mail and 0; 1 when there is none.
CREATE PROCEDURE GetUserByEmail(IN Email VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  SELECT u.UserName FROM Users u WHERE u.ApplicationName = ApplicationName AND u.Email = Email ORDER BY u.UserName LIMIT 1;
  SET ReturnValue = IF(FOUND_ROWS() > 0, 0, 1);
END //

-- One page of the users whose name matches the LIKE pattern, by name; the total count returned.
CREATE PROCEDURE FindUsersByName(IN UsernameToMatch VARCHAR(256), IN ApplicationName VARCHAR(256), IN PageIndex INT,
  IN PageSize INT, OUT ReturnValue INT)
BEGIN
  DECLARE FirstRow INT DEFAULT PageIndex * PageSize;
  SELECT d.* FROM UserDetails d WHERE d.ApplicationName = ApplicationName AND d.UserName LIKE UsernameToMatch
  ORDER BY d.UserName LIMIT FirstRow, PageSize;
  SELECT COUNT(*) INTO ReturnValue FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName LIKE UsernameToMatch;
END //

-- One page of the users whose e-mail matches the LIKE pattern, by name; the total count returned.
CREATE PROCEDURE FindUsersByEmail(IN EmailToMatch VARCHAR(256), IN ApplicationName VARCHAR(256), IN PageIndex INT,
  IN PageSize INT, OUT ReturnValue INT)
BEGIN
  DECLARE FirstRow INT DEFAULT PageIndex * PageSize;
  SELECT d.* FROM UserDetails d WHERE d.ApplicationName = ApplicationName AND d.Email LIKE EmailToMatch
  ORDER BY d.UserName LIMIT FirstRow, PageSize;
  SELECT COUNT(*) INTO ReturnValue FROM Users u WHERE u.ApplicationName = ApplicationName AND u.Email LIKE EmailToMatch;
END //

-- One page of all users, by name; the total count returned.
CREATE PROCEDURE GetAllUsers(IN ApplicationName VARCHAR(256), IN PageIndex INT, IN PageSize INT, OUT ReturnValue INT)
BEGIN
  DECLARE FirstRow INT DEFAULT PageIndex * PageSize;
  SELECT d.* FROM UserDetails d WHERE d.ApplicationName = ApplicationName ORDER BY d.UserName LIMIT FirstRow, PageSize;
  SELECT COUNT(*) INTO ReturnValue FROM Users u WHERE u.ApplicationName = ApplicationName;
END //

-- The number of users active within the given minutes.
CREATE PROCEDURE GetNumberOfUsersOnline(IN ApplicationName VARCHAR(256), IN MinutesSinceLastInActive INT,
  IN CurrentTimeUtc DATETIME, OUT ReturnValue INT)
BEGIN
  SELECT COUNT(*) INTO ReturnValue FROM Users u
  WHERE u.ApplicationName = ApplicationName AND u.LastActivityDate > CurrentTimeUtc - INTERVAL MinutesSinceLastInActive MINUTE;
END //

-- 0 when unlocked, 1 for no such user.
CREATE PROCEDURE UnlockUser(IN UserName VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  DECLARE Id CHAR(36);
  SELECT u.UserId INTO Id FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  UPDATE Users u SET u.IsLockedOut = FALSE, u.FailedAttemptCount = 0, u.FailedAttemptWindowStart = NULL WHERE u.UserId = Id;
  SET ReturnValue = IF(Id IS NULL, 1, 0);
END //

-- Writes the changeable values of every account of that name (the caller names no application);
-- with UniqueEmail, an e-mail another account of the application has is an error.
CREATE PROCEDURE UpdateUser(IN UserName VARCHAR(256), IN Email VARCHAR(256), IN Comment TEXT, IN IsApproved BOOLEAN,
  IN LastLoginDate DATETIME, IN LastActivityDate DATETIME, IN UniqueEmail BOOLEAN, IN CurrentTimeUtc DATETIME)
BEGIN
  IF UniqueEmail AND EXISTS (SELECT 1 FROM Users u JOIN Users o ON o.ApplicationName = u.ApplicationName
                             WHERE u.UserName = UserName AND o.UserName <> UserName AND o.Email = Email) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The e-mail address is already in use.';
  END IF;
  UPDATE Users u SET u.Email = IFNULL(Email, ''), u.Comments = IFNULL(Comment, ''), u.IsApproved = IsApproved,
    u.LastLoginDate = LastLoginDate, u.LastActivityDate = LastActivityDate
  WHERE u.UserName = UserName;
END //

-- Removes the account and its role links; NumTablesDeletedFrom counts the tables touched.
CREATE PROCEDURE DeleteUser(IN UserName VARCHAR(256), IN TablesToDeleteFrom INT, IN ApplicationName VARCHAR(256),
  OUT NumTablesDeletedFrom INT)
BEGIN
  DECLARE Id CHAR(36);
  SET NumTablesDeletedFrom = 0;
  SELECT u.UserId INTO Id FROM Users u WHERE u.ApplicationName = ApplicationName AND u.UserName = UserName;
  DELETE FROM UsersInRoles WHERE UsersInRoles.UserId = Id;
  IF ROW_COUNT() > 0 THEN SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1; END IF;
  DELETE FROM Users WHERE Users.UserId = Id;
  IF ROW_COUNT() > 0 THEN SET NumTablesDeletedFrom = NumTablesDeletedFrom + 1; END IF;
END //

-- Roles

CREATE PROCEDURE CreateRole(IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  INSERT IGNORE INTO Applications (ApplicationName) VALUES (ApplicationName);
  IF EXISTS (SELECT 1 FROM Roles r WHERE r.ApplicationName = ApplicationName AND r.RoleName = RoleName) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The role already exists.';
  END IF;
  INSERT INTO Roles (ApplicationName, RoleName) VALUES (ApplicationName, RoleName);
END //

CREATE PROCEDURE DeleteRole(IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  DELETE FROM UsersInRoles WHERE UsersInRoles.ApplicationName = ApplicationName AND UsersInRoles.RoleName = RoleName;
  DELETE FROM PagesInRoles WHERE PagesInRoles.ApplicationName = ApplicationName AND PagesInRoles.RoleName = RoleName;
  DELETE FROM Roles WHERE Roles.ApplicationName = ApplicationName AND Roles.RoleName = RoleName;
END //

-- 1 when the role exists, else 0.
CREATE PROCEDURE RoleExists(IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  SET ReturnValue = EXISTS (SELECT 1 FROM Roles r WHERE r.ApplicationName = ApplicationName AND r.RoleName = RoleName);
END //

-- Signals an error unless every name of the comma-separated lists is a user (or page) and a role
-- of the application.
CREATE PROCEDURE CheckNames(IN ApplicationName VARCHAR(256), IN Names TEXT, IN RoleNames TEXT, IN OfPages BOOLEAN)
BEGIN
  DECLARE Matched INT;
  IF OfPages THEN
    SELECT COUNT(*) INTO Matched FROM Pages p WHERE p.ApplicationName = ApplicationName AND FIND_IN_SET(p.PageName, Names);
  ELSE
    SELECT COUNT(*) INTO Matched FROM Users u WHERE u.ApplicationName = ApplicationName AND FIND_IN_SET(u.UserName, Names);
  END IF;
  IF Matched <> LENGTH(Names) - LENGTH(REPLACE(Names, ',', '')) + 1 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A name in the list is not known.';
  END IF;
  SELECT COUNT(*) INTO Matched FROM Roles r WHERE r.ApplicationName = ApplicationName AND FIND_IN_SET(r.RoleName, RoleNames);
  IF Matched <> LENGTH(RoleNames) - LENGTH(REPLACE(RoleNames, ',', '')) + 1 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A role in the list is not known.';
  END IF;
END //

CREATE PROCEDURE AddUsersToRoles(IN UserNames TEXT, IN RoleNames TEXT, IN ApplicationName VARCHAR(256), IN CurrentTimeUtc DATETIME)
BEGIN
  CALL CheckNames(ApplicationName, UserNames, RoleNames, FALSE);
  INSERT IGNORE INTO UsersInRoles (UserId, ApplicationName, RoleName)
  SELECT u.UserId, r.ApplicationName, r.RoleName FROM Users u JOIN Roles r ON r.ApplicationName = u.ApplicationName
  WHERE u.ApplicationName = ApplicationName AND FIND_IN_SET(u.UserName, UserNames) AND FIND_IN_SET(r.RoleName, RoleNames);
END //

CREATE PROCEDURE RemoveUsersFromRoles(IN UserNames TEXT, IN RoleNames TEXT, IN ApplicationName VARCHAR(256))
BEGIN
  CALL CheckNames(ApplicationName, UserNames, RoleNames, FALSE);
  DELETE ur FROM UsersInRoles ur JOIN Users u ON u.UserId = ur.UserId
  WHERE ur.ApplicationName = ApplicationName AND FIND_IN_SET(u.UserName, UserNames) AND FIND_IN_SET(ur.RoleName, RoleNames);
END //

-- 1 when the user is in the role, else 0.
CREATE PROCEDURE IsUserInRole(IN UserName VARCHAR(256), IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  SET ReturnValue = EXISTS (SELECT 1 FROM UsersInRoles ur JOIN Users u ON u.UserId = ur.UserId
                            WHERE ur.ApplicationName = ApplicationName AND ur.RoleName = RoleName AND u.UserName = UserName);
END //

CREATE PROCEDURE GetAllRoles(IN ApplicationName VARCHAR(256))
BEGIN
  SELECT r.RoleName FROM Roles r WHERE r.ApplicationName = ApplicationName ORDER BY r.RoleName;
END //

CREATE PROCEDURE GetRolesForUser(IN ApplicationName VARCHAR(256), IN UserName VARCHAR(256))
BEGIN
  SELECT ur.RoleName FROM UsersInRoles ur JOIN Users u ON u.UserId = ur.UserId
  WHERE ur.ApplicationName = ApplicationName AND u.UserName = UserName ORDER BY ur.RoleName;
END //

CREATE PROCEDURE GetUsersInRole(IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  SELECT u.UserName FROM UsersInRoles ur JOIN Users u ON u.UserId = ur.UserId
  WHERE ur.ApplicationName = ApplicationName AND ur.RoleName = RoleName ORDER BY u.UserName;
END //

-- The users of the role whose name matches the LIKE pattern.
CREATE PROCEDURE FindUsersInRole(IN RoleName VARCHAR(256), IN UserNameToMatch VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  SELECT u.UserName FROM UsersInRoles ur JOIN Users u ON u.UserId = ur.UserId
  WHERE ur.ApplicationName = ApplicationName AND ur.RoleName = RoleName AND u.UserName LIKE UserNameToMatch
  ORDER BY u.UserName;
END //

-- Pages

CREATE PROCEDURE CreatePage(IN PageName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  INSERT IGNORE INTO Applications (ApplicationName) VALUES (ApplicationName);
  IF EXISTS (SELECT 1 FROM Pages p WHERE p.ApplicationName = ApplicationName AND p.PageName = PageName) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The page already exists.';
  END IF;
  INSERT INTO Pages (ApplicationName, PageName) VALUES (ApplicationName, PageName);
END //

CREATE PROCEDURE DeletePage(IN PageName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  DELETE FROM PagesInRoles WHERE PagesInRoles.ApplicationName = ApplicationName AND PagesInRoles.PageName = PageName;
  DELETE FROM Pages WHERE Pages.ApplicationName = ApplicationName AND Pages.PageName = PageName;
END //

-- 1 when the page exists, else 0.
CREATE PROCEDURE PageExists(IN PageName VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  SET ReturnValue = EXISTS (SELECT 1 FROM Pages p WHERE p.ApplicationName = ApplicationName AND p.PageName = PageName);
END //

CREATE PROCEDURE AddPagesToRoles(IN PagesNames TEXT, IN RoleNames TEXT, IN ApplicationName VARCHAR(256), IN CurrentTimeUtc DATETIME)
BEGIN
  CALL CheckNames(ApplicationName, PagesNames, RoleNames, TRUE);
  INSERT IGNORE INTO PagesInRoles (ApplicationName, PageName, RoleName)
  SELECT p.ApplicationName, p.PageName, r.RoleName FROM Pages p JOIN Roles r ON r.ApplicationName = p.ApplicationName
  WHERE p.ApplicationName = ApplicationName AND FIND_IN_SET(p.PageName, PagesNames) AND FIND_IN_SET(r.RoleName, RoleNames);
END //

CREATE PROCEDURE RemovePagesFromRoles(IN PageNames TEXT, IN RoleNames TEXT, IN ApplicationName VARCHAR(256))
BEGIN
  CALL CheckNames(ApplicationName, PageNames, RoleNames, TRUE);
  DELETE FROM PagesInRoles
  WHERE PagesInRoles.ApplicationName = ApplicationName AND FIND_IN_SET(PagesInRoles.PageName, PageNames)
    AND FIND_IN_SET(PagesInRoles.RoleName, RoleNames);
END //

-- 1 when the page is in the role, else 0.
CREATE PROCEDURE IsPageInRole(IN PageName VARCHAR(256), IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256), OUT ReturnValue INT)
BEGIN
  SET ReturnValue = EXISTS (SELECT 1 FROM PagesInRoles pr
                            WHERE pr.ApplicationName = ApplicationName AND pr.PageName = PageName AND pr.RoleName = RoleName);
END //

CREATE PROCEDURE GetAllPages(IN ApplicationName VARCHAR(256))
BEGIN
  SELECT p.PageName FROM Pages p WHERE p.ApplicationName = ApplicationName ORDER BY p.PageName;
END //

CREATE PROCEDURE GetRolesForPage(IN ApplicationName VARCHAR(256), IN PageName VARCHAR(256))
BEGIN
  SELECT pr.RoleName FROM PagesInRoles pr WHERE pr.ApplicationName = ApplicationName AND pr.PageName = PageName ORDER BY pr.RoleName;
END //

CREATE PROCEDURE GetPagesInRole(IN RoleName VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  SELECT pr.PageName FROM PagesInRoles pr WHERE pr.ApplicationName = ApplicationName AND pr.RoleName = RoleName ORDER BY pr.PageName;
END //

-- The pages of the role (sent in PageName) whose name matches the LIKE pattern.
CREATE PROCEDURE FindPagesInRole(IN PageName VARCHAR(256), IN PageNameToMatch VARCHAR(256), IN ApplicationName VARCHAR(256))
BEGIN
  SELECT pr.PageName FROM PagesInRoles pr
  WHERE pr.ApplicationName = ApplicationName AND pr.RoleName = PageName AND pr.PageName LIKE PageNameToMatch
  ORDER BY pr.PageName;
END //

DELIMITER ;
