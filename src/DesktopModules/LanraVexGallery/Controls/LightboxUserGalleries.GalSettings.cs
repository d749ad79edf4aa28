/*
 * Defines the XML-serializable settings record for the lightbox user-galleries control:
 * GalSettings is nested in the DotNetNuke module page class and maps one GallerySettings root
 * element to a flat set of public string properties, one child element each. XmlSerializer builds
 * an instance by calling the parameterless constructor, then assigns each element it finds to the
 * property whose ElementName matches, and it writes instances back the same way. Every value is
 * held as text, and the class does no parsing, validation or range checking, so code reading these
 * settings must interpret strings such as widths, flags and colors itself.
 */
namespace LanraVex.Modules.LanraVexGallery
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using DotNetNuke;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Users;

    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : PortalModuleBase
    {
        [System.Xml.Serialization.XmlRoot(ElementName = "GallerySettings")]
        public partial class GalSettings
        {
            /// <summary>
            /// These private strings have no XmlElement attribute, and XmlSerializer handles only
            /// public fields and properties, so none of them appear in the GallerySettings XML; the
            /// public auto-properties below carry all serialized state.
            /// </summary>
            private string enableUserUpload;
            private string reservedSetting02;
            private string mediaSorting;
            private string mediaSortingAscType;
            private string lightboxSocialSharing;
            private string embed;
            private string mainGallery;
            private string allowFullscreen;
            private string flashGalTheme;
            private string agNumberOfColumns;
            private string audioVolume;
            private string audioPlayOnLoad;
            private string reservedSetting13;
            private string reservedSetting14;
            private string reservedSetting15;
            private string reservedSetting16;
            private string hideEffect;
            private string hideEffectDuration;
            private string reservedSetting19;
            private string reservedSetting20;
            private string reservedSetting21;
            private string reservedSetting22;
            private string reservedSetting23;
            private string reservedSetting24;
            private string reservedSetting25;

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to create the object before
            /// filling it, so removing this constructor or giving it parameters would make creating
            /// an XmlSerializer for this type throw InvalidOperationException.
            /// </summary>
            public GalSettings()
            {
                // The constructor runs before any element is read, so JpegQuality stays "100" when
                // the stored XML has no JpegQuality element, while every other property stays null
                // in that case. An element that is present but empty, such as <JpegQuality />,
                // replaces the default with an empty string.
                JpegQuality = "100";
            }
            /// <summary>
            /// Each ElementName is the exact, case-sensitive key used in the stored XML. A C#
            /// property can be renamed safely as long as its attribute keeps the same string, but
            /// changing the attribute string means previously saved values no longer bind on load
            /// and come back as null, or as "100" for this property.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "JpegQuality")]
            public string JpegQuality { get; set; }
            /// <summary>
            /// When serializing, a property whose value is null is left out of the output rather
            /// than written as an empty element, so an unset setting round-trips as unset instead
            /// of turning into an empty string.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxSelection")]
            public string LightboxSelection { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "MediaTypeToDisplay")]
            public string MediaTypeToDisplay { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FixedResponsiveLayoutTypeSelect")]
            public string FixedResponsiveLayoutTypeSelect { get; set; }
            /// <summary>
            /// The lowercase leading "j" is part of the element name, and XML name matching is
            /// case-sensitive, so an element spelled JQueryNoConflict would not bind to this
            /// property.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "jQueryNoConflict")]
            public string jQueryNoConflict { get; set; }
            /// <summary>
            /// GalleryID is stored as text like everything else, so non-numeric text loads without
            /// error and must be converted and checked by whatever code uses it as an identifier.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "GalleryID")]
            public string GalleryID { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NestedSortingAscType")]
            public string NestedSortingAscType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NestedSorting")]
            public string NestedSorting { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SocialSharingButtons")]
            public string SocialSharingButtons { get; set; }
            /// <summary>
            /// On/off settings such as ShowTwitter are not bool. XmlSerializer copies the element
            /// text verbatim, so "True", "true" and "1" load as three different strings, and any
            /// comparison has to match the exact spelling that was saved.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "ShowTwitter")]
            public string ShowTwitter { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowGooglePlus")]
            public string ShowGooglePlus { get; set; } 
            [System.Xml.Serialization.XmlElement(ElementName = "ShowPinterest")]
            public string ShowPinterest { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowFacebook")]
            public string ShowFacebook { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OpenMediaUrl")]
            public string OpenMediaUrl { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioMenuType")]
            public string PortfolioMenuType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioShowArrows")]
            public string PortfolioShowArrows { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioAutoHideArrows")]
            public string PortfolioAutoHideArrows { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioDisplayTitle")]
            public string PortfolioDisplayTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LbNestedbackButtonPos")]
            public string LbNestedbackButtonPos { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxFullscreenTheme")]
            public string LightboxFullscreenTheme { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxShowPrint")]
            public string LightboxShowPrint { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ProtfolioDDMFile")]
            public string ProtfolioDDMFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioArrowFile")]
            public string PortfolioArrowFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxShowEmail")]
            public string LightboxShowEmail { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxShowFullscreen")]
            public string LightboxShowFullscreen { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxFullscreenShowNavigation")]
            public string LightboxFullscreenShowNavigation { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowToolTips")]
            public string ShowToolTips { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverrideJquery")]
            public string OverrideJquery { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowDownloadLink")]
            public string ShowDownloadLink { get; set; }
            /// <summary>
            /// The whole role setting is a single string, and this class imposes no format on it,
            /// so however the list is delimited it round-trips unchanged; RolesToUpload below
            /// behaves the same way.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "DownloadRoles")]
            public string DownloadRoles { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "UseViewAsDownload")]
            public string UseViewAsDownload { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "RolesToUpload")]
            public string RolesToUpload { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowEnterUrl")]
            public string ShowEnterUrl { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "DisplayControl")]
            public string DisplayControl { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "UploadResize")]
            public string UploadResize { get; set; }
            /// <summary>
            /// Numeric settings are text too:
            /// &lt;UploadResizeWidth&gt;800&lt;/UploadResizeWidth&gt; loads as the string "800",
            /// and a value like "80O" loads just as readily, so a parse with a fallback is needed
            /// before the value is used as a pixel size.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "UploadResizeWidth")]
            public string UploadResizeWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "UploadResizeHeight")]
            public string UploadResizeHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "IncludejQuery")]
            public string IncludejQuery { get; set; }
            /// <summary>
            /// Version is an ordinary element like the others; nothing in this class compares or
            /// acts on it, so any stored value loads the same way.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "Version")]
            public string Version { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NewWindow")]
            public string NewWindow { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowPanel")]
            public string ShowPanel { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FilmStrip")]
            public string FilmStrip { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ApproveMedia")]
            public string ApproveMedia { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FilmStripSize")]
            public string FilmStripSize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "DisplayType")]
            public string DisplayType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxType")]
            public string LightboxType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxOpacity")]
            public string LightboxOpacity { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxTitle")]
            public string LightboxTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightBoxSlideShow")]
            public string LightBoxSlideShow { get; set; }
            /// <summary>
            /// Intervals and speeds such as this one and LightboxAnimationSpeed are plain text with
            /// no unit recorded in the XML, so the unit is whatever the reading code assumes.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "LightBoxSlideShowInterval")]
            public string LightBoxSlideShowInterval { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxAnimationSpeed")]
            public string LightboxAnimationSpeed { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxPadding")]
            public string LightboxPadding { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightBoxSSAP")]
            public string LightBoxSSAP { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "IntegrateBlog")]
            public string IntegrateBlog { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayGallery")]
            public string OverlayGallery { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "QueryString")]
            public string QueryString { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowTitle")]
            public string ShowTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowDescription")]
            public string ShowDescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "RandomizeMedia")]
            public string RandomizeMedia { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSImageWidth")]
            public string SSImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSImageHeight")]
            public string SSImageHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSThumbImageWidth")]
            public string SSThumbImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSThumbImageHeight")]
            public string SSThumbImageHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGSmartResize")]
            public string TGSmartResize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlide")]
            public string SSAutoSlide { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SmartCrop")]
            public string SmartCrop { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlidePause")]
            public string SSAutoSlidePause { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGGalResizeProportionally")]
            public string NGGalResizeProportionally { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlideRandom")]
            public string SSAutoSlideRandom { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoStartRandom")]
            public string SSAutoStartRandom { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSCSSFile")]
            public string SSCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSTNProportionally")]
            public string SSTNProportionally { get; set; }
            /// <summary>
            /// Position-style settings hold whatever text was saved, and the class has no list of
            /// allowed values, so an unexpected string loads without complaint and must be handled
            /// where it is interpreted.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayPosition")]
            public string OverlayPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlaySize")]
            public string OverlaySize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayOpacity")]
            public string OverlayOpacity { get; set; }
            /// <summary>
            /// Color settings are kept verbatim with no format enforced, so "#FF0000" and "FF0000"
            /// load as different values, and code that emits them into markup sees exactly what was
            /// stored.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayTextColor")]
            public string OverlayTextColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayColor")]
            public string OverlayColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGCategoryItems")]
            public string NGCategoryItems { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ThumbnailPosition")]
            public string ThumbnailPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TransitionInterval")]
            public string TransitionInterval { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TransitionSpeed")]
            public string TransitionSpeed { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "BorderSize")]
            public string BorderSize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "BorderColor")]
            public string BorderColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PagingVisible")]
            public string PagingVisible { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGColumns")]
            public string TGColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGImageWidth")]
            public string TGImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGImageHeight")]
            public string TGImageHeight { get; set; }
            /// <summary>
            /// A missing element gives null and an empty one gives "", never zero, so code that
            /// pages by this count has to handle both cases as well as non-numeric text before
            /// dividing items into pages.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "TGItemsPerPage")]
            public string TGItemsPerPage { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGCSSFile")]
            public string TGCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "DisplayNestedGalleries")]
            public string DisplayNestedGalleries { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NestedCategory")]
            public string NestedCategory { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGShowdescription")]
            public string NGShowdescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PreloaderType")]
            public string PreloaderType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGShowName")]
            public string NGShowName { get; set; }
            /// <summary>
            /// Column counts such as NGColumns and NGCategoryColumns are text; "0" or a negative
            /// number loads as is, so layout code that splits items into rows by this count must
            /// guard against zero and negative values.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "NGColumns")]
            public string NGColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGCategoryColumns")]
            public string NGCategoryColumns { get; set; }
            /// <summary>
            /// XML that contains elements matching no property still loads, because XmlSerializer
            /// ignores unknown elements, so extra settings in stored XML do not cause
            /// deserialization to fail.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "NGGalleriesToShow")]
            public string NGGalleriesToShow { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGListOfCategories")]
            public string NGListOfCategories { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGShowAllCategories")]
            public string NGShowAllCategories { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxDescription")]
            public string LightboxDescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGCategoriesToShow")]
            public string NGCategoriesToShow { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGCatShowName")]
            public string NGCatShowName { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGThumbWidth")]
            public string NGThumbWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGThumbHeight")]
            public string NGThumbHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGCatShowdescription")]
            public string NGCatShowdescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NGShowAllGalleries")]
            public string NGShowAllGalleries { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGColumns")]
            public string VGColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGNumOfColumns")]
            public string VGNumOfColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGCSSFile")]
            public string VGCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGSkin")]
            public string VGSkin { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "InfoButton")]
            public string InfoButton { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "StartPhoto")]
            public string StartPhoto { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PlayOnLoad")]
            public string PlayOnLoad { get; set; }
            /// <summary>
            /// To add a setting, add a public property with its own XmlElement name. Because
            /// missing elements load as null, stored XML that lacks the new element still
            /// deserializes, leaving the new setting unset until it is saved.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "InitialVolume")]
            public string InitialVolume { get; set; }
        }
    }
}
