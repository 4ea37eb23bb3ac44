<%@ WebService Language="C#" Class="Allabex.Svod.Web.Services.Protocol" %>
