<%@ Page Language="C#" MasterPageFile="~/UserMaster.Master" Inherits="eStore.BuyHistory" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    SelectCommand="SELECT s.saledate, p.productname, s.price, s.buyer, s.seller FROM sale s JOIN product p ON p.productid = s.productid WHERE s.buyer = @username ORDER BY s.saleid DESC">
    <SelectParameters><asp:SessionParameter Name="username" SessionField="currentusername" /></SelectParameters>
  </asp:SqlDataSource>
</asp:Content>
