namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>The module's stored settings (table ModuleSettings); these defaults stand when none are stored.</summary>
    public class GalleryModuleSettings
    {
        public bool EnableCommunityMode = false;
        public bool ShowTitle = true;
        public bool ShowDescription = true;
        public bool ShowUploaderInfo = false;
        public bool ShowTwitter = false;
        public bool ShowGooglePlus = false;
        public bool ShowLinkedin = false;
        public bool ShowPinterest = false;
        public bool AllowDownload = false;
    }
}
