<%@ Control Language="C#" AutoEventWireup="true" Inherits="Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart.ScheduleXmlExportWebPartUserControl, Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart" %>
<asp:Button ID="ScheduleXmlButton" runat="server" Text="Export Schedule.xml" OnClick="ScheduleXmlButtonExport" />
<asp:Image ID="ScheduleXmlExportStatus" runat="server" />
<asp:Label ID="ScheduleXmlStatusLabel" runat="server" />
<asp:Label ID="ScheduleXmlError" runat="server" />
