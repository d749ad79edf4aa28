/*
 * Serves as the page code of a DotNetNuke module control that shows user or group image galleries
 * with a paged table gallery and nested category lists. Page_Load prepares a module-scoped
 * identifier and browser-specific head markup. OnPreRender parses the image or group id from the
 * query string, then either registers the needed stylesheets and scripts or hides the main
 * display. Most click and paging handlers share one pattern: copy the current query string minus
 * certain keys, append new key/value pairs, split the result into parameters and redirect through
 * NavigateURL, so paging and gallery state travel in the URL rather than in postback state.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Xml.XPath;
using DotNetNuke.Common;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common.Lists;
using DotNetNuke.Entities.Tabs;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Users.Social;
using DotNetNuke.Entities.Internal;

namespace LanraVex.Modules.LanraVexGallery
{
	public partial class DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// Prefixing ModuleId makes the identifier distinct for each module instance on the
			// same page.
			ModuleNBR = LanraVexGale.eXVal("1090502323.4862400", "40594726.23162470") + base.ModuleId.ToString();
			System.Web.HttpBrowserCapabilities browser = Request.Browser;
			// The single & evaluates both comparisons, which is harmless because both are plain
			// booleans. UserAgent can be null, so it is coalesced to an empty string before the
			// regex runs.
			if (((browser.Type.ToLower() == LanraVexGale.eXVal("-1934976330.428597290", "820037456.520953071") & browser.MajorVersion == 10) || Regex.IsMatch(this.Request.UserAgent ?? "", LanraVexGale.eXVal("-239528546.333710500", "-254707127.724746350"))))
			{
				System.Web.UI.HtmlControls.HtmlGenericControl head = (System.Web.UI.HtmlControls.HtmlGenericControl)Page.FindControl(LanraVexGale.eXVal("-1384918001.33967879", "-1190887092.522759888"));
				Literal LitBefore = new Literal();
				LitBefore.Text = LanraVexGale.eXVal("209393426.601979256", "1632714071.01826500");
				// FindControl returns null when the page has no such control, in which case the
				// literal is dropped and nothing is inserted.
				if ((head != null))
				{
					// AddAt(0) puts the literal ahead of everything already in the head.
					head.Controls.AddAt(0, LitBefore);
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
            // TryParse writes straight into the userImages or groupImages field as a side effect.
            // Because || short-circuits, groupImages is not parsed here when the first key already
            // parses. A key that is present but not an integer counts as absent.
            if ((Request.QueryString[LanraVexGale.eXVal("1090502323.4735122", "-1182092213.221820100")] != null && int.TryParse(Request.QueryString[LanraVexGale.eXVal("1090502323.4735122", "-1182092213.221820100")], out userImages)) || (Request.QueryString[LanraVexGale.eXVal("1090502323.4820512", "-1182092213.221211730")] != null && int.TryParse(Request.QueryString[LanraVexGale.eXVal("1090502323.4820512", "-1182092213.221211730")], out groupImages)))
			{
				ResourceManager resources = new ResourceManager(this.Page);
				if((isInGroup))
				{
					if ((isHTML5))
					{
						// Each asset path is ControlPath with one segment removed, plus a file
						// name. Every registration below follows that pattern.
						resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.4921434", "-1182092213.221605617"));
					}
					// The stylesheet file name comes from the TGCSSFile setting, so the theme can
					// change without touching code.
					resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("-1927160415.389127786", "1278404603.246015053") + myappSettings.TGCSSFile);

					// Tooltip assets load only when the setting string equals this exact value;
					// any other value skips both the stylesheet and the script.
					if(myappSettings.ShowToolTips == LanraVexGale.eXVal("-1927160415.386581265", "1278404603.241863165"))
					{
						resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.5098262", "-1182092213.209307421"));
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.813552189518", "-1182092213.194945069683"));
					}
					// LightboxSelection picks one of two asset sets. The matching value loads four
					// scripts and nothing else. Any other value loads the styles, social, media
					// and trailing script of the else branch.
					if(myappSettings.LightboxSelection == LanraVexGale.eXVal("1090502323.3939604", "-1182092213.218395359"))
					{
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.712869389086", "-1182092213.186097066466"));
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.713389102410", "-1182092213.186320154453"));
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.713212002038", "-1182092213.186439466971"));
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.713804273674", "-1182092213.186577384950"));
					}
					else
					{
						resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1690783598.286540497", "-50490597.867329954"));
						resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1690783598.285118809", "-50490597.863865253"));
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1090502323.713212002768", "-1182092213.186320153454"));
						
						// Each social script is registered on its own flag, so any mix of the four
						// can be enabled.
						if (socialMediaBox.smbMainSettings.ShowTwitter)
						{
							resources.ExplicitlyRegisterScript(LanraVexGale.eXVal("1332177561.684552647", "-1157182906.525385317"));
						}
						if (socialMediaBox.smbMainSettings.ShowGooglePlus)
						{
							resources.ExplicitlyRegisterScript(LanraVexGale.eXVal("1332177561.684205772", "-1157182906.525391098"));
						}
						if (socialMediaBox.smbMainSettings.ShowLinkedin)
						{
							resources.ExplicitlyRegisterScript(LanraVexGale.eXVal("1332177561.684255240", "-1157182906.524981988"));
						}
						if (socialMediaBox.smbMainSettings.ShowPinterst)
						{
							resources.ExplicitlyRegisterScript(LanraVexGale.eXVal("1332177561.684250199", "-1157182906.525384525"));
						}

						// The player and audio assets depend on flags held in class fields; when a
						// flag is false its stylesheet and script are both skipped.
						if (loadFlwPlayer5)
						{
							resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1140054612.440838308850", "55471470.631289455496"));
							resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1140054612.440838308985", "55471470.631289455362"));
						}
						if (loadAudioJS)
						{
							resources.RegisterStyleSheet(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1690783598.552693247894", "-50490597.404931960870"));
							resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1690783598.552693248030", "-50490597.404931961006"));
						}
						// The else branch always registers this script, after any optional media
						// assets.
						resources.RegisterScript(ControlPath.Replace(LanraVexGale.eXVal("1332177561.689342436", "-1157182906.525541289"), "") + LanraVexGale.eXVal("1690783598.554956816730", "-50490597.407485645990"));
					}
				}
				else
				{
					// A parsed id without group membership hides the display, just as a missing or
					// non-numeric id does in the outer else.
					edsUserDisplayMain.Visible = false;
				} 		
			}
			else
			{
				edsUserDisplayMain.Visible = false;
			}
			// This runs on every path, including the hidden ones, so jQuery always holds
			// edsJquery.jQVersion after pre-render.
			jQuery = edsJquery.jQVersion;
		}

		/// <summary>
		/// Both PreRender handlers set the pager width; whichever runs later decides the final
		/// width.
		/// </summary>
		protected void dlTableGallery_PreRender(object sender, EventArgs e)
		{
			gvTGPagination.Width = dlTableGallery.Width;
		}
		protected void gvTGPagination_PreRender(object sender, EventArgs e)
		{
			gvTGPagination.Width = pnlTGDisplay.Width;
		}
		protected void btnNext_Click(object sender, EventArgs e)
		{
			// The hidden field is reset before redirecting, so the next page load starts from the
			// value set here.
			hfISnestedOpen.Value = LanraVexGale.eXVal("0", "-1182092223");

            string myquerystring = "";
            foreach (string key in Request.QueryString.Keys)
            {
                // Keys that are excluded or flagged by IsXSSAttack are dropped, and so is any key
                // whose value is flagged. This keeps the page key from being duplicated when the
                // new page number is appended below. Values are URL-encoded before they are
                // concatenated.
                if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027"))
                {
                    string val = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(val))
                        myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                }
            }

            // PageIndex is zero-based and the URL carries a one-based page, so +2 means the next
            // page. For example, PageIndex 2 with PageCount 5 gives "4". At PageIndex 4, 6 > 5, so
            // the page stays at "5".
            string mypageindex = (gvTGPagination.PageIndex + 2).ToString();
			if(gvTGPagination.PageCount < (gvTGPagination.PageIndex + 2))
			{
				mypageindex = (gvTGPagination.PageIndex + 1).ToString();
			}

            myquerystring = myquerystring + LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027") + mypageindex;
            // Split breaks the string on each character of the separator. RemoveEmptyEntries drops
            // the empty piece left by the trailing separator.
            string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));
        }
		protected void btnPrev_Click(object sender, EventArgs e)
		{
			hfISnestedOpen.Value = LanraVexGale.eXVal("0", "-1182092223");
			
			string myquerystring = "";
            foreach (string key in Request.QueryString.Keys)
            {

                if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027"))
                {
                    string val = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(val))
                        myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                }

            }


            // Read as one-based, PageIndex itself is the previous page: PageIndex 3 (page 4) gives
            // "3". At PageIndex 0 the check gives "1", so the page never drops below 1.
            string mypageindex = gvTGPagination.PageIndex.ToString();
			if((gvTGPagination.PageIndex - 1) < 0)
			{
				mypageindex = (gvTGPagination.PageIndex + 1).ToString();
			}

            myquerystring = myquerystring + LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027") + mypageindex;
            string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));
        }
		protected void gvTGPagination_PageIndexChanged(object sender, EventArgs e)
		{
			hfISnestedOpen.Value = LanraVexGale.eXVal("0", "-1182092223");
			
			string myquerystring = "";
            foreach (string key in Request.QueryString.Keys)
            {

                // Unlike Next and Prev, this handler also strips "lightboximage" and one further
                // key, so changing the page closes any open lightbox image.
                if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1132313239.33143295", "11780192.4535403190") && key.ToLowerInvariant() != "lightboximage")
                {
                    string val = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(val))
                        myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                }

            }



            // Appends the one-based page number together with a module id pair, so the target page
            // can match the paging to this module instance.
            myquerystring = myquerystring + LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027") + (gvTGPagination.PageIndex + 1).ToString() + LanraVexGale.eXVal("1090502323.4864993", "1043227813.763072744") + ModuleId.ToString();
            string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));
        }

		protected void dlTableGallery_ItemCreated(object sender, DataListItemEventArgs e)
		{
		}
		protected void btnBack_Click(object sender, EventArgs e)
		{
			string myquerystring = "";
			
			foreach (string key in Request.QueryString.Keys)
	        {

				// Nothing is appended after filtering, so the redirect returns to the same tab
				// with the page and navigation keys removed.
				if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036")  && key.ToLowerInvariant() != LanraVexGale.eXVal("-1553200991.34346417", "-1182092223.37111157938") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1132313239.33143295", "11780192.4535403190") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036")  && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027"))
                {
                    String val = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(val))
                        myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                }
	        }

            string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));

		}
		protected void dlNestedCategory_ItemCommand(object source, DataListCommandEventArgs e)
		{
			// Only the one command name is handled; other commands from the nested list are
			// ignored.
			if(e.CommandName == LanraVexGale.eXVal("1090502323.4964122", "104703406.5186228"))
			{
				// The gallery id comes from a hidden field inside the clicked item, so each item
				// must render that control.
				HiddenField hfGalleryID = (HiddenField)e.Item.FindControl(LanraVexGale.eXVal("1090502323.4918462", "-1182092213.216511086"));

                string myquerystring = "";
                foreach (string key in Request.QueryString.Keys)
                {
                    if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1553200991.34346417", "-1182092223.37111157938") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1132313239.33143295", "11780192.4535403190"))
                    {
                        string val = Request.QueryString[key];
                        if (!StringHelpers.IsXSSAttack(val))
                            myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                    }
                }



                // Builds the gallery and module id pairs so the redirect opens the chosen nested
                // gallery for this module instance.
                myquerystring = myquerystring + LanraVexGale.eXVal("1090502323.4934162", "1043227813.763029775") + hfGalleryID.Value + LanraVexGale.eXVal("1090502323.4812902", "1043227813.763073054") + ModuleId.ToString() + LanraVexGale.eXVal("1090502323.481277");
                string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));
            }
		}
		protected void gvNestedPaging_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// Rebinds the nested list to the new page of the first table's default view. The grid
			// is bound to the full data set only to drive its pager.
			DataSet nestedGalleries = this.dsGalerijeZaPrikaz;

			this.objNestedPageSource.DataSource = nestedGalleries.Tables[0].DefaultView;
            // Convert.ToInt32 throws a FormatException if the NGCategoryItems setting is not
            // numeric.
            objNestedPageSource.PageSize = Convert.ToInt32(myappSettings.NGCategoryItems);
			this.objNestedPageSource.CurrentPageIndex = e.NewPageIndex;
			this.objNestedPageSource.AllowPaging = true;
			this.dlNestedCategory.DataSource = this.objNestedPageSource;
			this.dlNestedCategory.DataBind();

			gvNestedPaging.DataSource = nestedGalleries;
			gvNestedPaging.PageIndex = e.NewPageIndex;
			gvNestedPaging.DataBind();
			nestedGalleries.Dispose();
		}
		protected void dlTableGallery_ItemCommand(object source, DataListCommandEventArgs e)
		{
            // The command argument is encrypted with StringHelpers.DownloadKey and Base64-encoded.
            // It is then URL-encoded because Base64 output may contain '+', '/' and '=', which
            // would otherwise be altered in a query string.
            if (e.CommandName == LanraVexGale.eXVal("1090502323.4862422", "-1038147211.59065316"))
            {
                byte[] encbuff = StringHelpers.Encryption(e.CommandArgument.ToString(), StringHelpers.DownloadKey);
                string base64 = Convert.ToBase64String(encbuff, Base64FormattingOptions.None);
                base64 = HttpContext.Current.Server.UrlEncode(base64);

                // The download URL is built from the module root, with the controls segment
                // removed from ControlPath.
                UrlHelpers.Redirect(Response, ControlPath.Replace("/Controls/LightboxUserGalleries", "") + LanraVexGale.eXVal("837695708.627835872", "122215374.198466087473") + base64);
            }
		}
		protected void gvTGPagination_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// The grid rebinds to whatever DataSource it currently holds, now at the new page
			// index.
			gvTGPagination.PageIndex = e.NewPageIndex;
			gvTGPagination.DataBind();
		}

		protected void lbBCTOPGallery_Click(object sender, EventArgs e)
		{
			string myquerystring = "";
			
			foreach (string key in Request.QueryString.Keys)
	        {
                // Does the same filtering as btnBack_Click and redirects to the tab without the
                // gallery navigation keys.
                if ((key != null) && !StringHelpers.IsXSSAttack(key) && key.ToLowerInvariant() != LanraVexGale.eXVal("0", "-1182092223") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1553200991.34346417", "-1182092223.37111157938") && key.ToLowerInvariant() != LanraVexGale.eXVal("-1132313239.33143295", "11780192.4535403190") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036") && key.ToLowerInvariant() != LanraVexGale.eXVal("1349608056.163342882", "-1182092223.468166027"))
                {
                    String val = Request.QueryString[key];
                    if (!StringHelpers.IsXSSAttack(val))
                        myquerystring = myquerystring + key + LanraVexGale.eXVal("1090502323.4918822", "704610844.707282009") + Server.UrlEncode(val) + LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036");
                }

	        }

			string[] queryParameters = myquerystring.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			
			UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, "", queryParameters));
		}
		protected void lbMyGalleries_Click(object sender, EventArgs e)
		{
            // Starts a new query string rather than copying the current one, carrying only the
            // module id and the current UserId.
            string myGalleriesQuery = LanraVexGale.eXVal("1090502323.481404427", "-1182092223.468152538") + ModuleId.ToString() + LanraVexGale.eXVal("1090502323.4814332", "704610844.706965964") + UserId.ToString();
            // groupImages stays 0 unless OnPreRender parsed a group id, because TryParse also
            // writes 0 on failure. The group pair is therefore added only when a real group id is
            // present.
            if (groupImages != 0)
            {
                myGalleriesQuery += LanraVexGale.eXVal("1090502323.482038979", "-1182092213.218043269") + groupImages;
            }
			string[] queryParameters = myGalleriesQuery.Split(LanraVexGale.eXVal("1349608056.163360578", "-1182092223.468166036").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			
			// Unlike the other redirects, this one passes a control key to NavigateURL, so it
			// targets a specific module control rather than the default view.
			UrlHelpers.Redirect(Response, Globals.NavigateURL(TabId, LanraVexGale.eXVal("1349608056.163138158", "704610844.707193292"), queryParameters));
		}
	}
}
