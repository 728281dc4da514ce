Type.registerNamespace('Ajax.Controls');

Ajax.Controls.PageChangeEventArgs = function(page) {
    Ajax.Controls.PageChangeEventArgs.initializeBase(this);
    this._page = page;
}
Ajax.Controls.PageChangeEventArgs.prototype = {
    get_page: function() { return this._page; }
}
Ajax.Controls.PageChangeEventArgs.registerClass('Ajax.Controls.PageChangeEventArgs', Sys.EventArgs);

Ajax.Controls.Pager = function(element) {
    Ajax.Controls.Pager.initializeBase(this, [element]);
    this._cssClass = '';
    this._infoCssClass = '';
    this._currentPageCssClass = '';
    this._otherPageCssClass = '';
    this._firstText = '<<';
    this._previousText = '<';
    this._nextText = '>';
    this._lastText = '>>';
    this._showTip = true;
    this._showInfo = false;
    this._showFirstAndLast = true;
    this._showPreviousAndNext = false;
    this._showNumbers = true;
    this._rowPerPage = 10;
    this._currentPage = 1;
    this._useSlider = true;
    this._sliderSize = 8;
    this._hideOnSinglePage = true;
    this._recordCount = 0;
    this._sliderStart = 1;
    this._clickHandler = null;
    this._mouseMoveHandler = null;
}

