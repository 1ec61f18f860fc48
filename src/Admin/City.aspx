<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" Inherits="Admin_City" Title="Cities" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:LinkButton ID="lnkbtn_logout" runat="server" CausesValidation="false" OnClick="lnkbtn_logout_Click">Log out</asp:LinkButton>
            <h3>Cities</h3>
            <asp:Panel ID="Panel1" runat="server">
                <asp:RadioButtonList ID="rbtnListType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbtnListType_SelectedIndexChanged">
                    <asp:ListItem Value="0" Selected="True">Active</asp:ListItem>
                    <asp:ListItem Value="1">Deleted</asp:ListItem>
                </asp:RadioButtonList>
                <asp:GridView ID="grd_city" runat="server" AutoGenerateColumns="false" DataKeyNames="fkStateId,pkCityId" EmptyDataText="No records" OnRowCommand="grd_city_RowCommand">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="CityName" HeaderText="City" />
                        <asp:BoundField DataField="StateName" HeaderText="State" />
                        <asp:TemplateField>
                            <ItemTemplate><asp:Button ID="btn_edit" runat="server" CausesValidation="false" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:Button ID="btn_new" runat="server" Text="New" CausesValidation="false" OnClick="btn_new_Click" />
                <asp:Button ID="btn_delete" runat="server" Text="Delete" CausesValidation="false" OnClick="btn_delete_Click" />
                <asp:HiddenField ID="hfOpState" runat="server" />
                <asp:HiddenField ID="hfPkId" runat="server" />
                <asp:Label ID="lbl_msg1" runat="server" ForeColor="Red" />
            </asp:Panel>
            <asp:Panel ID="Panel2" runat="server" Visible="false">
                State <asp:DropDownList ID="ddl_state" runat="server" />
                City <asp:TextBox ID="txt_city" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_city" ErrorMessage="Enter City" Display="Dynamic" />
                <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator1_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator1" />
                <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
                <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btn_cancel_Click" />
                <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
