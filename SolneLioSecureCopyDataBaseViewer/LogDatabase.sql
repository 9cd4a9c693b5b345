-- The log database of one SolneLio Secure Copy job, as the viewer reads it (SQLite).
-- Every date is text in the form yyyy:MM:dd:HH:mm:ss.

-- One row a log message. The export writes the first seven columns as text, so they hold
-- no NULL.
--   Level:     DEBUG, ERROR, FATAL, INFO or WARN.
--   Status:    Copied, Error, Info, Purged or Skipped.
--   Logger:    the part of the job that wrote the row. The predefined reports pick their rows
--              by these values: 'Verify' (copy verification), 'LocalGroupsUsers' (local
--              groups and users), 'License' (the licence) and 'LicensedServer' (the servers
--              counted against the licence).
--   Extension: on the row of a file only, the file's kind: its extension as the job wrote it
--              (".txt"; '' for a file without one). NULL on every other row.
--   Size:      on the row of a file only, its size in bytes. NULL on every other row.
CREATE TABLE JobMessages (
    Date      TEXT NOT NULL,
    Level     TEXT NOT NULL,
    Logger    TEXT NOT NULL,
    Status    TEXT NOT NULL,
    Source    TEXT NOT NULL,
    Message   TEXT NOT NULL,
    Exception TEXT NOT NULL DEFAULT '',
    Extension TEXT,
    Size      INTEGER
);

-- One row: the job's name, start and end, and what it did with folders, shares, local
-- groups and local users.
CREATE TABLE Job (
    Name          TEXT NOT NULL,
    StartTime     TEXT NOT NULL,
    EndTime       TEXT NOT NULL,
    FolderSkipped INTEGER NOT NULL DEFAULT 0,
    FolderPurged  INTEGER NOT NULL DEFAULT 0,
    ShareMigrated INTEGER NOT NULL DEFAULT 0,
    ShareSkipped  INTEGER NOT NULL DEFAULT 0,
    GroupMigrated INTEGER NOT NULL DEFAULT 0,
    GroupSkipped  INTEGER NOT NULL DEFAULT 0,
    UserMigrated  INTEGER NOT NULL DEFAULT 0,
    UserSkipped   INTEGER NOT NULL DEFAULT 0
);

-- The job's settings, one row a value. Name is the setting's getter name without "get"
-- (Sync, ThreadCount, SourcePaths, ...); a list repeats its Name once an item, in order.
-- Flags are 'true' or 'false'; option codes and sizes are whole numbers.
CREATE TABLE JobSettings (
    Name  TEXT NOT NULL,
    Value TEXT NOT NULL
);

-- The folders and files the job's map file sent to another target.
CREATE TABLE FolderMappings (
    Source TEXT NOT NULL,
    Target TEXT NOT NULL
);

CREATE TABLE FileMappings (
    Source TEXT NOT NULL,
    Target TEXT NOT NULL
);
