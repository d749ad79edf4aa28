/*
 * Declares a group of gallery display settings on the nested GalSettings class: fullscreen,
 * upload, embedding, theme and column layout, audio, tooltip placement and effects, media sorting,
 * social sharing and per-user gallery display. Each setting is a string property with an
 * XmlElement attribute, so XmlSerializer reads and writes it as an XML element of the given name.
 * No value is parsed or checked here; code that reads these properties must turn the text into
 * numbers or flags itself. When an element is absent from the stored XML, deserialization leaves
 * its property null.
 */
namespace LanraVex.Modules.LanraVexGallery
{
    using System.Web.UI;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Services.Exceptions;
    using DotNetNuke.Services.Localization;
    using DotNetNuke.Services.Search;
    using System.Web.UI.WebControls;

    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : PortalModuleBase
    {
        public partial class GalSettings
        {
            /// <summary>
            /// XmlSerializer matches stored XML by the attribute's element name, not by the
            /// property name, so "AllowFullscren" must keep this exact spelling for saved values to
            /// load.
            /// </summary>
            [System.Xml.Serialization.XmlElement("AllowFullscren", typeof(string))]
            public string AllowFullscren { get; set; }

            [System.Xml.Serialization.XmlElement("EbnableUserUpload", typeof(string))]
            public string EbnableUserUpload { get; set; }

            [System.Xml.Serialization.XmlElement("Embed", typeof(string))]
            public string Embed { get; set; }

            [System.Xml.Serialization.XmlElement("MainGallery", typeof(string))]
            public string MainGallery { get; set; }

            [System.Xml.Serialization.XmlElement("FlashGalTheme", typeof(string))]
            public string FlashGalTheme { get; set; }

            /// <summary>
            /// The column count is stored as text, so a non-numeric value is not caught during
            /// deserialization and only fails when a reader parses it.
            /// </summary>
            [System.Xml.Serialization.XmlElement("AGNumberOfColumns", typeof(string))]
            public string AGNumberOfColumns { get; set; }

            [System.Xml.Serialization.XmlElement("AudioVolume", typeof(string))]
            public string AudioVolume { get; set; }

            [System.Xml.Serialization.XmlElement("AudioPlayOnLoad", typeof(string))]
            public string AudioPlayOnLoad { get; set; }

            /// <summary>
            /// The tooltip placement and effect settings from here to TooltipTheme are free text,
            /// and each is written to its own element.
            /// </summary>
            [System.Xml.Serialization.XmlElement("TooltipPosition", typeof(string))]
            public string TooltipPosition { get; set; }

            [System.Xml.Serialization.XmlElement("TargetPosition", typeof(string))]
            public string TargetPosition { get; set; }

            [System.Xml.Serialization.XmlElement("ShowEffect", typeof(string))]
            public string ShowEffect { get; set; }

            [System.Xml.Serialization.XmlElement("ShowEffectDuration", typeof(string))]
            public string ShowEffectDuration { get; set; }

            [System.Xml.Serialization.XmlElement("HideEffect", typeof(string))]
            public string HideEffect { get; set; }

            [System.Xml.Serialization.XmlElement("HideEffectDuration", typeof(string))]
            public string HideEffectDuration { get; set; }

            [System.Xml.Serialization.XmlElement("TooltipBorder", typeof(string))]
            public string TooltipBorder { get; set; }

            [System.Xml.Serialization.XmlElement("TooltipRadius", typeof(string))]
            public string TooltipRadius { get; set; }

            [System.Xml.Serialization.XmlElement("TooltipTheme", typeof(string))]
            public string TooltipTheme { get; set; }

            [System.Xml.Serialization.XmlElement("UseFlowPlayer", typeof(string))]
            public string UseFlowPlayer { get; set; }

            /// <summary>
            /// The sort field and its direction are separate elements, so each can be saved and
            /// read without the other.
            /// </summary>
            [System.Xml.Serialization.XmlElement("MediaSorting", typeof(string))]
            public string MediaSorting { get; set; }

            [System.Xml.Serialization.XmlElement("MediaSortingAscType", typeof(string))]
            public string MediaSortingAscType { get; set; }

            [System.Xml.Serialization.XmlElement("LightboxSocialSharing", typeof(string))]
            public string LightboxSocialSharing { get; set; }

            /// <summary>
            /// This flag and the user display settings below it are plain strings; XmlSerializer
            /// does no boolean conversion, so the reader must compare whatever text was saved.
            /// </summary>
            [System.Xml.Serialization.XmlElement("ShowGalleriesByUser", typeof(string))]
            public string ShowGalleriesByUser { get; set; }

            [System.Xml.Serialization.XmlElement("ShowAllUserImages", typeof(string))]
            public string ShowAllUserImages { get; set; }

            [System.Xml.Serialization.XmlElement("UserImagesDisplayMode", typeof(string))]
            public string UserImagesDisplayMode { get; set; }

            [System.Xml.Serialization.XmlElement("ShowGalleryOwner", typeof(string))]
            public string ShowGalleryOwner { get; set; }
        }
    }
}
