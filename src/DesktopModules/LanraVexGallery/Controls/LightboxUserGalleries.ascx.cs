/*
 * Loads galleries for the current user, or for a group when a group id is set, and shows one page
 * of them in a DataList. The page index comes from a separate paging grid, and that grid is bound
 * only when there is more than one page.
 */
using System;
using System.Data;

namespace LanraVex.Modules.LanraVexGallery
{
    public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// 取得巢狀分頁的巢狀畫廊
        /// </summary>
        /// <param name="isPagingClick">
        /// 如果使用者按下巢狀分頁則為真，初次載入時為假。
        /// </param>
        #region appLogic
        private void BindNestedGalleries(bool isPagingClick)
        {
            DataSet nestedGallerySet = new DataSet();

            // A groupImages value of zero selects the query by user; any other value selects the
            // query by group id.
            if (groupImages == 0) // 無群組
            {
                nestedGallerySet = DataAcess.GetAllGalleriesWithSortingAndImageByUserID(PortalId, userImages, myappSettings.NestedSorting, myappSettings.NestedSortingAscType, UserId, ModuleId, myappSettings.MediaTypeToDisplay);
            }
            else // 有群組
            {
                nestedGallerySet = DataAcess.GetAllGalleriesWithSortingAndImageByGroupID(PortalId, userImages, myappSettings.NestedSorting, myappSettings.NestedSortingAscType, UserId, ModuleId, groupImages, myappSettings.MediaTypeToDisplay);
            }

            pnlNestedGalleries.Visible = true;
            dlNestedCategory.RepeatColumns = Convert.ToInt32(myappSettings.NGColumns);

            objNestedPageSource.DataSource = nestedGallerySet.Tables[0].DefaultView;
            objNestedPageSource.PageSize = Convert.ToInt32(myappSettings.NGCategoryItems);
            gvNestedPaging.PageSize = Convert.ToInt32(myappSettings.NGCategoryItems);
            // The grid's PageIndex picks the slice shown. For example, with 14 rows and a page
            // size of 6 there are 3 pages, and index 2 shows rows 12 and 13.
            objNestedPageSource.CurrentPageIndex = gvNestedPaging.PageIndex;
            objNestedPageSource.AllowPaging = true;

            dlNestedCategory.DataSource = objNestedPageSource;
            dlNestedCategory.DataBind();
            dsGalerijeZaPrikaz = nestedGallerySet;

            // If everything fits on one page, the grid's visibility is left as it was.
            if (objNestedPageSource.PageCount > 1)
            {
                gvNestedPaging.Visible = true;
                // Binding the full set with the same page size gives the grid the same page count
                // as the DataList.
                gvNestedPaging.DataSource = nestedGallerySet;
                gvNestedPaging.DataBind();
            }

            nestedGallerySet.Dispose();
        }

        #endregion
    }
}
