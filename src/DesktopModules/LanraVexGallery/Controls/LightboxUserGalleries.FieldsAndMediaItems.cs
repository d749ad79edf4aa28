/*
 * Fields for a DotNetNuke module control, plus helpers that build per-item URLs and HTML fragments
 * for a lightbox gallery. GetMediaURLBackLink rebuilds the current page address from the filtered
 * query string. The social button helpers append lightbox parameters to that address and drop it
 * into fixed markup. GetThumbPath returns a thumbnail path and, when the row says no thumbnail
 * exists, generates one and records it through DataAcess. The other helpers count media per
 * gallery, wrap video URLs in local player pages, and build nested-gallery and encrypted download
 * links. Every feature switch is read from myappSettings as the exact string "true", together with
 * ModuleId, ControlPath and PortalSettings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using System.Web.Mail;
using DotNetNuke.Services.Localization;
using System.Xml;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Portals;
using System.Text;

namespace LanraVex.Modules.LanraVexGallery
{
    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region Controls
        protected System.Web.UI.WebControls.Literal ltOpenImage;
        protected System.Web.UI.WebControls.LinkButton lbMyGalleries;
        protected System.Web.UI.WebControls.Panel pnlUserDashBoard;
        protected System.Web.UI.WebControls.HiddenField hfISnestedOpen;
        protected System.Web.UI.WebControls.Literal ltedsLightBoxData;
        protected System.Web.UI.WebControls.LinkButton lbBCTOPGallery;
        protected System.Web.UI.WebControls.HyperLink lblBCGallery;
        protected System.Web.UI.WebControls.Panel pnlBreadCrumb;
        protected System.Web.UI.WebControls.DataList dlNestedCategory;
        protected System.Web.UI.WebControls.GridView gvNestedPaging;
        protected System.Web.UI.WebControls.Panel pnlNestedGalleries;
        protected System.Web.UI.WebControls.Label lblTGTitle;
        protected System.Web.UI.WebControls.Label lblTGDescription;
        protected System.Web.UI.WebControls.LinkButton btnBackButtonTop;
        protected System.Web.UI.WebControls.Panel pnlNestedGalleryBackTop;
        protected System.Web.UI.WebControls.Panel pnlTopButton;
        protected System.Web.UI.WebControls.DataList dlTableGallery;
        protected System.Web.UI.WebControls.GridView gvTGPagination;
        protected System.Web.UI.WebControls.LinkButton btnPrev;
        protected System.Web.UI.WebControls.LinkButton btnNext;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.HtmlControls.HtmlAnchor hlUploadQuerstr;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.HtmlControls.HtmlAnchor hlApproveMedia;
        protected System.Web.UI.WebControls.Panel pnlTGDisplay;
        protected System.Web.UI.WebControls.LinkButton btnBack;
        protected System.Web.UI.WebControls.Panel pnlNestedGalleryBack;
        protected System.Web.UI.WebControls.Panel pnlNestedGalleryBackBottom;
        protected System.Web.UI.WebControls.Literal ltSmbScript;
        protected System.Web.UI.HtmlControls.HtmlGenericControl edsUserDisplayMain;
        #endregion

        #region Use this space to define variables
        /// <summary>
        /// Settings object read by every helper below; a feature is on only when its property
        /// equals "true" exactly, so "True" or "1" leaves it off.
        /// </summary>
        public GalSettings myappSettings = new GalSettings();
        protected XmlDocument myXmlDoc = new XmlDocument();
        protected PagedDataSource objNestedPageSource = new PagedDataSource();
        protected string CSSFile = "";
        public string ModulNr;
        protected string MyFlashPath;
        protected DataSet MojImageDataset;
        protected DataSet dsGalerijeZaPrikaz;
        private Boolean lightboxInitialized = false;
        public string ModuleNBR = "";
        public int SomeCounter = 0;
        public bool procitano;
        public bool isInGroup = true;
        public bool isOurPostBack = false;
        public bool UseFriendlyUrls = false;
        protected int userImages = 0;
        protected int groupImages = 0;
        public string HostPath = "";
        public string downloadText = "";
        public string printImageText = "";
        public string EmailText = "";
        public string EmailTextSubject = "";
        public string ShowDownloadLink = "true";
        public string cssClass = "";
        public string layoutClass = "";
        public string layoutNestedClass = "";
        public string percentWidth = "";
        public string NGThumbWidthPercent = "";
        public string maxWidth = "";
        public string nestedMaxWdth = "";
        public string UserUpload = "";
        public string strApprove = "";
        public string SocialSharingButtonsClass = "";
        public string UserGalleries = "";
        public string CurrentPageQueryStrings = "";
        /// <summary>
        /// Copied from edsJquery.jQVersion once, when the control is constructed.
        /// </summary>
        public string jQuery = edsJquery.jQVersion;
        public string localecode;
        /// <summary>
        /// Shared buffer for generated lightbox data; it starts empty for each control instance.
        /// </summary>
        public StringBuilder edsLightboxData = new StringBuilder();
        public StringBuilder edsLightboxItemJavaScript = new StringBuilder();
        private SocialMediaBoxController socialMediaBox = new SocialMediaBoxController();

        public bool enableLocalization;
        public bool loadAudioJS;
        public bool loadFlwPlayer5;
        public bool LightboxShowFullscreen;

        public bool showMediaTitle;
        public bool showMediaDescription;
        public bool isHTML5;
        #endregion

        /// <summary>
        /// Profile
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            // Direct cast, so an InvalidCastException is thrown if the profile in the current
            // context is not a DefaultProfile.
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// ApplicationInstance
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            // Direct cast of the running HttpApplication to the site's Global.asax type; any other
            // application type throws on access.
            get { return (ASP.global_asax)Context.ApplicationInstance; }
        }

        #region User Defined Methods

        /// <summary>
        /// Get URL for media linking to gallery that contain it
        /// </summary>
        protected string GetMediaURLBackLink(object oPictureID)
        {
            // Collects "key=value&" pairs; when nothing passes the filters it stays empty and the
            // result ends with a bare "?".
            string retMe = "";

            foreach (string key in Request.QueryString.Keys)
            {
                /**** SAFE GUARD --- Check for on Site request... ***/
                if (key !=null && !StringHelpers.IsXSSAttack(key))
                {
                    // Drops five lightbox control keys, compared case-insensitively, so they are
                    // not carried into the shared link.
                    if (key.ToLowerInvariant() != "actions"
                        && key.ToLowerInvariant() != "backurl"
                        && key.ToLowerInvariant() != "sdk"
                        && key.ToLowerInvariant() != "pictureidbackup"
                        && key.ToLowerInvariant() != "isnestedopen")
                    {
                        string p = Request.QueryString[key];

                        if (!StringHelpers.IsXSSAttack(p))
                        {
                            // Each pair keeps a trailing "&", so callers append further parameters
                            // directly. For example, ?tabid=5&BackUrl=x gives "tabid=5&".
                            retMe += key + "="
                         + Server.UrlEncode(p) + "&";
                        }
                    }
                }

            }

            // Address of the current tab with no control key; the filtered query string is
            // appended after "?".
            string pageURL = Globals.NavigateURL("", new string[] { "" });

            return pageURL + "?" + retMe;
        }
        /// <summary>
        /// Facebook iFrame button
        /// </summary>
        protected string GetFacbookIframeLikeButton(object oPictureID)
        {
            string retMeIframeLikeButton = "";

            if (myappSettings.SocialSharingButtons == "true" && myappSettings.ShowFacebook == "true")
            {
                // Convert.ToInt32 returns 0 for null and throws for DBNull or non-numeric input,
                // so the picture ID must be a real number.
                int iPictureID = Convert.ToInt32(oPictureID);

                retMeIframeLikeButton = @"<iframe  allowtransparency='true' frameborder='0'  scrolling='no' style='height:60px;'  src=""http://www.facebook.com/plugins/like.php?href=URLBACKLINK""></iframe>";
                string mediaURLBackLink = GetMediaURLBackLink(oPictureID);
                // The whole back link is URL-encoded because it sits inside the href query
                // parameter of the plugin URL.
                string pageURL = Server.UrlEncode(mediaURLBackLink);
                // The lightbox parameters are encoded separately and concatenated, which matches
                // encoding the joined string. With ModuleId 42 and picture 7 the raw text is
                // "mctl=lightbox&mid=42&ModuleId=7/"; the picture ID travels in the ModuleId
                // parameter.
                pageURL = pageURL + Server.UrlEncode("mctl=lightbox&mid=" + this.ModuleId.ToString() + "&ModuleId=" + iPictureID.ToString() + "/");
                retMeIframeLikeButton = retMeIframeLikeButton.Replace("URLBACKLINK", pageURL);
            }

            return retMeIframeLikeButton;
        }
        /// <summary>
        /// Google+ Plugin
        /// </summary>
        protected string GetGooglePlusButton(object oPictureID)
        {
            string retMegooglePlusButton = "";

            if (myappSettings.SocialSharingButtons == "true" && myappSettings.ShowGooglePlus == "true")
            {
                int iPictureID = Convert.ToInt32(oPictureID);

                retMegooglePlusButton = @"<g:plusone size=""medium"" href=""gplusURLBACKLINK""></g:plusone>";
                string pageURL = GetMediaURLBackLink(oPictureID);
                // Unlike the iframe button, the link goes unencoded into the markup attribute, so
                // raw "&" separators remain in the href.
                pageURL = pageURL + "mctl=lightbox&mid=" + this.ModuleId.ToString() + "&ModuleId=" + iPictureID.ToString() + "/";
                retMegooglePlusButton = retMegooglePlusButton.Replace("gplusURLBACKLINK", pageURL);
            }

            return retMegooglePlusButton;
        }
        /// <summary>
        /// Twitter Plugin
        /// </summary>
        protected string GetTwitterButton(object oPictureID)
        {
            string retMeTwitterButton = "";

            if (myappSettings.SocialSharingButtons == "true" && myappSettings.ShowTwitter == "true")
            {
                int iPictureID = Convert.ToInt32(oPictureID);

                // The data-url placeholder reuses the "gplusURLBACKLINK" token, which the Replace
                // below targets.
                retMeTwitterButton = @"<a href=""https://twitter.com/share"" class=""twitter-share-button"" data-count=""none"" data-via=""examplegallery"" data-url=""gplusURLBACKLINK"">Tweet</a>";
                string pageURL = GetMediaURLBackLink(oPictureID);
                pageURL = pageURL + "mctl=lightbox&mid=" + this.ModuleId.ToString() + "&ModuleId=" + iPictureID.ToString() + "/";
                retMeTwitterButton = retMeTwitterButton.Replace("gplusURLBACKLINK", pageURL);
            }

            return retMeTwitterButton;
        }
        /// <summary>
        /// Pinterest Button
        /// </summary>
        protected string GetPinterestButton(object oPictureID, object oFileNme, object ThumbURl, object MediaType, object Description)
        {
            string retMePinterestButton = "";

            if (myappSettings.SocialSharingButtons == "true" && myappSettings.ShowPinterest == "true")
            {
                int iPictureID = Convert.ToInt32(oPictureID);

                // Description.ToString() throws on null, so callers must pass at least an empty
                // value; DBNull turns into an empty description.
                retMePinterestButton = @"<a href='http://pinterest.com/pin/create/button/?url=URLBACKLINK&media=MEDIAURLTHUMB&description=" + Server.UrlEncode(Description.ToString()) + "' class='pin-it-button' count-layout='horizontal'><img border='0' src='http://assets.pinterest.com/images/PinExt.png' title='Pin It' /></a>";
                string pageURL = Server.UrlEncode(GetMediaURLBackLink(oPictureID));
                pageURL = pageURL + Server.UrlEncode("mctl=lightbox&mid=" + this.ModuleId.ToString() + "&ModuleId=" + iPictureID.ToString() + "/");
                string MediaURLThumb = "";
                // Media type "3", which GetMediaInfo counts as video, pins the file name itself;
                // every other type pins the thumbnail URL.
                if (MediaType.ToString() == "3")
                {
                    MediaURLThumb = MediaURLThumb + HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.Url.Authority + HttpContext.Current.Request.ApplicationPath + oFileNme.ToString();
                }
                else
                {
                    MediaURLThumb = MediaURLThumb + HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.Url.Authority + HttpContext.Current.Request.ApplicationPath + ThumbURl.ToString();
                }
                // Both values are URL-encoded because each becomes a query parameter of the pin
                // URL.
                retMePinterestButton = retMePinterestButton.Replace("URLBACKLINK", pageURL).Replace("MEDIAURLTHUMB", Server.UrlEncode(MediaURLThumb));
            }

            return retMePinterestButton;
        }
        /// <summary>
        /// Get Thumb path. If thumb exist return else create new one.
        /// </summary>
        /// <param name="oThumbCreated"></param>
        /// <param name="oFileName"></param>
        /// <param name="oThumbName"></param>
        /// <returns></returns>
        protected string GetThumbPath(object oThumbName, object oPictureID, object oThumbCreated, object oFileName, object oThumbUrl, object oMediaInfo)
        {
            string retMe = "";
            string myPictureFileName = "";
            // A thumbnail is generated only when the row has no creation marker; otherwise the
            // stored thumb name is used unchanged.
            if ((oThumbCreated == null) || (oThumbCreated == System.DBNull.Value))
            {
                try
                {
                    // Starts as the thumb URL, so if generation later throws this value, not the
                    // stored name, is used in the final path.
                    myPictureFileName = oThumbUrl.ToString();
                    string sImageURL = oFileName.ToString();
                    // Type "2" (images in GetMediaInfo) resizes from the original file; other
                    // types resize their existing thumbnail image.
                    if (oMediaInfo.ToString() != "2")
                    {
                        sImageURL = oThumbUrl.ToString();
                    }
                    // The bitmap is loaded only to read its dimensions for picking a generator; it
                    // is disposed when the block ends.
                    using (System.Drawing.Bitmap myBitmap = new System.Drawing.Bitmap(Server.MapPath(sImageURL)))
                    {
                        //
                        // Create Horizontal thumbs from vertical image

                        if ((myappSettings.SmartCrop == "true") && (myBitmap.Height > myBitmap.Width))
                        {
                            // int.Parse throws on non-numeric width or height settings; the catch
                            // below logs that failure.
                            myPictureFileName = ImageCreation.CropVerticalImage(PortalSettings.HomeDirectoryMapPath, PortalSettings.HomeDirectory, Server.MapPath(sImageURL), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.TGImageWidth), int.Parse(myappSettings.TGImageHeight), oPictureID.ToString(), Convert.ToInt32(myappSettings.JpegQuality), false, 95);
                        }
                        else if ((myappSettings.SmartCrop == "true") && (myBitmap.Height == myBitmap.Width))
                        {
                            myPictureFileName = ImageCreation.CropVerticalImage(PortalSettings.HomeDirectoryMapPath, PortalSettings.HomeDirectory, Server.MapPath(sImageURL), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.TGImageWidth), int.Parse(myappSettings.TGImageHeight), oPictureID.ToString(), Convert.ToInt32(myappSettings.JpegQuality), false, 95);
                        }
                        else if (myappSettings.TGSmartResize == "true")
                        {
                            myPictureFileName = ImageCreation.SmartResizeAndCrop(PortalSettings.HomeDirectoryMapPath, PortalSettings.HomeDirectory, Server.MapPath(sImageURL), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.TGImageWidth), int.Parse(myappSettings.TGImageHeight), oPictureID.ToString(), Convert.ToInt32(myappSettings.JpegQuality), false, 95);
                        }

                        else
                        {
                            myPictureFileName = ImageCreation.GenerateViewerThumb(PortalSettings.HomeDirectoryMapPath, PortalSettings.HomeDirectory, Server.MapPath(sImageURL), ModuleId, myappSettings.DisplayType, int.Parse(myappSettings.TGImageWidth), int.Parse(myappSettings.TGImageHeight), oPictureID.ToString(), Convert.ToInt32(myappSettings.JpegQuality), false, 95);
                        }

                        // Strips as many leading characters as the picture ID has; for ID 12,
                        // "12_a.jpg" becomes "_a.jpg". The bare name is stored, and the prefix is
                        // added back further down.
                        myPictureFileName = myPictureFileName.Remove(0, oPictureID.ToString().Length);
                        DataAcess.UpdateViewerThumb(int.Parse(oPictureID.ToString()), myPictureFileName);

                        // Records the thumbnail as created for this module, so later calls skip
                        // regeneration.
                        DataAcess.InsertUserThumbDataCreated(this.ModuleId, Convert.ToInt32(oPictureID));
                    }

                    myPictureFileName = oPictureID.ToString() + myPictureFileName;
                }
                catch (Exception ex)
                {
                    //update eventlog                                      
                    DotNetNuke.Services.Log.EventLog.EventLogController objEventLog = new DotNetNuke.Services.Log.EventLog.EventLogController();
                    // Failures are written to the DotNetNuke event log as an admin alert and do
                    // not stop rendering; the method still returns a path.
                    objEventLog.AddLog("RenderSmartThumb", ex.Message + ":--" + ex.InnerException + ":--" + ex.Source + ":--" + ex.StackTrace, DotNetNuke.Services.Log.EventLog.EventLogController.EventLogType.ADMIN_ALERT);
                }
            }
            // Used when no thumbnail was generated, or generation failed before any name was
            // assigned; the stored name is prefixed with the picture ID.
            if (myPictureFileName == "")
            {
                myPictureFileName = oPictureID.ToString() + oThumbName.ToString();
            }
            // For ID 12, home directory "/Portals/0/", module 42 and display type D, the result is
            // "/Portals/0/gallery/42/D/12_a.jpg".
            retMe = PortalSettings.HomeDirectory.ToString() + @"gallery/" + ModuleId.ToString() + "/" + myappSettings.DisplayType + "/" + myPictureFileName;

            return retMe;
        }
        /// <summary>
        /// Get media info (number of Images and videos ext in gallery).
        /// </summary>
        /// <param name="objGalleryID"></param>
        /// <returns></returns>
        protected string GetMediaInfo(object objGalleryID)
        {
            // Resource lookups use the control path with backslashes, so localized labels come
            // from this control's resource file.
            string resourceRoot = ControlPath.Replace("/", "\\");
            string strImage = Localization.GetString("Image", resourceRoot);
            string strVideo = Localization.GetString("Video", resourceRoot);
            string strAudio = Localization.GetString("Audio", resourceRoot);
            string strWebLink = Localization.GetString("WebLink", resourceRoot);
            int iGalleryID = Convert.ToInt32(objGalleryID);
            string strRet = "";
            // Four database calls per gallery, one for each type code: "2" images, "3" video, "4"
            // web links, "5" audio; zero counts add nothing.
            int iNumMedia = DataAcess.GetNumberOfMediaInGallery(iGalleryID, "2");
            //
            if (iNumMedia > 0) strRet = strRet + "" + strImage + ": " + iNumMedia.ToString() + "";
            //
            iNumMedia = DataAcess.GetNumberOfMediaInGallery(iGalleryID, "3");
            if (iNumMedia > 0) strRet = strRet + "" + strVideo + ": " + iNumMedia.ToString() + "";
            //
            iNumMedia = DataAcess.GetNumberOfMediaInGallery(iGalleryID, "4");
            if (iNumMedia > 0) strRet = strRet + "" + strWebLink + ": " + iNumMedia.ToString() + "";
            //
            iNumMedia = DataAcess.GetNumberOfMediaInGallery(iGalleryID, "5");
            if (iNumMedia > 0) strRet = strRet + "" + strAudio + ": " + iNumMedia.ToString() + "";
            //
            if (strRet.Length > 5) { strRet = @"<div class=""thumb-media-info""><div class=""thumb-media-info-overlay""></div><div class=""thumb-media-info-icon""></div>" + strRet + "</div>"; };
            return strRet;
        }
        /// <summary>
        /// Create youtube  safe and vimeo URLs for playing.
        /// </summary>
        /// <param name="objUrl"></param>
        /// <returns></returns>
        protected string FixVimeo(object objUrl, string videosettings)
        {
            // Full URLs are assumed to carry a query already, so a "?" in the settings becomes
            // "&". For example, "?autoplay=1" becomes "&autoplay=1".
            if (objUrl.ToString().Contains("://"))
            {
                videosettings = videosettings.Replace('?', '&');
            }
            string strResult = objUrl.ToString() + videosettings;

            // This check is case-sensitive and removes the host label and the "/embed" path piece
            // from the combined string.
            if (strResult.Contains("youtube-nocookie"))
            {

                strResult = strResult.Replace("youtube-nocookie", "");

                strResult = strResult.Replace(".com/embed", "");

            }
            if (strResult.ToLowerInvariant().Contains("youtube"))
            {
                // Built from the original URL, not strResult, so videosettings are not passed to
                // the YouTube page; "/v/" paths are rewritten to "/embed/".
                string itemUrl = objUrl.ToString().Replace("/v/", "/embed/");
                // Removing "Controls/" from ControlPath points to the module root, where the
                // player page lives.
                strResult = ControlPath.Replace("Controls/", "") + @"youtube.htm?url=" + itemUrl;
            }
            else if (strResult.ToLowerInvariant().Contains("vimeo"))
            {
                // strResult already ends with videosettings; the branch below appends an encoded
                // "&" or "?" and the settings once more after the encoded URL.
                string newVimeoURL = Server.UrlEncode(strResult);

                if (strResult.Contains("://"))
                {
                    newVimeoURL = newVimeoURL + "%26" + videosettings;
                }
                else
                {
                    newVimeoURL = newVimeoURL + "%3F" + videosettings;
                }
                strResult = ControlPath.Replace("Controls/", "") + @"vimeo.htm?clip_id=" + newVimeoURL;
            }

            // URLs matching neither service come back as URL plus settings.
            return strResult;
        }
        /// <summary>
        /// Generate URL for lightbox script the will create nested gallery.
        /// </summary>
        /// <param name="objGalleryID"></param>
        /// <returns></returns>
        protected string NestedGalleryLink(object objGalleryID)
        {
            // Carries the gallery ID in LBUGalID; the module ID is added as a second parameter.
            string[] args = new string[] { "LBUGalID=" + objGalleryID.ToString(), "ModuleId=" + this.ModuleId.ToString() };
            return Globals.NavigateURL("", args);
        }
        /// <summary>
        /// Generate URL for lightbox script the will create nested gallery.
        /// </summary>
        /// <returns></returns>
        protected string GetLighboxNestedURL()
        {
            string retMe = "";
            if (myappSettings.DisplayNestedGalleries == "true")
            {
                // The gallery ID comes from ViewState, so it is present only after something on
                // this control has stored it. A null entry gives "LBUGalID=".
                string[] args = new string[] { "LBUGalID=" + this.ViewState["LBUGalID"], "ModuleId=" + this.ModuleId.ToString() };
                retMe = Globals.NavigateURL("", args);

                // With friendly URLs a relative result is made absolute by prefixing the request
                // host and a scheme through Globals.AddHTTP.
                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls) { if ((!retMe.ToLowerInvariant().StartsWith("http://")) && (!retMe.ToLowerInvariant().StartsWith("https://"))) { retMe = Globals.AddHTTP(Request.Url.Host + retMe); } }
            }
            return retMe;
        }
        //Get link for download
        protected string GetLighboxImageDownURL(object oHiresImage, object oNormalImage)
        {
            string retMe = "";
            // Returns an empty string unless view-as-download is enabled.
            if (myappSettings.UseViewAsDownload == "true")
            {

                // A high-resolution path longer than 10 characters wins; shorter or empty values
                // fall back to the normal image.
                if (oHiresImage.ToString().Length > 10)
                {
                    // The path is encrypted with StringHelpers.Encryption, Base64-encoded and then
                    // URL-encoded, so "+", "/" and "=" survive in the query string for the
                    // download handler.
                    byte[] result = StringHelpers.Encryption(oHiresImage.ToString(), StringHelpers.DownloadKey);
                    string encodedValue = Convert.ToBase64String(result, Base64FormattingOptions.None);
                    encodedValue = HttpContext.Current.Server.UrlEncode(encodedValue);
                    retMe = ControlPath.Replace("Controls/", "") + @"lightboxDownload.ashx?image=" + encodedValue;
                }
                else
                {
                    byte[] result = StringHelpers.Encryption(oNormalImage.ToString(), StringHelpers.DownloadKey);
                    string encodedValue = Convert.ToBase64String(result, Base64FormattingOptions.None);
                    encodedValue = HttpContext.Current.Server.UrlEncode(encodedValue);
                    retMe = ControlPath.Replace("Controls/", "") + @"lightboxDownload.ashx?image=" + encodedValue;

                }
            }

            return retMe;
        }
        #endregion
    }
}
