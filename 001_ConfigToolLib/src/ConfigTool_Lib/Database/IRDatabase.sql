-- Schema of the IR databases: the system database (DB1) and the user database (DB2) have the same
-- tables. DatabaseContext lists brands, the types of a brand and the devices of a type, and builds
-- an IR device from the code set of a device.

CREATE TABLE Brands (
    BrandID INTEGER PRIMARY KEY,
    Name    TEXT NOT NULL UNIQUE
);

CREATE TABLE Types (
    TypeID  INTEGER PRIMARY KEY,
    BrandID INTEGER NOT NULL REFERENCES Brands (BrandID),
    Name    TEXT NOT NULL,
    UNIQUE (BrandID, Name)
);

-- One set of IR codes with its format (IRCode.IRFormat value) and the PWM data of the signal
-- generator (PwmInfo). SetOfCodes is the id the remote stores with the codes.
CREATE TABLE CodeSets (
    SetOfCodes       INTEGER PRIMARY KEY,
    Format           INTEGER NOT NULL,
    ChannelPrescaler INTEGER NOT NULL,
    OnePeriodUS      INTEGER NOT NULL,
    PwmPeriod        INTEGER NOT NULL,
    PwmDutyCycle     INTEGER NOT NULL
);

CREATE TABLE Devices (
    DeviceID   INTEGER PRIMARY KEY,
    TypeID     INTEGER NOT NULL REFERENCES Types (TypeID),
    Name       TEXT NOT NULL,
    SetOfCodes INTEGER NOT NULL REFERENCES CodeSets (SetOfCodes),
    UNIQUE (TypeID, Name)
);

-- Per function of a code set the code as IRCode's string constructor parses it: 4-digit hex words
-- format, frequency divider, once size, repeat size, then the timings. Toggle is the optional
-- toggle code in the same form (NULL when the code has none).
CREATE TABLE Codes (
    SetOfCodes INTEGER NOT NULL REFERENCES CodeSets (SetOfCodes),
    Function   TEXT NOT NULL,
    Code       TEXT NOT NULL,
    Toggle     TEXT,
    PRIMARY KEY (SetOfCodes, Function)
);
