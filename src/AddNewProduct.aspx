<%@ Page Language="C#" MasterPageFile="~/UserMaster.Master" Inherits="eStore.AddNewProduct" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DefaultMode="Insert" AutoGenerateRows="false">
    <Fields>
      <asp:TemplateField HeaderText="Category">
        <InsertItemTemplate><asp:DropDownList ID="ddlCategory" runat="server" DataSourceID="SqlDataSource2" DataTextField="categoryname" DataValueField="categoryid" SelectedValue='<%# Bind("categoryid") %>' /></InsertItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="productname" HeaderText="Name" />
      <asp:BoundField DataField="productdesc" HeaderText="Description" />
      <asp:BoundField DataField="price" HeaderText="Price" />
      <asp:CommandField ShowInsertButton="true" />
    </Fields>
  </asp:DetailsView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    InsertCommand="INSERT INTO product (categoryid, productname, productdesc, price, username) VALUES (@categoryid, @productname, @productdesc, @price, @username)">
    <InsertParameters><asp:SessionParameter Name="username" SessionField="currentusername" /></InsertParameters>
  </asp:SqlDataSource>
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>" SelectCommand="SELECT categoryid, categoryname FROM category ORDER BY categoryid" />
</asp:Content>
