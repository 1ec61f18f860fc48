<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" Inherits="Admin_AccountDetail" Title="Account Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:LinkButton ID="lnkbtn_logout" runat="server" CausesValidation="false" OnClick="lnkbtn_logout_Click">Log out</asp:LinkButton>
            <h3>Account Details</h3>
            <table>
                <tr><td>First Name</td><td><asp:TextBox ID="txt_firstname" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_firstname" ErrorMessage="Enter First Name" Display="Dynamic" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator1_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator1" /></td></tr>
                <tr><td>Last Name</td><td><asp:TextBox ID="txt_lastname" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_lastname" ErrorMessage="Enter Last Name" Display="Dynamic" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator2_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator2" /></td></tr>
                <tr><td>Email-id</td><td><asp:TextBox ID="txt_emailid" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_emailid" ErrorMessage="Enter Email-id" Display="Dynamic" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator3_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator3" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_emailid" ErrorMessage="Enter a valid Email-id" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" Display="Dynamic" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="RegularExpressionValidator1_ValidatorCalloutExtender" runat="server" TargetControlID="RegularExpressionValidator1" /></td></tr>
                <tr><td>Mobile No</td><td><asp:TextBox ID="txt_mobileno" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_mobileno" ErrorMessage="Enter Mobile No" Display="Dynamic" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator4_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator4" /></td></tr>
            </table>
            <asp:Button ID="btn_edit" runat="server" Text="Edit" CausesValidation="false" OnClick="btn_edit_Click" />
            <asp:Button ID="btn_update" runat="server" Text="Update" OnClick="btn_update_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btn_cancel_Click" />
            <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" />
            <asp:HiddenField ID="hfOpType" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
