<%@ Page Language="C#" MasterPageFile="~/MainMasterPage.Master" Inherits="Allabex.Svod.Web.WorkspaceView" %>
<asp:Content ContentPlaceHolderID="content" runat="server"></asp:Content>
