<%@ Page Language="C#" Inherits="eStore.LogOut" %>
<!DOCTYPE html>
<html>
<body><form id="form1" runat="server"></form></body>
</html>
