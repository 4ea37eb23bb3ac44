<%@ WebService Language="C#" Class="Allabex.Svod.Web.Services.P243N.GetState" %>
