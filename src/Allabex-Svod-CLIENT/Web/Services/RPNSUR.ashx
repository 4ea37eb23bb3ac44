<%@ WebHandler Language="C#" Class="Allabex.Svod.Web.Services.RPNSUR.RPNSUR" %>
