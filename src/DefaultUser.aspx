<%@ Page Language="C#" MasterPageFile="~/UserMaster.Master" Inherits="eStore.DefaultUser" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:DropDownList ID="DropDownList1" runat="server" DataSourceID="SqlDataSource2" DataTextField="categoryname" DataValueField="categoryid" AutoPostBack="true" />
  <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1">
    <Columns><asp:TemplateField><ItemTemplate><a href='AddToCart.aspx?productid=<%# Eval("productid") %>'>Add to cart</a></ItemTemplate></asp:TemplateField></Columns>
  </asp:GridView>
  <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>" SelectCommand="SELECT categoryid, categoryname FROM category ORDER BY categoryid" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    SelectCommand="SELECT productid, productname, productdesc, price, username AS seller FROM product WHERE categoryid = @categoryid AND onsale ORDER BY productid">
    <SelectParameters><asp:ControlParameter Name="categoryid" ControlID="DropDownList1" PropertyName="SelectedValue" Type="Int32" /></SelectParameters>
  </asp:SqlDataSource>
</asp:Content>
