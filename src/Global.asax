<%@ Application Inherits="eStore.Global" %>
