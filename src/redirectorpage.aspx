<%@ Page Language="C#" Inherits="ajax_RedirectorPage" %>
<form id="frmRedirectorPage" runat="server"></form>
