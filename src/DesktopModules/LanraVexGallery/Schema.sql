-- LanraVexGallery: the module's SQLite schema (connection string "SiteSqlServer").
CREATE TABLE IF NOT EXISTS Galleries (
    GalleryID INTEGER PRIMARY KEY,
    PortalID INTEGER NOT NULL DEFAULT 0,
    UserID INTEGER NOT NULL,              -- owner
    GroupID INTEGER,                      -- the group's role id, or NULL
    Title TEXT NOT NULL,
    Description TEXT NOT NULL DEFAULT '',
    Position INTEGER NOT NULL DEFAULT 0,
    DateCreated DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS Media (
    MediaID INTEGER PRIMARY KEY,
    GalleryID INTEGER NOT NULL REFERENCES Galleries(GalleryID),
    UserID INTEGER NOT NULL,              -- uploader
    TypeCode INTEGER NOT NULL,            -- 2 image, 3 video, 4 web link, 5 audio
    MediaTypeName TEXT NOT NULL,          -- Image | YouTubeVideo | StreamingVideo | WebLink | Audio
    StreamingVideoType TEXT,              -- YouTube | Vimeo | WowzaExample... | other
    Title TEXT NOT NULL DEFAULT '',
    Description TEXT NOT NULL DEFAULT '',
    MediaPath TEXT NOT NULL,              -- the media file or video URL
    MediaUrl TEXT,                        -- the link opened instead of the lightbox
    ThumbPath TEXT,                       -- the viewer thumb's name after the media id
    UnsafeThumbPath TEXT,                 -- the media's own thumbnail
    Position INTEGER NOT NULL DEFAULT 0,
    DateUpload DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS Ratings (
    MediaID INTEGER NOT NULL REFERENCES Media(MediaID),
    UserID INTEGER NOT NULL,
    Rating NUMERIC NOT NULL,
    PRIMARY KEY (MediaID, UserID)
);
CREATE TABLE IF NOT EXISTS MediaLocalization (
    MediaID INTEGER NOT NULL REFERENCES Media(MediaID),
    Culture TEXT NOT NULL,
    Title TEXT NOT NULL DEFAULT '',
    Description TEXT NOT NULL DEFAULT '',
    MediaUrl TEXT,
    PRIMARY KEY (MediaID, Culture)
);
CREATE TABLE IF NOT EXISTS GalleryLocalization (
    GalleryID INTEGER NOT NULL REFERENCES Galleries(GalleryID),
    Culture TEXT NOT NULL,
    Title TEXT NOT NULL DEFAULT '',
    Description TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (GalleryID, Culture)
);
CREATE TABLE IF NOT EXISTS ModuleSettings (
    ModuleID INTEGER PRIMARY KEY,
    EnableCommunityMode INTEGER NOT NULL DEFAULT 0,
    ShowTitle INTEGER NOT NULL DEFAULT 1,
    ShowDescription INTEGER NOT NULL DEFAULT 1,
    ShowUploaderInfo INTEGER NOT NULL DEFAULT 0,
    ShowTwitter INTEGER NOT NULL DEFAULT 0,
    ShowGooglePlus INTEGER NOT NULL DEFAULT 0,
    ShowLinkedin INTEGER NOT NULL DEFAULT 0,
    ShowPinterest INTEGER NOT NULL DEFAULT 0,
    AllowDownload INTEGER NOT NULL DEFAULT 0  -- registered users may download from the lightbox
);
CREATE TABLE IF NOT EXISTS ThumbsCreated (
    ModuleID INTEGER NOT NULL,
    MediaID INTEGER NOT NULL REFERENCES Media(MediaID),
    PRIMARY KEY (ModuleID, MediaID)
);
