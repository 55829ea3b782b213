<%@ Control Language="C#" AutoEventWireup="true" Inherits="Microsoft.MediaPlatform.ContentManager.AdToolWebPart.AdToolUserControl, Microsoft.MediaPlatform.ContentManager.AdToolWebPart" %>
