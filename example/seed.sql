-- Sample data of the example site (run after src/DesktopModules/LanraVexGallery/Schema.sql).
-- Users and roles are the host's (web.config): 1 admin, 2 Anna (owns galleries), 3 Ben (member of the
-- non-public group 10), 4 Carl (registered, in no group); group 11 is public.
INSERT INTO ModuleSettings (ModuleID, EnableCommunityMode, ShowTitle, ShowDescription, ShowUploaderInfo, ShowTwitter, ShowGooglePlus, ShowLinkedin, ShowPinterest, AllowDownload)
VALUES (10, 1, 1, 1, 1, 1, 0, 0, 1, 1);
INSERT INTO Galleries (GalleryID, PortalID, UserID, GroupID, Title, Description, Position, DateCreated) VALUES
 (1, 0, 2, NULL, 'Mountains', 'Peaks and valleys', 1, '2024-05-01 10:00:00'),
 (2, 0, 2, NULL, 'Videos', 'Films I like', 2, '2024-05-02 10:00:00'),
 (3, 0, 2, NULL, 'City', 'Streets of the old town', 3, '2024-05-03 10:00:00'),
 (4, 0, 3, 10, 'Club Meeting', 'Our spring meeting', 1, '2024-05-04 10:00:00'),
 (5, 0, 1, 11, 'Open Day', 'Everyone is welcome', 1, '2024-05-05 10:00:00');
INSERT INTO Media (MediaID, GalleryID, UserID, TypeCode, MediaTypeName, StreamingVideoType, Title, Description, MediaPath, UnsafeThumbPath, Position, DateUpload) VALUES
 (1, 1, 2, 2, 'Image', NULL, 'Peak', 'The highest peak', '/Portals/0/images/peak.jpg', '/Portals/0/images/peak.jpg', 1, '2024-05-01 11:00:00'),
 (2, 1, 2, 2, 'Image', NULL, 'Lake', 'A lake below the peak', '/Portals/0/images/lake.jpg', '/Portals/0/images/lake.jpg', 2, '2024-05-01 12:00:00'),
 (3, 1, 2, 2, 'Image', NULL, 'Forest', 'On the way up', '/Portals/0/images/forest.jpg', '/Portals/0/images/forest.jpg', 3, '2024-05-01 13:00:00'),
 (4, 2, 2, 3, 'StreamingVideo', 'YouTube', 'Big Buck Bunny', 'An open movie', 'https://www.youtube.com/watch?v=aqz-KE-bpKQ', '/Portals/0/images/youtube.jpg', 1, '2024-05-02 11:00:00'),
 (5, 2, 2, 3, 'StreamingVideo', 'Vimeo', 'Vimeo short', 'A short film', 'https://vimeo.com/76979871', '/Portals/0/images/vimeo.jpg', 2, '2024-05-02 12:00:00'),
 (6, 3, 2, 2, 'Image', NULL, 'Old Town', 'The market square', '/Portals/0/images/city.jpg', '/Portals/0/images/city_thumb.jpg', 1, '2024-05-03 11:00:00'),
 (7, 4, 3, 2, 'Image', NULL, 'Club Photo', 'All members', '/Portals/0/images/lake.jpg', '/Portals/0/images/lake.jpg', 1, '2024-05-04 11:00:00'),
 (8, 5, 1, 2, 'Image', NULL, 'Open Day Photo', 'Visitors', '/Portals/0/images/peak.jpg', '/Portals/0/images/peak.jpg', 1, '2024-05-05 11:00:00');
INSERT INTO Ratings (MediaID, UserID, Rating) VALUES (1, 3, 4), (1, 4, 5), (2, 3, 3);
INSERT INTO GalleryLocalization (GalleryID, Culture, Title, Description) VALUES (1, 'de-DE', 'Berge', 'Gipfel und Täler');
INSERT INTO MediaLocalization (MediaID, Culture, Title, Description) VALUES (1, 'de-DE', 'Gipfel', 'Der höchste Gipfel');
