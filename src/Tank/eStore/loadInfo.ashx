<%@ WebHandler Language="C#" Class="Tank.eStore.LoadInfo" %>
