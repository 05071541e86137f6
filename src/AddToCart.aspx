<%@ Page Language="C#" MasterPageFile="~/UserMaster.Master" Inherits="eStore.AddToCart" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DefaultMode="Insert" AutoGenerateRows="false" OnItemInserted="DetailsView1_ItemInserted">
    <Fields><asp:CommandField ShowInsertButton="true" InsertText="Add to cart" ShowCancelButton="false" /></Fields>
  </asp:DetailsView>
  <asp:LinkButton ID="LinkButton1" runat="server" Text="Back to the products" PostBackUrl="DefaultUser.aspx" />
  <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:eStoreConnection %>"
    InsertCommand="INSERT INTO cart (username, productid) VALUES (@username, @productid)">
    <InsertParameters>
      <asp:SessionParameter Name="username" SessionField="currentusername" />
      <asp:QueryStringParameter Name="productid" QueryStringField="productid" Type="Int32" />
    </InsertParameters>
  </asp:SqlDataSource>
</asp:Content>
