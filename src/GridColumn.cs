/*
 * Describes one column of a grid and turns it into a JavaScript constructor call so the
 * browser-side grid can rebuild the column. The setters link DataField, Sortable and SortField:
 * header text and sort field default to the data field, and turning sorting off clears the sort
 * field. ToJSConstructor reads the finished property values and writes them as positional
 * arguments in a fixed order. SaveViewState and LoadViewState keep the same settings across
 * postbacks in an eleven-slot array, storing only values that differ from their defaults.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Ajax.Controls
{
    /// <summary>
    /// ParseChildren(true) makes nested markup inside the column tag set properties instead of
    /// adding child controls. The two AspNetHostingPermission demands require minimal hosting
    /// permission from callers and from derived classes.
    /// </summary>
    [
    ParseChildren(true),
    AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),

    ]
    public class GridColumn : IStateManager
    {
        /// <summary>
        /// These field defaults match the DefaultValue attributes below. SaveViewState compares
        /// against the same values (empty string, NotSet, Unit.Empty, false) to decide which slots
        /// to leave null.
        /// </summary>
        private string _headerText = string.Empty;
        private string _dataField = string.Empty;
        private string _formatString = string.Empty;
        private bool _sortable = false;
        private string _sortField = string.Empty;
        private HorizontalAlign _headerHorizontalAlign = HorizontalAlign.NotSet;
        private VerticalAlign _headerVerticalAlign = VerticalAlign.NotSet;
        private HorizontalAlign _horizontalAlign = HorizontalAlign.NotSet;
        private VerticalAlign _verticalAlign = VerticalAlign.NotSet;
        private Unit _width = Unit.Empty;
        private bool _nowrap = false;
        /// <summary>
        /// Only TrackViewState sets this flag in this class.
        /// </summary>
        private bool _isTrackingViewState;

        #region Members

        [DefaultValue("")]
        [Category("Appearance")]
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                if (_headerText != value)
                    _headerText = value;
            }
        }

        [Category("Data")]
        [DefaultValue("")]
        public string DataField
        {
            get { return _dataField; }
            set
            {
                if (_dataField != value)
                {
                    _dataField = value;

                    // The header copies the data field only while the header is empty, so an
                    // explicit header is kept. For example, setting DataField to "Price" with no
                    // header gives HeaderText "Price", and a later DataField of "Cost" leaves the
                    // header as "Price".
                    if (string.IsNullOrEmpty(HeaderText))
                        HeaderText = value;

                    // SortField follows DataField here only when Sortable is already true. If
                    // Sortable is set afterwards, its own setter fills SortField instead, so
                    // either order ends with the same sort field.
                    if (this.Sortable)
                    {
                        if (string.IsNullOrEmpty(SortField))
                            SortField = value;
                    }
                }
            }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string FormatString
        {
            get { return _formatString; }
            set { if (_formatString != value) _formatString = value; }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool Sortable
        {
            get { return _sortable; }
            set
            {
                if (_sortable != value)
                {
                    _sortable = value;
                }

                // This runs even when the value did not change, so any assignment of false clears
                // SortField. Assigning true fills an empty SortField from DataField: with
                // DataField "Name", Sortable = true gives SortField "Name", and Sortable = false
                // then gives "".
                if (_sortable)
                {
                    if (string.IsNullOrEmpty(SortField))
                        SortField = this.DataField;
                }
                else
                {
                    SortField = string.Empty;
                }
            }
        }

        [DefaultValue("")]
        [Category("Data")]
        public string SortField
        {
            get { return _sortField; }
            set { if (_sortField != value) _sortField = value; }
        }

        [Category("Appearance")]
        [DefaultValue(HorizontalAlign.NotSet)]
        public HorizontalAlign HeaderHorizontalAlign
        {
            get { return _headerHorizontalAlign; }
            set
            {
                if (this._headerHorizontalAlign != value)
                    _headerHorizontalAlign = value;
            }
        }

        [DefaultValue(VerticalAlign.NotSet)]
        [Category("Appearance")]
        public VerticalAlign HeaderVerticalAlign
        {
            get { return _headerVerticalAlign; }
            set
            {
                if (this._headerVerticalAlign != value)
                    _headerVerticalAlign = value;
            }
        }

        [DefaultValue(HorizontalAlign.NotSet)]
        [Category("Appearance")]
        public HorizontalAlign HorizontalAlign
        {
            get { return _horizontalAlign; }
            set
            {
                if (this._horizontalAlign != value)
                    _horizontalAlign = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(VerticalAlign.NotSet)]
        public VerticalAlign VerticalAlign
        {
            get { return _verticalAlign; }
            set
            {
                if (_verticalAlign != value)
                    _verticalAlign = value;
            }
        }

        [DefaultValue(typeof(Unit), "")]
        [Category("Appearance")]
        public Unit Width
        {
            get { return _width; }
            set { if (_width != value) _width = value; }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        public bool Nowrap
        {
            get { return _nowrap; }
            set { if (_nowrap != value) _nowrap = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Builds a JavaScript "new" expression with eleven arguments in this order: header, data
        /// field, format, sortable, sort field, header horizontal and vertical align, cell
        /// horizontal and vertical align, width, nowrap. For example: new
        /// Ajax.Controls.GridColumn('Name', 'Name', '', true, 'Name', 'left', '', '', '', '120px',
        /// false).
        /// </summary>
        protected internal string ToJSConstructor()
        {
            StringBuilder builder = new StringBuilder();

            // NotSet becomes an empty argument. Any other value becomes its lowercased enum name,
            // so Center gives "center" and Middle gives "middle".
            string headerHorizontalAlign = this.HeaderHorizontalAlign == HorizontalAlign.NotSet ? string.Empty : this.HeaderHorizontalAlign.ToString().ToLower(CultureInfo.InvariantCulture);
            string headerVerticalAlign = this.HeaderVerticalAlign == VerticalAlign.NotSet ? string.Empty : this.HeaderVerticalAlign.ToString().ToLower(CultureInfo.InvariantCulture);
            string horizontalAlign = this.HorizontalAlign == HorizontalAlign.NotSet ? string.Empty : this.HorizontalAlign.ToString().ToLower(CultureInfo.InvariantCulture);
            string verticalAlign = this.VerticalAlign == VerticalAlign.NotSet ? string.Empty : this.VerticalAlign.ToString().ToLower(CultureInfo.InvariantCulture);
            string width = string.Empty;

            if (this.Width != Unit.Empty)
            {
                // Convert.ToInt32 rounds a fractional value to the nearest integer, with ties
                // going to the even number, so 33.5% becomes "34%". Units other than percent and
                // pixel get no suffix, so 2em becomes "2".
                width = Convert.ToInt32(Width.Value).ToString(CultureInfo.InvariantCulture);

                if (Width.Type == UnitType.Percentage)
                {
                    width += "%";
                }
                else if (Width.Type == UnitType.Pixel)
                {
                    width += "px";
                }
            }

            // GetType() returns the runtime type, so a derived column class writes its own full
            // type name as the constructor.
            builder.AppendFormat("new {0}", this.GetType().FullName);
            builder.Append("(");
            // User-supplied strings go through JavaScriptStringEncode and are wrapped in single
            // quotes. The alignment and width arguments below come from enum names and digits and
            // are written without encoding.
            builder.AppendFormat("'{0}', ", HttpUtility.JavaScriptStringEncode(this.HeaderText));
            builder.AppendFormat("'{0}', ", HttpUtility.JavaScriptStringEncode(this.DataField));
            builder.AppendFormat("'{0}', ", HttpUtility.JavaScriptStringEncode(this.FormatString));
            builder.AppendFormat("{0}, ", Sortable.ToString().ToLower(CultureInfo.InvariantCulture));

            string sortField = string.Empty;

            // A column that is not sortable always gets an empty sort field argument. A sortable
            // column with an empty SortField falls back to DataField, just as the Sortable setter
            // does.
            if (Sortable)
            {
                if (string.IsNullOrEmpty(SortField))
                {
                    sortField = this.DataField;
                }
                else
                {
                    sortField = this.SortField;
                }
            }

            builder.AppendFormat("'{0}', ", HttpUtility.JavaScriptStringEncode(sortField));
            builder.AppendFormat("'{0}', ", headerHorizontalAlign);
            builder.AppendFormat("'{0}', ", headerVerticalAlign);
            builder.AppendFormat("'{0}', ", horizontalAlign);
            builder.AppendFormat("'{0}', ", verticalAlign);
            builder.AppendFormat("'{0}', ", width);
            builder.AppendFormat("{0}", Nowrap.ToString().ToLower(CultureInfo.InvariantCulture));
            builder.Append(")");

            return builder.ToString();
        }

        #endregion

        #region IStateManager Members

        public bool IsTrackingViewState
        {
            get { return _isTrackingViewState; }
        }

        /// <summary>
        /// Restores settings from the array built by SaveViewState, so slot indexes must match. A
        /// null slot or null state leaves that property at its current value. The assignments go
        /// through the setters, so the order of slots 1, 3 and 4 affects the derived HeaderText and
        /// SortField.
        /// </summary>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                object[] savedState = (object[])state;

                if (savedState[0] != null)
                {
                    HeaderText = (string)savedState[0];
                }

                if (savedState[1] != null)
                {
                    DataField = (string)savedState[1];
                }

                if (savedState[2] != null)
                {
                    FormatString = (string)savedState[2];
                }

                // Sortable is restored after DataField, so its setter can fill an empty SortField
                // from DataField. Slot 4 then overwrites SortField if it was saved. False is never
                // saved, so this branch only ever assigns true.
                if (savedState[3] != null)
                {
                    Sortable = (bool)savedState[3];
                }

                if (savedState[4] != null)
                {
                    SortField = (string)savedState[4];
                }

                if (savedState[5] != null)
                {
                    HeaderHorizontalAlign = (HorizontalAlign)savedState[5];
                }

                if (savedState[6] != null)
                {
                    HeaderVerticalAlign = (VerticalAlign)savedState[6];
                }

                if (savedState[7] != null)
                {
                    HorizontalAlign = (HorizontalAlign)savedState[7];
                }

                if (savedState[8] != null)
                {
                    VerticalAlign = (VerticalAlign)savedState[8];
                }

                if (savedState[9] != null)
                {
                    Width = (Unit)savedState[9];
                }

                if (savedState[10] != null)
                {
                    Nowrap = (bool)savedState[10];
                }
            }
        }

        /// <summary>
        /// Returns an eleven-slot array and never returns null. A slot holds a value only when it
        /// differs from the default. For example, a column with only DataField "Id" and Sortable
        /// true gives values in slots 1, 3 and 4 and nulls elsewhere.
        /// </summary>
        public object SaveViewState()
        {
            object[] state = new object[11];

            if (!string.IsNullOrEmpty(HeaderText))
            {
                state[0] = HeaderText;
            }

            if (!String.IsNullOrEmpty(DataField))
            {
                state[1] = DataField;
            }

            if (!string.IsNullOrEmpty(FormatString))
            {
                state[2] = FormatString;
            }

            if (Sortable)
            {
                state[3] = Sortable;
            }

            if (!string.IsNullOrEmpty(SortField))
            {
                state[4] = SortField;
            }

            if (HeaderHorizontalAlign != HorizontalAlign.NotSet)
            {
                state[5] = HeaderHorizontalAlign;
            }

            if (HeaderVerticalAlign != VerticalAlign.NotSet)
            {
                state[6] = HeaderVerticalAlign;
            }

            if (HorizontalAlign != HorizontalAlign.NotSet)
            {
                state[7] = HorizontalAlign;
            }

            if (VerticalAlign != VerticalAlign.NotSet)
            {
                state[8] = VerticalAlign;
            }

            if (Width != Unit.Empty)
            {
                state[9] = Width;
            }

            if (Nowrap)
            {
                state[10] = Nowrap;
            }

            return state;
        }

        /// <summary>
        /// Marks the column as tracking view state.
        /// </summary>
        public void TrackViewState()
        {
            _isTrackingViewState = true;
        }

        #endregion
    }
}
