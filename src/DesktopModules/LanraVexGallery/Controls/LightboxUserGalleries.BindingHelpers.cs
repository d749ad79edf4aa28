/*
 * Formats each bound gallery or media row for the lightbox view. The helpers take raw row values
 * as objects, treat null and DBNull as absent, and return markup fragments, URLs, CSS class names
 * or show/hide flags. They share the control's state: enableLocalization turns on per-culture
 * overrides, isHTML5 picks between HTML5 and plugin players, and the string settings in
 * myappSettings switch features only when they equal "True" or "False". Localized text always
 * follows the same order: the raw value is the default, and an override is read only after the
 * data layer confirms one exists for the item, the current culture and the portal.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Portals;

namespace LanraVex.Modules.LanraVexGallery
{
    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : PortalModuleBase
    {
        
        /// <summary>
        /// Builds a link to dnngallerydownload.aspx whose mid parameter carries the encrypted image
        /// path. The high-resolution path is used when its text is longer than 10 characters,
        /// otherwise the normal image path is used.
        /// </summary>
        protected string GetImageDownURL(object oHiresImage, object oNormalImage)
        {
            string strFile = "";
            if (oHiresImage.ToString().Length > 10)
            {
                byte[] FileBytes = LanraVex.Modules.LanraVexGallery.StringHelpers.Encryption(oHiresImage.ToString(), LanraVex.Modules.LanraVexGallery.StringHelpers.DownloadKey);
                string sBase64 = Convert.ToBase64String(FileBytes, Base64FormattingOptions.None);
                // The Base64 output can contain '+', '/' and '=', which would be misread in a
                // query string, so it is URL-encoded before being appended.
                sBase64 = HttpContext.Current.Server.UrlEncode(sBase64);
                // Removing the module folder segment re-roots the page path; for a ControlPath of
                // "/DesktopModules/LanraVexGallery/Controls/" the link starts with
                // "/Controls/dnngallerydownload.aspx?mid=".
                strFile = this.ControlPath.Replace("DesktopModules/LanraVexGallery/", "") + "dnngallerydownload.aspx?mid=" + sBase64;
            }
            else
            {
                byte[] FileBytes = LanraVex.Modules.LanraVexGallery.StringHelpers.Encryption(oNormalImage.ToString(), LanraVex.Modules.LanraVexGallery.StringHelpers.DownloadKey);
                string sBase64 = Convert.ToBase64String(FileBytes, Base64FormattingOptions.None);
                sBase64 = HttpContext.Current.Server.UrlEncode(sBase64);
                strFile = this.ControlPath.Replace("DesktopModules/LanraVexGallery/", "") + "dnngallerydownload.aspx?mid=" + sBase64;
            }

            return strFile;
        }
          
        protected string NestedGalleryBack(string nesto)
        {
            string querystrings = "";

            //loop through all of the query strings and append them
            foreach (string key in Request.QueryString.AllKeys)
            {
                querystrings = querystrings + key + "-" + Request.QueryString[key];
            }

            string[] substrings = querystrings.Split(',');
            return "";
        }

        /// <summary>
        /// Returns the picture title, replaced by the current culture's translation when
        /// localization is on and one is stored. With localization on, each call makes up to two
        /// data-layer lookups.
        /// </summary>
        protected string ShowTitle(object oTitle, object oPictureID)
        {
            if (!enableLocalization)
            {
                return oTitle.ToString();
            }

            //granular localization
            string strDefaultTitle = "";
            // The culture name, such as "fr-FR", is the key under which localized content is
            // looked up.
            string currentculture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            strDefaultTitle = oTitle.ToString();
            int picId = Convert.ToInt32(oPictureID);
            // The existence check runs first, so pictures with no translation keep the raw title
            // rather than receiving an empty or missing value.
            if (LanraVex.Modules.LanraVexGallery.DataAcess.CheckForMediaContentLocalization(picId, currentculture, PortalId))
            {
                strDefaultTitle = LanraVex.Modules.LanraVexGallery.DataAcess.SelectLocalizedTitle(picId, currentculture, PortalId);
            }
            return strDefaultTitle;
        }

        /// <summary>
        /// When ASP.NET AJAX is installed, registers the script manager and a startup call to
        /// testingings(). The method returns an empty string, so it adds no text where its result
        /// is written.
        /// </summary>
        protected string SetupSSValues()
        {
            if (DotNetNuke.Framework.AJAX.IsInstalled())
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
                // The script key includes ModuleId. Each module instance on a page therefore
                // registers its own startup script instead of sharing one registration keyed by
                // type and name.
                System.Web.UI.ScriptManager.RegisterStartupScript(pnlTGDisplay, pnlTGDisplay.GetType(),
                                                                   ModuleId.ToString() + "modmess", "testingings();", true);
            }
            return "";
        }

        /// <summary>
        /// Same check-then-select pattern as ShowTitle, but for nested galleries, so lookups are
        /// keyed by gallery ID instead of picture ID.
        /// </summary>
        protected string ShowNestedGalleryTitle(object oTitle, object oGalleryID)
        {
            if (!enableLocalization)
            {
                return oTitle.ToString();
            }


            //granular localization
            string strDefaultTitle = "";
            string currentculture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            strDefaultTitle = oTitle.ToString();
            int galID = Convert.ToInt32(oGalleryID);
            if (LanraVex.Modules.LanraVexGallery.DataAcess.CheckForGalleryContentLocalization(galID, currentculture, PortalId))
            {
                strDefaultTitle = LanraVex.Modules.LanraVexGallery.DataAcess.SelectLocalizedGalleryTitle(galID, currentculture, PortalId);
            }
            return strDefaultTitle;
        }

        /// <summary>
        /// Works like ShowTitle for descriptions.
        /// </summary>
        protected string ShowDescription(object oDescription, object oPictureID)
        {
            if (!enableLocalization)
            {
                return oDescription.ToString();
            }  

            //granular localization
            string strDefaultDescription = "";
            string currentculture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            strDefaultDescription = oDescription.ToString();
            int picId = Convert.ToInt32(oPictureID);
            if (LanraVex.Modules.LanraVexGallery.DataAcess.CheckForMediaContentLocalization(picId, currentculture, PortalId))
            {
                // Only the localized description has its [NEWLINE] markers turned into <br />
                // tags; the raw description is returned as stored.
                strDefaultDescription = LanraVex.Modules.LanraVexGallery.DataAcess.SelectLocalizedDescription(picId, currentculture, PortalId).Replace("[NEWLINE]","<br />");
            }
            return strDefaultDescription;
        }

        /// <summary>
        /// Gallery-level counterpart of ShowDescription; the localized text is returned without
        /// [NEWLINE] replacement.
        /// </summary>
        protected string ShowNestedGalleryDescription(object oDescription, object oGalleryID)
        {

            if (!enableLocalization)
            {
                return oDescription.ToString();
            }  

            //granular localization
            string strDefaultDescription = "";
            string currentculture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            strDefaultDescription = oDescription.ToString();
            int galID = Convert.ToInt32(oGalleryID);
            if (LanraVex.Modules.LanraVexGallery.DataAcess.CheckForGalleryContentLocalization(galID, currentculture, PortalId))
            {
                strDefaultDescription = LanraVex.Modules.LanraVexGallery.DataAcess.SelectLocalizedGalleryDescription(galID, currentculture, PortalId);
            }
            return strDefaultDescription;
        }

        /// <summary>
        /// Resolves a user ID to that user's display name within the current portal.
        /// </summary>
        protected string ShowNestedGalleryOwner(object oUserID)
        {
            string strDisplayName = "";
            // If the ID cannot be converted, or no user comes back so that reading DisplayName
            // throws, the exception is swallowed and an empty name is returned.
            try
            {
                UserInfo owner = new UserController().GetUser(PortalId, Convert.ToInt32(oUserID));
                strDisplayName = owner.DisplayName;
            }
            catch (Exception)
            {
            }
            return strDisplayName;
        }

        //Returns true if the settings allow this image to be downloaded
        protected bool GetDownloadVisible(object oHiresImage)
        {
            //if nothing, by default false is returned

            if (myappSettings.UseViewAsDownload == "True")
            {
                if ((oHiresImage.ToString().Length > 10) || myappSettings.UseViewAsDownload == "True")
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns the virtual path of a thumbnail for a nested gallery, built from the gallery's
        /// first picture. It first looks for a thumb in the gallery folder, then copies one from
        /// the display-type folder, and as a last resort generates one. A null or DBNull ID returns
        /// an empty string.
        /// </summary>
        protected string GetGalleryThumbPath(object objGalleryID)
        {
            string firstOne = "";

            if (objGalleryID != null && objGalleryID != DBNull.Value)
            {
                // Only the first row of the result is used, and its columns are read by position:
                // 4, 8, 9 and 11.
                DataSet FirstPictureInFullGallery = LanraVex.Modules.LanraVexGallery.DataAcess.GetImagesFromGalleryTop1(PortalId, int.Parse(objGalleryID.ToString()));
                try
                {
                    // The filename is the text after the last '/'. It comes from column 8 when
                    // column 11 equals "Add Link" and from column 9 otherwise.
                    string imgFilename = FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[8].ToString().Substring(FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[8].ToString().LastIndexOf("/") + 1);
                    if (FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[11].ToString() != "Add Link")
                    {
                        imgFilename = FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[9].ToString().Substring(FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[9].ToString().LastIndexOf("/") + 1);
                    }
                    // The expected path is HomeDirectory +
                    // "gallery/{ModuleId}/{DisplayType}/{galleryId}/{file}". For example, module
                    // 412, display type "lightbox" and gallery 7 give
                    // ".../gallery/412/lightbox/7/photo.jpg".
                    firstOne = this.PortalSettings.HomeDirectory.ToString() + "gallery/" + ModuleId + "/" + myappSettings.DisplayType + "/" + objGalleryID + "/" + imgFilename;

                    if (File.Exists(Server.MapPath(firstOne)))
                    {
                        FirstPictureInFullGallery.Dispose();
                        return firstOne;
                    }
                    else
                    {
                        //check to see if file exists in the parent folder
                        string parentFolderThumb = this.PortalSettings.HomeDirectory.ToString() + "gallery/" + ModuleId + "/" + myappSettings.DisplayType + "/" + "htmlgal_" + imgFilename;
                        // A thumb named "htmlgal_" + filename one folder up, directly under the
                        // display-type folder, is copied into the gallery folder so later calls
                        // find it at the first check.
                        if (File.Exists(Server.MapPath(parentFolderThumb)))
                        {
                            File.Copy(Server.MapPath(parentFolderThumb), Server.MapPath(firstOne));
                        }
                        else
                        {

                            //no thumb exists at all!
                            int referenceImageIndex = 9;

                            // The source image for generation comes from the same column that
                            // supplied the filename, so the generated thumb matches the name the
                            // path expects.
                            if (FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[11].ToString() == "Add Link")
                            {
                                referenceImageIndex = 8;
                            }

                            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Server.MapPath(FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[referenceImageIndex].ToString())))
                            {

                                // Setting "True" uses SmartResizeAndCrop; any other value uses
                                // GenerateViewerThumb. Both receive the NG thumb width and height,
                                // parsed with int.Parse, plus column 4 followed by "/".
                                if (myappSettings.NGGalResizeProportionally == "True")
                                {

                                    LanraVex.Modules.LanraVexGallery.ImageCreation.SmartResizeAndCrop(PortalSettings.HomeDirectoryMapPath, this.PortalSettings.HomeDirectory, Server.MapPath(FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[referenceImageIndex].ToString()), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.NGThumbWidth), int.Parse(myappSettings.NGThumbHeight), FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[4].ToString() + "/", Convert.ToInt32(myappSettings.JpegQuality), false, 95);

                                }
                                else
                                {
                                    LanraVex.Modules.LanraVexGallery.ImageCreation.GenerateViewerThumb(PortalSettings.HomeDirectoryMapPath, this.PortalSettings.HomeDirectory, Server.MapPath(FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[referenceImageIndex].ToString()), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.NGThumbWidth), int.Parse(myappSettings.NGThumbHeight), FirstPictureInFullGallery.Tables[0].Rows[0].ItemArray[4].ToString() + "/", Convert.ToInt32(myappSettings.JpegQuality), false, 95);

                                }
                            
                            }
                        }
                        FirstPictureInFullGallery.Dispose();
                        return firstOne;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including an empty result set, an unparsable size setting or a
                    // File.Copy error, is written to the event log as an admin alert. The method
                    // then falls through to return firstOne.
                    DotNetNuke.Services.Log.EventLog.EventLogController objEventLog = new DotNetNuke.Services.Log.EventLog.EventLogController();
                    objEventLog.AddLog("GetGalleryThumbPath", ex.Message + ":--" + ex.InnerException + ":--" + ex.Source + ":--" + ex.StackTrace, DotNetNuke.Services.Log.EventLog.EventLogController.EventLogType.ADMIN_ALERT);
                }
            }

            // After an exception this may be empty or may already hold the computed path,
            // depending on how far the try block got.
            return firstOne;

        }

        /// <summary>
        /// Chooses the href for a media item: the stored filename by default, or the media URL
        /// (localized when available) when one is present and OpenMediaUrl is "True".
        /// </summary>
        protected string LinkOrLightbox(object oFilename, object oMediaUrl, object oPictureID)
        {
            string link = "";

            // A null or DBNull filename yields an empty link even if a media URL exists.
            if (oFilename != null && oFilename != DBNull.Value)
            {
                link = oFilename.ToString();
                
                if ((oMediaUrl != null) && (oMediaUrl != DBNull.Value) && (oMediaUrl != "") && (myappSettings.OpenMediaUrl == "True"))
                {

                    if (!enableLocalization)
                    {
                        return oMediaUrl.ToString();
                    }

                    //granular localization
                    link = oMediaUrl.ToString();
                    string currentculture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
                    int picId = Convert.ToInt32(oPictureID);
                    if (LanraVex.Modules.LanraVexGallery.DataAcess.CheckForMediaContentLocalization(picId, currentculture, PortalId))
                    {
                        link = LanraVex.Modules.LanraVexGallery.DataAcess.SelectLocalizedMediaURL(picId, currentculture, PortalId);
                    }
                }

            }
            return link;
        }

        /// <summary>
        /// Produces a lightbox rel attribute only when both LightboxSelection and OpenMediaUrl are
        /// "True". For module 412 it returns "rel=lightbox412", which groups the items of one
        /// module instance.
        /// </summary>
        protected string RelLink()
        {
            string whatToReturn = "";
            if (myappSettings.LightboxSelection != "True")
            { return whatToReturn;}

            if (myappSettings.OpenMediaUrl == "True")
            { whatToReturn = "rel=lightbox" + ModuleId.ToString(); }
            return whatToReturn;
        }

        /// <summary>
        /// Unlike RelLink, this variant ignores LightboxSelection and depends only on OpenMediaUrl.
        /// </summary>
        protected string RelLink2()
        {
            string whatToReturn = "";
            if (myappSettings.OpenMediaUrl == "True")
            { whatToReturn = "rel=lightbox" + ModuleId.ToString(); }
            return whatToReturn;
        }

        /// <summary>
        /// Emits a target attribute that opens links in a new window when NewWindow is "True".
        /// </summary>
        protected string TargetWin()
        {
            string whatToReturn = "";
            if (myappSettings.NewWindow == "True")
            { whatToReturn = "target='_blank'"; }
            else
            { whatToReturn = ""; }
            return whatToReturn;
        }



        /// <summary>
        /// Collects the current query string as "key=value/" segments for reuse in generated links.
        /// For example, "?tab=5&amp;Gallery=3&amp;x=a b" becomes "tab=5/x=a+b/".
        /// </summary>
        protected string GetCurrentPageQueryStrings()
        {
            string currentNQs = "";

            //loop through all of the query strings and append them
            foreach (string key in Request.QueryString.Keys)
            {
                // Keys naming gallery, album, avid, media or pageid are compared
                // case-insensitively and dropped, because the generated link sets those itself.
                // Null keys and keys flagged by IsXSSAttack are skipped too.
                if (key != null && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != "gallery"
                    && key.ToLowerInvariant() != "album" && key.ToLowerInvariant() != "avid" && key.ToLowerInvariant() != "media" && key.ToLowerInvariant() != "pageid")
                {
                    string query = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(query))
                    {

                        // Values are URL-encoded, and each segment ends in '/', so the result
                        // always has a trailing slash when it is not empty.
                        currentNQs = currentNQs + key + "=" + Server.UrlEncode(query) + "/";
                    }

                }
            }
            return currentNQs;
        }


        /// <summary>
        /// Builds a page URL for the current tab from slash-separated path segments, then appends
        /// outQueryStrings after the right separator.
        /// </summary>
        protected string GetCurrentPageURL(string mediaURL, string outQueryStrings)
        {
            string[] urlParts;

            if (UseFriendlyUrls)
            {
                if (!string.IsNullOrEmpty(mediaURL))
                {
                    // Drops the final character of mediaURL, which for a string in the form
                    // GetCurrentPageQueryStrings builds is its trailing slash, and prefixes "/".
                    mediaURL = "/" + mediaURL.Remove(mediaURL.Length - 1);
                }

                // With TabId 56 and mediaURL "album=2/", the provider receives "nge56/album=2"
                // together with the tab.
                mediaURL = DotNetNuke.Services.Url.FriendlyUrl.FriendlyUrlProvider.Instance().FriendlyUrl(new TabController().GetTab(TabId, PortalId, false), "nge" + TabId.ToString() + mediaURL);
            }

            else
            {
                // Without friendly URLs, each non-empty segment such as "album=2" becomes an extra
                // parameter for NavigateURL.
                urlParts = mediaURL.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                mediaURL = DotNetNuke.Common.Globals.NavigateURL(TabId, "", urlParts);
            }

            // The separator is chosen by whether the URL already has a query. It is appended even
            // when outQueryStrings is empty.
            if (mediaURL.Contains("?"))
            {
                mediaURL = mediaURL + "&" + outQueryStrings;
            }
            else
            {
                mediaURL = mediaURL + "?" + outQueryStrings;
            }

            return mediaURL;

        }

        /// <summary>
        /// True when the row's media type equals DisplayWhat. The single exception is "html5player"
        /// in HTML5 mode, which ShowHTML5Player handles instead.
        /// </summary>
        protected bool ToDisplay(string DisplayWhat, object o)
        {
            if (o != null && o != DBNull.Value)
            {
                string MData = o.ToString();
                if (DisplayWhat == MData)
                {
                    if ((isHTML5) && (DisplayWhat == "html5player"))
                    { return false; }

                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Counterpart of ToDisplay for the HTML5 player: true only for a matching type while
        /// isHTML5 is set.
        /// </summary>
        protected bool ShowHTML5Player(string DisplayWhat, object o)
        {

            string MData = o.ToString();
            if ((DisplayWhat == MData) && (isHTML5 == true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Plugin-mode check. Under the Flash theme, flv and swf files are hidden here when not in
        /// HTML5 mode; otherwise it is true only for a matching type outside HTML5 mode.
        /// </summary>
        protected bool ToDisplayVideoFlashMov(string DisplayWhat, object o, object objFE)
        {

            // The file extension is compared case-sensitively, so only lower-case "flv" or "swf"
            // triggers this branch.
            if (myappSettings.FlashGalTheme == "True")
            {
                if (objFE.ToString() == "flv" || objFE.ToString() == "swf")
                {
                    if (isHTML5 == false)
                    {
                        return false;
                    }
                }
            }

            if (o != null && o != DBNull.Value)
            {
                string MData = o.ToString();
                if (DisplayWhat == MData && isHTML5 == false)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mirror of ToDisplayVideoFlashMov for HTML5 mode: under the Flash theme, flv and swf are
        /// hidden when isHTML5 is set; otherwise it is true only for a matching type in HTML5 mode.
        /// </summary>
        protected bool ToDisplayVideoFlashMovHtml5(string DisplayWhat, object o, object objFE)
        {

            if (myappSettings.FlashGalTheme == "True")
            {
                if (objFE.ToString() == "flv" || objFE.ToString() == "swf")
                {
                    if (isHTML5)
                    {
                        return false;
                    }
                }
            }

            if (o != null && o != DBNull.Value)
            {
                string MData = o.ToString();
                if (DisplayWhat == MData && isHTML5)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Plugin-mode video check. A request for "Flash" also accepts the stored type
        /// "Flashorvideo".
        /// </summary>
        protected bool ToDisplayVideo(string DisplayWhat, object o, object objFE)
        {
            if ((o != null) && (o != DBNull.Value) && ((DisplayWhat == o.ToString()) || (DisplayWhat == "Flash" && o.ToString() == "Flashorvideo")) && (isHTML5 == false))
            {
                return true;
            }

            // Under the Flash theme, flv and swf files display in plugin mode whatever their
            // stored media type.
            if (myappSettings.FlashGalTheme == "True")
            {
                if (objFE.ToString() == "flv" || objFE.ToString() == "swf")
                {
                    if (isHTML5 == false)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same matching as ToDisplayVideo, but also selects one player. UseFlowPlayer "False"
        /// allows only "qtplayer", "True" allows only "butterflyplayer", and any other setting
        /// value returns false.
        /// </summary>
        protected bool ToDisplayVideoFlow(string DisplayWhat, object o, object objFE, string player)
        {

            if ((o != null) && (o != DBNull.Value) && ((DisplayWhat == o.ToString()) || (DisplayWhat == "Flash" && o.ToString() == "Flashorvideo"))) 
            {
                if (isHTML5 == false)
                {
                    if ((myappSettings.UseFlowPlayer == "False") && (player == "qtplayer"))
                    {
                        return true;
                    }

                    if ((myappSettings.UseFlowPlayer == "True") && (player == "butterflyplayer"))
                    {
                        return true;
                    }
                }
            }

            if (myappSettings.FlashGalTheme == "True")
            {
                if (objFE.ToString() == "flv" || objFE.ToString() == "swf")
                {
                    if (isHTML5 == false)
                    {
                        if ((myappSettings.UseFlowPlayer == "False") && (player == "qtplayer"))
                        {
                            return true;
                        }

                        if ((myappSettings.UseFlowPlayer == "True") && (player == "butterflyplayer"))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// HTML5 video check. The match is exact, with no "Flashorvideo" alias, and Flash-theme
        /// flv/swf files also qualify in HTML5 mode.
        /// </summary>
        protected bool ToDisplayHtml5Video(string DisplayWhat, object o, object objFE)
        {
            if ((o != null) && (o != DBNull.Value) && (DisplayWhat == o.ToString()) && (isHTML5))
            {
                return true;
            }

            if (myappSettings.FlashGalTheme == "True")
            {
                if (objFE.ToString() == "flv" || objFE.ToString() == "swf")
                {
                    if (isHTML5)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For "Flashorvideo" items, returns player dimensions padded by 10 in width and 30 in
        /// height. "width=400&amp;height=300" gives "width=410&amp;playerheightmedia=330"; other
        /// types return "value".
        /// </summary>
        protected string RepNames(object vidType, object embedCode)
        {
            string result = "value";
            string videoType = vidType.ToString();

            string theight = GetVideoHeight(vidType, embedCode);
            string twidth = GetVideoWidth(vidType, embedCode);

            if (videoType == "Flashorvideo")
            {
                // int.Parse throws if the extracted width or height is not purely numeric.
                int playerWidth = int.Parse(twidth);
                playerWidth = playerWidth + 10;
                int playerHeight = int.Parse(theight);
                playerHeight = playerHeight + 30;
                result = "width=" + playerWidth.ToString() + "&playerheightmedia=" + playerHeight.ToString();
            }
            return result;
        }

        /// <summary>
        /// Same as RepNames but padded by 5 each way: "width=400&amp;height=300" gives
        /// "width=405&amp;playerheightmedia=305".
        /// </summary>
        protected string RepNamesFlow(object vidType, object embedCode)
        {
            string result = "value";
            string videoType = vidType.ToString();

            string theight = GetVideoHeight(vidType, embedCode);
            string twidth = GetVideoWidth(vidType, embedCode);

            if (videoType == "Flashorvideo")
            {
                int playerWidth = int.Parse(twidth);
                playerWidth = playerWidth + 5;
                int playerHeight = int.Parse(theight);
                playerHeight = playerHeight + 5;
                result = "width=" + playerWidth.ToString() + "&playerheightmedia=" + playerHeight.ToString();
            }
            return result;
        }

        /// <summary>
        /// For "Flashorvideo" items, expands the _w_ and _h_ placeholders in the embed code, so
        /// "_w_=400&amp;_h_=300" becomes "width=400&amp;height=300". Other types return "value".
        /// </summary>
        protected string RepVidNames(object vidType, object embedCode)
        {
            string result = "value";
            string videoType = vidType.ToString();
            string code = embedCode.ToString();

            if (videoType == "Flashorvideo")
            {
                result = code.Replace("_w_", "width");
                result = result.Replace("_h_", "height");

            }
            return result;
        }

        /// <summary>
        /// Extracts the width value from a "Flashorvideo" embed string; other types return an empty
        /// string.
        /// </summary>
        protected string GetVideoWidth(object vidType, object embedCode)
        {
            string result = "";
            string videoType = vidType.ToString();
            string code = embedCode.ToString();
            if (videoType == "Flashorvideo")
            {
                // The +6 skips "width=". In "width=400&height=300" the substring is
                // "400&height=300", and the cut at '&' leaves "400".
                result = code.Substring(code.IndexOf("width") + 6);
                if (result.Contains("&"))
                {
                    result = result.Substring(0, result.IndexOf("&"));
                }
            }
            return result;
        }

        /// <summary>
        /// Extracts the height value from a "Flashorvideo" embed string; other types return an
        /// empty string.
        /// </summary>
        protected string GetVideoHeight(object vidType, object embedCode)
        {
            string result = "";
            string videoType = vidType.ToString();
            string code = embedCode.ToString();
            if (videoType == "Flashorvideo")
            {
                // The +7 skips "height=" and keeps everything to the end, so height must be the
                // last parameter. "width=400&height=300" yields "300".
                result = code.Substring(code.IndexOf("height") + 7);
            }
            return result;
        }

        /// <summary>
        /// Uses ShowTitle, so a localized title counts. Shows only when the resulting text is
        /// non-empty and showMediaTitle is set.
        /// </summary>
        protected bool TitleToDisplay(object o, object oPictureID)
        {
            if (ShowTitle(o, oPictureID) != "" && showMediaTitle)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Shows a nested-gallery name when it is non-empty and NGShowName is anything other than
        /// "False".
        /// </summary>
        protected bool NGTitleToDisplay(object o)
        {
            if (o != null)
            {
                if (o != DBNull.Value)
                {
                    // The test is against "False", so a missing or blank setting still shows the
                    // name.
                    if ((myappSettings.NGShowName != "False"))
                    {
                        string text = o.ToString();
                        if (text.Length > 0)
                        { return true; }
                    }


                }
            }

            return false;

        }

        /// <summary>
        /// Description counterpart of TitleToDisplay, gated by showMediaDescription.
        /// </summary>
        protected bool DescriptionToDisplay(object o, object oPictureID)
        {
            if (ShowDescription(o, oPictureID) != "" && showMediaDescription)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Shows a nested-gallery description when it is non-empty and NGShowdescription is
        /// anything other than "False".
        /// </summary>
        protected bool NGDescriptionToDisplay(object o)
        {


            if (o != null)
            {
                if (o != DBNull.Value)
                {

                    if ((myappSettings.NGShowdescription != "False"))
                    {
                        string text = o.ToString();
                        if (text.Length > 0)
                        { return true; }
                    }

                }
            }

            return false;

        }

        /// <summary>
        /// Returns the CSS class "tial" when any title or description text would be shown, and
        /// "none" otherwise.
        /// </summary>
        protected string TitleClass(object oTitle, object oDescription, object oPictureID)
        {
            if (oTitle != null)
            {
                if (oTitle != DBNull.Value)
                {
                    string title = oTitle.ToString();
                    string description = oDescription.ToString();

                    // Localized values are checked before the raw ones, so a translation can
                    // enable the caption even when the raw text is empty.
                    if (ShowDescription(oDescription, oPictureID) != "" && showMediaDescription)
                    {
                        return "tial";
                    }

                    if (ShowTitle(oTitle, oPictureID) != "" && showMediaTitle)
                    {
                        return "tial";
                    }

                    if (title.Length > 0 && showMediaTitle)
                    { return "tial"; }
                    if (description.Length > 0 && showMediaDescription)
                    { return "tial"; }
                }
            }

            // A null or DBNull title always gives "none", even when a description exists.
            return "none";
        }
    }
}
