<%@ Control Language="C#" AutoEventWireup="true" Inherits="Microsoft.MediaPlatform.ContentManager.SilverlightPlayer.Player.PlayerUserControl, Microsoft.MediaPlatform.ContentManager.PlayerWebPart" %>
