<%@ Control Language="C#" AutoEventWireup="true" Inherits="Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ControlTemplates.DisplayFileAsset, Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate" %>
<%@ Register TagPrefix="SharePoint" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" Namespace="Microsoft.SharePoint.WebControls" %>
<SharePoint:RenderingTemplate ID="FileAssetDisplayConference" runat="server">
    <Template>
        <SharePoint:ListFieldIterator ControlMode="Display" runat="server" />
        <SharePoint:GoBackButton runat="server" />
    </Template>
</SharePoint:RenderingTemplate>
