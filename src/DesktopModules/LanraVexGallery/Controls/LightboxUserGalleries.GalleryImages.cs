/*
 * Builds the table gallery for the user-galleries control: it reads the requested page from the
 * query string and loads every matching media row, either for all user images or for one group. It
 * then adds display columns to that table and fills them per row through the helper methods of
 * this partial class. When LightboxSelection is "0", it also builds the social media box script:
 * one init block, then one item script per row with commas between them, then an end block. Both
 * pieces are written into literals through the shared StringBuilders edsLightboxData and
 * edsLightboxItemJavaScript. Finally it binds a PagedDataSource to the data list and sets the
 * gallery title, description, back-button panels and breadcrumb. Any exception is logged and not
 * rethrown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using LanraVex.Modules.LanraVexGallery.Common;
using System.Data;
using System.Globalization;
using System.Configuration;
using System.Threading;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Localization;

namespace LanraVex.Modules.LanraVexGallery
{
	public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : PortalModuleBase
	{
        /// <summary>
        /// Fills MojImageDataset, the page literals and the gallery controls in one pass. The row
        /// loop must run after the extra columns are added and after the lightbox init, because
        /// each row writes into those columns and appends to the script opened there.
        /// </summary>
        void LoadGalleryImages()
        {
            // The single catch below covers every step, so a failure part way leaves whatever was
            // already bound or assigned and only logs the error.
            try
            {

                //initialize lightbox init
                SmbScriptInitOptions sSIO = null;
                //////////////////
                //--------------------------------------------INICIALIZACION--------------------------------------
                //////////////////

                //get items per page
                int itemsPerPage = int.Parse(myappSettings.TGItemsPerPage);
                //chek results
                int pageIndex = 0;
                //check if it has page index, else put 0
                if ((Request.QueryString[UGQSIdentifier.pgKey]) != null && int.TryParse(Request.QueryString[UGQSIdentifier.pgKey], out pageIndex))
                {
                    // The query string value is 1-based and pageIndex is 0-based. For example,
                    // pg=3 becomes 2. When TryParse fails it sets pageIndex to 0, so a non-numeric
                    // value also ends on the first page.
                    pageIndex -= 1;
                    // Values of 0 or below would give a negative page, so they are clamped: pg=0
                    // gives -1, which becomes 0.
                    if (pageIndex < 0)
                    {
                        pageIndex = 0;
                    }
                }

                // Every branch below overwrites this value with the count returned by the data
                // layer.
                int realItemCount = 1;

                /////////////////////////////////
                //---------------IMAGEN SIN GRUPO------------------
                //show all media
                if (groupImages == 0)
                {
                    // Unless the display mode is "1", the configured GalleryID is parsed and
                    // passed, so a non-numeric setting throws here and lands in the catch. The
                    // count is then passed as the page size with page 1, which fetches the whole
                    // result set in one call; paging happens later in memory.
                    if (myappSettings.UserImagesDisplayMode != "1")
                    {
                        //get realCount
                        realItemCount = DataAcess.GetRandomAllUserImagesSortingByUserIDProcCount(PortalId, userImages, ModuleId, int.Parse(myappSettings.GalleryID), UserId, myappSettings.MediaTypeToDisplay);
                        //Get user images, gallery ID must be passed dut its not used currently
                        MojImageDataset = DataAcess.GetRandomAllUserImagesSortingByUserIDProc(PortalId, userImages, ModuleId, int.Parse(myappSettings.GalleryID), UserId,
                            Convert.ToBoolean(myappSettings.RandomizeMedia), myappSettings.MediaSorting, myappSettings.MediaSortingAscType, 1, realItemCount, myappSettings.MediaTypeToDisplay);
                    }
                    else
                    {
                        // Display mode "1" passes 0 instead of the configured gallery ID. The
                        // count-then-fetch pattern is the same, so all rows come back at once.
                        realItemCount = DataAcess.GetRandomAllUserImagesSortingByUserIDProcCount(PortalId, userImages, ModuleId, 0, UserId, myappSettings.MediaTypeToDisplay);
                        //Get all user images, no gallery ID must be passed
                        MojImageDataset = DataAcess.GetRandomAllUserImagesSortingByUserIDProc(PortalId, userImages, ModuleId, 0, UserId,
                            Convert.ToBoolean(myappSettings.RandomizeMedia), myappSettings.MediaSorting, myappSettings.MediaSortingAscType, 1, realItemCount, myappSettings.MediaTypeToDisplay);
                    }
                }
                //if not show an specified group
                else
                {
                    // Same pattern as the ungrouped case, but filtered by groupImages, the group
                    // being shown.
                    if (myappSettings.UserImagesDisplayMode != "1")
                    {
                        //get realCount
                        realItemCount = DataAcess.GetCountImagesByGroupIDProc(PortalId, groupImages, ModuleId, int.Parse(myappSettings.GalleryID), UserId, myappSettings.MediaTypeToDisplay);
                        // Page 1 with a size equal to the group count returns every row of the
                        // group. The grid and data list below split it into pages.
                        MojImageDataset = DataAcess.GetImagesByGroupIDProc(PortalId, groupImages, ModuleId,
                            int.Parse(myappSettings.GalleryID), UserId, Convert.ToBoolean(myappSettings.RandomizeMedia), myappSettings.MediaSorting, myappSettings.MediaSortingAscType, 1, realItemCount, myappSettings.MediaTypeToDisplay);

                    }
                    else
                    {
                        // With display mode "1", 0 is passed in place of the gallery ID for the
                        // group count and the fetch alike.
                        realItemCount = DataAcess.GetCountImagesByGroupIDProc(PortalId, groupImages, ModuleId, 0, UserId, myappSettings.MediaTypeToDisplay);
                        // As above, the full group is loaded in one page of size realItemCount.
                        MojImageDataset = DataAcess.GetImagesByGroupIDProc(PortalId, groupImages, ModuleId,
                            0, UserId, Convert.ToBoolean(myappSettings.RandomizeMedia), myappSettings.MediaSorting, myappSettings.MediaSortingAscType, 1, realItemCount, myappSettings.MediaTypeToDisplay);

                    }
                }
                //////////////////////////////////////////
                //--------------------Añado columnas extra------------
                //add Column for External links
                MojImageDataset.Tables[0].Columns.Add("LightboxOrLink");
                //add column for Lightbox Image Down
                MojImageDataset.Tables[0].Columns.Add("LighboxImageDownURL");
                //add column for target
                MojImageDataset.Tables[0].Columns.Add("targetWindow");
                //add column Lightbox nested URL
                MojImageDataset.Tables[0].Columns.Add("LighboxNestedURL");
                //add column Description
                MojImageDataset.Tables[0].Columns.Add("Description3");
                //add column rel link pata
                MojImageDataset.Tables[0].Columns.Add("RelLinkPath");
				//add media alt
				MojImageDataset.Tables[0].Columns.Add("MediaAlt");
				//add Title Setting
				MojImageDataset.Tables[0].Columns.Add("TitleClass");
                //add Show Title
                MojImageDataset.Tables[0].Columns.Add("ShowTitle");
                //add Title to display
                MojImageDataset.Tables[0].Columns.Add("TitleToDisplay", typeof(bool));
                //add Show Description
                MojImageDataset.Tables[0].Columns.Add("ShowDescription");
				//add Description to display setting
				MojImageDataset.Tables[0].Columns.Add("DescriptionToDisplay", typeof(bool));
				//add Image Down header
				MojImageDataset.Tables[0].Columns.Add("ImageDownURL");
				//add Download visible setting
				MojImageDataset.Tables[0].Columns.Add("DownloadVisible", typeof(bool));
				//add facebook iframe
				MojImageDataset.Tables[0].Columns.Add("FacebookIframeLikeButton");
				//add Google +1
				MojImageDataset.Tables[0].Columns.Add("GooglePlusButton");
				//add Tweeter
				MojImageDataset.Tables[0].Columns.Add("TwitterButton");
				//add position
				MojImageDataset.Tables[0].Columns.Add("Position");
				//add pin it
				MojImageDataset.Tables[0].Columns.Add("PinterestButton");

                //
                //clear edslightbox item js
                //
                edsLightboxData.Remove(0, edsLightboxData.Length);
                // Both builders are shared with the rest of the class. They are emptied here so
                // that output from an earlier load is not repeated in front of this one.
                edsLightboxItemJavaScript.Remove(0, edsLightboxItemJavaScript.Length);

                //set page size
                gvTGPagination.PageSize = itemsPerPage;
                // The grid gets the full view plus the computed page index, so it can show the
                // pager for the whole result set.
                gvTGPagination.DataSource = MojImageDataset.Tables[0].DefaultView;
                // pageIndex is already 0-based and clamped at 0 above, which is what
                // GridView.PageIndex expects.
                gvTGPagination.PageIndex = pageIndex;
                gvTGPagination.DataBind();
                ////////////
                //
                //---------Set column numbers for table gallery--------
                dlTableGallery.RepeatColumns = int.Parse(myappSettings.TGColumns);
                // Keeps the pager grid as wide as the data list it pages.
                gvTGPagination.Width = dlTableGallery.Width;

                //
                //---------------------Smb js initialization-----------
                //
                SmbItemInitOptions smbItemInit = new SmbItemInitOptions();

                //
                //-----------Only if  lightbox is being used
                //

                //
                //get edslighbox data
                //
                if (myappSettings.LightboxSelection == "0")
                {
                    //get control path
                    string controlPath = this.ControlPath.Replace("DesktopModules/", "");
                    //load settings and permissions for galler
                    socialMediaBox.loadSettingsAndPermissions(PortalId, ModuleId, this.UserId, (this.UserInfo.IsSuperUser || this.UserInfo.IsInRole(this.PortalSettings.AdministratorRoleName)), (enableLocalization? localecode : ""), controlPath);
                    //get current page url
                    socialMediaBox.pageURL = Request.Url.AbsoluteUri;

                    //
                    //generate data init
                    //
                    edsLightboxData.Append(socialMediaBox.GenerateDataInit(ModuleId));
                    //create init options object
                    sSIO = new SmbScriptInitOptions();
                    //put variables
                    sSIO.moduleID = ModuleId;
                    // Ties the lightbox script to the rendered element of the data list through
                    // its client ID.
                    sSIO.containerID = dlTableGallery.ClientID;
                    //require author info when the visitor is not logged in
                    sSIO.requireAuthorInfo = UserId == -1;	
                    //notify social group
                    sSIO.notifySocialGroup = true;
                    //put variables on item
                    smbItemInit.moduleID = ModuleId;
                    // These item fields hold the same values for every row, so they are set once
                    // here on the shared item object. The per-row fields are filled inside the
                    // loop.
                    smbItemInit.portalID = PortalId;
                    smbItemInit.tabID = TabId;
                    smbItemInit.userIDVisitor = UserId;
                    //
                    //add script init to container
                    //
                    edsLightboxItemJavaScript.Append(socialMediaBox.GenerateScriptInit(sSIO, false, null));
                    
                    //
                    //Get current page Query strings
                    //
                    CurrentPageQueryStrings = GetCurrentPageQueryStrings();
                }

                //
                /////------------------For each image
                //
                int i = 0;

                // Each row receives its computed display values in the columns added above. When
                // the lightbox is active, each row also contributes one item script. i counts the
                // rows from 0 and is used both as Position and as the lightbox mediaPosition.
                foreach (System.Data.DataRow row in MojImageDataset.Tables[0].Rows)
				{

                    //get lightbox or link
                    row["LightboxOrLink"] = LinkOrLightbox(row["MediaPath"], row["MediaType"], row["JournaID"]);
					
					//get lightbox image down url
					
                    row["LighboxImageDownURL"] = GetLighboxImageDownURL(row["Image"], row["MediaPath"]);
					
                    //get target Win
                    row["targetWindow"] = TargetWin();
					
                    //get lightbox nested URL
                    row["LighboxNestedURL"] = GetLighboxNestedURL();
					
                    //get description
                    row["Description3"] = GetDescription3(row["Description"], row["JournaID"]);
					
                    //get rel link
                    row["RelLinkPath"] = RelLink();
					
                    //get thumb path
                    row["ThumbPath"] = GetThumbPath(row["ThumbPath"], row["JournaID"], row["Image"], row["MediaPath"], row["UnsafeThumbPath"], row["MediaTypeName"]);

					//get alt
					row["MediaAlt"] = MediaMethods.GetAlt(row["Title"].ToString(), row["MediaTypeName"].ToString());

					//get title options data---------
                    if (showMediaTitle || showMediaDescription)
                    {
                        // The title class is computed only when a title or a description is to be
                        // shown; otherwise an empty class is stored.
                        row["TitleClass"] = TitleClass(row["Title"], row["Description"], row["JournaID"]);
                    }
                    else
                    {
                        row["TitleClass"] = "";
                    }

                    if (showMediaTitle)
                    {
                        // TitleToDisplay is a bool column, so the helper's result must convert to
                        // a boolean. ShowTitle holds the matching text value.
                        row["TitleToDisplay"] = TitleToDisplay(row["Title"], row["JournaID"]);
                        row["ShowTitle"] = ShowTitle(row["Title"], row["JournaID"]);

                    }
                    else
                    {
                        // With titles turned off, the flag is false and the text is empty, so the
                        // template gets defined values for every row.
                        row["TitleToDisplay"] = false;
                        row["ShowTitle"] = "";
                    }
                    if (showMediaDescription)
                    {
                        // Same pattern as the title: a bool flag plus a text value, both computed
                        // only when descriptions are enabled.
                        row["DescriptionToDisplay"] = DescriptionToDisplay(row["Description"], row["JournaID"]);
                        row["ShowDescription"] = ShowDescription(row["Description"], row["JournaID"]);
                    }
                    else
                    {
                        // With descriptions turned off, the flag is false and the text is empty
                        // for every row.
                        row["DescriptionToDisplay"] = false;
                        row["ShowDescription"] = "";
                    }
                    //get image down url
                    row["ImageDownURL"] = GetImageDownURL(row["Image"], row["MediaPath"]);
					
                    //get download
                    row["DownloadVisible"] = GetDownloadVisible(row["Image"]);
					
                    //
                    //get social
                    //iframe
                    row["FacebookIframeLikeButton"] = GetFacbookIframeLikeButton(row["JournaID"]);
                    //google
                    row["GooglePlusButton"] = GetGooglePlusButton(row["JournaID"]);
                    //twitter
                    row["TwitterButton"] = GetTwitterButton(row["JournaID"]);
                    //pinterest
                    //get pinterest button
                    row["PinterestButton"] = GetPinterestButton(row["JournaID"], row["MediaPath"], row["UnsafeThumbPath"], row["MediaTypeName"], row["Description"]);
					
					//
					//-------------END OF COLUMN GENERATION
					//


                    //
                    //--------------Only used for lightbox
                    //

                    row["Position"] = i;
					
                    //check if lightbox is active
                    if (myappSettings.LightboxSelection == "0")
                    {
                        //
                        //---------------Set Variables for image
                        //
                        //
                        //put common data
                        //
                        smbItemInit.mediaID = System.Convert.ToInt32(row["JournaID"]);
                        // Reset on every row, because the item object is reused. Only images whose
                        // permissions allow download get a URL below.
                        smbItemInit.downloadUrl = "";
                        // Convert.ToInt32 throws on DBNull, so a row without a UserID ends the
                        // whole load in the catch.
                        smbItemInit.userIDUploader = System.Convert.ToInt32(row["UserID"]);
                        smbItemInit.mediaPosition = i;
                        // ThumbPath was rewritten earlier in this loop by GetThumbPath, so the
                        // lightbox uses the computed thumbnail and not the raw column value.
                        smbItemInit.thumbnailPath = row["ThumbPath"].ToString();
                        if (socialMediaBox.smbMainSettings.ShowTitle)
                        {
                            smbItemInit.title = row["Title"].ToString();
                        }
                        if (socialMediaBox.smbMainSettings.ShowDescription)
                        {
                            smbItemInit.description = row["Description"].ToString();
                        }
                        if (socialMediaBox.smbMainSettings.ShowUploaderInfo)
                        {

                            // A null upload date falls back to the current server time instead of
                            // failing the conversion.
                            smbItemInit.DateUploaded = row["DateUpload"] == System.DBNull.Value ? System.DateTime.Now : Convert.ToDateTime(row["DateUpload"]);

                        }

                        //
                        //Check if its an image
                        //put variables for item
                        if (row["MediaTypeName"].ToString() == "Image")
                        {
                            //
                            //---------Common Settings
                            //
                            if (socialMediaBox.smbPermissions.AllowToDownload)
                            {

                                // ImageDownURL was filled earlier in this row from
                                // GetImageDownURL, so the lightbox download link matches the one
                                // shown in the list.
                                smbItemInit.downloadUrl = row["ImageDownURL"].ToString();
                            }
                            //
                            //bottoms
                            //FACEBOOK
                            smbItemInit.itemResource = row["MediaPath"].ToString();

                            // Images use the media path directly as their resource; no sizes are
                            // set for them.
                            smbItemInit.type = "image";
                        }
                        //put variables for video
                        else if (row["MediaTypeName"].ToString() == "YouTubeVideo")
                        {
                            smbItemInit.type = "video";
                            // Embedded YouTube entries start at 854 by 854. When MediaPath holds
                            // iframe markup with quoted width and height attributes, the real size
                            // is read from that markup.
                            smbItemInit.videoType = "3";
                            string MediaPath = row["MediaPath"].ToString();
                            string videoWidth = "854";
                            string videoHeight = "854";
                                
                            if(MediaPath.Contains("<iframe") && MediaPath.Contains("width=\"") && MediaPath.Contains("height=\"")){
                                    // The offset of 7 skips the text width=" itself, and the next
                                    // quote ends the value. For example, width="560" yields "560".
                                    videoWidth = MediaPath.Substring(MediaPath.IndexOf("width=\"") + 7);
                                    videoWidth = videoWidth.Substring(0,videoWidth.IndexOf('"'));
                                    // The offset of 8 is the length of height=". For example,
                                    // height="315" yields "315".
                                    videoHeight = MediaPath.Substring(MediaPath.IndexOf("height=\"") + 8);
                                    videoHeight = videoHeight.Substring(0,videoHeight.IndexOf('"'));
                                    // Keeps only the part of the markup before the first '?',
                                    // which drops any query string on the embed URL.
                                    MediaPath = MediaPath.Split('?')[0];
                            }
                            //set media
                            smbItemInit.mWidth = videoWidth;
                            smbItemInit.mHeight = videoHeight;
                                
                            smbItemInit.itemResource = MediaPath;

                            // Tells the rest of the control that at least one row needs the video
                            // player script.
                            loadFlwPlayer5 = true;

                        }
                        else if (row["MediaTypeName"].ToString() == "StreamingVideo")
                        {

                            // Starts from a fresh size and ID holder for each row. The branches
                            // below replace it with the result of the matching StringHelpers
                            // parser.
                            VideoIDSize video = new VideoIDSize();

                            //check stream video type
                            if (row["StreamingVideoType"].ToString() == "YouTube")
                            {
                                // Each streaming provider maps to its own videoType code, and the
                                // matching helper extracts the ID and size from the stored path.
                                smbItemInit.videoType = "3";	
                                //
                                video = StringHelpers.GetYouTubeCode(row["MediaPath"].ToString());
                            }
                            else if (row["StreamingVideoType"].ToString() == "Vimeo")
                            {
                                smbItemInit.videoType = "4";
                                video = StringHelpers.GetVimeoCode(row["MediaPath"].ToString());
                            }
                            else if (row["StreamingVideoType"].ToString().StartsWith("WowzaExample"))
                            {

                                // Any StreamingVideoType that begins with the given prefix is
                                // treated the same way and parsed by GetWistiaCode.
                                smbItemInit.videoType = "8";
                                video = StringHelpers.GetWistiaCode(row["MediaPath"].ToString());
                            }
                            else
                            {
                                // Unmatched provider names get this code and keep the empty holder
                                // created above, so width, height and ID come from its defaults.
                                smbItemInit.videoType = "5";
                            }

                            // Width, height and resource all come from the parsed holder,
                            // whichever branch filled it.
                            smbItemInit.mWidth = video.videoWidth;
                            smbItemInit.mHeight = video.videoHeight;							
                            //set id for the media
                            smbItemInit.itemResource = video.videoID;
                            smbItemInit.type = "video";
                        }
                        else if (row["MediaTypeName"].ToString() == "Audio")
                        {
                            // Audio passes the path through unchanged.
                            smbItemInit.itemResource = row["MediaPath"].ToString();
                            smbItemInit.type = "audio";

                            // Tells the rest of the control that at least one row needs the audio
                            // script.
                            loadAudioJS = true;
                        }

                        //
                        ////add modulation data
                        //
                        smbItemInit.ratingValue = ((decimal)row["AvgRating"]).ToString(CultureInfo.InvariantCulture);
                        //
                        //
                        smbItemInit.isRatedByCurrentUser = row["UserRating"] == System.DBNull.Value ? "0" : ((decimal)row["UserRating"]).ToString(CultureInfo.InvariantCulture);
                        // GroupID is optional. When it is null, journaID is not assigned for this
                        // row.
                        if (row["GroupID"] != System.DBNull.Value)
                        {
                            smbItemInit.journaID = Convert.ToInt32(row["GroupID"]);
                        }

                        // The back URL keeps the current page's query strings and adds the module
                        // and media IDs, so the lightbox can link straight to this item.
                        smbItemInit.mediaBackURL = GetCurrentPageURL(CurrentPageQueryStrings, "mid=" + ModuleId.ToString() + "&mediaid=" + row["JournaID"].ToString());

                        //
                        //add script post for each one but the first one
                        //
                        if(i!=0)	edsLightboxItemJavaScript.Append(",");

                        // The comma appended above is written only before items after the first.
                        // Because the lightbox setting is the same for every row, this produces a
                        // comma-separated list of item scripts.
                        edsLightboxItemJavaScript.Append(socialMediaBox.GenerateItemScript(smbItemInit));
                    }//end check if lightbox is used

                    //aumentamos el contador
                    i++;
                }//fin del repetidor
                //if lightbox
                if (myappSettings.LightboxSelection == "0")
                {
                    //
                    //add last script
                    //
                    edsLightboxItemJavaScript.Append(socialMediaBox.GenerateScriptEnd(sSIO));
                    //
                    //add data to page
                    //
                    ltedsLightBoxData.Text = edsLightboxData.ToString();
                    //
                    //set script to literal
                    //
                    ltSmbScript.Text = edsLightboxItemJavaScript.ToString();
                }
                else
                {
                    // Without the lightbox, the data literal is hidden and the script literal is
                    // left as it was.
                    ltedsLightBoxData.Visible = false;
                }
                //end if lightbox
                /////////////////////////////////
                //-----------------DATALIST-------------
                //

                PagedDataSource pds = new PagedDataSource();
                // The data list pages the same full view the grid was bound to, so both show the
                // same slice for a given page index.
                pds.DataSource = MojImageDataset.Tables[0].DefaultView;
                pds.AllowPaging = true;
                // Uses the same TGItemsPerPage setting as the grid, so the two page sizes match.
                pds.PageSize = int.Parse(myappSettings.TGItemsPerPage);

                // Binding happens further down, after CurrentPageIndex is set, so the data list
                // renders the requested page.
                dlTableGallery.DataSource = pds;

                gvTGPagination.PageSize = int.Parse(myappSettings.TGItemsPerPage);
                gvTGPagination.Width = dlTableGallery.Width;
                //
                //check number of pages
                if(pds.Count > int.Parse(myappSettings.TGItemsPerPage)) btnNext.Enabled = true;

                // Must be set before DataBind for the list to show that page.
                pds.CurrentPageIndex = pageIndex;

                dlTableGallery.DataBind();

                dlTableGallery.DataBind();

                //check pagination buttons
                if (pageIndex > 1) btnPrev.Enabled = true;
                //
                //----------Gallery description
                //
                lblTGDescription.Visible = Convert.ToBoolean(myappSettings.ShowDescription);
                // Both label visibilities come from settings parsed with Convert.ToBoolean, which
                // throws on a value that is neither true nor false.
                lblTGTitle.Visible = Convert.ToBoolean(myappSettings.ShowTitle);
                
                //
                //-------GET GALLERY AND DESCRIPTION
                //
                string[] GalleryDescription = DataAcess.GetGalleryNameAndDescription(int.Parse(myappSettings.GalleryID));
                // The returned array holds the gallery name at index 0 and the description at
                // index 1.
                lblTGDescription.Text = GalleryDescription[1];
                lblTGTitle.Text = GalleryDescription[0];
                //
                //
                ///---Check if we are using localized version
                //
                if (enableLocalization)
                {
                    // The culture name of the current thread, such as "en-US", selects which
                    // localized title and description to look up.
                    string currentCulture = Thread.CurrentThread.CurrentCulture.ToString();
                    //check if content has localized content
                    if (DataAcess.CheckForGalleryContentLocalization(int.Parse(myappSettings.GalleryID), currentCulture, PortalId))
                    {
                        // The localized text replaces the default name and description only when
                        // the data layer reports localized content for this culture and portal.
                        lblTGTitle.Text = DataAcess.SelectLocalizedGalleryTitle(int.Parse(myappSettings.GalleryID), currentCulture, PortalId);
                        lblTGDescription.Text = DataAcess.SelectLocalizedGalleryDescription(int.Parse(myappSettings.GalleryID), currentCulture, PortalId);
                    }
                }

                //
                //NESTED GALLERY DATA-----
                //
                if (lightboxInitialized)
                {
                    //choose back button selection
                    switch (myappSettings.LbNestedbackButtonPos)
                    {
                        //bottom
                        case "0":
                            // Back-button position "0" shows the bottom panels and hides the top
                            // ones. Any value other than "0", "1" or "2" leaves all four panels as
                            // they were.
                            pnlNestedGalleryBack.Visible = true;
                            pnlNestedGalleryBackBottom.Visible = true;
                            pnlTopButton.Visible = false;
                            pnlNestedGalleryBackTop.Visible = false;
                            break;
                        //top
                        case "1":
                            // Position "1" shows only the top panels.
                            pnlNestedGalleryBack.Visible = false;
                            pnlNestedGalleryBackBottom.Visible = false;
                            pnlTopButton.Visible = true;
                            pnlNestedGalleryBackTop.Visible = true;
                            break;
                        //both
                        case "2":
                            // Position "2" shows both the top and bottom panels.
                            pnlNestedGalleryBack.Visible = true;
                            pnlNestedGalleryBackBottom.Visible = true;
                            pnlTopButton.Visible = true;
                            pnlNestedGalleryBackTop.Visible = true;
                            break;
                    }
                    //
                    //Check if we are using breadcrumbs
                    //
                    if (myappSettings.SSTNProportionally == "1")
                    {
                        // The breadcrumb shows UserGalleries as its first entry and the current
                        // gallery title, which may already be localized, linked to the current
                        // URL.
                        pnlBreadCrumb.Visible = true;
                        lbBCTOPGallery.Text = UserGalleries;
                        lblBCGallery.Text = lblTGTitle.Text;
                        lblBCGallery.NavigateUrl = Request.Url.AbsoluteUri;
                    }
                }
                else
                {
                    // Without lightboxInitialized, both back-button containers are hidden.
                    pnlNestedGalleryBack.Visible = false;
                    pnlNestedGalleryBackTop.Visible = false;
                }
            }
            catch (Exception ex)
            {
				// Logs the exception with the user and portal context. The method then returns
				// normally, so the page still renders.
				DataAcess.LogException(ex, "LightboxUserGalleries.ascx.cs: fillTableGallery", UserId, PortalSettings);
            }

        }
    }
}