Ajax.Controls.Pager.prototype = {
    initialize: function() {
        Ajax.Controls.Pager.callBaseMethod(this, 'initialize');
        this._clickHandler = Function.createDelegate(this, this._onClick);
        this._mouseMoveHandler = Function.createDelegate(this, this._onMouseMove);
        $addHandler(this.get_element(), 'click', this._clickHandler);
        $addHandler(this.get_element(), 'mousemove', this._mouseMoveHandler);
        this._draw();
    },

    dispose: function() {
        if (this._clickHandler) {
            $removeHandler(this.get_element(), 'click', this._clickHandler);
            $removeHandler(this.get_element(), 'mousemove', this._mouseMoveHandler);
            this._clickHandler = this._mouseMoveHandler = null;
        }
        Ajax.Controls.Pager.callBaseMethod(this, 'dispose');
    },

    get_cssClass: function() { return this._cssClass; },
    set_cssClass: function(value) { this._cssClass = value; },
    get_infoCssClass: function() { return this._infoCssClass; },
    set_infoCssClass: function(value) { this._infoCssClass = value; },
    get_currentPageCssClass: function() { return this._currentPageCssClass; },
    set_currentPageCssClass: function(value) { this._currentPageCssClass = value; },
    get_otherPageCssClass: function() { return this._otherPageCssClass; },
    set_otherPageCssClass: function(value) { this._otherPageCssClass = value; },
    get_firstText: function() { return this._firstText; },
    set_firstText: function(value) { this._firstText = value; },
    get_previousText: function() { return this._previousText; },
    set_previousText: function(value) { this._previousText = value; },
    get_nextText: function() { return this._nextText; },
    set_nextText: function(value) { this._nextText = value; },
    get_lastText: function() { return this._lastText; },
    set_lastText: function(value) { this._lastText = value; },
    get_showTip: function() { return this._showTip; },
    set_showTip: function(value) { this._showTip = value; },
    get_showInfo: function() { return this._showInfo; },
    set_showInfo: function(value) { this._showInfo = value; },
    get_showFirstAndLast: function() { return this._showFirstAndLast; },
    set_showFirstAndLast: function(value) { this._showFirstAndLast = value; },
    get_showPreviousAndNext: function() { return this._showPreviousAndNext; },
    set_showPreviousAndNext: function(value) { this._showPreviousAndNext = value; },
    get_showNumbers: function() { return this._showNumbers; },
    set_showNumbers: function(value) { this._showNumbers = value; },
    get_rowPerPage: function() { return this._rowPerPage; },
    set_rowPerPage: function(value) { this._rowPerPage = value; },
    get_useSlider: function() { return this._useSlider; },
    set_useSlider: function(value) { this._useSlider = value; },
    get_sliderSize: function() { return this._sliderSize; },
    set_sliderSize: function(value) { this._sliderSize = value; },
    get_hideOnSinglePage: function() { return this._hideOnSinglePage; },
    set_hideOnSinglePage: function(value) { this._hideOnSinglePage = value; },

    get_currentPage: function() { return this._currentPage; },
    set_currentPage: function(value) {
        this._currentPage = value;
        if (this.get_isInitialized()) this._draw();
    },

    get_recordCount: function() { return this._recordCount; },
    set_recordCount: function(value) {
        this._recordCount = value;
        if (this.get_isInitialized()) this._draw();
    },

    add_pageChange: function(handler) { this.get_events().addHandler('pageChange', handler); },
    remove_pageChange: function(handler) { this.get_events().removeHandler('pageChange', handler); },

    _getPageCount: function() {
        return Math.ceil(this._recordCount / this._rowPerPage);
    },

    _draw: function(sliderStart) {
        var element = this.get_element();
        var pageCount = this._getPageCount();
        var current = this._currentPage;
        var first = 1, last = pageCount;

        element.innerHTML = '';
        element.className = this._cssClass;
        element.style.display = (this._hideOnSinglePage && pageCount <= 1) ? 'none' : '';

        if (this._useSlider && pageCount > this._sliderSize) {
            first = this._sliderStart;
            if (typeof(sliderStart) === 'number') {
                first = sliderStart;
            }
            else if (current < first || current >= first + this._sliderSize) {
                first = current - Math.floor((this._sliderSize - 1) / 2);
            }
            first = this._sliderStart = Math.max(1, Math.min(first, pageCount - this._sliderSize + 1));
            last = first + this._sliderSize - 1;
        }

        if (this._showInfo) {
            this._addSpan(this._infoCssClass, String.format('Page {0} of {1}', current, pageCount));
        }
        if (this._showFirstAndLast) {
            this._addLink(this._firstText, 1);
        }
        if (this._showPreviousAndNext) {
            this._addLink(this._previousText, Math.max(1, current - 1));
        }
        if (this._showNumbers) {
            for (var page = first; page <= last; page++) {
                if (page === current) {
                    this._addSpan(this._currentPageCssClass, page.toString());
                }
                else {
                    this._addLink(page.toString(), page);
                }
            }
        }
        if (this._showPreviousAndNext) {
            this._addLink(this._nextText, Math.min(pageCount, current + 1));
        }
        if (this._showFirstAndLast) {
            this._addLink(this._lastText, pageCount);
        }
    },

    _addSpan: function(cssClass, text) {
        var span = document.createElement('span');
        if (cssClass.length > 0) span.className = cssClass;
        span.appendChild(document.createTextNode(text));
        this.get_element().appendChild(span);
        return span;
    },

    _addLink: function(text, page) {
        var link = document.createElement('a');
        link.href = 'javascript:void(0)';
        link.page = page;
        link.title = String.format('Page {0}', page);
        if (this._showTip) {
            link.title += String.format('\nRows {0} to {1}', (page - 1) * this._rowPerPage + 1, Math.min(page * this._rowPerPage, this._recordCount));
        }
        link.appendChild(document.createTextNode(text));
        this._addSpan(this._otherPageCssClass, '').appendChild(link);
    },

    _onClick: function(e) {
        var page = e.target.page;
        if (page && page !== this._currentPage) {
            this._currentPage = page;
            this._draw();
            var handler = this.get_events().getHandler('pageChange');
            if (handler) handler(this, new Ajax.Controls.PageChangeEventArgs(page));
        }
    },

    _onMouseMove: function(e) {
        var pageCount = this._getPageCount();
        if (this._useSlider && pageCount > this._sliderSize) {
            var bounds = this.get_element().getBoundingClientRect();
            var start = 1 + Math.floor((e.clientX - bounds.left) / bounds.width * (pageCount - this._sliderSize + 1));
            if (start !== this._sliderStart) this._draw(start);
        }
    }
}

Ajax.Controls.Pager.registerClass('Ajax.Controls.Pager', Sys.UI.Control);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
