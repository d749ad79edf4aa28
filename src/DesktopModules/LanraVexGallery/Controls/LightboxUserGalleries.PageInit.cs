/*
 * Sets up the user and group gallery view of the module during page init, and runs only when the
 * query string carries an integer userImages or groupImages value. It checks membership of a
 * private group role and then loads the module's XML settings file into myappSettings. From those
 * settings it works out layout widths, CSS classes, effect strings and download rights. It then
 * shows either the nested galleries or a single gallery, and when the request comes back from a
 * lightbox image it moves the pager to the page holding that image. Its results go into fields of
 * the partial class that the markup and other members read; any exception is logged instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Modules;
using System.Threading;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common.Lists;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities;
using DotNetNuke.Entities.Host;
using DotNetNuke.Entities.Users;
using System.Reflection;

namespace LanraVex.Modules.LanraVexGallery
{
    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// Everything below depends on userImages, groupImages and isInGroup, which are fields
        /// shared with the rest of the control and keep their values between the steps of this
        /// method.
        /// </summary>
        protected void Page_Init()
        {
            // The || short-circuits: when userImages parses, groupImages is not parsed at all and
            // keeps its earlier value. TryParse writes 0 on failure, so
            // ?userImages=abc&groupImages=9 leaves userImages at 0 and groupImages at 9. With
            // neither value present or valid, nothing in this method runs.
            if ((Request.QueryString["userImages"] != null && Int32.TryParse(Request.QueryString["userImages"], out userImages)) || (Request.QueryString["groupImages"] != null && Int32.TryParse(Request.QueryString["groupImages"], out groupImages)))
            {
                // Any exception thrown inside this block, such as a missing XML node or a zero
                // column count, is passed to DataAcess.LogException together with UserId and
                // PortalSettings. The page still renders with whatever fields and controls were
                // set before the failure.
                try
                {
                    HostPath = HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.ServerVariables["HTTP_HOST"].ToString();
                    // The group check runs only for a nonzero groupImages and a user who is
                    // neither superuser nor portal administrator; those two always pass through
                    // with isInGroup unchanged.
                    if (groupImages != 0 && !UserInfo.IsSuperUser && !UserInfo.IsInRole(PortalSettings.AdministratorRoleName))
                    {
                        DotNetNuke.Security.Roles.RoleController objRoles = new DotNetNuke.Security.Roles.RoleController();
                        // The role is looked up by its id within the current portal. If no role is
                        // found, or the role is public, isInGroup is left as it was.
                        DotNetNuke.Security.Roles.RoleInfo objRole = objRoles.GetRole(groupImages, PortalId);
                        if (objRole != null)
                        {
                            // For a private role, isInGroup is reset to false first, so only real
                            // membership in that role lets the gallery show.
                            if (objRole.IsPublic == false)
                            {
                                isInGroup = false;
                                if (UserInfo.IsInRole(objRole.RoleName))
                                {
                                    isInGroup = true;
                                }
                            }
                        }
                    }

                    // The whole display setup depends on this flag; when it is false, only
                    // edsUserDisplayMain is hidden, in the final else.
                    if (isInGroup == true)
                    {
                        // ModulNr gives this module instance a unique suffix, for example "Nr412"
                        // for module 412. The lightbox return script further down uses it to name
                        // EDNN_ScriptNr412.
                        ModulNr = "Nr" + this.ModuleId.ToString();
                        // The friendly-URL flag comes from the host-wide settings, not from this
                        // portal or module.
                        UseFriendlyUrls = DotNetNuke.Entities.Host.Host.UseFriendlyUrls;
                        String applicationRoot = HttpContext.Current.Request.ApplicationPath;
                        String applicationUrl = HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.Url.Authority + HttpContext.Current.Request.ApplicationPath;
                        socialMediaBox = new SocialMediaBoxController(applicationRoot + (applicationRoot.Length == 1 ? string.Empty : "/"), applicationUrl);
                        // ControlFolder strips "Controls/" from the control path, for example
                        // "/DesktopModules/LanraVexGallery/Controls/" becomes
                        // "/DesktopModules/LanraVexGallery/". Resource strings are therefore
                        // looked up in the module root, not in the Controls folder.
                        string ControlFolder = ControlPath.Replace("Controls/", "");
                        // These captions are read once per request from the module's resource
                        // file. UserGalleries may be replaced by the GroupGalleries text further
                        // down.
                        UserUpload = Localization.GetString("UserUpload", ControlFolder);
                        strApprove = Localization.GetString("Approve", ControlFolder);
                        downloadText = Localization.GetString("DownloadFile", ControlFolder);
                        EmailText = Localization.GetString("EmailFile", ControlFolder);
                        EmailTextSubject = Localization.GetString("EmailFileSubject", ControlFolder);
                        printImageText = Localization.GetString("PrintImageText", ControlFolder);
                        UserGalleries = Localization.GetString("UserGalleries", ControlFolder);
                        //Check if localization is enabled
                        if (Localization.ActiveLanguagesByPortalID(PortalId) > 1)
                        {

                            // With more than one active portal language, localization is turned on
                            // only when the thread culture differs from the system locale, and
                            // localecode then holds that culture, such as "de-DE". Otherwise
                            // localecode stays "en-US".
                            if (Localization.SystemLocale == Thread.CurrentThread.CurrentCulture.ToString())
                            {
                                enableLocalization = false;
                                localecode = "en-US";
                            }
                            else
                            {
                                enableLocalization = true;
                                localecode = Thread.CurrentThread.CurrentCulture.ToString();

                            }
                        }
                        else
                        {
                            // With a single active language, localization is always off, whatever
                            // the thread culture is.
                            enableLocalization = false;
                            localecode = "en-US";
                        }

                        // Check if HTML5 or Flash should be used
                        if ((Request.UserAgent ?? "").ToLowerInvariant().Contains("android") ||
                            (Request.UserAgent ?? "").ToLowerInvariant().Contains("blackberry") ||
                            (Request.UserAgent ?? "").ToLowerInvariant().Contains("ipad") ||
                            (Request.UserAgent ?? "").ToLowerInvariant().Contains("iphone"))
                        {
                            // A null user agent is treated as an empty string. isHTML5 is only
                            // ever set to true here, so for other agents it keeps its earlier
                            // value.
                            isHTML5 = true;

                        }

                        // Get the module configuration
                        myXmlDoc.Load(Server.MapPath(String.Format("{0}App_Data/GallerySetting{1}.xml", ControlPath.Replace("Controls/", ""), ModuleId)));
                        // parse the roles
                        XmlNode theDoc = myXmlDoc.DocumentElement;
                        // The settings come from App_Data/GallerySetting{ModuleId}.xml under the
                        // module folder, for example GallerySetting412.xml. Each of these reads
                        // takes the first child's Value, so a missing node or an empty element
                        // throws and ends the setup in the outer catch.
                        myappSettings.GalleryID = theDoc.SelectSingleNode("/appSettings/GalleryID").ChildNodes[0].Value.ToString();
                        myappSettings.DisplayType = theDoc.SelectSingleNode("appSettings/DisplayType").ChildNodes[0].Value.ToString();
                        myappSettings.IntegrateBlog = theDoc.SelectSingleNode("appSettings/IntegrateBlog").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxType = theDoc.SelectSingleNode("appSettings/LightboxType").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxPadding = theDoc.SelectSingleNode("appSettings/LightboxPadding").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxOpacity = theDoc.SelectSingleNode("appSettings/LightboxOpacity").ChildNodes[0].Value.ToString();
                        // Some values are lowercased here so that later code can compare them
                        // against lowercase literals such as "true".
                        myappSettings.LightboxTitle = theDoc.SelectSingleNode("appSettings/LightboxTitle").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        // The value is stored in the property spelled EbnableUserUpload, read from
                        // the EnableUserUpload element.
                        myappSettings.EbnableUserUpload = theDoc.SelectSingleNode("appSettings/EnableUserUpload").ChildNodes[0].Value.ToString();
                        myappSettings.LbNestedbackButtonPos = theDoc.SelectSingleNode("appSettings/LbNestedbackButtonPos").ChildNodes[0].Value.ToString();
                        myappSettings.NestedSorting = theDoc.SelectSingleNode("appSettings/NestedSorting").ChildNodes[0].Value.ToString();
                        myappSettings.NestedSortingAscType = theDoc.SelectSingleNode("appSettings/NestedSortingAscType").ChildNodes[0].Value.ToString();
                        myappSettings.NestedCategory = theDoc.SelectSingleNode("appSettings/NestedCategory").ChildNodes[0].Value.ToString();
                        myappSettings.SocialSharingButtons = theDoc.SelectSingleNode("appSettings/SocialSharingButtons").ChildNodes[0].Value.ToString();
                        myappSettings.ShowTwitter = theDoc.SelectSingleNode("appSettings/ShowTwitter").ChildNodes[0].Value.ToString();
                        myappSettings.ShowFacebook = theDoc.SelectSingleNode("appSettings/ShowFacebook").ChildNodes[0].Value.ToString();
                        myappSettings.ShowGooglePlus = theDoc.SelectSingleNode("appSettings/ShowGooglePlus").ChildNodes[0].Value.ToString();
                        myappSettings.RandomizeMedia = theDoc.SelectSingleNode("appSettings/RandomizeMedia").ChildNodes[0].Value.ToString();
                        myappSettings.MediaSorting = theDoc.SelectSingleNode("appSettings/MediaSorting").ChildNodes[0].Value.ToString();
                        myappSettings.MediaSortingAscType = theDoc.SelectSingleNode("appSettings/MediaSortingAscType").ChildNodes[0].Value.ToString();
                        myappSettings.TGColumns = theDoc.SelectSingleNode("appSettings/TGColumns").ChildNodes[0].Value.ToString();
                        myappSettings.TGImageHeight = theDoc.SelectSingleNode("appSettings/TGImageHeight").ChildNodes[0].Value.ToString();
                        myappSettings.TGImageWidth = theDoc.SelectSingleNode("appSettings/TGImageWidth").ChildNodes[0].Value.ToString();
                        myappSettings.TGItemsPerPage = theDoc.SelectSingleNode("appSettings/TGItemsPerPage").ChildNodes[0].Value.ToString();
                        myappSettings.TGCSSFile = theDoc.SelectSingleNode("appSettings/TGCSSFile").ChildNodes[0].Value.ToString();
                        myappSettings.ShowTitle = theDoc.SelectSingleNode("appSettings/ShowTitle").ChildNodes[0].Value.ToString();
                        // Optional flags are parsed only when the node exists and has content;
                        // otherwise showMediaTitle keeps its earlier value. bool.TryParse ignores
                        // case, so "True" gives true, and any unparsable text gives false.
                        if (theDoc.SelectSingleNode("appSettings/ShowMediaTitle") != null && theDoc.SelectSingleNode("appSettings/ShowMediaTitle").HasChildNodes == true)
                        {
                            bool.TryParse(theDoc.SelectSingleNode("appSettings/ShowMediaTitle").ChildNodes[0].Value, out showMediaTitle);
                        }
                        // This follows the same rule for showMediaDescription: the field is left
                        // alone when the node is absent or empty.
                        if (theDoc.SelectSingleNode("appSettings/ShowMediaDescription") != null && theDoc.SelectSingleNode("appSettings/ShowMediaDescription").HasChildNodes == true)
                        {
                            bool.TryParse(theDoc.SelectSingleNode("appSettings/ShowMediaDescription").ChildNodes[0].Value, out showMediaDescription);
                        }
                        myappSettings.ShowDescription = theDoc.SelectSingleNode("appSettings/ShowDescription").ChildNodes[0].Value.ToString();
                        myappSettings.VGSkin = theDoc.SelectSingleNode("appSettings/VGSkin").ChildNodes[0].Value.ToString();
                        myappSettings.InfoButton = theDoc.SelectSingleNode("appSettings/InfoButton").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxDescription = theDoc.SelectSingleNode("appSettings/LightboxDescription").ChildNodes[0].Value.ToString();
                        myappSettings.AllowFullscren = theDoc.SelectSingleNode("appSettings/AllowFullscren").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxTitle = theDoc.SelectSingleNode("appSettings/LightboxTitle").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxShowFullscreen = theDoc.SelectSingleNode("appSettings/LightboxShowFullscreen").ChildNodes[0].Value.ToString();
                        myappSettings.PortfolioMenuType = theDoc.SelectSingleNode("appSettings/PortfolioMenuType").ChildNodes[0].Value.ToString();
                        myappSettings.PortfolioShowArrows = theDoc.SelectSingleNode("appSettings/PortfolioShowArrows").ChildNodes[0].Value.ToString();
                        myappSettings.PortfolioAutoHideArrows = theDoc.SelectSingleNode("appSettings/PortfolioAutoHideArrows").ChildNodes[0].Value.ToString();
                        // The element name PortfolioDDMFile maps to the property spelled
                        // ProtfolioDDMFile.
                        myappSettings.ProtfolioDDMFile = theDoc.SelectSingleNode("appSettings/PortfolioDDMFile").ChildNodes[0].Value.ToString();
                        myappSettings.PortfolioArrowFile = theDoc.SelectSingleNode("appSettings/PortfolioArrowFile").ChildNodes[0].Value.ToString();
                        myappSettings.OpenMediaUrl = theDoc.SelectSingleNode("appSettings/OpenMediaUrl").ChildNodes[0].Value.ToString();
                        myappSettings.NewWindow = theDoc.SelectSingleNode("appSettings/NewWindow").ChildNodes[0].Value.ToString();
                        // The slideshow, autoplay and play-on-load values are lowercased;
                        // LightBoxSlideShow may later be replaced by the interval string.
                        myappSettings.LightBoxSlideShow = theDoc.SelectSingleNode("appSettings/LightBoxSlideShow").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.LightBoxSSAP = theDoc.SelectSingleNode("appSettings/LightBoxSSAP").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.PlayOnLoad = theDoc.SelectSingleNode("appSettings/PlayOnLoad").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        // Besides the string copy in myappSettings, the LightboxShowFullscreen
                        // field gets a parsed boolean. It stays unchanged when the node is empty,
                        // and becomes false when the text is not a boolean.
                        if (theDoc.SelectSingleNode("appSettings/LightboxShowFullscreen") != null && theDoc.SelectSingleNode("appSettings/LightboxShowFullscreen").HasChildNodes == true)
                        {
                            Boolean.TryParse(theDoc.SelectSingleNode("appSettings/LightboxShowFullscreen").ChildNodes[0].Value, out LightboxShowFullscreen);
                        }
                        myappSettings.TooltipPosition = theDoc.SelectSingleNode("appSettings/TooltipPosition").ChildNodes[0].Value.ToString();
                        myappSettings.TargetPosition = theDoc.SelectSingleNode("appSettings/TargetPosition").ChildNodes[0].Value.ToString();
                        myappSettings.ShowEffect = theDoc.SelectSingleNode("appSettings/ShowEffect").ChildNodes[0].Value.ToString();
                        myappSettings.ShowEffectDuration = theDoc.SelectSingleNode("appSettings/ShowEffectDuration").ChildNodes[0].Value.ToString();
                        myappSettings.HideEffect = theDoc.SelectSingleNode("appSettings/HideEffect").ChildNodes[0].Value.ToString();
                        myappSettings.HideEffectDuration = theDoc.SelectSingleNode("appSettings/HideEffectDuration").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipBorder = theDoc.SelectSingleNode("appSettings/TooltipBorder").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipRadius = theDoc.SelectSingleNode("appSettings/TooltipRadius").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipTheme = theDoc.SelectSingleNode("appSettings/TooltipTheme").ChildNodes[0].Value.ToString();
                        myappSettings.UseFlowPlayer = theDoc.SelectSingleNode("appSettings/UseFlowPlayer").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxShowPrint = theDoc.SelectSingleNode("appSettings/LightboxShowPrint").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.LightboxShowEmail = theDoc.SelectSingleNode("appSettings/LightboxShowEmail").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.LightboxSocialSharing = theDoc.SelectSingleNode("appSettings/LightboxSocialSharing").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.NGShowName = theDoc.SelectSingleNode("appSettings/NGShowName").ChildNodes[0].Value.ToString();
                        myappSettings.NGShowdescription = theDoc.SelectSingleNode("appSettings/NGShowdescription").ChildNodes[0].Value.ToString();
                        myappSettings.NGColumns = theDoc.SelectSingleNode("appSettings/NGColumns").ChildNodes[0].Value.ToString();
                        myappSettings.NGGalleriesToShow = theDoc.SelectSingleNode("appSettings/NGGalleriesToShow").ChildNodes[0].Value.ToString();
                        myappSettings.SSAutoSlide = theDoc.SelectSingleNode("appSettings/SSAutoSlide").ChildNodes[0].Value.ToString();
                        myappSettings.FlashGalTheme = theDoc.SelectSingleNode("appSettings/FlashGalTheme").ChildNodes[0].Value.ToString();
                        myappSettings.SSTNProportionally = theDoc.SelectSingleNode("appSettings/SSTNProportionally").ChildNodes[0].Value.ToString();
                        myappSettings.ShowToolTips = theDoc.SelectSingleNode("appSettings/ShowToolTips").ChildNodes[0].Value.ToString();
                        myappSettings.LightboxFullscreenShowNavigation = theDoc.SelectSingleNode("appSettings/LightboxFullscreenShowNavigation").ChildNodes[0].Value.ToString();
                        myappSettings.NGThumbHeight = theDoc.SelectSingleNode("appSettings/NGThumbHeight").ChildNodes[0].Value.ToString();
                        myappSettings.NGThumbWidth = theDoc.SelectSingleNode("appSettings/NGThumbWidth").ChildNodes[0].Value.ToString();
                        // Preloader type and overlay gallery are lowercased like the other values
                        // compared as text later on.
                        myappSettings.PreloaderType = theDoc.SelectSingleNode("appSettings/PreloaderType").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.OverlayGallery = theDoc.SelectSingleNode("appSettings/OverlayGallery").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.DisplayNestedGalleries = theDoc.SelectSingleNode("appSettings/DisplayNestedGalleries").ChildNodes[0].Value.ToString();
                        myappSettings.NGShowAllGalleries = theDoc.SelectSingleNode("appSettings/NGShowAllGalleries").ChildNodes[0].Value.ToString();
                        myappSettings.NGCategoryItems = theDoc.SelectSingleNode("appSettings/NGCategoryItems").ChildNodes[0].Value.ToString();
                        // The slideshow interval is kept as text because it may replace
                        // LightBoxSlideShow further down.
                        myappSettings.LightBoxSlideShowInterval = theDoc.SelectSingleNode("appSettings/LightBoxSlideShowInterval").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.LightboxAnimationSpeed = theDoc.SelectSingleNode("appSettings/LightboxAnimationSpeed").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        // DownloadRoles is a semicolon-separated list that the download permission
                        // step splits and checks.
                        myappSettings.DownloadRoles = theDoc.SelectSingleNode("appSettings/DownloadRoles").ChildNodes[0].Value.ToString();
                        myappSettings.UseViewAsDownload = theDoc.SelectSingleNode("appSettings/UseViewAsDownload").ChildNodes[0].Value.ToString();
                        myappSettings.AudioPlayOnLoad = theDoc.SelectSingleNode("appSettings/AudioPlayOnLoad").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        myappSettings.ShowDownloadLink = theDoc.SelectSingleNode("appSettings/ShowDownloadLink").ChildNodes[0].Value.ToString();
                        myappSettings.TGSmartResize = theDoc.SelectSingleNode("appSettings/TGSmartResize").ChildNodes[0].Value.ToString();
                        myappSettings.UserImagesDisplayMode = theDoc.SelectSingleNode("appSettings/UserImagesDisplayMode").ChildNodes[0].Value.ToString();
                        // Settings added to the file format later get defaults when absent:
                        // NGGalResizeProportionally, ShowGalleryOwner and ShowPinterest default to
                        // "true".
                        if (theDoc.SelectSingleNode("appSettings/NGGalResizeProportionally") != null && theDoc.SelectSingleNode("appSettings/NGGalResizeProportionally").HasChildNodes == true)
                        {
                            myappSettings.NGGalResizeProportionally = theDoc.SelectSingleNode("appSettings/NGGalResizeProportionally").ChildNodes[0].Value.ToString();
                        }
                        else
                        {
                            myappSettings.NGGalResizeProportionally = "true";
                        }

                        if (theDoc.SelectSingleNode("appSettings/ShowGalleryOwner") != null && theDoc.SelectSingleNode("appSettings/ShowGalleryOwner").HasChildNodes == true)
                        {
                            myappSettings.ShowGalleryOwner = theDoc.SelectSingleNode("appSettings/ShowGalleryOwner").ChildNodes[0].Value.ToString();
                        }
                        else
                        {
                            myappSettings.ShowGalleryOwner = "true";
                        }
                        // The layout type is lowercased and defaults to "responsive". It is
                        // compared against exactly "responsive" when choosing widths below.
                        if (theDoc.SelectSingleNode("appSettings/FixedResponsiveLayoutTypeSelect") != null && theDoc.SelectSingleNode("appSettings/FixedResponsiveLayoutTypeSelect").HasChildNodes == true)
                        {
                            myappSettings.FixedResponsiveLayoutTypeSelect = theDoc.SelectSingleNode("appSettings/FixedResponsiveLayoutTypeSelect").ChildNodes[0].Value.ToString().ToLowerInvariant();
                        }
                        else
                        {
                            myappSettings.FixedResponsiveLayoutTypeSelect = "responsive";
                        }
                        if (theDoc.SelectSingleNode("appSettings/ShowPinterest") != null && theDoc.SelectSingleNode("appSettings/ShowPinterest").HasChildNodes == true)
                        {
                            myappSettings.ShowPinterest = theDoc.SelectSingleNode("appSettings/ShowPinterest").ChildNodes[0].Value.ToString();
                        }
                        else
                        {
                            myappSettings.ShowPinterest = "true";
                        }
                        // JpegQuality is read inside its own try, so a file without the node is
                        // not a fatal error. Any exception from this read falls back to "60".
                        try
                        {
                            // if value does not exist in file (update case!)
                            myappSettings.JpegQuality = theDoc.SelectSingleNode("appSettings/JpegQuality").ChildNodes[0].Value.ToString();  // the jpegquality filed is optional for the user
                        }
                        catch (Exception)
                        {
                            myappSettings.JpegQuality = "60"; // same default as 4.x       
                        }
                        // ContentVisible starts false, so an absent, empty or unparsable
                        // VisibleToNotRegisterUser node leaves the content as it is.
                        Boolean ContentVisible = false;
                        // check if not registered user
                        if (theDoc.SelectSingleNode("appSettings/VisibleToNotRegisterUser") != null && theDoc.SelectSingleNode("appSettings/VisibleToNotRegisterUser").HasChildNodes == true)
                        {
                            Boolean.TryParse(theDoc.SelectSingleNode("appSettings/VisibleToNotRegisterUser").ChildNodes[0].Value, out ContentVisible);
                            // For an anonymous visitor (UserId -1), a true setting hides the
                            // dashboard, the table gallery and the nested panel, and puts the
                            // localized message into ltOpenImage. Processing still continues, and
                            // ltOpenImage can be overwritten later by the lightbox return script.
                            if (ContentVisible && UserId == -1)
                            {
                                pnlUserDashBoard.Visible = false;
                                dlTableGallery.Visible = false;
                                pnlNestedGalleries.Visible = false;
                                ltOpenImage.Text = Localization.GetString("appSettings/VisibleToNotRegisterUser", ControlFolder);
                            }
                        }
                        // process percentWidth, maxWidth for JQAdaptive mode
                        if (myappSettings.FixedResponsiveLayoutTypeSelect == "responsive")
                        {
                            // Responsive mode uses fixed 100 values and jQuery UI widget classes,
                            // and ignores the column and width settings.
                            percentWidth = "100";
                            NGThumbWidthPercent = "100";
                            maxWidth = "100";
                            nestedMaxWdth = "100";
                            layoutClass = "ui-widget-content ui-corner-all";
                            layoutNestedClass = "ui-widget-content ui-corner-all";
                       
                        }
                        else // its fixed mode so have to convert settings to percentWidth, maxWidth, nestedMaxWdth
                        {
                            // Fixed mode derives percentages with integer division: 4 columns give
                            // "25", and 3 columns give "33". maxWidth adds 20 px of padding per
                            // thumbnail, so 4 columns of width 150 give 4 * 170 = "680". A column
                            // count of 0 or non-numeric text throws and ends the setup in the
                            // outer catch.
                            percentWidth = (100 / (Convert.ToInt32(myappSettings.TGColumns))).ToString();
                            NGThumbWidthPercent = (100 / (Convert.ToInt32(myappSettings.NGColumns))).ToString();
                            maxWidth = ((Convert.ToInt32(myappSettings.TGColumns)) * ((Convert.ToInt32(myappSettings.TGImageWidth)) + 20)).ToString(); // plus padding 20px                           
                            // The nested gallery width follows the same formula with NGColumns and
                            // NGThumbWidth, for example 3 * (200 + 20) = "660".
                            nestedMaxWdth = ((Convert.ToInt32(myappSettings.NGColumns)) * ((Convert.ToInt32(myappSettings.NGThumbWidth)) + 20)).ToString();
                            layoutNestedClass = "border_d1Div raidus5 shadow5 outerGalleryDiv";
                            layoutClass = "border outerGalleryDiv raidus5 shadow5";
                        }
                        if (theDoc.SelectSingleNode("appSettings/MediaTypeToDisplay") != null && theDoc.SelectSingleNode("appSettings/MediaTypeToDisplay").HasChildNodes == true)
                        {
                            myappSettings.MediaTypeToDisplay = theDoc.SelectSingleNode("appSettings/MediaTypeToDisplay").ChildNodes[0].Value.ToString();
                        }
                        else
                        {
                            // When MediaTypeToDisplay is absent it defaults to "3", and
                            // LightboxSelection defaults to "thickbox". The value "display" for
                            // LightboxSelection skips the lightbox return script further down.
                            myappSettings.MediaTypeToDisplay = "3";
                        }
                       
                        if (theDoc.SelectSingleNode("appSettings/LightboxSelection") != null && theDoc.SelectSingleNode("appSettings/LightboxSelection").HasChildNodes == true)
                        {
                            myappSettings.LightboxSelection = theDoc.SelectSingleNode("appSettings/LightboxSelection").ChildNodes[0].Value.ToString();
                        }
                        else
                        {
                            myappSettings.LightboxSelection = "thickbox";
                        }
                        // Workaround for the wrong e.g. Swing to swing setting! F.E. if value is swing, then change it to easeOutQuart or if value is Pulsate, change it to easeOutExpo
                        if (myappSettings.ShowEffect == "Swing" || myappSettings.ShowEffect == "swing")
                        {
                            // Only "Swing" and "swing" map to easeOutQuart; every other effect
                            // name maps to easeOutExpo. The duration is appended with a closing
                            // parenthesis, so a duration of "500" gives "easeOutQuart500)".
                            myappSettings.ShowEffect = "easeOutQuart" + myappSettings.ShowEffectDuration + ")";
                        }
                        else // here the same as above and you can change it if required
                        {
                            myappSettings.ShowEffect = "easeOutExpo" + myappSettings.ShowEffectDuration + ")";
                        }
                        if (myappSettings.HideEffect == "Swing" || myappSettings.HideEffect == "swing")
                        {
                            // The hide effect is rebuilt the same way from HideEffect and
                            // HideEffectDuration.
                            myappSettings.HideEffect = "easeOutQuart" + myappSettings.HideEffectDuration + ")";
                        }
                        else
                        {
                            myappSettings.HideEffect = "easeOutExpo" + myappSettings.HideEffectDuration + ")";
                        }
                        // NG (Nested) gallery 
                        if (myappSettings.DisplayType == "NestedGalleries")// ignore single gallery mode
                        {
                            // Anything but the "NestedGalleries" display type skips all of the
                            // rest and only hides edsUserDisplayMain.
                            GalleryModuleSettings moduleSettings = DataAcess.GetGalleryModuleSettings(ModuleId);// to display nested gals of installation folder
                            // The dashboard is shown only to a logged-in user viewing their own
                            // userImages while community mode is on for the module. A group view
                            // under the same conditions also shows it, and swaps the heading to
                            // the GroupGalleries text.
                            if (UserId != -1 && moduleSettings.EnableCommunityMode && UserId == userImages)
                            {
                                    
                                    pnlUserDashBoard.Visible = true;
                                   
                            }
                            else if (UserId != -1 && moduleSettings.EnableCommunityMode && groupImages != 0)
                                {
                                UserGalleries = Localization.GetString("GroupGalleries",ControlFolder);
                                    pnlUserDashBoard.Visible = true;                               
                                    
                            }
                            // defaults to nested on init
                            lightboxInitialized = Convert.ToBoolean(myappSettings.DisplayNestedGalleries);
                            // modify value after page init
                            Decimal value = Convert.ToDecimal(myappSettings.LightboxOpacity);
                            // Opacity is stored as a percentage and turned into a fraction: "80"
                            // becomes 0.8. Under a culture with a comma decimal separator,
                            // ToString gives "0,8", which the replace turns into "0.8" for the
                            // client script.
                            value = value / 100;
                            myappSettings.LightboxOpacity = value.ToString();
                            if (myappSettings.LightboxOpacity.Contains(",")) // convert could give . or , here do a replace to make it os independant
                            {
                                myappSettings.LightboxOpacity = myappSettings.LightboxOpacity.Replace(",", ".");
                            }
                            // process seetting for social sharing buttons CSS code
                            if (myappSettings.SocialSharingButtons == "true")
                            {
                                // Only the exact lowercase "true" turns on the sharing wrapper
                                // class; every other value leaves the class empty.
                                SocialSharingButtonsClass = "socialSharingButtonOuterWrapper";
                            }
                            else
                            {
                                SocialSharingButtonsClass = "";
                            }

                            // align value for Boolean settings
                            if (myappSettings.AllowFullscren == "True")
                            {
                                // Only the exact text "True" becomes "true"; every other value,
                                // including an empty one, becomes "false". InfoButton is mapped
                                // the same way below.
                                myappSettings.AllowFullscren = "true";
                            }
                            else
                            {
                                myappSettings.AllowFullscren = "false";
                            }
                            if (myappSettings.InfoButton == "True")
                            {
                                myappSettings.InfoButton = "true";
                            }
                            else
                            {
                                myappSettings.InfoButton = "false";
                            }
                            // PlayOnLoad was already lowercased when read, so this step turns
                            // anything other than "true" into "false".
                            if (myappSettings.PlayOnLoad == "true")
                            {
                                myappSettings.PlayOnLoad = "true";
                            }
                            else
                            {
                                myappSettings.PlayOnLoad = "false";
                            }
                            // Process the DownloadThumbnail Roles
                            Boolean CanDownload = false;
                            // The user may download when they are in any of the listed roles. The
                            // marker -1 also allows anonymous visitors, and -2 allows everyone.
                            // For example, "Registered Users;-1" allows both registered users and
                            // visitors who are not logged in.
                            String[] roles = myappSettings.DownloadRoles.Split(';');
                            foreach (String role in roles)
                            {
                                if (UserInfo.IsInRole(role))
                                {
                                    CanDownload = true;
                                }
                            }
                            if (UserId == -1 && myappSettings.DownloadRoles.Contains("-1"))
                            {
                                CanDownload = true;
                            }
                            // so someone may select everyone too so also mark this
                            if (myappSettings.DownloadRoles.Contains("-2"))
                            {
                                CanDownload = true;
                            }
                            // ShowDownloadLink holds either "false" or the dispatch page path, for
                            // example "/DesktopModules/LanraVexGallery/dnn_dispatch.aspx". The
                            // link is given only when the user may download and ShowDownloadLink
                            // is exactly "true".
                            ShowDownloadLink = "false";
                            if (CanDownload && myappSettings.ShowDownloadLink == "true")
                            {
                                ShowDownloadLink = base.ControlPath.Replace("Controls/", "") + "dnn_dispatch.aspx"; // true value
                            }

                            if (myappSettings.LightBoxSlideShow == "true")
                            {
                                // An enabled slideshow replaces the "true" flag with the interval
                                // text, so the lowercased interval is what reaches the lightbox
                                // options.
                                myappSettings.LightBoxSlideShow = myappSettings.LightBoxSlideShowInterval;
                            }
                            // The nested panel and both of its back panels start hidden before the
                            // display path is chosen below.
                            pnlNestedGalleries.Visible = false;
                            pnlNestedGalleryBack.Visible = false;
                            pnlNestedGalleryBackTop.Visible = false;
                            // the html5 css name is the gallery template filename without .ext
                            cssClass = myappSettings.TGCSSFile.Remove(myappSettings.TGCSSFile.Length - 4);
                            // selectedGalleryID stays 0 unless a galleryID value parses. If only
                            // groupImages matches in the condition below, 0 is the gallery id that
                            // gets used.
                            Int32 selectedGalleryID = 0;
                            // if query string contains an gallery selection
                            if ((Request.QueryString["galleryID"] != null && Int32.TryParse(Request.QueryString["galleryID"], out selectedGalleryID)) || (Request.QueryString["groupImages"] != null && Int32.TryParse(Request.QueryString["groupImages"], out groupImages)))
                            {
                                // A single gallery is forced only when userImages parses and the
                                // module parameter names this module. For example,
                                // ?userImages=7&galleryID=33&module=412 on module 412 turns nested
                                // mode off and sets GalleryID to "33", while other modules on the
                                // page keep their own settings.
                                if (Request.QueryString["userImages"] != null && Int32.TryParse(Request.QueryString["userImages"], out userImages))
                                {
                                    if (Request.QueryString["module"] != null)
                                    {
                                        if (Request.QueryString["module"] == ModuleId.ToString())
                                        {
                                            myappSettings.DisplayNestedGalleries = "false"; // need to disable nestedmode here!
                                            myappSettings.GalleryID = selectedGalleryID.ToString();
                                        }

                                    }
                                }
                            }
                            // Nested display needs both the exact string "true" and
                            // lightboxInitialized, which was set at init by Convert.ToBoolean on
                            // the same setting. Once the query-string override above has stored
                            // "false", the single gallery path is taken instead.
                            // NGShowAllGalleries chooses the argument passed to
                            // BindNestedGalleries.
                            if (myappSettings.DisplayNestedGalleries == "true" && lightboxInitialized == true)
                            {
                                pnlTGDisplay.Visible = false;
                                if (myappSettings.NGShowAllGalleries == "true")
                                {
                                    // so build title for default nested gallery display mode
                                    BindNestedGalleries(true);
                                }
                                else
                                {
                                    // With NGShowAllGalleries not equal to "true", the nested
                                    // galleries are bound with false instead of the title-building
                                    // mode.
                                    BindNestedGalleries(false);
                                }
                            }
                            else
                            {
                                // display single Gallery display mode
                                LoadGalleryImages();
                            }
                            

                            // are we comming back from single item view
                            Int32 maxItems = gvTGPagination.PageSize;
                            // lightBoxImage stays 0 unless the lightboximage query value parses as
                            // an integer.
                            Int32 lightBoxImage = 0;
                            // This step handles a return from a single-item view. It runs only
                            // when lightboximage is an integer, the module parameter matches this
                            // module, and LightboxSelection is not "display".
                            if (Request.QueryString["lightboximage"] != null && Request.QueryString["module"] != null)
                            {
                                // if this setting was used we must re add the scripts here because the dlTableGallery control is no loadted when this control is loaded
                                if (Request.QueryString["module"] == ModuleId.ToString() && Int32.TryParse(Request.QueryString["lightboximage"], out lightBoxImage) && myappSettings.LightboxSelection != "display")
                                {
                                    // On window load the script registers EDNN_Script{ModulNr} and
                                    // the image's title function with Sys.Application.add_load.
                                    // For module 412 and lightboximage=57, it registers
                                    // EDNN_ScriptNr412 and Image_Text57_title. The script goes
                                    // into ltOpenImage, replacing any text set earlier.
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("<script type='text/javascript'>");
                                    sb.Append(jQuery+"(window).load(function() { Sys.Application.add_load("); sb.Append("EDNN_Script" + ModulNr + "); Sys.Application.add_load(Image_Text" + Request.QueryString["lightboximage"] + "_title"); sb.Append("); });");
                                    sb.Append("</script> ");
                                    ltOpenImage.Text = sb.ToString();                                      

                                    // The loop gives the 1-based position of the row whose first
                                    // column equals the image id in the first table of
                                    // MojImageDataset. If several rows match, the last one wins,
                                    // and imagePosition stays -1 when none match.
                                    Int32 i = 0;
                                    Int32 imagePosition = -1;
                                    foreach (DataRow row in MojImageDataset.Tables[0].Rows)
                                    {
                       
                                        if (row.ItemArray[0].ToString() == lightBoxImage.ToString())
                                        {
                                            imagePosition = (i + 1);
                                            }
                                        i++;

                                    }
                                    // Set the paging by processing the dataset  and the keyvalue lightboxImage
                                    if (imagePosition != -1 && gvTGPagination.Visible == true)  // visible only if thumb count shows multiple pages, the if may not required but to be sure
                                    {
                                        // The pager index is worked out from the 1-based position.
                                        // With a page size of 12, position 24 gives 2.0, which
                                        // truncates to 2; since that equals the exact quotient,
                                        // the index becomes 1 (items 13 to 24). Position 25 gives
                                        // about 2.08, so the index is 2. Position 12 gives 1.0, so
                                        // the index is 0. A page size of 0 throws and ends in the
                                        // outer catch.
                                        decimal pages = (decimal)imagePosition / maxItems;
                                        int pageIndex = Convert.ToInt32(decimal.Truncate(pages));
                                        if (pageIndex == pages)
                                        {
                                            pageIndex = pageIndex - 1;
                                            gvTGPagination.PageIndex = pageIndex;
                                        }
                                        else
                                        {
                                            gvTGPagination.PageIndex = pageIndex;
                                        }
   
                                        // The page-changed handler is called directly with
                                        // placeholder sender and arguments so that the chosen page
                                        // is bound during init.
                                        gvTGPagination_PageIndexChanged(new Object(), new EventArgs());
                                    }
                                }
                                
                            }
    
                        }
                        else // same old unnested as before(version 4.x)
                        {
                            // Display types other than "NestedGalleries" only hide
                            // edsUserDisplayMain; no other gallery setup runs for them.
                            edsUserDisplayMain.Visible = false;
                        }
                    }
                    else
                    {
                        // A user not cleared by the group check sees no gallery:
                        // edsUserDisplayMain is hidden and no settings are loaded.
                        edsUserDisplayMain.Visible = false;
                    }
                }
                catch (Exception exc) //Module failed to load
                {
                    //Ensure the exception is logged via DNN's LogEvents
                    DataAcess.LogException(exc,"LightboxUserGalleries.ascx.vb",this.UserId, PortalSettings);
                }
            }
        }
    }
}
