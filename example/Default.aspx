<%@ Page Language="C#" %>
<%@ Register Assembly="Ajax.Controls" Namespace="Ajax.Controls" TagPrefix="ajax" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Ajax.Controls example</title>
    <style type="text/css">
        .pager { width: 320px; }
        .pager span { margin-right: 4px; }
        .current { font-weight: bold; }
    </style>
</head>
<body>
<form runat="server">
    <asp:ScriptManager runat="server" />
    <ul id="rows"></ul>
    <ajax:Pager ID="pager" runat="server" CssClass="pager" InfoCssClass="info" CurrentPageCssClass="current" ShowInfo="true" ShowPreviousAndNext="true" RowPerPage="5" SliderSize="4" />
    <script type="text/javascript">
        var rows = [];
        for (var i = 1; i <= 42; i++) {
            rows.push({ Id: i, Name: 'Product ' + i, Price: i * 1.25 });
        }

        function showPage(page) {
            var rowPerPage = $find('pager').get_rowPerPage();
            var list = $get('rows');
            list.innerHTML = '';
            Array.forEach(rows.slice((page - 1) * rowPerPage, page * rowPerPage), function (row) {
                var item = document.createElement('li');
                item.appendChild(document.createTextNode(row.Name));
                list.appendChild(item);
            });
        }

        Sys.Application.add_load(function () {
            var pager = $find('pager');
            pager.add_pageChange(function (sender, args) { showPage(args.get_page()); });
            pager.set_recordCount(rows.length);
            showPage(pager.get_currentPage());
        });
    </script>
</form>
</body>
</html>
