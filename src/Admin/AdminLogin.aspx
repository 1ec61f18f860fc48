<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_AdminLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Online Car Rental - Admin Login</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Admin Login</h2>
        <table>
            <tr>
                <td>Email-id</td>
                <td><asp:TextBox ID="txt_al_emailid" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_al_emailid" ErrorMessage="Enter Email-id" ValidationGroup="login" /></td>
            </tr>
            <tr>
                <td>Password</td>
                <td><asp:TextBox ID="txt_al_password" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_al_password" ErrorMessage="Enter Password" ValidationGroup="login" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btn_al_login" runat="server" Text="Login" ValidationGroup="login" OnClick="btn_al_login_Click" /></td>
            </tr>
        </table>
        <h3>Forgot Password</h3>
        <table>
            <tr>
                <td>Email-id</td>
                <td><asp:TextBox ID="txt_fgemail" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_fgemail" ErrorMessage="Enter Email-id" ValidationGroup="forgot" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btn_submit" runat="server" Text="Send Password" ValidationGroup="forgot" OnClick="btn_submit_Click" /></td>
            </tr>
        </table>
        <asp:Label ID="Label1" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
