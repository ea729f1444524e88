-- Schema of the team's MySQL server (MariaDB / MySQL), as the program's SQL uses it.
-- Two databases, named as the ini settings default to:
--   TT_Data_Stats   (setting "database", MainWindow.connTeamOnlineServicesString): team services
--                   users, Friends, Laptimes, Multiplayer_V2
--   TT_OnlineRacing (setting "databaseOnlineRacing", MainWindow.connOnlineRacingString): online
--                   racing profile read by RemoteDatabaseHelper
-- Load:  mysql < src/TeamTelemetry_F1/Database/teamtelemetry_mysql.sql
-- Columns that the code reads by position (SELECT *) keep the order given here.
-- No account and no user key is created here: keys (users.userKey) are issued by the team admin.

CREATE DATABASE IF NOT EXISTS TT_Data_Stats CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
CREATE DATABASE IF NOT EXISTS TT_OnlineRacing CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;

USE TT_Data_Stats;

-- TeamTelemetry users (OnlineHelper.CheckUserPassword / getUserName, MainWindow.uploadUniqueID /
-- updateNameUniqueID / checkUserStatus / GenerateUniqueID).
-- userKey: issued by the team admin; NULL = not issued, the login check then fails (result 3).
-- userStatus: 1 = active, 0 = disabled. userLicense: licence level (MainWindow.userLicense).
CREATE TABLE IF NOT EXISTS users (
    id           INT UNSIGNED     NOT NULL AUTO_INCREMENT,
    userId       BIGINT UNSIGNED  NOT NULL,
    userKey      BIGINT UNSIGNED  NULL DEFAULT NULL,
    userName     VARCHAR(64)      NOT NULL DEFAULT '',
    userStatus   TINYINT          NOT NULL DEFAULT 1,
    userLicense  BIGINT           NOT NULL DEFAULT 0,
    dateCreated  DATETIME         NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (id),
    UNIQUE KEY ux_users_userId (userId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Friendships (Friends.xaml.cs reads by position: 2 userFirstId, 3 userSecondId, 4 friendStatus).
-- friendStatus = OnlineHelper friendsStatus: 0 none, 1 pending (userFirstId asked), 2 allow offer,
-- 3 friends, 4 blocked; 5 / 6 are shown as "request blocked" / "both blocked".
CREATE TABLE IF NOT EXISTS Friends (
    id            INT UNSIGNED     NOT NULL AUTO_INCREMENT,
    dateEntered   DATETIME         NOT NULL DEFAULT CURRENT_TIMESTAMP,
    userFirstId   BIGINT UNSIGNED  NOT NULL,
    userSecondId  BIGINT UNSIGNED  NOT NULL,
    friendStatus  TINYINT          NOT NULL DEFAULT 0,
    PRIMARY KEY (id),
    UNIQUE KEY ux_friends_pair (userFirstId, userSecondId),
    KEY ix_friends_second (userSecondId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Best laps of the users (halloffame.xaml.cs reads by position: 1 date as text yyyyMMddHHmmss
-- (convertDatum takes its first eight characters), 4 track, 5 Session,
-- 6 car, 7 lap time in s, 8/9/10 sector times in s; filters on userId, track, Session, gameYear).
-- track = MainWindow.mTrack name, Session = session text ('Time Trial', 'Q1', 'Race', ...),
-- gameYear = two-digit game year as in the packet header (24, 25).
CREATE TABLE IF NOT EXISTS Laptimes (
    id        INT UNSIGNED     NOT NULL AUTO_INCREMENT,
    date      VARCHAR(14)      NOT NULL DEFAULT (DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')),
    userId    BIGINT UNSIGNED  NOT NULL,
    gameYear  SMALLINT         NOT NULL,
    track     VARCHAR(64)      NOT NULL,
    Session   VARCHAR(32)      NOT NULL,
    car       VARCHAR(64)      NOT NULL DEFAULT '',
    lapTime   DOUBLE           NOT NULL,
    S1        DOUBLE           NOT NULL DEFAULT 0,
    S2        DOUBLE           NOT NULL DEFAULT 0,
    S3        DOUBLE           NOT NULL DEFAULT 0,
    PRIMARY KEY (id),
    KEY ix_laptimes_user_track (userId, track, gameYear)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Names of the human drivers of a multiplayer session (the parser publishes its own driver,
-- MainWindow.GetMultiplayerNames reads the others back by session).
-- driverAbrv / driverName take NULL: the parser sends the name options as they are (unset until the
-- user enters them).
CREATE TABLE IF NOT EXISTS Multiplayer_V2 (
    id           INT UNSIGNED      NOT NULL AUTO_INCREMENT,
    session      VARCHAR(24)       NOT NULL,
    dateEntered  DATETIME          NOT NULL,
    racenumber   TINYINT UNSIGNED  NOT NULL,
    nation       TINYINT UNSIGNED  NOT NULL,
    driverID     SMALLINT UNSIGNED NOT NULL,
    driverAbrv   VARCHAR(16)       NULL DEFAULT '',
    driverName   VARCHAR(64)       NULL DEFAULT '',
    PRIMARY KEY (id),
    KEY ix_multiplayer_session (session)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;


USE TT_OnlineRacing;

-- Drivers of the online racing community; TeamTelemetryId = the user's TeamTelemetry ID (ttId).
CREATE TABLE IF NOT EXISTS Drivers (
    DriverId         INT              NOT NULL AUTO_INCREMENT,
    TeamTelemetryId  BIGINT UNSIGNED  NOT NULL,
    DriverName       VARCHAR(64)      NOT NULL DEFAULT '',
    DateCreated      DATETIME         NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (DriverId),
    UNIQUE KEY ux_drivers_ttid (TeamTelemetryId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Roles (DriverRoleInfo: RoleName, Description, Color, Icon).
CREATE TABLE IF NOT EXISTS Roles (
    RoleId       INT           NOT NULL AUTO_INCREMENT,
    RoleName     VARCHAR(64)   NOT NULL,
    Description  VARCHAR(255)  NOT NULL DEFAULT '',
    Color        VARCHAR(16)   NOT NULL DEFAULT '',
    Icon         VARCHAR(64)   NOT NULL DEFAULT '',
    PRIMARY KEY (RoleId),
    UNIQUE KEY ux_roles_name (RoleName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

CREATE TABLE IF NOT EXISTS DriverRoles (
    DriverId  INT NOT NULL,
    RoleId    INT NOT NULL,
    PRIMARY KEY (DriverId, RoleId),
    CONSTRAINT fk_driverroles_driver FOREIGN KEY (DriverId) REFERENCES Drivers (DriverId) ON DELETE CASCADE,
    CONSTRAINT fk_driverroles_role FOREIGN KEY (RoleId) REFERENCES Roles (RoleId) ON DELETE CASCADE
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

CREATE TABLE IF NOT EXISTS Teams (
    TeamId    INT          NOT NULL AUTO_INCREMENT,
    TeamName  VARCHAR(64)  NOT NULL,
    PRIMARY KEY (TeamId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- TeamLevel (TeamEntry): 1 = Team Principal, 3 = Engineer, any other = Driver.
CREATE TABLE IF NOT EXISTS TeamMembers (
    TeamId     INT      NOT NULL,
    DriverId   INT      NOT NULL,
    TeamLevel  TINYINT  NOT NULL DEFAULT 2,
    PRIMARY KEY (TeamId, DriverId),
    CONSTRAINT fk_teammembers_team FOREIGN KEY (TeamId) REFERENCES Teams (TeamId) ON DELETE CASCADE,
    CONSTRAINT fk_teammembers_driver FOREIGN KEY (DriverId) REFERENCES Drivers (DriverId) ON DELETE CASCADE
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Leagues (LeagueEntry). RacePoints / SprintPoints are lists like "[25,18,15,12,10,8,6,4,2,1]"
-- (PointsJsonParser). OwnerDriverId = the driver who manages the league.
CREATE TABLE IF NOT EXISTS Leagues (
    LeagueId         INT           NOT NULL AUTO_INCREMENT,
    LeagueName       VARCHAR(64)   NOT NULL,
    Season           INT           NOT NULL DEFAULT 1,
    Status           VARCHAR(32)   NOT NULL DEFAULT '',
    RacePoints       VARCHAR(255)  NOT NULL DEFAULT '',
    SprintPoints     VARCHAR(255)  NOT NULL DEFAULT '',
    FastestLapPoint  INT           NOT NULL DEFAULT 0,
    LeagueCode       VARCHAR(32)   NOT NULL DEFAULT '',
    OwnerDriverId    INT           NULL DEFAULT NULL,
    PRIMARY KEY (LeagueId),
    CONSTRAINT fk_leagues_owner FOREIGN KEY (OwnerDriverId) REFERENCES Drivers (DriverId) ON DELETE SET NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- A driver's entry in a league: team and car number.
CREATE TABLE IF NOT EXISTS LeagueEntries (
    LeagueId   INT  NOT NULL,
    DriverId   INT  NOT NULL,
    TeamId     INT  NULL DEFAULT NULL,
    CarNumber  INT  NULL DEFAULT NULL,
    PRIMARY KEY (LeagueId, DriverId),
    CONSTRAINT fk_leagueentries_league FOREIGN KEY (LeagueId) REFERENCES Leagues (LeagueId) ON DELETE CASCADE,
    CONSTRAINT fk_leagueentries_driver FOREIGN KEY (DriverId) REFERENCES Drivers (DriverId) ON DELETE CASCADE,
    CONSTRAINT fk_leagueentries_team FOREIGN KEY (TeamId) REFERENCES Teams (TeamId) ON DELETE SET NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;

-- Management rights handed on by another driver (LeagueEntry.IsProxy, GrantedByName).
CREATE TABLE IF NOT EXISTS LeagueManagers (
    LeagueId           INT  NOT NULL,
    DriverId           INT  NOT NULL,
    GrantedByDriverId  INT  NULL DEFAULT NULL,
    PRIMARY KEY (LeagueId, DriverId),
    CONSTRAINT fk_leaguemanagers_league FOREIGN KEY (LeagueId) REFERENCES Leagues (LeagueId) ON DELETE CASCADE,
    CONSTRAINT fk_leaguemanagers_driver FOREIGN KEY (DriverId) REFERENCES Drivers (DriverId) ON DELETE CASCADE,
    CONSTRAINT fk_leaguemanagers_grantedby FOREIGN KEY (GrantedByDriverId) REFERENCES Drivers (DriverId) ON DELETE SET NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_unicode_ci;
