<%@ Page Language="C#" MasterPageFile="~/UserMaster.Master" Inherits="eStore.Cart" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:Label ID="lblError" runat="server" Visible="false" ForeColor="Red" />
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" OnRowCommand="GridView1_RowCommand">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate>
          <asp:LinkButton runat="server" CommandName="buy" Text="buy" />
          <asp:Label ID="lblproductid" runat="server" Text='<%# Eval("productid") %>' />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    SelectCommand="SELECT c.cartid, c.username AS buyer, p.productid, g.categoryid, g.categoryname, p.productname, p.productdesc, p.price, p.onsale, p.username AS seller FROM cart c JOIN product p ON p.productid = c.productid JOIN category g ON g.categoryid = p.categoryid WHERE c.username = @username ORDER BY c.cartid">
    <SelectParameters><asp:SessionParameter Name="username" SessionField="currentusername" /></SelectParameters>
  </asp:SqlDataSource>
</asp:Content>
