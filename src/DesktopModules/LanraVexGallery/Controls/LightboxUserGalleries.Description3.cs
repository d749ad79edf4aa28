using System.Web;
using DotNetNuke.Entities.Modules;

namespace LanraVex.Modules.LanraVexGallery
{
	public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : PortalModuleBase
	{
        /// <summary>
        /// The item description as ShowDescription gives it, made safe for an HTML attribute.
        /// </summary>
        protected string GetDescription3(object oDescription, object oPictureID)
        {
            // Encoded after ShowDescription has run, so quotes, ampersands and '<' in its result
            // cannot close the attribute.
            return HttpUtility.HtmlAttributeEncode(ShowDescription(oDescription, oPictureID));
        }
	}
}
