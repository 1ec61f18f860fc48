<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" Inherits="Admin_ChangePassword" Title="Change Password" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:LinkButton ID="lnkbtn_logout" runat="server" CausesValidation="false" OnClick="lnkbtn_logout_Click">Log out</asp:LinkButton>
            <h3>Change Password</h3>
            <table>
                <tr><td>Old Password</td><td><asp:TextBox ID="txt_oldpassword" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_oldpassword" ErrorMessage="Enter Old Password" Display="Dynamic" /></td></tr>
                <tr><td>New Password</td><td><asp:TextBox ID="txt_newpassword" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_newpassword" ErrorMessage="Enter New Password" Display="Dynamic" /></td></tr>
                <tr><td>Confirm Password</td><td><asp:TextBox ID="txt_confirmpassword" runat="server" TextMode="Password" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_confirmpassword" ControlToCompare="txt_newpassword" ErrorMessage="Passwords do not match" Display="Dynamic" /></td></tr>
            </table>
            <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
            <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
