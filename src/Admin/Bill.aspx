<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Bill" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Online Car Rental - Bill</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Online Car Rental - Bill</h2>
        <CR:CrystalReportViewer ID="CR_bill" runat="server" />
    </form>
</body>
</html>
