/*
 * Builds SQLite statements from fixed fragments plus whitelisted sort and type-filter pieces,
 * binds every other value as a named parameter, and runs them through two helpers: Fill for result
 * sets and Scalar for single values and writes. Public gallery and media queries come in user and
 * group pairs. Each pair differs only in the owner condition passed to the shared private
 * builders. Each call opens its own connection from ConnectionString, and the static override
 * behind that property is the only mutable state. CountMedia and GetMedia share the same FROM,
 * owner and type conditions, so a count matches the rows that can be paged through.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Log.EventLog;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>The module's data layer: SQLite (Schema.sql) through Mono.Data.Sqlite.</summary>
    public static class DataAcess
    {
        /// <summary>
        /// A null value means the web.config lookup is used. Any non-null value, even an empty
        /// string, is used as is.
        /// </summary>
        private static string connectionString;

        /// <summary>
        /// Maps a caller's sorting key to an ORDER BY column. Only these values ever reach the SQL
        /// text, and unknown keys fall back in Order.
        /// </summary>
        private static readonly Dictionary<string, string> MediaSortColumns = new Dictionary<string, string>
        {
            { "Title", "m.Title" }, { "DateUpload", "m.DateUpload" }, { "Position", "m.Position" }, { "Rating", "AvgRating" }
        };

        private static readonly Dictionary<string, string> GallerySortColumns = new Dictionary<string, string>
        {
            { "Title", "g.Title" }, { "DateCreated", "g.DateCreated" }, { "Position", "g.Position" }
        };

        // MediaTypeToDisplay -> media type code; "3" (and any other value) shows every type
        private static readonly Dictionary<string, string> TypeFilters = new Dictionary<string, string>
        {
            { "0", " AND m.TypeCode = 2" }, { "1", " AND m.TypeCode = 3" }, { "2", " AND m.TypeCode = 5" }
        };

        /// <summary>
        /// Image is the media path only when ThumbsCreated has a row for this module, and NULL
        /// otherwise. AvgRating is 0 for unrated media. UserRating is NULL when the viewer has not
        /// rated the item.
        /// </summary>
        private const string MediaColumns = @"SELECT m.MediaID AS JournaID, m.UserID, g.GroupID, m.Title, m.Description, m.MediaPath,
            m.MediaUrl AS MediaType, m.MediaTypeName, m.StreamingVideoType,
            CASE WHEN t.MediaID IS NULL THEN NULL ELSE m.MediaPath END AS Image, m.ThumbPath, m.UnsafeThumbPath, m.DateUpload,
            IFNULL((SELECT AVG(r.Rating) FROM Ratings r WHERE r.MediaID = m.MediaID), 0) AS AvgRating,
            (SELECT r.Rating FROM Ratings r WHERE r.MediaID = m.MediaID AND r.UserID = @viewer) AS UserRating";

        private const string MediaFrom = @" FROM Media m JOIN Galleries g ON g.GalleryID = m.GalleryID
            LEFT JOIN ThumbsCreated t ON t.MediaID = m.MediaID AND t.ModuleID = @module
            WHERE g.PortalID = @portal AND (@gallery = 0 OR m.GalleryID = @gallery)";

        // the owner conditions: a user's own galleries are those without a group; a group's galleries are reached through the group only
        private const string OwnedByUser = "g.UserID = @owner AND g.GroupID IS NULL";
        private const string OwnedByGroup = "g.GroupID = @owner";

        /// <summary>"SiteSqlServer" from web.config unless set (tests set their own).</summary>
        public static string ConnectionString
        {
            get { return connectionString ?? ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString; }
            set { connectionString = value; }
        }

        public static DataSet GetAllGalleriesWithSortingAndImageByUserID(int portalId, int userId, string sorting, string ascType, int viewerId, int moduleId, string mediaTypeToDisplay)
        {
            return GetGalleries(OwnedByUser, userId, sorting, ascType, mediaTypeToDisplay, portalId);
        }

        public static DataSet GetAllGalleriesWithSortingAndImageByGroupID(int portalId, int userId, string sorting, string ascType, int viewerId, int moduleId, int groupId, string mediaTypeToDisplay)
        {
            return GetGalleries(OwnedByGroup, groupId, sorting, ascType, mediaTypeToDisplay, portalId);
        }

        /// <summary>The owner's galleries that hold media of the displayed type, sorted by the sorting key.</summary>
        private static DataSet GetGalleries(string owner, int ownerId, string sorting, string ascType, string mediaTypeToDisplay, int portalId)
        {
            // EXISTS keeps only galleries that hold at least one media item passing the type
            // filter. The trailing GalleryID makes the order fixed when sort values tie.
            string sql = "SELECT g.GalleryID, g.UserID, g.GroupID, g.Title, g.Description, g.Position, g.DateCreated FROM Galleries g"
                + " WHERE g.PortalID = @portal AND " + owner
                + " AND EXISTS (SELECT 1 FROM Media m WHERE m.GalleryID = g.GalleryID" + TypeFilter(mediaTypeToDisplay) + ")"
                + " ORDER BY " + Order(GallerySortColumns, sorting, "g.Position", ascType) + ", g.GalleryID";
            // The pair list is name, value, name, value. Fill reads it two entries at a time in
            // Command.
            return Fill(sql, null, "@portal", portalId, "@owner", ownerId);
        }

        public static int GetRandomAllUserImagesSortingByUserIDProcCount(int portalId, int userId, int moduleId, int galleryId, int viewerId, string mediaTypeToDisplay)
        {
            return CountMedia(OwnedByUser, userId, portalId, moduleId, galleryId, viewerId, mediaTypeToDisplay);
        }

        public static int GetCountImagesByGroupIDProc(int portalId, int groupId, int moduleId, int galleryId, int viewerId, string mediaTypeToDisplay)
        {
            return CountMedia(OwnedByGroup, groupId, portalId, moduleId, galleryId, viewerId, mediaTypeToDisplay);
        }

        /// <summary>Rows from..to (1-based) of the user's media outside groups; gallery 0 means all of the user's galleries that have no group.</summary>
        public static DataSet GetRandomAllUserImagesSortingByUserIDProc(int portalId, int userId, int moduleId, int galleryId, int viewerId, bool random, string sorting, string ascType, int from, int to, string mediaTypeToDisplay)
        {
            return GetMedia(OwnedByUser, userId, portalId, moduleId, galleryId, viewerId, random, sorting, ascType, from, to, mediaTypeToDisplay);
        }

        public static DataSet GetImagesByGroupIDProc(int portalId, int groupId, int moduleId, int galleryId, int viewerId, bool random, string sorting, string ascType, int from, int to, string mediaTypeToDisplay)
        {
            return GetMedia(OwnedByGroup, groupId, portalId, moduleId, galleryId, viewerId, random, sorting, ascType, from, to, mediaTypeToDisplay);
        }

        private static int CountMedia(string owner, int ownerId, int portalId, int moduleId, int galleryId, int viewerId, string mediaTypeToDisplay)
        {
            // Uses the same FROM, owner and type conditions as GetMedia, so the count equals the
            // number of rows that paging can return.
            string sql = "SELECT COUNT(*)" + MediaFrom + " AND " + owner + TypeFilter(mediaTypeToDisplay);
            return Convert.ToInt32(Scalar(sql, "@portal", portalId, "@owner", ownerId, "@module", moduleId, "@gallery", galleryId));
        }

        private static DataSet GetMedia(string owner, int ownerId, int portalId, int moduleId, int galleryId, int viewerId, bool random, string sorting, string ascType, int from, int to, string mediaTypeToDisplay)
        {
            // The MediaID tie-breaker keeps the order stable across page requests; RANDOM() gives
            // no such guarantee between pages.
            string sql = MediaColumns + MediaFrom + " AND " + owner + TypeFilter(mediaTypeToDisplay)
                + " ORDER BY " + (random ? "RANDOM()" : Order(MediaSortColumns, sorting, "m.Position", ascType) + ", m.MediaID")
                + " LIMIT @take OFFSET @skip";
            // the control unboxes the ratings as decimal, and reads the media id as the first column
            var table = new DataTable("Table");
            // The adapter fills this pre-made table by column name. These three columns keep their
            // declared types, and the adapter adds the rest.
            table.Columns.Add("JournaID", typeof(long));
            table.Columns.Add("AvgRating", typeof(decimal));
            table.Columns.Add("UserRating", typeof(decimal));
            // Example: from 11, to 20 gives take 10 and skip 10. A from greater than to gives take
            // 0, and the Max calls keep both values from going negative.
            return Fill(sql, table, "@portal", portalId, "@owner", ownerId, "@module", moduleId, "@gallery", galleryId,
                "@viewer", viewerId, "@take", Math.Max(0, to - from + 1), "@skip", Math.Max(0, from - 1));
        }

        /// <summary>Number of media of one type code (2 image, 3 video, 4 web link, 5 audio) in a gallery.</summary>
        public static int GetNumberOfMediaInGallery(int galleryId, string typeCode)
        {
            // int.Parse throws FormatException when typeCode is not a number.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Media WHERE GalleryID = @gallery AND TypeCode = @code", "@gallery", galleryId, "@code", int.Parse(typeCode)));
        }

        /// <summary>The gallery's first media: [4] gallery id, [8] link thumbnail, [9] picture file, [11] media type text.</summary>
        public static DataSet GetImagesFromGalleryTop1(int portalId, int galleryId)
        {
            return Fill(@"SELECT m.MediaID, g.PortalID, m.UserID, m.Title, m.GalleryID, m.Description, m.Position, m.DateUpload,
                m.UnsafeThumbPath AS LinkThumbnail, CASE WHEN m.TypeCode = 2 THEN m.MediaPath ELSE m.UnsafeThumbPath END AS MediaFile, m.TypeCode,
                CASE m.TypeCode WHEN 4 THEN 'Add Link' WHEN 3 THEN 'Add Video' WHEN 5 THEN 'Add Audio' ELSE 'Add Image' END AS MediaTypeText
                FROM Media m JOIN Galleries g ON g.GalleryID = m.GalleryID
                WHERE g.PortalID = @portal AND m.GalleryID = @gallery ORDER BY m.Position, m.MediaID LIMIT 1", null, "@portal", portalId, "@gallery", galleryId);
        }

        /// <summary>{ name, description } of a gallery; empty strings when there is none (gallery 0).</summary>
        public static string[] GetGalleryNameAndDescription(int galleryId)
        {
            // A missing gallery yields an empty table, which the next line turns into two empty
            // strings.
            DataTable table = Fill("SELECT Title, Description FROM Galleries WHERE GalleryID = @gallery", null, "@gallery", galleryId).Tables[0];
            return table.Rows.Count == 0 ? new[] { "", "" } : new[] { table.Rows[0][0].ToString(), table.Rows[0][1].ToString() };
        }

        public static bool CheckForMediaContentLocalization(int mediaId, string culture, int portalId)
        {
            // Scalar returns null both when no localization row exists and when the Culture column
            // holds NULL, so either case reads as not localized.
            return Localized(true, "Culture", mediaId, culture, portalId) != null;
        }

        public static string SelectLocalizedTitle(int mediaId, string culture, int portalId)
        {
            // Convert.ToString turns the null for a missing row into an empty string, so callers
            // receive "" rather than null.
            return Convert.ToString(Localized(true, "Title", mediaId, culture, portalId));
        }

        public static string SelectLocalizedDescription(int mediaId, string culture, int portalId)
        {
            return Convert.ToString(Localized(true, "Description", mediaId, culture, portalId));
        }

        public static string SelectLocalizedMediaURL(int mediaId, string culture, int portalId)
        {
            return Convert.ToString(Localized(true, "MediaUrl", mediaId, culture, portalId));
        }

        public static bool CheckForGalleryContentLocalization(int galleryId, string culture, int portalId)
        {
            return Localized(false, "Culture", galleryId, culture, portalId) != null;
        }

        public static string SelectLocalizedGalleryTitle(int galleryId, string culture, int portalId)
        {
            return Convert.ToString(Localized(false, "Title", galleryId, culture, portalId));
        }

        public static string SelectLocalizedGalleryDescription(int galleryId, string culture, int portalId)
        {
            return Convert.ToString(Localized(false, "Description", galleryId, culture, portalId));
        }

        private static object Localized(bool media, string column, int id, string culture, int portalId)
        {
            // column comes only from the fixed names passed by the methods above. The joins
            // through Galleries let the portal condition reject ids from another portal.
            string sql = media
                ? "SELECT l." + column + " FROM MediaLocalization l JOIN Media m ON m.MediaID = l.MediaID JOIN Galleries g ON g.GalleryID = m.GalleryID WHERE l.MediaID = @id"
                : "SELECT l." + column + " FROM GalleryLocalization l JOIN Galleries g ON g.GalleryID = l.GalleryID WHERE l.GalleryID = @id";
            return Scalar(sql + " AND l.Culture = @culture AND g.PortalID = @portal", "@id", id, "@culture", culture, "@portal", portalId);
        }

        /// <summary>Stores the viewer thumb's name (after the media id).</summary>
        public static void UpdateViewerThumb(int mediaId, string thumbName)
        {
            // Scalar is reused for the write; its return value is discarded.
            Scalar("UPDATE Media SET ThumbPath = @thumb WHERE MediaID = @media", "@thumb", thumbName, "@media", mediaId);
        }

        /// <summary>Marks the media's viewer thumb as made for this module.</summary>
        public static void InsertUserThumbDataCreated(int moduleId, int mediaId)
        {
            // OR IGNORE turns an insert that would break a table constraint into a no-op, so
            // repeat calls do not fail.
            Scalar("INSERT OR IGNORE INTO ThumbsCreated (ModuleID, MediaID) VALUES (@module, @media)", "@module", moduleId, "@media", mediaId);
        }

        public static GalleryModuleSettings GetGalleryModuleSettings(int moduleId)
        {
            var settings = new GalleryModuleSettings();
            // Settings apply only when exactly one row exists. With zero rows, or more than one,
            // the defaults in GalleryModuleSettings stand.
            DataTable table = Fill("SELECT * FROM ModuleSettings WHERE ModuleID = @module", null, "@module", moduleId).Tables[0];
            if (table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];
                settings.EnableCommunityMode = Convert.ToBoolean(row["EnableCommunityMode"]);
                settings.ShowTitle = Convert.ToBoolean(row["ShowTitle"]);
                settings.ShowDescription = Convert.ToBoolean(row["ShowDescription"]);
                settings.ShowUploaderInfo = Convert.ToBoolean(row["ShowUploaderInfo"]);
                settings.ShowTwitter = Convert.ToBoolean(row["ShowTwitter"]);
                settings.ShowGooglePlus = Convert.ToBoolean(row["ShowGooglePlus"]);
                settings.ShowLinkedin = Convert.ToBoolean(row["ShowLinkedin"]);
                settings.ShowPinterest = Convert.ToBoolean(row["ShowPinterest"]);
                settings.AllowDownload = Convert.ToBoolean(row["AllowDownload"]);
            }
            return settings;
        }

        /// <summary>Hands the error to the host's event log.</summary>
        public static void LogException(Exception exc, string source, int userId, PortalSettings portalSettings)
        {
            // The message is the user id followed by the exception's ToString text, logged as an
            // admin alert.
            new EventLogController().AddLog(source, "user " + userId + ": " + exc, EventLogController.EventLogType.ADMIN_ALERT);
        }

        private static string TypeFilter(string mediaTypeToDisplay)
        {
            string filter;
            // Example: "1" appends the video type code condition, while null or "3" appends
            // nothing and so allows every type.
            return mediaTypeToDisplay != null && TypeFilters.TryGetValue(mediaTypeToDisplay, out filter) ? filter : "";
        }

        private static string Order(Dictionary<string, string> columns, string sorting, string fallback, string ascType)
        {
            string column;
            // A null or unknown sorting key uses the fallback column.
            if (sorting == null || !columns.TryGetValue(sorting, out column)) column = fallback;
            // Only "DESC" in any letter case sorts descending; every other value, null included,
            // sorts ascending.
            return column + (string.Equals(ascType, "DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC");
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] parameters)
        {
            var command = new SqliteCommand(sql, connection);
            // Even indexes hold parameter names and the following odd index holds the value, so
            // callers must pass complete pairs.
            for (int i = 0; i < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            }
            return command;
        }

        private static DataSet Fill(string sql, DataTable table, params object[] parameters)
        {
            var data = new DataSet();
            // The DataSet always has one table named "Table". Tables[0] therefore exists even when
            // the query returns no rows.
            data.Tables.Add(table ?? new DataTable("Table"));
            using (var connection = new SqliteConnection(ConnectionString))
            using (SqliteCommand command = Command(connection, sql, parameters))
            {
                // The data adapter opens and closes the unopened connection itself, which is why
                // Fill never calls Open.
                new SqliteDataAdapter(command).Fill(data, "Table");
            }
            return data;
        }

        private static object Scalar(string sql, params object[] parameters)
        {
            using (var connection = new SqliteConnection(ConnectionString))
            using (SqliteCommand command = Command(connection, sql, parameters))
            {
                // ExecuteScalar needs an open connection, unlike the adapter path in Fill.
                connection.Open();
                object value = command.ExecuteScalar();
                // DBNull is mapped to null, so callers test against null for both no row and a
                // NULL value.
                return value == DBNull.Value ? null : value;
            }
        }
    }
}
