<%@ Page Language="C#" MasterPageFile="~/AdminMaster.Master" Inherits="eStore.AddNewCategory" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DefaultMode="Insert" AutoGenerateRows="false">
    <Fields>
      <asp:BoundField DataField="categoryname" HeaderText="Category" />
      <asp:CommandField ShowInsertButton="true" />
    </Fields>
  </asp:DetailsView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>" InsertCommand="INSERT INTO category (categoryname) VALUES (@categoryname)" />
</asp:Content>
