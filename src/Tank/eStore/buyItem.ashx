<%@ WebHandler Language="C#" Class="Tank.eStore.buyItem" %>
