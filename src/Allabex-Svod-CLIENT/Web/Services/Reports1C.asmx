<%@ WebService Language="C#" Class="Allabex.Svod.Web.Services.Reports1C" %>
