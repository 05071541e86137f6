<%@ Page Language="C#" Inherits="eStore.login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>eStore</title></head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="Label1" runat="server" Text="User name" AssociatedControlID="UserTextBox" />
  <asp:TextBox ID="UserTextBox" runat="server" />
  <asp:Label ID="Label2" runat="server" Text="Password" AssociatedControlID="PassTextBox" />
  <asp:TextBox ID="PassTextBox" runat="server" TextMode="Password" />
  <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="Button1_Click" />
  <asp:Label ID="lblerrorMessage" runat="server" Visible="false" ForeColor="Red" />
  <h3>Register</h3>
  <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DefaultMode="Insert" AutoGenerateRows="false" OnItemInserted="DetailsView1_ItemInserted">
    <Fields>
      <asp:BoundField DataField="username" HeaderText="User name" />
      <asp:BoundField DataField="password" HeaderText="Password" />
      <asp:BoundField DataField="firstname" HeaderText="First name" />
      <asp:BoundField DataField="lastname" HeaderText="Last name" />
      <asp:BoundField DataField="credit" HeaderText="Credit" />
      <asp:CommandField ShowInsertButton="true" />
    </Fields>
  </asp:DetailsView>
  <asp:Label ID="lblsuccessMessage" runat="server" Visible="false" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    InsertCommand="INSERT INTO [user] (username, password, firstname, lastname, credit) VALUES (@username, @password, @firstname, @lastname, @credit)" />
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" />
</form>
</body>
</html>
