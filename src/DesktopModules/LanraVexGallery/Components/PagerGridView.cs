using System;
using System.Web.UI.WebControls;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// The gallery's pager: a GridView that raises PageIndexChanged after PageIndexChanging also when it is bound
    /// through DataSource. ASP.NET does; Mono's GridView raises it only for DataSourceID, and the control's
    /// gvTGPagination_PageIndexChanged is what moves the gallery to the chosen page.
    /// </summary>
    public class PagerGridView : GridView
    {
        private bool pageIndexChangedRaised;

        protected override void OnPageIndexChanging(GridViewPageEventArgs e)
        {
            base.OnPageIndexChanging(e);
            if (!e.Cancel && !IsBoundUsingDataSourceID)
            {
                OnPageIndexChanged(EventArgs.Empty);
            }
        }

        protected override void OnPageIndexChanged(EventArgs e)
        {
            if (pageIndexChangedRaised) return;
            pageIndexChangedRaised = true;
            base.OnPageIndexChanged(e);
        }
    }
}
