<%@ Control Language="C#" AutoEventWireup="true" Inherits="LanraVex.Modules.LanraVexGallery.DesktopModules_LanraVexGallery_Controls_LightboxUserGalleries" %>
<%@ Register TagPrefix="lvg" Namespace="LanraVex.Modules.LanraVexGallery" Assembly="LanraVexGallery" %>
<div id="edsUserDisplayMain" runat="server" class="lvgUserGalleries">
    <asp:Literal ID="ltOpenImage" runat="server" />
    <asp:HiddenField ID="hfISnestedOpen" runat="server" />
    <asp:Panel ID="pnlUserDashBoard" runat="server" Visible="false" CssClass="lvgDashboard">
        <asp:LinkButton ID="lbMyGalleries" runat="server" OnClick="lbMyGalleries_Click"><%= UserGalleries %></asp:LinkButton>
        <a id="hlUploadQuerstr" runat="server" visible="false"><asp:Image ID="Image1" runat="server" /><%= UserUpload %></a>
        <a id="hlApproveMedia" runat="server" visible="false"><asp:Image ID="Image2" runat="server" /><%= strApprove %></a>
    </asp:Panel>
    <asp:Literal ID="ltedsLightBoxData" runat="server" />
    <asp:Panel ID="pnlBreadCrumb" runat="server" Visible="false" CssClass="lvgBreadCrumb">
        <asp:LinkButton ID="lbBCTOPGallery" runat="server" OnClick="lbBCTOPGallery_Click" /> &gt;
        <asp:HyperLink ID="lblBCGallery" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlNestedGalleries" runat="server" CssClass="lvgNestedGalleries">
        <asp:DataList ID="dlNestedCategory" runat="server" RepeatDirection="Horizontal" OnItemCommand="dlNestedCategory_ItemCommand">
            <ItemTemplate>
                <asp:LinkButton ID="lbOpenGallery" runat="server" CommandName="OpenGallery" CssClass="lvgNestedThumb"><img src='<%# GetGalleryThumbPath(Eval("GalleryID")) %>' alt="" /></asp:LinkButton>
                <asp:HiddenField ID="hfMyGroupID" runat="server" Value='<%# Eval("GalleryID").ToString() %>' />
                <asp:Panel runat="server" CssClass="lvgNestedTitle" Visible='<%# NGTitleToDisplay(Eval("Title")) %>'><%# ShowNestedGalleryTitle(Eval("Title"), Eval("GalleryID")) %></asp:Panel>
                <asp:Panel runat="server" CssClass="lvgNestedDescription" Visible='<%# NGDescriptionToDisplay(Eval("Description")) %>'><%# ShowNestedGalleryDescription(Eval("Description"), Eval("GalleryID")) %></asp:Panel>
                <%# GetMediaInfo(Eval("GalleryID")) %>
                <div class="lvgNestedOwner"><%# ShowNestedGalleryOwner(Eval("UserID")) %></div>
            </ItemTemplate>
        </asp:DataList>
        <asp:GridView ID="gvNestedPaging" runat="server" Visible="false" AllowPaging="true" AutoGenerateColumns="false" ShowHeader="false" GridLines="None" CssClass="lvgPager" OnPageIndexChanging="gvNestedPaging_PageIndexChanging">
            <Columns><asp:TemplateField Visible="false" /></Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnlTGDisplay" runat="server">
        <div class="<%= cssClass %>">
            <asp:Panel ID="pnlTopButton" runat="server">
                <asp:Panel ID="pnlNestedGalleryBackTop" runat="server"><asp:LinkButton ID="btnBackButtonTop" runat="server" OnClick="btnBack_Click" Text="&laquo; Back" /></asp:Panel>
            </asp:Panel>
            <asp:Label ID="lblTGTitle" runat="server" CssClass="lvgTitle" />
            <asp:Label ID="lblTGDescription" runat="server" CssClass="lvgDescription" />
            <asp:DataList ID="dlTableGallery" runat="server" RepeatDirection="Horizontal" OnItemCommand="dlTableGallery_ItemCommand" OnItemCreated="dlTableGallery_ItemCreated" OnPreRender="dlTableGallery_PreRender">
                <ItemTemplate>
                    <a href='<%# Eval("LightboxOrLink") %>' <%# Eval("RelLinkPath") %> <%# Eval("targetWindow") %> data-position='<%# Eval("Position") %>' class="lvgThumb"><img src='<%# Eval("ThumbPath") %>' alt='<%# Eval("MediaAlt") %>' title='<%# Eval("Description3") %>' /></a>
                    <div class='<%# Eval("TitleClass") %>'>
                        <asp:Panel runat="server" CssClass="lvgItemTitle" Visible='<%# (bool)Eval("TitleToDisplay") %>'><%# Eval("ShowTitle") %></asp:Panel>
                        <asp:Panel runat="server" CssClass="lvgItemDescription" Visible='<%# (bool)Eval("DescriptionToDisplay") %>'><%# Eval("ShowDescription") %></asp:Panel>
                    </div>
                    <asp:LinkButton ID="lbDownload" runat="server" CommandName="Download" CommandArgument='<%# Eval("MediaPath") %>' Visible='<%# (bool)Eval("DownloadVisible") %>' Text='<%# downloadText %>' />
                    <div class="<%# SocialSharingButtonsClass %>"><%# Eval("FacebookIframeLikeButton") %><%# Eval("GooglePlusButton") %><%# Eval("TwitterButton") %><%# Eval("PinterestButton") %></div>
                </ItemTemplate>
            </asp:DataList>
            <lvg:PagerGridView ID="gvTGPagination" runat="server" AllowPaging="true" AutoGenerateColumns="false" ShowHeader="false" GridLines="None" CssClass="lvgPager" OnPageIndexChanging="gvTGPagination_PageIndexChanging" OnPageIndexChanged="gvTGPagination_PageIndexChanged" OnPreRender="gvTGPagination_PreRender">
                <Columns><asp:TemplateField Visible="false" /></Columns>
            </lvg:PagerGridView>
            <div class="lvgPrevNext">
                <asp:LinkButton ID="btnPrev" runat="server" OnClick="btnPrev_Click" Text="&lsaquo; Prev" />
                <asp:LinkButton ID="btnNext" runat="server" OnClick="btnNext_Click" Text="Next &rsaquo;" />
            </div>
            <asp:Panel ID="pnlNestedGalleryBack" runat="server">
                <asp:Panel ID="pnlNestedGalleryBackBottom" runat="server"><asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" Text="&laquo; Back" /></asp:Panel>
            </asp:Panel>
        </div>
    </asp:Panel>
    <asp:Literal ID="ltSmbScript" runat="server" />
</div>
