<%@ Page Language="C#" Inherits="Tank.eStore.estore" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>eStore</title>
<link rel="stylesheet" href="/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
<script src="/node_modules/jquery/dist/jquery.min.js"></script>
<script src="/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
<script src="/stubs/jquery.movingboxes.js"></script>
<script>
function LoadInfo() { $.get('loadInfo.ashx', { t: $.now() }, function (info) { $('#info').text(info); }); }
function BuyItem(idName) {
  $.get('buyItem.ashx', { id: $('#item' + idName).attr('alt'), count: $('#count' + idName).val() }, function (answer) { $('#detail').html(answer); LoadInfo(); });
}
function ViewDetail(idName) { var item = $('#item' + idName); $('#detail').empty().append(item.clone().removeAttr('id'), item.closest('table').find('strong').first().clone()); }
$(LoadInfo);
</script>
</head>
<body>
<form id="form1" runat="server">
  <div id="info"></div>
  <div id="detail"></div>
  <asp:Label ID="tabscontent" runat="server" />
</form>
</body>
</html>
