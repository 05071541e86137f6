<%@ Page Language="C#" MasterPageFile="~/AdminMaster.Master" Inherits="eStore.EditProducts" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="productid" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand">
    <Columns>
      <asp:CommandField ShowEditButton="true" />
      <asp:TemplateField>
        <ItemTemplate><%# Eval("productid") %>: <%# Eval("categoryname") %>, <%# Eval("productname") %>, <%# Eval("productdesc") %>, <%# Eval("price") %>, <%# Eval("username") %></ItemTemplate>
        <EditItemTemplate>
          <asp:Label ID="Label1" runat="server" Text='<%# Eval("productid") %>' />
          <asp:Label ID="lblUserName" runat="server" Text='<%# Eval("username") %>' />
          <asp:DropDownList ID="ddlCategory" runat="server" DataSourceID="SqlDataSource2" DataTextField="categoryname" DataValueField="categoryid" SelectedValue='<%# Eval("categoryid") %>' />
          <asp:TextBox ID="txtProductName" runat="server" Text='<%# Eval("productname") %>' />
          <asp:TextBox ID="txtproductDesc" runat="server" Text='<%# Eval("productdesc") %>' />
          <asp:TextBox ID="txtPrice" runat="server" Text='<%# Eval("price") %>' />
        </EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    SelectCommand="SELECT p.productid, p.categoryid, g.categoryname, p.productname, p.productdesc, p.price, p.username FROM product p JOIN category g ON g.categoryid = p.categoryid ORDER BY p.productid"
    UpdateCommand="UPDATE product SET productid = productid WHERE productid = @productid">
  </asp:SqlDataSource>
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>" SelectCommand="SELECT categoryid, categoryname FROM category ORDER BY categoryid" />
</asp:Content>
