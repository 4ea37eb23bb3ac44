<%@ Page Language="C#" Inherits="Allabex.Svod.Web.ThrowOut" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Свод-СМАРТ</title></head>
<body><form id="form" runat="server"></form></body>
</html>
