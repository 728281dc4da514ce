Type.registerNamespace('Ajax.Controls');

Ajax.Controls.GridSortOrder = function() {
    throw Error.notImplemented();
}
Ajax.Controls.GridSortOrder.prototype = {
    Ascending: 0,
    Descending: 1
}
Ajax.Controls.GridSortOrder.registerEnum('Ajax.Controls.GridSortOrder');

Ajax.Controls.GridColumn = function(headerText, dataField, formatString, sortable, sortField, headerHorizontalAlign, headerVerticalAlign, horizontalAlign, verticalAlign, width, nowrap) {
    this._headerText = headerText;
    this._dataField = dataField;
    this._formatString = formatString;
    this._sortable = sortable;
    this._sortField = sortField;
    this._headerHorizontalAlign = headerHorizontalAlign;
    this._headerVerticalAlign = headerVerticalAlign;
    this._horizontalAlign = horizontalAlign;
    this._verticalAlign = verticalAlign;
    this._width = width;
    this._nowrap = nowrap;
}
Ajax.Controls.GridColumn.prototype = {
    get_headerText: function() { return this._headerText; },
    get_dataField: function() { return this._dataField; },
    get_formatString: function() { return this._formatString; },
    get_sortable: function() { return this._sortable; },
    get_sortField: function() { return this._sortField; },
    get_headerHorizontalAlign: function() { return this._headerHorizontalAlign; },
    get_headerVerticalAlign: function() { return this._headerVerticalAlign; },
    get_horizontalAlign: function() { return this._horizontalAlign; },
    get_verticalAlign: function() { return this._verticalAlign; },
    get_width: function() { return this._width; },
    get_nowrap: function() { return this._nowrap; }
}
Ajax.Controls.GridColumn.registerClass('Ajax.Controls.GridColumn');

Ajax.Controls.GridSortEventArgs = function(sortColumn, sortOrder) {
    Ajax.Controls.GridSortEventArgs.initializeBase(this);
    this._sortColumn = sortColumn;
    this._sortOrder = sortOrder;
}
Ajax.Controls.GridSortEventArgs.prototype = {
    get_sortColumn: function() { return this._sortColumn; },
    get_sortOrder: function() { return this._sortOrder; }
}
Ajax.Controls.GridSortEventArgs.registerClass('Ajax.Controls.GridSortEventArgs', Sys.EventArgs);

Ajax.Controls.GridRowEventArgs = function(rowIndex, dataItem) {
    Ajax.Controls.GridRowEventArgs.initializeBase(this);
    this._rowIndex = rowIndex;
    this._dataItem = dataItem;
}
Ajax.Controls.GridRowEventArgs.prototype = {
    get_rowIndex: function() { return this._rowIndex; },
    get_dataItem: function() { return this._dataItem; }
}
Ajax.Controls.GridRowEventArgs.registerClass('Ajax.Controls.GridRowEventArgs', Sys.EventArgs);

Ajax.Controls.Grid = function(element) {
    Ajax.Controls.Grid.initializeBase(this, [element]);
    this._cssClass = '';
    this._headerCssClass = '';
    this._rowCssClass = '';
    this._alternatingRowCssClass = '';
    this._border = -1;
    this._cellPadding = -1;
    this._cellSpacing = -1;
    this._showSelectLink = false;
    this._showDeleteLink = false;
    this._selectLinkText = 'Select';
    this._deleteLinkText = 'Delete';
    this._sortColumn = '';
    this._sortOrder = Ajax.Controls.GridSortOrder.Ascending;
    this._sortOrderAscendingImage = '';
    this._sortOrderDescendingImage = '';
    this._columns = [];
    this._dataSource = [];
    this._clickHandler = null;
}

