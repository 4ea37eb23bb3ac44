<%@ Application Inherits="Allabex.Svod.Web.Global" Language="C#" %>