Ajax.Controls.Grid.prototype = {
    initialize: function() {
        Ajax.Controls.Grid.callBaseMethod(this, 'initialize');
        this._clickHandler = Function.createDelegate(this, this._onClick);
        $addHandler(this.get_element(), 'click', this._clickHandler);
    },

    dispose: function() {
        if (this._clickHandler) {
            $removeHandler(this.get_element(), 'click', this._clickHandler);
            this._clickHandler = null;
        }
        Ajax.Controls.Grid.callBaseMethod(this, 'dispose');
    },

    get_cssClass: function() { return this._cssClass; },
    set_cssClass: function(value) { this._cssClass = value; },
    get_headerCssClass: function() { return this._headerCssClass; },
    set_headerCssClass: function(value) { this._headerCssClass = value; },
    get_rowCssClass: function() { return this._rowCssClass; },
    set_rowCssClass: function(value) { this._rowCssClass = value; },
    get_alternatingRowCssClass: function() { return this._alternatingRowCssClass; },
    set_alternatingRowCssClass: function(value) { this._alternatingRowCssClass = value; },
    get_border: function() { return this._border; },
    set_border: function(value) { this._border = value; },
    get_cellPadding: function() { return this._cellPadding; },
    set_cellPadding: function(value) { this._cellPadding = value; },
    get_cellSpacing: function() { return this._cellSpacing; },
    set_cellSpacing: function(value) { this._cellSpacing = value; },
    get_showSelectLink: function() { return this._showSelectLink; },
    set_showSelectLink: function(value) { this._showSelectLink = value; },
    get_showDeleteLink: function() { return this._showDeleteLink; },
    set_showDeleteLink: function(value) { this._showDeleteLink = value; },
    get_selectLinkText: function() { return this._selectLinkText; },
    set_selectLinkText: function(value) { this._selectLinkText = value; },
    get_deleteLinkText: function() { return this._deleteLinkText; },
    set_deleteLinkText: function(value) { this._deleteLinkText = value; },
    get_sortColumn: function() { return this._sortColumn; },
    set_sortColumn: function(value) { this._sortColumn = value; },
    get_sortOrder: function() { return this._sortOrder; },
    set_sortOrder: function(value) { this._sortOrder = value; },
    get_sortOrderAscendingImage: function() { return this._sortOrderAscendingImage; },
    set_sortOrderAscendingImage: function(value) { this._sortOrderAscendingImage = value; },
    get_sortOrderDescendingImage: function() { return this._sortOrderDescendingImage; },
    set_sortOrderDescendingImage: function(value) { this._sortOrderDescendingImage = value; },
    get_columns: function() { return this._columns; },
    set_columns: function(value) { this._columns = value; },
    get_dataSource: function() { return this._dataSource; },
    set_dataSource: function(value) { this._dataSource = value; },

    add_sort: function(handler) { this.get_events().addHandler('sort', handler); },
    remove_sort: function(handler) { this.get_events().removeHandler('sort', handler); },
    add_select: function(handler) { this.get_events().addHandler('select', handler); },
    remove_select: function(handler) { this.get_events().removeHandler('select', handler); },
    add_delete: function(handler) { this.get_events().addHandler('delete', handler); },
    remove_delete: function(handler) { this.get_events().removeHandler('delete', handler); },

    dataBind: function() {
        var table = this.get_element();
        table.innerHTML = '';
        table.className = this._cssClass;

        var headerRow = table.createTHead().insertRow(-1);
        if (this._headerCssClass.length > 0) headerRow.className = this._headerCssClass;
        if (this._showSelectLink) headerRow.appendChild(document.createElement('th'));

        for (var i = 0; i < this._columns.length; i++) {
            var column = this._columns[i];
            var header = document.createElement('th');
            header.style.textAlign = column.get_headerHorizontalAlign();
            header.style.verticalAlign = column.get_headerVerticalAlign();
            header.style.width = column.get_width();
            if (column.get_nowrap()) header.style.whiteSpace = 'nowrap';

            if (column.get_sortable()) {
                this._addLink(header, column.get_headerText()).sortField = column.get_sortField();

                if (this._sortColumn.length > 0 && this._sortColumn === column.get_sortField()) {
                    var orderImage = this._sortOrder === Ajax.Controls.GridSortOrder.Ascending ? this._sortOrderAscendingImage : this._sortOrderDescendingImage;
                    if (orderImage.length > 0) {
                        var image = document.createElement('img');
                        image.src = orderImage;
                        image.alt = '';
                        header.appendChild(image);
                    }
                }
            }
            else {
                header.appendChild(document.createTextNode(column.get_headerText()));
            }
            headerRow.appendChild(header);
        }

        if (this._showDeleteLink) headerRow.appendChild(document.createElement('th'));

        var body = document.createElement('tbody');
        table.appendChild(body);

        for (var rowIndex = 0; rowIndex < this._dataSource.length; rowIndex++) {
            var dataItem = this._dataSource[rowIndex];
            var row = body.insertRow(-1);
            var cssClass = (rowIndex % 2 === 1) ? this._alternatingRowCssClass : this._rowCssClass;
            if (cssClass.length > 0) row.className = cssClass;

            if (this._showSelectLink) {
                this._addLink(row.insertCell(-1), this._selectLinkText).command = { name: 'select', rowIndex: rowIndex };
            }

            for (var j = 0; j < this._columns.length; j++) {
                var cellColumn = this._columns[j];
                var cell = row.insertCell(-1);
                var value = dataItem[cellColumn.get_dataField()];
                cell.style.textAlign = cellColumn.get_horizontalAlign();
                cell.style.verticalAlign = cellColumn.get_verticalAlign();
                if (cellColumn.get_formatString().length > 0) value = String.localeFormat(cellColumn.get_formatString(), value);
                cell.appendChild(document.createTextNode(String(value)));
            }

            if (this._showDeleteLink) {
                this._addLink(row.insertCell(-1), this._deleteLinkText).command = { name: 'delete', rowIndex: rowIndex };
            }
        }
    },

    _addLink: function(parent, text) {
        var link = document.createElement('a');
        link.href = 'javascript:void(0)';
        link.appendChild(document.createTextNode(text));
        parent.appendChild(link);
        return link;
    },

    _raise: function(eventName, args) {
        var handler = this.get_events().getHandler(eventName);
        if (handler) handler(this, args);
    },

    _onClick: function(e) {
        var sortField = e.target.sortField;
        var command = e.target.command;

        if (sortField) {
            if (this._sortColumn === sortField) {
                this._sortOrder = this._sortOrder === Ajax.Controls.GridSortOrder.Ascending ? Ajax.Controls.GridSortOrder.Descending : Ajax.Controls.GridSortOrder.Ascending;
            }
            else {
                this._sortColumn = sortField;
                this._sortOrder = Ajax.Controls.GridSortOrder.Ascending;
            }
            this._raise('sort', new Ajax.Controls.GridSortEventArgs(this._sortColumn, this._sortOrder));
        }
        else if (command) {
            this._raise(command.name, new Ajax.Controls.GridRowEventArgs(command.rowIndex, this._dataSource[command.rowIndex]));
        }
    }
}

Ajax.Controls.Grid.registerClass('Ajax.Controls.Grid', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
